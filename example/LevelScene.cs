using UnityEngine;

/// <summary>
/// Builds the level scenes "Dust2" (map 1) and "Village" (map 2): one builder, each map with its own
/// spawn points and waypoints. Only what the level scripts look up or link is built, with blank
/// placeholders for art and sound. The player stands at the origin facing +z.
/// </summary>
public static class LevelScene
{
	/// <summary>
	/// Set by tests: the level is built with LeftControl disabled, so that its Start, the package
	/// check that refuses this build and quits, never runs.
	/// </summary>
	public static bool withoutPackageCheck;

	// The player's layer, the enemies' layer, and a layer that no collider uses: the soldiers' and
	// robots' sight (blocksVision) is blocked by nothing, and the guns' rays skip the player.
	const int playerLayer = 8;
	const int enemyLayer = 10;
	const int emptyLayer = 14;

	public static void Register()
	{
		Host.Register("Dust2", () => Build(
			new[] { Ground(0, 12), Ground(10, 22), Ground(-25, 20), Ground(30, -30), Ground(-40, 45) },
			new[] { Ground(5, 15), Ground(-10, 10), Ground(15, -5) }));
		Host.Register("Village", () => Build(
			new[] { Ground(6, 10), Ground(-15, 15), Ground(20, -18), Ground(-30, -25), Ground(25, 20) },
			new[] { Ground(0, 20), Ground(-12, -8), Ground(10, 8) }));
	}

