/*
 * Drives the example's scenes the way a player would: each test loads a scene through
 * Application.LoadLevel, advances it with Engine.Frame or Program.Run, then calls the scripts' UI
 * methods, sends trigger and collision messages by hand, and asserts on the engine's and the
 * services' static state. The constructor restores only prefs, time scale, ad availability and the
 * scene list before each test. Counters and lists in the service classes keep growing across
 * tests, so tests compare against a value read first, or read the last entry.
 */
using System.IO;
using System.Reflection;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/jobs.md, then the rules and branches they rest on. The scenes are the
// example's; the engine's state is static, so the tests run one at a time.
public class JobTests
{
	/// <summary>
	/// xUnit builds a new instance per test, so this runs before each one.
	/// LocalNotification.pending, SocialNetworks.shared and the video counters are not reset here.
	/// </summary>
	public JobTests()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Chartboost.hasVideo = AdColony.hasVideo = true;
		Scenes.Setup();
	}

	/// <summary>
	/// One 0.1 s frame runs passes 0, 1 and 2, so every script in the new scene gets its Awake, its
	/// Start and one Update before the holder is looked up.
	/// </summary>
	static T Open<T>(string scene, string holder)
	{
		Application.LoadLevel(scene);
		Engine.Frame(0.1f);
		return GameObject.Find(holder).GetComponent<T>();
	}

	static GameManagerLevel1 Level(string scene = "1")
	{
		return Open<GameManagerLevel1>(scene, "GameManager");
	}

	/// <summary>
	/// GameObject.Find skips inactive objects, so this throws a NullReferenceException for a hidden
	/// or missing object instead of returning null.
	/// </summary>
	static T Find<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>
	/// Counts inactive objects too, by exact name; Instantiate names clones with the suffix
	/// "(Clone)".
	/// </summary>
	static int Count(string name)
	{
		return Engine.objects.FindAll(o => o.name == name).Count;
	}

	[Fact]
	public void MenuLeavesOneReminderDueInThreeDays()
	{
		Open<MenuManager>("MainMenu", "MenuManager");
		// The menu writes pending[1] on each load, overwriting the old entry, so the static
		// dictionary still holds one entry after many menu loads; 259200 s is 3 × 24 × 3600, and
		// the stub puts the delay first.
		var reminder = Assert.Single(LocalNotification.pending);
		Assert.Equal(1, reminder.Key);
		Assert.StartsWith("259200 ", reminder.Value);
		Assert.EndsWith(": Lets Destroy some Feeka's", reminder.Value);
	}

	[Fact]
	public void MenuButtonsShareOpenAndLoad()
	{
		var menu = Open<MenuManager>("MainMenu", "MenuManager");
		menu.UIShare();
		// shared keeps every share of the run, so only the newest entry, [^1], belongs to this
		// test.
		Assert.Contains(" https://play.google.com/store/apps/details?id=", SocialNetworks.shared[^1]);
		menu.UIMoreApps();
		Assert.StartsWith("https://play.google.com/store/apps/developer?id=", Application.openedURL);
		menu.UILoadLevel(2);
		Assert.Equal("2", Application.loadedLevelName);
	}

	[Fact]
	public void LocksOpenWithProgressAndPayment()
	{
		Open<MenuManager>("MainMenu", "MenuManager");
		Assert.NotNull(GameObject.Find("Lock 2"));
		PlayerPrefs.SetInt("LevelIndex", 2);
		Engine.Frame(0.1f);
		// Find returns null whether the lock was hidden or destroyed, so either way passes.
		Assert.Null(GameObject.Find("Lock 2"));
		Assert.NotNull(GameObject.Find("Lock 3"));
		Assert.NotNull(GameObject.Find("Paid Lock"));
		PlayerPrefs.SetInt("IsPaid", 100);
		Engine.Frame(0.1f);
		Assert.Null(GameObject.Find("Paid Lock"));
	}

	[Fact]
	public void LoadLevelNowAgainAndLater()
	{
		// Static and not reset by the constructor, so it is cleared before the load that should
		// set it.
		Handheld.activityIndicatorStarted = false;
		Level().UILoadLevel(2);
		Assert.Equal("2", Application.loadedLevelName);
		Assert.True(Handheld.activityIndicatorStarted);
		Assert.Equal(AndroidActivityIndicatorStyle.Large, Handheld.style);
		Program.Run(1);
		var old = GameManagerLevel1.instance;
		// -1 reloads the current scene: the old manager is destroyed (its bool is false), the name
		// stays "2" and timeSinceLevelLoad restarts at 0.
		old.UILoadLevel(-1);
		Assert.False(old);
		Assert.Equal("2", Application.loadedLevelName);
		Assert.Equal(0, Time.timeSinceLevelLoad);
		// A delay of 1 s: after 0.5 s the scene is still "1", and after 1.1 s in all it is "3".
		Level("1").UILoadLevel(3, 1);
		Program.Run(0.5f);
		Assert.Equal("1", Application.loadedLevelName);
		Program.Run(0.6f);
		Assert.Equal("3", Application.loadedLevelName);
	}

	[Fact]
	public void DelayedLoadOfMissingLevelFallsBackToMainMenu()
	{
		// 9 lies outside the four-entry scene list; after the delay the game is expected to land
		// on the main menu.
		Level().UILoadLevel(9, 1);
		Program.Run(1.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	/// <summary>
	/// Exactly the menu at index is active; time scale and listener volume both equal scale (0
	/// while stopped, 1 while running), and the banner's shown flag must equal banner.
	/// </summary>
	static void AssertMenu(GameManager game, int index, float scale, bool banner)
	{
		for (int i = 0; i < game.menus.Length; i++)
			Assert.Equal(i == index, game.menus[i].activeSelf);
		Assert.Equal(scale, Time.timeScale);
		Assert.Equal(scale, AudioListener.volume);
		Assert.Equal(banner, GoogleAdsManager.bannerView.shown);
	}

	[Fact]
	public void MenusSetTimeSoundAndBanner()
	{
		var level = Level();
		level.UIPauseMenu(1);
		AssertMenu(level, 1, 0, true);
		level.UIinGameMenu(0);
		AssertMenu(level, 0, 1, false);
		level.UILevelFailMenu(2);
		AssertMenu(level, 2, 0, true);
		// Returns to the running state from the failed one, so the complete menu is checked
		// starting from time scale 1.
		level.UIinGameMenu(0);
		level.UILevelCompleteMenu(3);
		AssertMenu(level, 3, 1, false);
	}

	[Fact]
	public void ReachingTheGoalCompletesAndUnlocks()
	{
		var level = Level();
		// In scene "1" the score text does not follow targetLevelStats ("1/7" with a target of 2);
		// scene "2" shows the plain target.
		level.targetLevelStats = 2;
		level.UtilStatsSetter(1);
		// The score label changes only after a frame, while completion at the second point takes
		// effect inside UtilStatsSetter with no frame.
		Engine.Frame(0.1f);
		Assert.Equal("1/7", level.score.text);
		Assert.False(level.menus[3].activeSelf);
		level.UtilStatsSetter(1);
		Assert.True(level.menus[3].activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("LevelIndex"));
		Assert.Equal("GAProgressionStatusComplete:2", GameAnalyticsSDK.GameAnalytics.events[^1]);
	}

	[Fact]
	public void GoalKeepsHigherUnlockShowsPlainTargetAndPlaysEndAnimation()
	{
		// A higher unlock already saved must survive finishing level 2.
		PlayerPrefs.SetInt("LevelIndex", 5);
		var level = Level("2");
		Assert.Equal("0/10", level.score.text);
		level.hasAnimation = true;
		level.animationTime = 1;
		level.animationToBeHide = new[] { level.score.gameObject };
		level.animationToBeShown = new[] { level.continueButton };
		level.UtilStatsSetter(10);
		Assert.Equal(5, PlayerPrefs.GetInt("LevelIndex"));
		Assert.False(level.score.gameObject.activeSelf);
		Assert.True(level.continueButton.activeSelf);
		// animationTime is 1, so the menu loads once 1.1 s have passed.
		Program.Run(1.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void DamageKillsEnemiesAndFailsThePlayer()
	{
		var level = Level();
		var player = Find<HealthAndStats>("Spaceship");
		var enemy = Find<HealthAndStats>("Enemy");
		player.InputDamage(40);
		Engine.Frame(0.1f);
		// The bar is read after a frame; 40 damage leaves 0.6 of it, compared to 3 decimal places.
		Assert.Equal(0.6f, player.healthBar.fillAmount, 3);
		enemy.InputDamage(50);
		Assert.Equal(1, level.statsAchieved);
		Assert.False(enemy.gameObject.activeSelf);
		// Each death spawns one clone of the shared explosion template, so the count goes 1 then
		// 2.
		Assert.Equal(1, Count("Explosion(Clone)"));
		player.InputDamage(60);
		Assert.True(level.menus[2].activeSelf);
		Assert.Equal(2, Count("Explosion(Clone)"));
		level.PlayerDestroyedGO();
		Assert.False(player.gameObject.activeSelf);
		level.PlayerRespawn();
		Assert.True(player.gameObject.activeSelf);
	}

	[Fact]
	public void AsteroidVanishesEarlyThenDamages()
	{
		Level();
		var player = GameObject.Find("Spaceship");
		GameObject.Find("Asteroid").SendMessage("OnCollisionEnter", new Collision { gameObject = player });
		Assert.Null(GameObject.Find("Asteroid"));
		// Reloads the scene for a fresh asteroid and a timeSinceLevelLoad back at 0; the hit after
		// 2.5 s costs the player 25.
		Level();
		player = GameObject.Find("Spaceship");
		Program.Run(2.5f);
		GameObject.Find("Asteroid").SendMessage("OnCollisionEnter", new Collision { gameObject = player });
		Assert.Equal(75, player.GetComponent<HealthAndStats>().hitPoints);
		// Has no assert: it only checks that a collision with a non-player object throws nothing.
		GameObject.Find("Asteroid").SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find("Pickup") });
	}

	/// <summary>
	/// Per-axis box test, not a sphere: d = (30, 30, 30) passes with range 30.
	/// </summary>
	static void AssertNear(Transform pickup, Transform player, float range)
	{
		var d = pickup.position - player.position;
		Assert.True(System.Math.Abs(d.x) <= range && System.Math.Abs(d.y) <= range && System.Math.Abs(d.z) <= range);
	}

	[Fact]
	public void PickupMovesNearPlayerAndCounts()
	{
		var level = Level();
		var pickup = Find<PickUpScript>("Pickup");
		var player = GameObject.Find("Spaceship");
		AssertNear(pickup.transform, player.transform, pickup.rangeFactor);
		player.transform.position = new Vector3(500, 0, 0);
		// A trigger from the asteroid still moves the pickup next to the far player but scores
		// nothing.
		pickup.gameObject.SendMessage("OnTriggerEnter", Find<Collider>("Asteroid"));
		AssertNear(pickup.transform, player.transform, pickup.rangeFactor);
		Assert.Equal(0, level.statsAchieved);
		player.transform.position = new Vector3(0, 0, 0);
		pickup.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
		AssertNear(pickup.transform, player.transform, pickup.rangeFactor);
		Assert.Equal(1, level.statsAchieved);
		Assert.Equal(1, Count("Pickup Particle(Clone)"));
	}

	[Fact]
	public void MissionGateCompletesHidesOrDestroys()
	{
		var level = Level();
		var gate = GameObject.Find("Mission Gate");
		// The constructor registers the object in Engine.objects; the gate hides it (inactive) but
		// leaves it undestroyed, so its bool stays true.
		var sample = new GameObject("sample ship 2").AddComponent<Collider>();
		gate.SendMessage("OnTriggerEnter", sample);
		Assert.False(sample.gameObject.activeSelf);
		Assert.True(sample);
		gate.SendMessage("OnTriggerEnter", Find<Collider>("Asteroid"));
		Assert.Null(GameObject.Find("Asteroid"));
		Assert.False(level.menus[3].activeSelf);
		gate.SendMessage("OnTriggerEnter", Find<Collider>("Spaceship"));
		Assert.True(level.menus[3].activeSelf);
	}

	[Fact]
	public void ContinueAfterFailWatchesVideo()
	{
		var level = Level();
		var player = Find<HealthAndStats>("Spaceship");
		player.InputDamage(100);
		// Pressed twice before any frame; the single frame that follows is enough for the video to
		// run, which restores the player to 90.
		level.UIContinue();
		level.UIContinue();
		Assert.True(level.loadingAdWindow.activeSelf);
		Engine.Frame(0.1f);
		Assert.Equal(90, player.hitPoints);
		Assert.True(level.continueButton.activeSelf);
		Assert.False(level.loadingAdWindow.activeSelf);
		var oldButton = level.continueButton;
		// Loading again destroys the old scene, and Object.Destroy deactivates each object, so the
		// old button reads inactive.
		Level().UIContinue();
		Engine.Frame(0.1f);
		Assert.False(oldButton.activeSelf);
	}

	[Fact]
	public void ContinueWithNoVideoHidesTheWindow()
	{
		Chartboost.hasVideo = false;
		var level = Level();
		level.UIContinue();
		Engine.Frame(0.1f);
		Assert.False(level.loadingAdWindow.activeSelf);
		Assert.False(level.continueButton.activeSelf);
	}

	/// <summary>
	/// startCount is a private static of AdColonyAds that outlives a test, so it is zeroed by
	/// reflection.
	/// </summary>
	static void ResetStarts()
	{
		typeof(AdColonyAds).GetField("startCount", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
	}

	[Fact]
	public void EverySecondStartPlaysAVideo()
	{
		// With the count at 0, the first start shows no video and the second shows one.
		ResetStarts();
		var shown = AdColony.videosShown;
		Open<AdColonyAds>("MainMenu", "MenuManager");
		Assert.Equal(shown, AdColony.videosShown);
		Open<AdColonyAds>("MainMenu", "MenuManager");
		Assert.Equal(shown + 1, AdColony.videosShown);
	}

	[Fact]
	public void StartUpAdOffersFallsBackAndStaysOffWhenAdsFree()
	{
		ResetStarts();
		var ads = Open<AdColonyAds>("MainMenu", "MenuManager");
		var offers = AdColony.offers;
		ads.PlayV4VCAd("zone", true, false);
		Assert.Equal(offers + 1, AdColony.offers);
		AdColony.hasVideo = false;
		var fallbacks = Chartboost.videosShown;
		ads.PlayV4VCAd("zone", false, false);
		// With AdColony reporting no video, the Chartboost video plays within two frames.
		Program.Run(0.2f);
		Assert.Equal(fallbacks + 1, Chartboost.videosShown);
		AdColony.hasVideo = true;
		// startCount is 1 from the Open above, so this Open is the second start and would play a
		// video; isAdsFree 100 keeps it from playing.
		PlayerPrefs.SetInt("isAdsFree", 100);
		var shown = AdColony.videosShown;
		Open<AdColonyAds>("MainMenu", "MenuManager");
		Assert.Equal(shown, AdColony.videosShown);
	}

	[Fact]
	public void EnemySwapsSteeringAndFires()
	{
		Level();
		var enemy = Find<EnemyPursuitScript>("Enemy");
		// One frame already yields a volley, one shot per mount point, each tagged with its
		// shooter.
		Assert.Equal(2, Count("Laser Shot(Clone)"));
		Assert.Same(enemy.transform, GameObject.Find("Laser Shot(Clone)").GetComponent<SU_LaserShot>().firedBy);
		Assert.Same(enemy.soundEffectFire, enemy.GetComponent<AudioSource>().lastOneShot);
		Engine.Frame(0.1f);
		Assert.True(enemy.sWanderer.enabled && !enemy.sPursuiter.enabled);
		Assert.Equal(GameObject.Find("Spaceship").transform.position, enemy.sTether.TetherPosition);
		Program.Run(1);
		// With fireRate 1, one more second of frames adds exactly one more volley.
		Assert.Equal(4, Count("Laser Shot(Clone)"));
		Program.Run(enemy.sTimer);
		Assert.True(enemy.sPursuiter.enabled && !enemy.sWanderer.enabled);
		// 20 units from the player is close enough that the next frame swaps back to wandering.
		enemy.transform.position = new Vector3(0, 0, 20);
		Engine.Frame(0.1f);
		Assert.True(enemy.sWanderer.enabled && !enemy.sPursuiter.enabled);
		enemy.transform.position = new Vector3(300, 0, 0);
		enemy.transform.LookAt(new Vector3(0, 0, 0));
		// From x 300, facing the origin puts the player in line; facing x 600 points away.
		Assert.True(enemy.CheckIfPlayerInLine());
		enemy.transform.LookAt(new Vector3(600, 0, 0));
		Assert.False(enemy.CheckIfPlayerInLine());
	}

	/// <summary>
	/// Moves the Enemy object, which carries the indicator, and calls SetIndicator directly; the
	/// returned position is relative to the canvas at (400, 240).
	/// </summary>
	static Vector3 Marker(Vector3 target, float alpha)
	{
		var marker = Find<OnScreenPositionIndicator>("Enemy");
		marker.transform.position = target;
		marker.SetIndicator();
		Assert.Equal(alpha, marker.indicatorGO.GetComponent<Image>().color.a);
		return marker.indicatorGO.transform.localPosition;
	}

	[Fact]
	public void MarkerDimsOnTargetInView()
	{
		Level();
		var target = new Vector3(0, 0, 80);
		// 80 ahead of the camera is in view: the marker dims to 0.45 and sits at the screen point
		// minus the canvas centre.
		var local = Marker(target, 0.45f);
		var screen = Camera.main.WorldToScreenPoint(target);
		Assert.Equal(screen.x - 400, local.x, 3);
		Assert.Equal(screen.y - 240, local.y, 3);
	}

	[Fact]
	public void MarkerOutOfViewOrBehindSitsAtTheEdgeTowardTheTarget()
	{
		Level();
		// Off to the right, the marker pins at x 360 of the 400-pixel half width; a target behind
		// the camera (z -100 against the camera's -10) on the left pins it at -360.
		Assert.Equal(360, Marker(new Vector3(500, 0, 10), 1).x, 3);
		Assert.Equal(-360, Marker(new Vector3(-50, 0, -100), 1).x, 3);
	}

	[Fact]
	public void StoryTypesThenHides()
	{
		Application.LoadLevel("MainMenu");
		var text = Find<Text>("Story Text");
		var message = text.text;
		for (int i = 1; i <= 3; i++)
		{
			// Each 0.2 s of frames shows one more letter of the story.
			Program.Run(0.2f);
			Assert.Equal(message.Substring(0, i), text.text);
		}
		Program.Run(8);
		Assert.Equal(message, text.text);
		Assert.True(text.gameObject.activeSelf);
		// Once fully typed, the label hides after selfDestructTime, 2 s.
		Program.Run(2);
		Assert.False(text.gameObject.activeSelf);
	}

	[Fact]
	public void MenuCameraFacesThePlayer()
	{
		var camera = Open<MenuCameraScript>("MainMenu", "Main Camera");
		camera.player.position = new Vector3(-30, 10, 0);
		Engine.Frame(0.1f);
		var toPlayer = (camera.player.position - camera.transform.position).normalized;
		// After one frame the camera's forward matches the direction to the moved ship to 3
		// places.
		Assert.Equal(1, Vector3.Dot(toPlayer, camera.transform.forward), 3);
	}

	[Fact]
	public void InvertAxisIsSavedAndRead()
	{
		var level = Level();
		// Defaults to 1; toggling off stores -1, which a freshly loaded level reads back.
		Assert.Equal(1, level.invertAxis);
		level.UIToggleInvertAxis(false);
		Assert.Equal(-1, level.invertAxis);
		Assert.Equal(-1, Level().invertAxis);
		Level().UIToggleInvertAxis(true);
		Assert.Equal(1, Level().invertAxis);
	}

	[Fact]
	public void ScreenshotIsNamedAfterGameTime()
	{
		var level = Level();
		// Time.time is set directly, so the screenshot's name comes out as 12.5.png.
		Time.time = 12.5f;
		level.UIScreenShot();
		Assert.True(File.Exists("12.5.png"));
		File.Delete("12.5.png");
	}
}
