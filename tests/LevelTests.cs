/*
 * Drives the level scenes as a player would, through Host's loads, frames, key presses, touches
 * and clicks, and reads the outcome from Level.theLevel, MyDefine, the kill counters, PlayerPrefs
 * and the UI labels. Play is the common entry point, and EnemyTests uses it too: it sets the map
 * and level, opts out of the package check, loads the scene and tags the enemy prefabs before the
 * first frame runs. Enemies, Player, Kill and Shoot only work after Play has loaded a scene. Each
 * test starts from the reset that Fresh's constructor performs, and then this constructor fixes
 * the random seed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The level jobs (L1 to L13) on "Dust2" and "Village", driven as a player would. All but L1's first
/// part begin behind LeftControl's package check: the level is built with LeftControl disabled.
/// The enemy prefabs are tagged "Enemy" here, so that a test can find the spawned ones.
/// </summary>
public class LevelTests : Fresh
{
	/// <summary>
	/// The base Fresh constructor runs first, so the seed is set after the engine reset, and spawns
	/// and rolls repeat from run to run.
	/// </summary>
	public LevelTests()
	{
		UnityEngine.Random.seed = 7;
	}

	/// <summary>Picks the level as LevelButton does, loads it behind the package check and runs a frame.</summary>
	internal static void Play(string scene, int map, int level)
	{
		MyDefine.mapID = map;
		MyDefine.nowLevel = level;
		// This must be set before Host.Load. L1 loads without it and sees the quit request that
		// the package check makes.
		LevelScene.withoutPackageCheck = true;
		Host.Load(scene);
		// Tags the prefabs rather than the spawned enemies, before the frame that spawns the first
		// wave, so every copy made from them carries "Enemy" and Enemies() can find it.
		foreach (GameObject prefab in Level.theLevel.theEnemy.Concat(Level.theLevel.zombieEnemy))
		{
			prefab.tag = "Enemy";
		}
		// Only the zombie of trigger 0 is tagged. L13 shows that exactly one of triggers 0 and 1
		// is active.
		Trigger(0).GetComponent<ZombieTrigger>().zombie.tag = "Enemy";
		Host.Frame();
	}

	internal static GameObject[] Enemies()
	{
		return GameObject.FindGameObjectsWithTag("Enemy");
	}

	internal static GameObject Player()
	{
		return GameObject.FindWithTag("Player");
	}

	static GameObject Trigger(int i)
	{
		return GameObject.Find("ChooseTrigger").GetComponent<ChooseTrigger>().triggers[i];
	}

	static string Text(GameObject root, string path)
	{
		return root.transform.Find(path).GetComponent<UILabel>().text;
	}

	/// <summary>
	/// The default 500 stays at or under the 1000 that EnemyTests shows is the headshot threshold,
	/// so a kill scores as a plain one. SendMessage reaches every component on the object that has
	/// ApplyDamage.
	/// </summary>
	internal static void Kill(GameObject enemy, float damage = 500)
	{
		enemy.SendMessage("ApplyDamage", damage);
	}

	/// <summary>A tap on the fire button with the camera aimed at the target.</summary>
	internal static void Shoot(GameObject target)
	{
		// The press and the release each get their own frame. L6 shows that InputItem.down and
		// InputItem.up each hold for one frame only.
		Camera.main.transform.LookAt(target.transform);
		Host.Press("BFire", true);
		Host.Frame();
		Host.Press("BFire", false);
		Host.Frame();
	}

	/// <summary>Looks at a gun pick-up within reach, its reticle showing, and presses and releases Use.</summary>
	static PlayerWeapons PickUp(GameObject gun)
	{
		Camera.main.transform.LookAt(gun.transform);
		// Half a second lets the pick-up reticle appear. The assertion then fails early if the gun
		// is out of reach, instead of pressing Use on nothing.
		Host.Run(0.5f);
		Assert.NotNull(GameObject.Find("PickUpReticle"));
		Host.Press("BUse", true);
		Host.Frame();
		Host.Press("BUse", false);
		Host.Frame();
		// Returns the weapon holder so the caller can check the slot order after the pick-up.
		return Player().GetComponent<FPSPlayer>().weaponObj.GetComponent<PlayerWeapons>();
	}

	/// <summary>Dust2 level 1 until its last wave, then every enemy killed: the level is won.</summary>
	static void Win()
	{
		Play("Dust2", 1, 1);
		// By 18.5 s, Dust2 level 1 has shown its last wave. The level only clears on the last kill
		// after that point.
		Host.Run(18.5f);
		Assert.True(Level.theLevel.isEnemyAllAppear);
		foreach (GameObject enemy in Enemies())
		{
			Kill(enemy);
		}
		// The win panel appears on the frame after the last kill.
		Host.Frame();
	}

	[Fact]
	public void L1_level_start_resets_counters_and_counts_down_while_the_package_check_refuses_this_build()
	{
		// Leftover values from a previous level, which the level start should clear.
		EnemyPerson.killNum = 4;
		Level.scoreInThisLevel = 700;
		MyDefine.isStoped = true;
		MyDefine.mapID = 1;
		MyDefine.nowLevel = 3;
		Host.Load("Dust2");
		Host.Frame();
		// Without withoutPackageCheck, the load asks to quit and mapID drops to 0, yet the
		// counters and labels still reset.
		Assert.True(Host.QuitRequested);
		Assert.Equal(0, MyDefine.mapID);
		Assert.Equal(0, EnemyPerson.killNum + Level.scoreInThisLevel);
		Assert.False(MyDefine.isStoped);
		Assert.Equal("L3", Level.theLevel.levelLabel.text);
		// Map 1 gives 90 seconds. The Village run below on map 2 gives 80.
		Assert.Equal("90", Level.theLevel.theTimeLabel.text);
		Assert.Contains("[ad] banner BANNER_AD_UNIT_ID hidden", Host.Lines);

		// Behind the check, on map 2: 80 s, the label one second behind the countdown.
		Play("Village", 2, 3);
		Assert.Equal("80", Level.theLevel.theTimeLabel.text);
		Host.Run(1.5f);
		Assert.Equal("79", Level.theLevel.theTimeLabel.text);
		// After 1.5 + 60 = 61.5 s, the label shows 80 - 61 = 19.
		Host.Run(60);
		Assert.Equal("19", Level.theLevel.theTimeLabel.text);
	}

	[Fact]
	public void L2_waves_spawn_far_from_the_player_at_their_times_on_Village()
	{
		Play("Village", 2, 3);
		List<GameObject> seen = Enemies().ToList();
		// On Village at level 3, the first frame holds one enemy, more than 20 from the world
		// origin.
		Assert.Single(seen);
		Assert.True(seen[0].transform.position.magnitude > 20);
		List<int> spawnSeconds = new List<int>();
		while (Time.time < 16)
		{
			Host.Frame();
			foreach (GameObject enemy in Enemies().Except(seen).ToList())
			{
				Assert.True(enemy.transform.position.magnitude > 20);
				// The all-appeared flag may be true only for the spawns after 15 s, so it turns on
				// with the last wave.
				Assert.Equal(Time.time > 15, Level.theLevel.isEnemyAllAppear);
				spawnSeconds.Add((int)Time.time);
				seen.Add(enemy);
			}
		}
		// Seconds are truncated: two enemies appear during second 6 and one during second 15.
		Assert.Equal(new[] { 6, 6, 15 }, spawnSeconds);
		Assert.True(Level.theLevel.isEnemyAllAppear);
		Assert.Contains(seen, e => e.GetComponent<ZombieCanWalk>() != null);

		// On Dust2 above level 40 the first frame has the first wave alone; the last waits its time.
		Play("Dust2", 1, 41);
		// Above level 40 on Dust2, the first wave alone is three enemies.
		Assert.Equal(3, Enemies().Length);
		Assert.False(Level.theLevel.isEnemyAllAppear);
	}

	[Fact]
	public void L5_player_is_hurt_healed_paused_slowed_zoomed_picks_up_restarts_and_dies()
	{
		Play("Dust2", 1, 1);
		FPSPlayer fps = Player().GetComponent<FPSPlayer>();
		Transform cam = Camera.main.transform;
		Player().SendMessage("ApplyDamage", 30f);
		// 30 damage off a full bar leaves 0.7. The camera's rotation is no longer zero, because
		// the hit shakes it.
		Assert.Equal(0.7f, Level.theLevel.theSlider.sliderValue, 3);
		Assert.NotNull(GameObject.Find("PainFade(Clone)"));
		Assert.NotEqual(Vector3.zero, cam.localRotation.eulerAngles);
		Player().SendMessage("HealPlayer", 500f);
		Assert.Equal(fps.maximumHitPoints, fps.hitPoints);
		// Removes the shake so that later steps start with a level camera.
		cam.localRotation = Quaternion.identity;

		// P toggles a full pause and B toggles bullet time. A second each lets the time scale
		// settle at bulletTimeSpeed or back at 1.
		Host.Key(KeyCode.P);
		Host.Frame();
		Assert.Equal(0, Time.timeScale);
		Host.Key(KeyCode.P);
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
		Host.Key(KeyCode.B);
		Host.Run(1);
		Assert.Equal(fps.bulletTimeSpeed, Time.timeScale, 3);
		Host.Key(KeyCode.B);
		Host.Run(1);
		Assert.Equal(1, Time.timeScale);

		UISprite crosshair = GameObject.Find("Crosshair").GetComponent<UISprite>();
		Host.Press("BZoom", true);
		Host.Run(0.2f);
		Assert.True(fps.zoomed);
		Assert.False(crosshair.enabled);
		// Zoom toggles on each press, so a release and a second press turn it off and bring the
		// crosshair back.
		Host.Press("BZoom", false);
		Host.Press("BZoom", true);
		Host.Run(0.2f);
		Assert.False(fps.zoomed);
		Assert.True(crosshair.enabled);

		// First() throws if no pick-up lies within 2.5 of the camera.
		GameObject gun = GameObject.FindGameObjectsWithTag("Usable").First(g => Vector3.Distance(g.transform.position, cam.position) < 2.5f);
		PlayerWeapons weaps = PickUp(gun);
		Assert.True(weaps.weaponOrder[weaps.currentWeapon].activeSelf);
		Assert.NotEqual(0, weaps.currentWeapon);
		Assert.False(weaps.weaponOrder[0].activeSelf);
		// Unity's == reports a destroyed object as null, so picking up the gun removes it from the
		// scene.
		Assert.True(gun == null);
		Shoot(Enemies()[0]);
		// A hit on the first enemy shows the enemy life bar.
		Assert.True(GameObject.Find("Foreground").GetComponent<UISprite>().enabled);

		Level before = Level.theLevel;
		Host.Key(KeyCode.R);
		// R restarts the level. By 2.2 s, a new Level instance has replaced the old one.
		Host.Run(2.2f);
		Assert.NotSame(before, Level.theLevel);
		// A hit that leaves half a point kills.
		Player().SendMessage("ApplyDamage", 99.5f);
		Assert.Equal("MISSION  FAILED", Text(GameObject.Find("FailPanel(Clone)"), "OverPanelAni/Title"));
	}

	[Fact]
	public void Rule_a_gun_picked_up_at_maxWeapons_takes_the_place_of_the_gun_in_hand()
	{
		Play("Dust2", 1, 1);
		GameObject[] guns = GameObject.FindGameObjectsWithTag("Usable");
		int first = guns[0].GetComponent<WeaponPickup>().weaponNumber;
		int second = guns[1].GetComponent<WeaponPickup>().weaponNumber;
		Assert.NotEqual(first, second);
		PickUp(guns[0]);
		// Two along z from the second gun puts it within reach, which PickUp checks through the
		// reticle.
		Player().transform.position = guns[1].transform.position + new Vector3(0, 0, 2);
		PlayerWeapons weaps = PickUp(guns[1]);
		Assert.Equal(weaps.maxWeapons, weaps.totalWeapons);
		Assert.Equal(second, weaps.currentWeapon);
		// Slot 0 stays, the first gun picked up is dropped, and the second is held.
		Assert.Equal(new[] { true, false, true }, new[] { 0, first, second }.Select(i => weaps.weaponOrder[i].GetComponent<WeaponBehavior>().haveWeapon));
	}

	[Fact]
	public void L6_swipes_aim_by_the_saved_sensitivity_and_buttons_hold_their_input_a_frame()
	{
		// With a saved right sensitivity of 1, a swipe of 20 by 10 pixels gives axes of 20 × 0.08
		// and 10 × 0.03.
		PlayerPrefs.SetFloat("RValue", 1f);
		Play("Dust2", 1, 1);
		RightControl look = GameObject.Find("RightControl").GetComponent<RightControl>();
		Host.Touch(0, 500, 300, TouchPhase.Began);
		Host.Frame();
		Host.Touch(0, 520, 310, TouchPhase.Moved, 20, 10);
		Host.Frame();
		Assert.Equal(20 * 0.08f, look.horizontal.axis, 4);
		Assert.Equal(10 * 0.03f, look.vetical.axis, 4);
		// A stationary touch sets both axes back to 0.
		Host.Touch(0, 520, 310, TouchPhase.Stationary);
		Host.Frame();
		Assert.Equal(0, look.horizontal.axis + look.vetical.axis);
		Host.Touch(0, 520, 310, TouchPhase.Ended);
		Host.Frame();

		// A touch that starts on the fire button does not aim; the left stick is behind the check.
		Host.Touch(1, 700, 90, TouchPhase.Began);
		Host.Touch(2, 100, 100, TouchPhase.Began);
		Host.Frame();
		Host.Touch(1, 720, 100, TouchPhase.Moved, 20, 10);
		Host.Touch(2, 130, 100, TouchPhase.Moved, 30, 0);
		Host.Frame();
		Assert.Equal(0, look.horizontal.axis);
		Assert.Equal(0, GameObject.Find("LeftControl").GetComponent<LeftControl>().horizontal.axis);

		InputItem fire = GameObject.Find("BFire").GetComponent<InputItem>();
		Host.Press("BFire", true);
		Host.Frame();
		Assert.True(fire.down);
		Host.Frame();
		Assert.False(fire.down);
		Host.Press("BFire", false);
		Host.Frame();
		Assert.True(fire.up);
		Host.Frame();
		Assert.False(fire.up);

		// After the stop button and a second of frames, pressing fire no longer sets down.
		Host.Click("BStop");
		Host.Run(1);
		Host.Press("BFire", true);
		Assert.False(fire.down);
	}

	[Fact]
	public void L7_the_fire_button_hits_what_the_camera_points_at()
	{
		Play("Dust2", 1, 1);
		Host.Run(0.5f);
		// The enemy nearest the origin, after half a second. The first shot shows its life bar and
		// the second kills it for 100.
		GameObject target = Enemies().OrderBy(e => Vector3.Distance(e.transform.position, Vector3.zero)).First();
		Shoot(target);
		Assert.True(GameObject.Find("Foreground").GetComponent<UISprite>().enabled);
		Shoot(target);
		Assert.Equal(1, EnemyPerson.killNum + EnemyRobot.killNum);
		Assert.Equal(100, Level.scoreInThisLevel);
	}

	[Fact]
	public void L8_win_shows_the_reward_saves_the_bests_drains_the_time_and_shows_an_interstitial()
	{
		// Set so the test can show that a win clears bought guns.
		MyDefine.hasAK47 = true;
		Play("Dust2", 1, 1);
		Host.Run(18.5f);
		GameObject[] enemies = Enemies();
		foreach (GameObject enemy in enemies.Skip(1))
		{
			Kill(enemy);
		}
		Host.Frame();
		// With one enemy left, no win panel shows yet.
		Assert.Null(GameObject.Find("WinPanel(Clone)"));
		// The label runs one second behind, so shown - 1 is the time that is saved.
		int shown = int.Parse(Level.theLevel.theTimeLabel.text);
		int life = Level.theLevel.lifeLeft;
		Kill(enemies[0]);
		int score = Level.scoreInThisLevel;
		Host.Frame();

		// For example, score 300 with 60 shown and 100 life: 300 + 59 × 10 + 100 × 5 = 1390.
		int reward = score + (shown - 1) * 10 + life * 5;
		Assert.Equal("X" + reward, Text(GameObject.Find("WinPanel(Clone)"), "OverPanelAni/MoneyRewards"));
		Assert.Equal(reward, PlayerPrefs.GetInt("score1", 0));
		Assert.Equal(reward, PlayerPrefs.GetInt("total1", 0));
		Assert.Equal(shown - 1, PlayerPrefs.GetInt("timeLeft_1_1", 0));
		Assert.Equal(2, PlayerPrefs.GetInt("blockIDMap1", 1));
		Assert.False(MyDefine.hasAK47);
		Assert.Contains("[ad] interstitial INTERSTITIAL_AD_UNIT_ID shown", Host.Lines);
		Host.Run(6);
		Assert.Equal("0", Level.theLevel.theTimeLabel.text);
		// Over the next 6 s, the time drains to 0 and adds 10 a point for all of the shown
		// seconds.
		Assert.Equal(score + shown * 10, Level.scoreInThisLevel);
	}

	[Fact]
	public void Rule_a_lower_win_keeps_the_best_score_of_the_level_and_the_total()
	{
		// Higher saved values than any win here can reach, so they must survive the win unchanged.
		PlayerPrefs.SetInt("score1", 99999);
		PlayerPrefs.SetInt("total1", 123456);
		Win();
		Assert.NotNull(GameObject.Find("WinPanel(Clone)"));
		Assert.Equal(99999, PlayerPrefs.GetInt("score1", 0));
		Assert.Equal(123456, PlayerPrefs.GetInt("total1", 0));
	}

	[Fact]
	public void L9_time_running_out_shows_the_fail_panel_stops_the_game_and_clears_guns()
	{
		MyDefine.hasAK47 = true;
		Play("Dust2", 1, 1);
		Host.Run(18.5f);
		// One enemy is left alive, so the level cannot be won before time runs out.
		foreach (GameObject enemy in Enemies().Skip(1))
		{
			Kill(enemy);
		}
		// 18.5 + 71 = 89.5 s, still inside the level's time. The player stays alive, so the
		// failure that follows comes from the clock.
		Host.Run(71);
		Assert.True(Player().GetComponent<FPSPlayer>().hitPoints > 0);
		Assert.Null(GameObject.Find("FailPanel(Clone)"));
		Host.Run(1);
		GameObject panel = GameObject.Find("FailPanel(Clone)");
		Assert.Equal("MISSION  FAILED", Text(panel, "OverPanelAni/Title"));
		Assert.Equal("X" + Level.scoreInThisLevel, Text(panel, "OverPanelAni/MoneyRewards"));
		Assert.True(MyDefine.isStoped);
		Assert.False(MyDefine.hasAK47);
	}

	[Fact]
	public void L10_pause_stops_time_once_cancel_resumes_and_quit_returns_to_Welcome()
	{
		MyDefine.hasAK47 = true;
		Play("Dust2", 1, 1);
		// Click returns true only when the named button is active.
		Assert.True(Host.Click("BStop"));
		Host.Run(1);
		Assert.Equal(0, Time.timeScale);
		Assert.True(MyDefine.isStoped);
		Assert.Contains("[ad] interstitial INTERSTITIAL_OTHER_AD_UNIT_ID shown", Host.Lines);
		// A second stop and an Escape while paused still leave one pause panel.
		Host.Click("BStop");
		Host.Key(KeyCode.Escape);
		Host.Frame();
		Assert.Single(GameObject.Find("Panel").GetComponentsInChildren<PausePanel>());

		Host.Click("BCancel");
		Assert.Equal(1, Time.timeScale);
		Assert.False(MyDefine.isStoped);
		Host.Run(1);
		Assert.Null(GameObject.Find("PausePanel(Clone)"));

		// Escape opens the pause panel. Quit loads Welcome, restores the time scale and clears the
		// stop and gun flags.
		Host.Key(KeyCode.Escape);
		Host.Run(1);
		Assert.True(Host.Click("BQuite"));
		Host.Frame();
		Assert.Equal("Welcome", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Assert.False(MyDefine.isStoped || MyDefine.hasAK47);
	}

	[Fact]
	public void L11_results_show_stars_by_the_best_time_left_all_kills_and_OK_returns_to_Welcome()
	{
		// A best of 30 s left on level 1 of map 1 clears the thresholds for two stars.
		PlayerPrefs.SetInt("timeLeft_1_1", 30);
		Play("Dust2", 1, 1);
		Host.Frame();
		Kill(Enemies()[0]);
		Kill(Enemies()[1]);
		// 1000 damage kills the player. The fail panel still shows stars from the saved best, and
		// the two kills.
		Player().SendMessage("ApplyDamage", 1000f);
		Host.Frame();
		GameObject panel = GameObject.Find("FailPanel(Clone)");
		Assert.Equal(new[] { true, true, false }, new[] { "Star1", "Star2", "Star3" }.Select(s => panel.transform.Find(s).GetComponent<UISprite>().enabled));
		Assert.Equal("X2", Text(panel, "KillNum"));
		Assert.True(Host.Click("BOk"));
		Host.Run(0.2f);
		Assert.Equal("Welcome", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("PanelMap(Clone)"));
	}

	[Fact]
	public void L12_each_kill_shows_its_reward_at_the_enemy_rising_and_gone_after_two_seconds()
	{
		Play("Dust2", 1, 1);
		Host.Frame();
		GameObject[] enemies = Enemies();
		Vector3 at = Camera.main.WorldToScreenPoint(enemies[0].transform.position + Vector3.up);
		// A plain kill, a 2000-damage headshot and a trigger zombie give green +100 on l1, red
		// +150 on l3 and white +50 on l2.
		Kill(enemies[0]);
		Kill(enemies[1], 2000);
		GameObject trigger = GameObject.Find("ZombieTrigger");
		Player().transform.position = trigger.transform.position;
		Host.Frame();
		Kill(Enemies().First(e => e.GetComponent<Zombie>() != null));
		Host.Frame();

		string[] names = { "l1", "l3", "l2" };
		string[] texts = { "+100$", "+150$", "+50$" };
		Color[] colors = { Color.green, Color.red, Color.white };
		for (int i = 0; i < 3; i++)
		{
			UILabel label = GameObject.Find(names[i]).GetComponent<UILabel>();
			Assert.Equal(texts[i], label.text);
			Assert.Equal(colors[i], label.color);
		}
		Transform first = GameObject.Find("l1").transform;
		// Labels sit at the screen point less (400, 240). They rise 40/30 a frame: 2 frames after
		// the kill, then 32 after one more second.
		Assert.Equal(at.x - 400, first.localPosition.x, 2);
		Assert.Equal(at.y - 240 + 2 * 40 / 30f, first.localPosition.y, 2);
		Host.Run(1);
		Assert.Equal(at.y - 240 + 32 * 40 / 30f, first.localPosition.y, 2);
		Host.Run(1.1f);
		// By 2.1 s, every reward label has gone.
		Assert.All(names, n => Assert.Null(GameObject.Find(n)));
	}

	[Fact]
	public void L13_props_one_zombie_trigger_two_guns_muzzle_flashes_and_corpses_that_go()
	{
		Play("Dust2", 1, 1);
		// One of the two zombie triggers is active. One gun sits on one of the first three poses
		// and the other on one of the rest.
		Assert.Equal(1, new[] { Trigger(0), Trigger(1) }.Count(t => t.activeSelf));
		Transform[] poses = GameObject.Find("PlaceGuns").GetComponent<PlaceGuns>().poses;
		GameObject[] guns = GameObject.FindGameObjectsWithTag("Usable");
		Assert.Equal(2, guns.Length);
		Assert.Contains(guns[0].transform.position, poses.Take(3).Select(p => p.position));
		Assert.Contains(guns[1].transform.position, poses.Skip(3).Select(p => p.position));

		// The first enemy shot: its muzzle flash shows for about 0.1 s.
		MeshRenderer flash = null;
		while (flash == null && Time.time < 30)
		{
			Host.Frame();
			flash = Enemies().Select(e => e.transform.Find("shootEffect").GetComponent<MeshRenderer>()).FirstOrDefault(r => r.enabled);
		}
		Host.Frame();
		Assert.True(flash.enabled);
		Host.Run(0.1f);
		Assert.False(flash.enabled);

		// The player walks into the trigger, out and in again, and again after oneTime (20 s).
		Transform player = Player().transform;
		Vector3 inside = GameObject.Find("ZombieTrigger").transform.position;
		// The second entry, right after the first, adds no zombies. After 20 s outside, the third
		// entry brings two more.
		float[] waits = { 0, 0, 20 };
		int[] zombies = { 2, 2, 4 };
		for (int i = 0; i < 3; i++)
		{
			player.position = Vector3.zero;
			Host.Run(waits[i] + 0.1f);
			player.position = inside;
			Host.Frame();
			Assert.Equal(zombies[i], Zombie.enemyNumNow);
		}

		Kill(Enemies().First(e => e.GetComponent<Zombie>() != null));
		// The zombie's body is still there at 5.9 s and gone by 6.1 s.
		Host.Run(5.9f);
		Assert.NotNull(GameObject.Find("Body(Clone)"));
		Host.Run(0.2f);
		Assert.Null(GameObject.Find("Body(Clone)"));
	}
}
