// The start: does the engine's part and no more. It sets the build's scene list and the screen,
// builds the main menu and the level scenes from the game's scripts, wired as the editor would wire
// them, runs their frames and raises the few events a player causes there.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnitySteer.Behaviors;

/// <summary>
/// Plays the engine's scene loader: Application.LoadLevel calls back into Menu or Level after
/// destroying the old scene's objects.
/// </summary>
public static class Scenes
{
	public static void Setup()
	{
		Application.scenes = new[] { "MainMenu", "1", "2", "3" };
		// Every name other than "MainMenu" builds the same Level layout, so levels "1", "2" and
		// "3" differ only in what the scripts read from Application.
		Application.buildScene = name => { if (name == "MainMenu") Menu(); else Level(); };
		Screen.width = 800;
		Screen.height = 480;
	}

	/// <summary>
	/// The GameObject constructor registers each object in Engine.objects; removing it keeps the
	/// template out of frames and out of GameObject.Find, so it only serves Instantiate, whose
	/// clones are registered.
	/// </summary>
	static GameObject Prefab(string name)
	{
		var go = new GameObject(name);
		Engine.objects.Remove(go);
		return go;
	}

	static T Add<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	/// <summary>
	/// Parented with localPosition zero, so in the stub's position the label sits at the canvas
	/// centre.
	/// </summary>
	static Text Label(RectTransform canvas, string name, string text)
	{
		var label = Add<Text>(name);
		label.transform.parent = canvas;
		label.text = text;
		return label;
	}

	static GameObject[] Menus(RectTransform canvas, params string[] names)
	{
		var menus = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
			menus[i] = Label(canvas, names[i], names[i]).gameObject;
		// Runs before any script of the scene has its Awake, because scripts only start on the
		// next Engine.Frame.
		GameManager.SelectMenuWithIndex(menus, 0);
		return menus;
	}

	static RectTransform Canvas()
	{
		var canvas = new GameObject("Canvas").AddComponent<RectTransform>();
		// Integer halves: 800 / 2 = 400 and 480 / 2 = 240, so the canvas sits at (400, 240) and
		// local marker points are measured from the screen centre.
		canvas.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		return canvas;
	}

	static void Menu()
	{
		var canvas = Canvas();
		var manager = Add<MenuManager>("MenuManager");
		manager.menus = Menus(canvas, "Main Menu", "Level Select");
		manager.gameObject.AddComponent<GoogleAdsManager>().adUnitId = "banner";
		var ads = manager.gameObject.AddComponent<AdColonyAds>();
		ads.AppID = "app";
		ads.zoneID = "zone";
		// One free lock for each of levels 2 and 3; the paid lock guards level 3 as well, with
		// Type.Paid.
		for (int level = 2; level <= 3; level++)
			Add<ProgressManager>("Lock " + level).myLevelIndex = level;
		var paid = Add<ProgressManager>("Paid Lock");
		paid.myType = ProgressManager.Type.Paid;
		paid.myLevelIndex = 3;
		// A bare object the menu camera turns to face.
		var ship = new GameObject("sample ship");
		ship.transform.position = new Vector3(5, 0, 20);
		Add<MenuCameraScript>("Main Camera").player = ship.transform;
		var story = Add<AutoType>("Story");
		story.text = Label(canvas, "Story Text", "The fleet is gone. Only you are left.");
		// The story hides its own label once it has been typed.
		story.selfDestruct = story.text.gameObject;
		story.letterPause = 0.05f;
		story.selfDestructTime = 2;
	}

