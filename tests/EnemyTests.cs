using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The enemies' jobs (L3 soldiers and robots, L4 zombies) through the level scene, begun behind
/// LeftControl's package check as LevelTests begins them, and the rules they rest on.
/// </summary>
public class EnemyTests : Fresh
{
	public EnemyTests()
	{
		UnityEngine.Random.seed = 3;
	}

	static FPSPlayer Fps()
	{
		return LevelTests.Player().GetComponent<FPSPlayer>();
	}

	static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<UILabel>().text;
	}

	/// <summary>Frames until the condition holds, at most the given seconds of game time.</summary>
	static void RunUntil(Func<bool> done, float seconds)
	{
		float end = Time.time + seconds;
		while (!done() && Time.time < end)
		{
			Host.Frame();
		}
		Assert.True(done());
	}

	/// <summary>Frames until the player loses one strike's damage and an enemy did it (the nearest such).</summary>
	static GameObject Striker(float damage, Func<GameObject, bool> did)
	{
		FPSPlayer fps = Fps();
		GameObject striker = null;
		for (float end = Time.time + 40; striker == null && Time.time < end; )
		{
			float before = fps.hitPoints;
			Host.Frame();
			if (Math.Abs(before - fps.hitPoints - damage) < 0.001f)
			{
				striker = LevelTests.Enemies().OrderBy(Distance).FirstOrDefault(did);
			}
		}
		Assert.NotNull(striker);
		Assert.Equal((int)fps.hitPoints, Level.theLevel.lifeLeft);
		return striker;
	}

	static Func<GameObject, bool> Near<T>(float reach) where T : Component
	{
		return e => e.GetComponent<T>() != null && Distance(e) < reach;
	}

	static float Distance(GameObject enemy)
	{
		return Vector3.Distance(enemy.transform.position, LevelTests.Player().transform.position);
	}

	/// <summary>
	/// Its shot (ShootTrue) showed its muzzle flash this frame, in range (15) and facing the player,
	/// with nothing between it and the gun.
	/// </summary>
	static Func<GameObject, bool> Shot<T>() where T : Component
	{
		Transform cam = Camera.main.transform;
		RaycastHit hit;
		return e => e.GetComponent<T>() != null && e.transform.Find("shootEffect").GetComponent<MeshRenderer>().enabled
			&& Distance(e) < 15 && Vector3.Angle(e.transform.forward, cam.position - e.transform.position) < 11
			&& Physics.Raycast(cam.position, e.transform.position - cam.position, out hit, 200, ~(1 << 8)) && hit.transform == e.transform;
	}

	/// <summary>The gun fires at the enemy until it dies (it leaves, or plays a death state); where it stood.</summary>
	static Vector3 ShootDead(GameObject enemy)
	{
		Animator animator = enemy.GetComponent<Animator>();
		Func<bool> dead = () => !enemy || (animator != null && new[] { "dieA", "dieB" }.Any(animator.GetCurrentAnimatorStateInfo(0).IsName));
		Vector3 at = enemy.transform.position;
		for (int i = 0; i < 4 && !dead(); i++)
		{
			at = enemy.transform.position;
			LevelTests.Shoot(enemy);
		}
		Assert.True(dead());
		return at;
	}

	[Fact]
	public void L3_soldiers_and_robots_chase_and_shoot_the_player_and_the_gun_kills_them_and_the_last_kill_unlocks()
	{
		// They come (waypoints, then the chase) into range and shoot: at level 1 a soldier's hit
		// takes 5, a robot's 10.
		LevelTests.Play("Dust2", 1, 1);
		GameObject soldier = Striker(5, Shot<EnemyPerson>());

		// Hit, the enemy life bar shows over it; killed, 100, the coin label and the body.
		LevelTests.Shoot(soldier);
		Transform bar = Level.theLevel.enemyLifeBar.transform;
		Vector3 over = Camera.main.WorldToScreenPoint(soldier.transform.Find("LifeBarPos").position);
		Vector3 feet = Camera.main.WorldToScreenPoint(soldier.transform.position);
		Host.Frame();
		Assert.True(bar.Find("Foreground").GetComponent<UISprite>().enabled);
		Assert.Equal(over.x - 400, bar.localPosition.x, 1);
		Assert.Equal(over.y - 240, bar.localPosition.y, 1);
		Assert.True(over.y > feet.y);
		// A level 1 soldier has 62, the gun takes 50: the bar shows the 12 left.
		Host.Run(0.2f);
		Assert.Equal(12 / 62f, Level.theLevel.enemyLifeBar.sliderValue, 3);
		Vector3 at = ShootDead(soldier);
		Assert.Equal(1, EnemyPerson.killNum + EnemyRobot.killNum);
		Assert.Equal(100, Level.scoreInThisLevel);
		Assert.Equal("+100$", Text("l1"));
		Assert.True(Vector3.Distance(at, GameObject.Find("Body(Clone)").transform.position) < 0.01f);

		// The robot's turn: shot dead, 100 more.
		GameObject robot = Striker(10, Shot<EnemyRobot>());
		ShootDead(robot);
		Assert.Equal(2, EnemyPerson.killNum + EnemyRobot.killNum);
		Assert.Equal(200, Level.scoreInThisLevel);

		// Once every wave has appeared, the last kill clears the level and unlocks level 2.
		RunUntil(() => Level.theLevel.isEnemyAllAppear, 20);
		Host.Frame();
		GameObject[] rest = LevelTests.Enemies();
		foreach (GameObject enemy in rest.Skip(1))
		{
			LevelTests.Kill(enemy);
		}
		Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("blockIDMap1", 1));
		ShootDead(rest[0]);
		Assert.True(Level.theLevel.isLevelUp);
		Assert.Equal(2, PlayerPrefs.GetInt("blockIDMap1", 1));
	}

	[Fact]
	public void L4_zombies_come_strike_and_push_the_crate_and_the_gun_kills_them_for_50_and_100()
	{
		LevelTests.Play("Dust2", 1, 3);
		Transform player = LevelTests.Player().transform;
		Transform trigger = GameObject.Find("ZombieTrigger").transform;
		Transform crate = trigger.Find("Crate");
		Vector3 crateAt = crate.position;
		player.position = trigger.position;

		// Facing the player, it walks at its level's speed: 1.4 + 0.1 x 3 = 1.7 a second.
		Host.Run(1.5f);
		Transform first = LevelTests.Enemies().First(e => e.GetComponent<Zombie>() != null).transform;
		Vector3 from = first.position;
		Host.Frame();
		Assert.Equal(1.7f * Time.deltaTime, Vector3.Distance(from, first.position), 3);

		// The trigger's zombie walks up, pushing the crate on its way, and strikes within 1.7 (Fire,
		// 6.8 at level 3); one shot kills it for 50 and leaves its body.
		GameObject zombie = Striker(5 + 3 * 0.6f, Near<Zombie>(1.7f));
		Assert.True(Vector3.Distance(crate.position, crateAt) > 1);
		Vector3 at = ShootDead(zombie);
		Assert.Equal(1, Zombie.killNum);
		Assert.Equal(50, Level.scoreInThisLevel);
		Assert.Equal("+50$", Text("l2"));
		Assert.True(Vector3.Distance(at, GameObject.Find("Body(Clone)").transform.position) < 0.1f);
		// One with no dead replacement to leave goes all the same.
		foreach (GameObject other in LevelTests.Enemies().Where(e => e.GetComponent<Zombie>() != null))
		{
			other.GetComponent<Zombie>().deadReplacement = null;
			LevelTests.Kill(other);
		}
		Host.Frame();
		Assert.DoesNotContain(LevelTests.Enemies(), e => e.GetComponent<Zombie>() != null);

		// A walking zombie of the level's waves chases the player and strikes (ShootTrue, 7 at level
		// 3); shot, it dies for 100 and its body goes after 5 s.
		GameObject walker = Striker(7, Near<ZombieCanWalk>(2));
		int score = Level.scoreInThisLevel;
		ShootDead(walker);
		Assert.Equal(1, ZombieCanWalk.killNum);
		Assert.Equal(score + 100, Level.scoreInThisLevel);
		Assert.Equal("+100$", Text("l1"));
		Host.Run(5);
		Assert.False(walker);
	}

	[Fact]
	public void Rule_a_soldier_strafes_turning_one_way_then_back_moving_forward_and_stays_upright()
	{
		// The player stands 2 higher than the soldiers.
		LevelTests.Play("Dust2", 1, 1);
		LevelTests.Player().transform.position = new Vector3(0, 2, 0);
		Transform soldier = LevelTests.Enemies().First(e => e.GetComponent<EnemyPerson>() != null).transform;
		List<int> halves = new List<int>();
		while (Time.time < 13)
		{
			Vector3 at = soldier.position;
			float yaw = soldier.eulerAngles.y;
			Host.Frame();
			Assert.Equal(0, Mathf.DeltaAngle(0, soldier.eulerAngles.x), 2);

			// The strafe turns 120 degrees a second, first to the right at 5 a second, then to the
			// left at 6, each step along the way it faces.
			float turn = Mathf.DeltaAngle(yaw, soldier.eulerAngles.y);
			if (Math.Abs(Math.Abs(turn) - 4) < 0.01f)
			{
				Vector3 step = soldier.forward * (turn > 0 ? 5 : 6) * Time.deltaTime;
				Assert.True(Vector3.Distance(at + step, soldier.position) < 0.001f);
				if (halves.Count == 0 || halves.Last() != Math.Sign(turn))
				{
					halves.Add(Math.Sign(turn));
				}
			}
		}
		Assert.Equal(new[] { 1, -1 }, halves);
	}

	[Fact]
	public void Rule_a_robot_that_shoots_while_it_chases_fires_its_whole_shot()
	{
		// A shot that a robot begins on the move, in its chase, plays on to its muzzle flash at 0.2 s.
		LevelTests.Play("Dust2", 1, 1);
		Func<GameObject, bool> shooting = e => e && e.GetComponent<EnemyRobot>() != null && e.GetComponent<Animation>().IsPlaying("shoot");
		GameObject robot = null;
		while (robot == null && Time.time < 20)
		{
			GameObject[] enemies = LevelTests.Enemies().Where(e => !shooting(e)).ToArray();
			Vector3[] at = enemies.Select(e => e.transform.position).ToArray();
			Host.Frame();
			robot = enemies.Where((e, i) => shooting(e) && Vector3.Distance(e.transform.position, at[i]) > 0).FirstOrDefault();
		}
		Assert.NotNull(robot);
		RunUntil(() => robot.transform.Find("shootEffect").GetComponent<MeshRenderer>().enabled, 0.25f);
	}

	[Fact]
	public void Rule_only_damage_above_1000_is_a_headshot_for_150()
	{
		// Soldiers or robots, then the trigger's zombies: 1000 scores 100 or 50, 1001 scores 150.
		LevelTests.Play("Dust2", 1, 1);
		LevelTests.Player().transform.position = GameObject.Find("ZombieTrigger").transform.position;
		Host.Frame();
		GameObject[] soldiers = LevelTests.Enemies().Where(e => e.GetComponent<Zombie>() == null).ToArray();
		GameObject[] zombies = LevelTests.Enemies().Where(e => e.GetComponent<Zombie>() != null).ToArray();
		int[] scores = { 100, 150, 50, 150 };
		GameObject[] targets = { soldiers[0], soldiers[1], zombies[0], zombies[1] };
		for (int i = 0; i < 4; i++)
		{
			int before = Level.scoreInThisLevel;
			LevelTests.Kill(targets[i], i % 2 == 0 ? 1000 : 1001);
			Assert.Equal(before + scores[i], Level.scoreInThisLevel);
		}
		Host.Frame();
		Assert.Equal(2, Level.theLevel.headShootNum);
		Assert.Equal("+150$", Text("l3"));
	}

	[Fact]
	public void Rule_the_same_roll_misses_at_level_1_and_hits_at_level_45_with_its_damage()
	{
		// A soldier hits below (int)((25 + 0.65 level) x factor) percent: 15 at level 1, 65 at level
		// 45, for (int)(5 + level x factor): 5, 59. The seeded roll is 24.
		int[] levels = { 1, 45 };
		float[] lost = { 0, 59 };
		for (int i = 0; i < 2; i++)
		{
			LevelTests.Play("Dust2", 1, levels[i]);
			Host.Frame();
			float before = Fps().hitPoints;
			UnityEngine.Random.seed = 1;
			LevelTests.Enemies().First(e => e.GetComponent<EnemyPerson>() != null).SendMessage("Attack", true);
			Assert.Equal(before - lost[i], Fps().hitPoints);
		}
	}

	[Fact]
	public void Rule_the_level_clears_only_after_the_last_wave_with_every_counter_at_0()
	{
		PlayerPrefs.SetInt("blockIDMap1", 3);
		LevelTests.Play("Dust2", 1, 3);
		Host.Frame();

		// Before the last wave, killing all that have appeared clears nothing.
		foreach (GameObject enemy in LevelTests.Enemies())
		{
			LevelTests.Kill(enemy);
		}
		Assert.False(Level.theLevel.isLevelUp);

		// After it, the soldiers and robots die first while a walking zombie lives: its death clears.
		RunUntil(() => Level.theLevel.isEnemyAllAppear, 20);
		Host.Frame();
		GameObject[] walkers = LevelTests.Enemies().Where(e => e.GetComponent<ZombieCanWalk>() != null).ToArray();
		Assert.NotEmpty(walkers);
		foreach (GameObject enemy in LevelTests.Enemies().Except(walkers))
		{
			LevelTests.Kill(enemy);
		}
		Assert.False(Level.theLevel.isLevelUp);
		foreach (GameObject enemy in walkers)
		{
			LevelTests.Kill(enemy);
		}
		Assert.True(Level.theLevel.isLevelUp);
		Assert.Equal(4, PlayerPrefs.GetInt("blockIDMap1", 1));
	}
}