	static void Build(Vector3[] spawns, Vector3[] waypoints)
	{
		// The ad object comes along from Welcome; a level loaded directly has none. It goes first, so
		// that its Start makes the banner before Level's Start hides it.
		if (GameObject.FindGameObjectWithTag("Ad") == null)
		{
			Obj("Ad", null, "Ad").AddComponent<GoogleMobileAdsDemoScript>();
		}
		GameObject panel = Obj("Panel", null);

		// HUD, in the 800 x 480 NGUI layout centred on 0.
		BStop stop = Obj("BStop", panel).AddComponent<BStop>();
		Sound(stop.gameObject);
		stop.stopPanel = PausePanel();
		InputItem fire = Button("BFire", panel, new Vector3(300, -150, 0));
		InputItem zoom = Button("BZoom", panel);
		InputItem use = Button("BUse", panel);
		UISprite crosshair = Obj("Crosshair", panel).AddComponent<UISprite>();
		GameObject reticle = Obj("PickUpReticle", panel);
		reticle.AddComponent<UISprite>();
		reticle.SetActive(false);

		GameObject left = Obj("LeftControl", panel);
		LeftControl stick = left.AddComponent<LeftControl>();
		stick.theLeftButtonTransfrom = Obj("LeftButton", left).transform;
		stick.theLeftButtonTransfrom.gameObject.AddComponent<UISprite>();
		stick.horizontal = left.AddComponent<InputItem>();
		stick.vetical = left.AddComponent<InputItem>();
		stick.theAxis = Label("Axis", panel);
		stick.enabled = !withoutPackageCheck;

		GameObject right = Obj("RightControl", panel);
		RightControl look = right.AddComponent<RightControl>();
		look.fireButton = fire.transform;
		look.horizontal = right.AddComponent<InputItem>();
		look.vetical = right.AddComponent<InputItem>();

		GameObject coin = new GameObject("CoinLabel");
		coin.AddComponent<UILabel>();
		coin.AddComponent<CoinLabel>();
		Obj("ScoreLabel", panel).AddComponent<ScoreLabel>().coinLabel = Host.Prefab(coin).transform;

		// The player, the main camera at its eye, and the gun under the camera.
		GameObject player = Obj("Player", null, "Player");
		player.layer = playerLayer;
		Col(player, 0.4f);
		player.AddComponent<FPSRigidBodyWalker>();
		player.AddComponent<Ironsights>();
		player.AddComponent<AudioSource>();
		Obj("theTarget", player);
		GameObject cam = Obj("Main Camera", player, "MainCamera", new Vector3(0, 0.9f, 0));
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraKick>().playerObj = player;
		GameObject weapons = Obj("Weapons", cam);
		GameObject[] order = { Obj("Pistol", weapons), Obj("AK47", weapons), Obj("ShotGun", weapons) };
		for (int i = 0; i < order.Length; i++)
		{
			WeaponBehavior weapon = order[i].AddComponent<WeaponBehavior>();
			weapon.theCrosshair = crosshair;
			weapon.fireInput = fire;
			weapon.hitMask = ~(1 << playerLayer);
			// The pick-ups' guns (weaponOrder 1 and 2) are not held yet: inactive, so they never fire.
			weapon.haveWeapon = i == 0;
			order[i].SetActive(i == 0);
		}
		weapons.AddComponent<PlayerWeapons>().weaponOrder = order;

		FPSPlayer fps = player.AddComponent<FPSPlayer>();
		fps.weaponObj = weapons;
		fps.children = new[] { weapons };
		fps.levelLoadFadeObj = Prefab<LevelLoadFade>("LevelLoadFade");
		fps.painFadeObj = Prefab<PainFade>("PainFade");
		fps.myZoom = zoom;
		fps.myUse = use;
		fps.myPickUpReticle = reticle;
		fps.rayMask = ~(1 << playerLayer);
		fps.pauseGame = KeyCode.P;
		fps.enterBulletTime = KeyCode.B;
		fps.restartScene = KeyCode.R;
		fps.exitGame = KeyCode.X;
		fps.painLittle = new AudioClip("painLittle");
		fps.painBig = new AudioClip("painBig");
		fps.die = new AudioClip("playerDie");
		fps.enterBulletTimeFx = new AudioClip("bulletTimeOn");
		fps.exitBulletTimeFx = new AudioClip("bulletTimeOff");

		// The level: its enemies, spawn points, labels, bars, panels and sounds.
		GameObject levelObj = Obj("Level", null, "Level");
		levelObj.AddComponent<AudioSource>();
		Level level = levelObj.AddComponent<Level>();
		Transform body = Prefab<DeadZombie>("Body").transform;
		level.theEnemy = new[] { Soldier(body), Robot(body) };
		level.zombieEnemy = new[] { WalkingZombie() };
		level.EnemyBornPoses = Points("EnemyBornPos", null, spawns);
		level.theTimeLabel = Label("TimeLabel", panel);
		level.levelLabel = Label("LevelLabel", panel);
		level.theSlider = Obj("LifeBar", panel).AddComponent<UISlider>();
		GameObject bar = Obj("EnemyLifeBar", panel);
		Obj("Foreground", bar).AddComponent<UISprite>();
		Obj("Background", bar).AddComponent<UISprite>();
		level.enemyLifeBar = bar.AddComponent<UISlider>();
		level.player = player;
		level.failPanel = OverPanel("FailPanel");
		level.winPanel = OverPanel("WinPanel");
		level.failSound = new AudioClip("fail");
		level.winSound = new AudioClip("win");
		level.theRandomSound = new[] { new AudioClip("ambience") };
		level.headHitSound = new AudioClip("headShot");
		Points("WayPoint", null, waypoints, "WayPoint");

		// Props: the zombie triggers (one turned on), the gun pick-ups.
		GameObject zombie = Zombie(body);
		GameObject choose = Obj("ChooseTrigger", null);
		choose.AddComponent<ChooseTrigger>().triggers = new[]
		{
			ZombieTrigger(choose, Ground(0, -15), zombie),
			ZombieTrigger(choose, Ground(18, -12), zombie)
		};
		GameObject gunsObj = Obj("PlaceGuns", null);
		PlaceGuns guns = gunsObj.AddComponent<PlaceGuns>();
		guns.poses = Points("GunPos", gunsObj, new[] { new Vector3(-2, 0.9f, 0), new Vector3(2, 0.9f, 0), new Vector3(0, 0.9f, -2), Ground(-8, -12), Ground(12, -6) });
		guns.guns = new[] { GunPickup("AK47Pickup", 1), GunPickup("ShotGunPickup", 2) };
	}

	static Vector3 Ground(float x, float z)
	{
		return new Vector3(x, 0, z);
	}