	static void Level()
	{
		var canvas = Canvas();
		var manager = Add<GameManagerLevel1>("GameManager");
		// bannerView is static and created only on the first Awake of the run, so this adUnitId
		// matters only when no menu was built before.
		manager.gameObject.AddComponent<GoogleAdsManager>().adUnitId = "banner";
		manager.menus = Menus(canvas, "In Game", "Pause", "Level Failed", "Level Complete");
		manager.score = Label(canvas, "Score", "");
		manager.loadingAdWindow = Label(canvas, "Loading Ad", "Loading...").gameObject;
		manager.continueButton = Label(canvas, "Continue", "Continue").gameObject;
		// Inactive from the start, so GameObject.Find cannot reach them; only the manager's fields
		// hold them.
		manager.loadingAdWindow.SetActive(false);
		manager.continueButton.SetActive(false);
		manager.targetLevelStats = 10;
		// One template shared by player and enemy; each death adds an "Explosion(Clone)".
		var explosion = Prefab("Explosion");

		var player = Add<HealthAndStats>("Spaceship");
		player.isEnemy = false;
		player.explosionEffect = explosion;
		player.healthBar = Add<Image>("Health Bar");
		player.healthBar.transform.parent = canvas;
		player.gameObject.tag = "Player";
		// Physics.SphereCast only sees active objects with a Collider; this one has radius 1.
		player.gameObject.AddComponent<Collider>();
		manager.player = player.gameObject;
		var camera = Add<Camera>("Main Camera");
		camera.transform.parent = player.transform;
		// A child 2 up and 10 behind the ship; position adds the parent's, so the camera follows
		// the ship.
		camera.transform.localPosition = new Vector3(0, 2, -10);

		var enemy = Add<EnemyPursuitScript>("Enemy");
		enemy.transform.position = new Vector3(0, 0, 80);
		// At z 80 facing the origin, so forward is (0, 0, -1) and the enemy starts 80 from the
		// player.
		enemy.transform.LookAt(player.transform.position);
		var stats = enemy.gameObject.AddComponent<HealthAndStats>();
		stats.hitPoints = 50;
		stats.explosionEffect = explosion;
		enemy.gameObject.AddComponent<Collider>();
		enemy.gameObject.AddComponent<AudioSource>();
		enemy.radius = 2;
		enemy.fireRate = 1;
		enemy.sTimer = 5;
		// Two mounts, 1 to each side and 2 ahead; each volley clones the shot once per mount.
		enemy.weaponMountPoints = new[] { new Vector3(-1, 0, 2), new Vector3(1, 0, 2) };
		// The template is out of Engine.objects, so it never moves; only its clones fly.
		enemy.laserShotPrefab = Prefab("Laser Shot").AddComponent<SU_LaserShot>().transform;
		enemy.soundEffectFire = new AudioClip();
		enemy.sPursuiter = enemy.gameObject.AddComponent<SteerForPursuit>();
		enemy.sPursuiter.Quarry = player.transform;
		enemy.sWanderer = enemy.gameObject.AddComponent<SteerForWander>();
		// Pursuit starts on and wander off; EnemyPursuitScript swaps the two, with sTimer 5 s.
		enemy.sWanderer.enabled = false;
		enemy.sTether = enemy.gameObject.AddComponent<SteerForTether>();
		var marker = enemy.gameObject.AddComponent<OnScreenPositionIndicator>();
		marker.indicatorGO = Add<Image>("Enemy Marker").gameObject;
		marker.indicatorGO.transform.parent = canvas;
		marker.playerGO = player.gameObject;

		var asteroid = Add<AsteroidCollisionHandler>("Asteroid");
		asteroid.transform.position = new Vector3(-20, 0, 40);
		// Radius 5, at (-20, 0, 40), away from the ship's start.
		asteroid.gameObject.AddComponent<Collider>().radius = 5;
		var pickup = Add<PickUpScript>("Pickup");
		pickup.gameObject.AddComponent<Collider>();
		// The tests bound the pickup's distance from the player by 30 along each axis.
		pickup.rangeFactor = 30;
		pickup.particleOnTrigger = Prefab("Pickup Particle");
		pickup.playerGO = player.gameObject;
		var mission = Add<LevelMissionManager>("Mission Gate");
		mission.transform.position = new Vector3(0, 0, 200);
		// Far ahead at z 200 with radius 10; the run reaches it by SendMessage, not by flying.
		mission.gameObject.AddComponent<Collider>().radius = 10;
	}
}

public static class Program
{
	/// <summary>
	/// Fixed 0.1 s frames until the sum reaches seconds; Run(0.1f) is one frame, and float rounding
	/// of t can change the count by one.
	/// </summary>
	public static void Run(float seconds)
	{
		for (float t = 0; t < seconds; t += 0.1f)
			Engine.Frame(0.1f);
	}

	static void Show(string what)
	{
		Console.WriteLine("> " + what);
	}

	public static void Main()
	{
		Scenes.Setup();
		// Builds the menu synchronously; its scripts start in the first frame of Run.
		Application.LoadLevel("MainMenu");
		Run(1);
		var menu = GameObject.Find("MenuManager").GetComponent<MenuManager>();
		// The indexer throws if the menu sent no notification with id 1.
		Show("Reminder: " + LocalNotification.pending[1]);
		Show("Story so far: " + GameObject.Find("Story Text").GetComponent<Text>().text);
		// The casts use Object's bool: false when Find returns null for a lock that is hidden or
		// gone.
		Show("Locks: level 2 " + (bool)GameObject.Find("Lock 2") + ", paid " + (bool)GameObject.Find("Paid Lock"));
		menu.UIShare();
		menu.UIMoreApps();
		// Index 1 of the scene list is "1", built through Level.
		menu.UILoadLevel(1);

		Run(3);
		var level = GameManagerLevel1.instance;
		var player = level.player;
		// loadedLevelName is scenes[loadedLevel].
		Show("Level " + Application.loadedLevelName + ", score " + level.score.text + ", banner shown " + GoogleAdsManager.bannerView.shown);
		var enemy = GameObject.Find("Enemy");
		Show("Enemy at distance " + Vector3.Distance(enemy.transform.position, player.transform.position) + ", marker alpha " + GameObject.Find("Enemy Marker").GetComponent<Image>().color.a);
		// No physics runs, so triggers and collisions are sent by hand; SendMessage calls the
		// method on each enabled script of the object.
		GameObject.Find("Pickup").SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
		GameObject.Find("Asteroid").SendMessage("OnCollisionEnter", new Collision { gameObject = player });
		// 50 equals the enemy's hitPoints, enough to kill it.
		enemy.GetComponent<HealthAndStats>().InputDamage(50);
		// One frame lets the score text and health bar refresh.
		Run(0.1f);
		Show("Pickup and kill: score " + level.score.text + ", enemy shown " + enemy.activeSelf + ", health bar " + level.player.GetComponent<HealthAndStats>().healthBar.fillAmount);
		// Indexes follow the Menus order in Level: 0 In Game, 1 Pause, 2 Level Failed, 3 Level
		// Complete.
		level.UIPauseMenu(1);
		Show("Paused: time scale " + Time.timeScale + ", banner shown " + GoogleAdsManager.bannerView.shown);
		level.UIinGameMenu(0);
		GameObject.Find("Mission Gate").SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
		Show("Mission done: complete menu shown " + level.menus[3].activeSelf + ", unlocked level " + PlayerPrefs.GetInt("LevelIndex"));
	}
}