	static GameObject Obj(string name, GameObject parent, string tag = "Untagged", Vector3 localPosition = default(Vector3))
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = localPosition;
		return go;
	}

	static Transform[] Points(string name, GameObject parent, Vector3[] positions, string tag = "Untagged")
	{
		Transform[] points = new Transform[positions.Length];
		for (int i = 0; i < positions.Length; i++)
		{
			points[i] = Obj(name, parent, tag, positions[i]).transform;
		}
		return points;
	}

	static Collider Col(GameObject go, float radius)
	{
		Collider col = go.AddComponent<Collider>();
		col.radius = radius;
		return col;
	}

	static UILabel Label(string name, GameObject parent)
	{
		return Obj(name, parent).AddComponent<UILabel>();
	}

	static void Sound(GameObject button)
	{
		button.AddComponent<UIButtonSound>().audioClip = new AudioClip("click");
	}

	/// <summary>A HUD button (BFire) with its own InputItem.</summary>
	static InputItem Button(string name, GameObject parent, Vector3 localPosition = default(Vector3))
	{
		GameObject go = Obj(name, parent, "Untagged", localPosition);
		InputItem input = go.AddComponent<InputItem>();
		go.AddComponent<BFire>().theInput = input;
		return input;
	}

	static GameObject Prefab<T>(string name) where T : Component, new()
	{
		GameObject go = new GameObject(name);
		go.AddComponent<T>();
		return Host.Prefab(go);
	}

	static AnimationEvent Event(float time, string function)
	{
		return new AnimationEvent { time = time, functionName = function };
	}

	static AnimationClip AddClip(Animation anim, string name, float length, params AnimationEvent[] events)
	{
		AnimationClip clip = new AnimationClip(name, length);
		foreach (AnimationEvent e in events)
		{
			clip.AddEvent(e);
		}
		anim.AddClip(clip, name);
		return clip;
	}

	/// <summary>Legacy clips idle, walk, run (loops) and shoot, for the robot and Zombie.</summary>
	static void Clips(GameObject go, params AnimationEvent[] shootEvents)
	{
		Animation anim = go.AddComponent<Animation>();
		AddClip(anim, "idle", 1f);
		AddClip(anim, "walk", 1f);
		AddClip(anim, "run", 0.7f);
		AddClip(anim, "shoot", 0.5f, shootEvents);
	}

	/// <summary>What every enemy prefab has: collider, sound, nav agent, life bar spot, hit roller.</summary>
	static GameObject Enemy(string name, bool characterController)
	{
		GameObject go = new GameObject(name);
		go.layer = enemyLayer;
		Collider col = characterController ? go.AddComponent<CharacterController>() : go.AddComponent<Collider>();
		col.radius = 1f;
		go.AddComponent<AudioSource>();
		go.AddComponent<NavMeshAgent>();
		Obj("LifeBarPos", go, "Untagged", new Vector3(0, 2.2f, 0));
		go.AddComponent<SporadicAnimation>();
		return go;
	}

	static GameObject MuzzleFlash(GameObject enemy)
	{
		GameObject flash = Obj("shootEffect", enemy);
		flash.AddComponent<MeshRenderer>();
		flash.AddComponent<EnemyGunEffect>();
		return flash;
	}

	static GameObject Soldier(Transform body)
	{
		GameObject go = Enemy("Soldier", false);
		EnemyPerson person = go.AddComponent<EnemyPerson>();
		person.blocksVision = 1 << emptyLayer;
		person.deadReplacement = body;
		person.shootEffect = MuzzleFlash(go);
		person.shootSound = new AudioClip("soldierShot");
		person.hitSound = new AudioClip("soldierHit");
		person.dieSound = new AudioClip("soldierDie");
		AnimatorController ctl = new AnimatorController();
		ctl.AddState("Base Layer.stand_idle", 1f, true);
		ctl.AddState("Base Layer.crouch_idle", 1f, true);
		ctl.AddState("Base Layer.run", 0.7f, true);
		ctl.AddState("Base Layer.reload", 1.5f, false, "Base Layer.stand_idle", Event(1.5f, "CloseReload"));
		ctl.AddState("Base Layer.shoot", 0.5f, false, "Base Layer.stand_idle", Event(0.1f, "ShootTrue"), Event(0.4f, "StopShoot"));
		ctl.defaultState = "Base Layer.stand_idle";
		ctl.BoolEnters("isCrouch", "Base Layer.crouch_idle");
		ctl.BoolEnters("isReload", "Base Layer.reload");
		ctl.BoolEnters("shoot", "Base Layer.shoot");
		foreach (string die in new[] { "leftDie", "rightDie", "backDie" })
		{
			ctl.AddState("Base Layer." + die, 1.2f, false);
			ctl.BoolEnters(die, "Base Layer." + die);
		}
		go.AddComponent<Animator>().controller = ctl;
		return Host.Prefab(go);
	}

	static GameObject Robot(Transform body)
	{
		GameObject go = Enemy("Robot", false);
		EnemyRobot robot = go.AddComponent<EnemyRobot>();
		robot.blocksVision = 1 << emptyLayer;
		robot.deadReplacement = body;
		robot.shootEffect = MuzzleFlash(go);
		robot.shootSound = new AudioClip("robotShot");
		robot.hitSound = new AudioClip("robotHit");
		robot.dieSound = new AudioClip("robotDie");
		Clips(go, Event(0.2f, "ShootTrue"));
		return Host.Prefab(go);
	}

	static GameObject WalkingZombie()
	{
		GameObject go = Enemy("ZombieCanWalk", false);
		ZombieCanWalk walker = go.AddComponent<ZombieCanWalk>();
		walker.attackSound = new AudioClip("zombieAttack");
		walker.hitSound = new AudioClip("zombieHit");
		walker.dieSound = new AudioClip("zombieDie");
		AnimatorController ctl = new AnimatorController();
		ctl.AddState("Base Layer.stand_idle", 1f, true);
		ctl.AddState("Base Layer.attack", 0.8f, false, "Base Layer.stand_idle", Event(0.4f, "ShootTrue"));
		ctl.defaultState = "Base Layer.stand_idle";
		ctl.BoolEnters("shoot", "Base Layer.attack");
		foreach (string die in new[] { "dieA", "dieB" })
		{
			ctl.AddState("Base Layer." + die, 1.5f, false);
			ctl.BoolEnters(die, "Base Layer." + die);
		}
		go.AddComponent<Animator>().controller = ctl;
		return Host.Prefab(go);
	}

	/// <summary>The trigger zombie: it checks that its line of sight hits the player itself.</summary>
	static GameObject Zombie(Transform body)
	{
		GameObject go = Enemy("Zombie", true);
		Zombie zombie = go.AddComponent<Zombie>();
		zombie.searchMask = 1 << playerLayer;
		zombie.deadReplacement = body;
		zombie.hitSound = new AudioClip("zombieHit");
		zombie.dieSound = new AudioClip("zombieDie");
		Clips(go);
		return Host.Prefab(go);
	}

	/// <summary>
	/// An inactive trigger that spawns the zombie at its two born poses, with a loose crate (a
	/// rigidbody) in the way of the first one, for it to push.
	/// </summary>
	static GameObject ZombieTrigger(GameObject parent, Vector3 position, GameObject zombie)
	{
		GameObject go = Obj("ZombieTrigger", parent, "Untagged", position);
		Col(go, 3f).isTrigger = true;
		ZombieTrigger trigger = go.AddComponent<ZombieTrigger>();
		trigger.zombie = zombie;
		trigger.zombieBornPoses = Points("ZombieBornPos", go, new[] { Ground(-5, -6), Ground(5, -6) });
		GameObject crate = Obj("Crate", go, "Untagged", Ground(-2.5f, -3));
		Col(crate, 0.5f);
		crate.AddComponent<Rigidbody>();
		go.SetActive(false);
		return go;
	}

	static GameObject GunPickup(string name, int weaponNumber)
	{
		GameObject go = new GameObject(name);
		go.tag = "Usable";
		Col(go, 0.3f);
		go.AddComponent<WeaponPickup>().weaponNumber = weaponNumber;
		return Host.Prefab(go);
	}

	/// <summary>The win or fail panel: title and reward, three stars, the kill count and OK.</summary>
	static GameObject OverPanel(string name)
	{
		GameObject go = new GameObject(name);
		GameObject ani = Obj("OverPanelAni", go);
		Label("MoneyRewards", ani);
		Label("Title", ani);
		for (int i = 1; i <= 3; i++)
		{
			GameObject star = Obj("Star" + i, go);
			star.AddComponent<UISprite>().enabled = false;
			star.AddComponent<StartL>();
		}
		Label("KillNum", go).gameObject.AddComponent<KillNum>();
		Obj("BOk", go).AddComponent<BOk>();
		return Host.Prefab(go);
	}

	/// <summary>The pause panel: its opening clip stops the game at its end; the closing one removes it.</summary>
	static GameObject PausePanel()
	{
		GameObject go = new GameObject("PausePanel");
		go.AddComponent<PausePanel>();
		Animation anim = go.AddComponent<Animation>();
		anim.clip = AddClip(anim, "OpenPausePanel", 0.5f, Event(0.5f, "StopGmae"));
		AddClip(anim, "ClosePausePanel", 0.5f, Event(0.5f, "BackFinish"));
		GameObject cancel = Obj("BCancel", go);
		Sound(cancel);
		cancel.AddComponent<BCancel>();
		Obj("BQuite", go).AddComponent<BQuite>();
		return Host.Prefab(go);
	}
}
