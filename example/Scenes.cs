// The host's part: builds the 22 scenes with the objects that the scripts look for (blank art),
// feeds typed commands to the engine stand-in and prints what the last frame drew.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Returned for an unknown command or bad arguments. "click" and "tap" with two numbers take
	/// screen points, while "click NAME" looks up a button that the last frame drew.
	/// </summary>
	const string Help = "commands: frames N | click NAME | click X Y | tap X Y | key NAME | quit\n";

	// the skin's custom styles, named for what the scripts use them for
	static readonly string[] styleNames = { "level1", "level2", "level3", "level4", "level5", "level6", "level7", "level8", "level9", "level10",
		"play", "moregames", "rate", "exit", "back", "select", "lock", "buy", "right", "left", "next", "restart", "menu", "resume" };

	// per level: zombies to kill, seconds given, and whether the objective asks for head shots only
	static readonly int[] toKill = { 1, 1, 2, 3, 8, 2, 2, 4, 4, 3 };
	/// <summary>
	/// Level reads each of these three arrays at index n - 1 for level n (1 to 10), so each needs
	/// ten entries in level order. Level 5, for instance, gets 8 zombies and 90 seconds with body
	/// shots allowed.
	/// </summary>
	static readonly int[] seconds = { 120, 120, 120, 90, 90, 120, 120, 120, 90, 120 };
	static readonly bool[] headOnly = { false, true, true, false, false, false, true, false, true, true };

	public static void Launch()
	{
		// Scene indexes: 0 is TapScreen, 1 is MainMenu, and level n has its loading scene at 2n
		// and its play scene at 2n + 1. Level 10 therefore ends at index 21, and the array holds
		// 22 names.
		var names = new string[22];
		names[0] = "TapScreen";
		names[1] = "MainMenu";
		for (int n = 1; n <= 10; n++)
		{
			names[2 * n] = "Loading_" + n;
			names[2 * n + 1] = "Level_" + n;
		}
		// Host.Launch resets the engine state and at once loads scene 0 by calling Build. Every
		// later scene load calls Build again with the new index.
		Host.Launch(names, Build);
	}

	/// <summary>
	/// Inverts the index layout built in Launch: an even index from 2 is a loading scene, and an
	/// odd one from 3 is level index / 2. For example, scene 7 gives 7 / 2 = 3, which is Level_3.
	/// </summary>
	static void Build(int scene)
	{
		if (scene == 0) TapScreen();
		else if (scene == 1) MainMenu();
		else if (scene % 2 == 0) Loading();
		else Level(scene / 2);
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are offsets from the parent. With no
	/// parent, the object stays at the root and the offsets are world coordinates.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f)
	{
		var g = new GameObject(name);
		if (parent) g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// A blank asset that carries only a name, so that Shown can tell which art a script drew, as
	/// in "texture TapBackground".
	/// </summary>
	static T Art<T>(string name) where T : UnityEngine.Object, new() { return new T { name = name }; }
	static GUIStyle Style(string name) { return new GUIStyle { name = name }; }
	/// <summary>
	/// The skin's customStyles follow the order of styleNames, each a blank style named after its
	/// entry.
	/// </summary>
	static GUISkin Skin() { return new GUISkin { name = "Menu", customStyles = styleNames.Select(Style).ToArray() }; }

	static GameObject[] Guns(bool spin)
	{
		// All three models start inactive, so none of them shows or runs until something activates
		// it. When spin is true, each also gets RotateCar.
		var guns = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			guns[i] = Make("GunModel" + i);
			if (spin) guns[i].AddComponent<RotateCar>();
			guns[i].SetActive(false);
		}
		return guns;
	}

	static void TapScreen()
	{
		Make("GoogleAnalytics").AddComponent<GoogleAnalyticsV3>();
		var g = Make("TapToContinue");
		g.AddComponent<AudioSource>();
		var tap = g.AddComponent<TapToContinue>();
		tap.tapBG = Art<Texture2D>("TapBackground");
		tap.style = Style("tap");
		tap.click = Art<AudioClip>("Click");
	}

	static void MainMenu()
	{
		Make("GoogleAnalytics").AddComponent<GoogleAnalyticsV3>();
		Make("AdCallerObject").AddComponent<AdCallerScript>();
		var g = Make("MainMenu");
		g.AddComponent<AudioSource>();
		var menu = g.AddComponent<MainMenuScript>();
		menu.menu = Skin();
		menu.guns = Guns(true);
		menu.screenBG = Art<Texture2D>("MenuBackground");
		menu.coins = Make("Coins").AddComponent<Text>();
		menu.playButton = Style("playButton");
		menu.levelButton = Style("levelButton");
		menu.levelLocked = Style("levelLocked");
		menu.arrowButton = Style("arrowButton");
		menu.arrowButton2 = Style("arrowButton2");
		menu.soundStyle = Style("sound");
		menu.bigLock = Style("bigLock");
		menu.textStyle = Style("text");
		menu.clickFX = Art<AudioClip>("Click");
		menu.backFX = Art<AudioClip>("Back");
		var social = Make("LeaderboardAchievement").AddComponent<LeaderboardAchievement>();
		for (int n = 1; n <= 10; n++)
			typeof(LeaderboardAchievement).GetField("level" + n + "ClearedAID").SetValue(social, "achievement_level_" + n);
		social.HeadShotsLID = "leaderboard_head_shots";
		social.leaderBoardButton = Style("leaderboard");
		social.achievementButton = Style("achievements");
	}

	static void Loading()
	{
		var loading = Make("LoadingScreen").AddComponent<LoadingScreenScript>();
		loading.missionObjective = Style("objective");
		loading.button = Style("button");
		loading.loadingText = Make("LoadingText");
		loading.loadingText.AddComponent<Text>().text = "LOADING...";
		loading.loadingText.SetActive(false);
		loading.guns = Guns(false);
	}

	static void Level(int n)
	{
		var control = Make("GamePlayControl");
		control.AddComponent<AudioSource>();
		var play = control.AddComponent<GamePlayScript>();
		play.pauseButtonT = Make("PauseButton").AddComponent<GUITexture>();
		// The inset, in screen points from the bottom left, covers x 1180 to 1260 and y 620 to
		// 700. Its center (1220, 660) is what Shown prints for the pause button, and a tap at 1220
		// 660 lies inside it for HitTest.
		play.pauseButtonT.pixelInset = new Rect(1180f, 620f, 80f, 80f);
		play.textStyle = Style("text");
		play.textStylecoins = Style("coins");
		play.blackBG = Art<Texture2D>("BlackBackground");
		play.animalsToKill = toKill[n - 1];
		play.menu = Skin();

		// prefabs lie under an inactive object: they neither run nor show
		var prefabs = Make("Prefabs");
		prefabs.SetActive(false);
		var canvas = Make("Canvas");
		var view = Make("FPSCamera", null, 0f, 2f, 0f);
		view.AddComponent<Camera>();
		Make("GunView", view.transform).AddComponent<Camera>();
		var gun = Make("Gun", view.transform, 0.3f, -0.3f, 0.5f).AddComponent<Gun>();
		gun.bullet = Bullet(prefabs.transform);
		// Gun.Update uses damage[gunIndex], with the index read from PlayerPrefs "Gun", so gun 0,
		// 1 or 2 takes 50, 75 or 100 off a body shot. A head shot sets health to 0 whatever the
		// gun.
		gun.damage = new[] { 50, 75, 100 };

		var level = Make("LevelControl").AddComponent<LevelControlScript>();
		level.deer = new[] { Zombie(prefabs.transform) };
		// Spawn points stand 30 units to either side at z 50, and the walk points 10 units to
		// either side at z 42.
		level.deerSpawnPoint = new[] { Make("SpawnLeft", null, -30f, 0f, 50f).transform, Make("SpawnRight", null, 30f, 0f, 50f).transform };
		level.walkPoints = new[] { Make("WalkPoint1", null, -10f, 0f, 42f).transform, Make("WalkPoint2", null, 10f, 0f, 42f).transform };
		level.runPointsRight = new[] { Route("RouteRight", 1f) };
		level.runPointsLeft = new[] { Route("RouteLeft", -1f) };
		level.shotTextPoints = new[] { Make("ShotTextPoint1", canvas.transform, 400f, 200f).transform, Make("ShotTextPoint2", canvas.transform, 880f, 200f).transform };
		level.canvas = canvas;
		level.timerStyle = Style("timer");
		level.levelTime = seconds[n - 1];
		// Head-only levels turn bodyShots off; level 2, for example, has headOnly true and gets
		// false here.
		level.bodyShots = !headOnly[n - 1];

		// one placed zombie idles and walks between the walk points
		var placed = (GameObject)UnityEngine.Object.Instantiate(level.deer[0], new Vector3(0f, 0f, 40f), Quaternion.LookRotation(Vector3.back));
		placed.name = "Zombie";
		var zombie = placed.GetComponent<AnimalBehavior>();
		zombie.walkPoints = level.walkPoints;
		zombie.runningPoints = level.runPointsLeft[0].GetComponentsInChildren<Transform>();
		zombie.shotTextPoints = level.shotTextPoints;
		zombie.canvas = canvas;
		zombie.bodyShot = level.bodyShots;

		var ground = Make("Ground");
		ground.AddComponent<Renderer>();
		ground.AddComponent<Test>();
	}

	// a run route across the field (dir 1: to the right), ending in a FinalPoint
	static Transform Route(string name, float dir)
	{
		// Middle and End are both children of the route root, offset from it, and dir mirrors x.
		// For RouteRight the root is at x -15 and its children at +20 and +43; for RouteLeft the
		// root is at x 15 with -20 and -43. Only End gets a FinalPoint.
		var route = Make(name, null, -15f * dir, 0f, 45f).transform;
		Make(name + "Middle", route, 20f * dir, 0f, 5f);
		Make(name + "End", route, 43f * dir, 0f, 10f).AddComponent<FinalPoint>();
		return route;
	}

	static GameObject Bullet(Transform prefabs)
	{
		var b = Make("Bullet", prefabs);
		b.AddComponent<AudioSource>();
		b.AddComponent<Rigidbody>();
		var cam = b.AddComponent<SniperBulletACam>();
		// The bullet camera is a child of the bullet, riding 0.3 up and 1.5 behind it.
		cam.myCam = Make("BulletCam", b.transform, 0f, 0.3f, -1.5f);
		cam.myCam.AddComponent<Camera>();
		cam.bloodEffect = Make("Blood", prefabs);
		cam.hitFX = Art<AudioClip>("BulletHit");
		return b;
	}

	static GameObject Zombie(Transform prefabs)
	{
		var z = Make("Zombie", prefabs);
		z.AddComponent<NavMeshAgent>().speed = 2f;
		z.AddComponent<AudioSource>();
		var clips = z.AddComponent<Animation>();
		// Every clip is 1.5 s long and is added under its own name. The pose arrays below name
		// these same clips, and DeerRunDeath appears in both death lists.
		foreach (string clip in new[] { "DeerIdle", "DeerWalk", "DeerLook", "DeerSprint", "DeerHit", "DeerDeath", "DeerRunDeath", "DeerTurnLeft", "DeerTurnRight" })
			clips.AddClip(new AnimationClip { name = clip, length = 1.5f }, clip);
		var zombie = z.AddComponent<AnimalBehavior>();
		zombie.animator = z.AddComponent<Animator>();
		zombie.Zombie = Make("ZombieAlive", z.transform);
		zombie.zombieDead = Make("ZombieDead", z.transform);
		zombie.zombieDead.SetActive(false);
		zombie.idlePose = new[] { "DeerIdle" };
		zombie.walkPose = new[] { "DeerWalk" };
		zombie.lookPose = new[] { "DeerLook" };
		zombie.runPose = new[] { "DeerSprint" };
		zombie.shotPose = new[] { "DeerHit" };
		zombie.deathPose = new[] { "DeerDeath", "DeerRunDeath" };
		zombie.runDeathPose = new[] { "DeerRunDeath" };
		zombie.turnLeftPose = new[] { "DeerTurnLeft" };
		zombie.turnRightPose = new[] { "DeerTurnRight" };
		var body = Make("Body", z.transform, 0f, 0.7f, 0f);
		body.tag = "Body";
		// For the stub's ray test, the capsule counts as a sphere of radius max(0.35, 1.2 / 2) =
		// 0.6 around its center 0.7 up, spanning 0.1 to 1.3. The head sphere at 1.7 with radius
		// 0.3 spans 1.4 to 2.0, so the two do not overlap, and Gun turns a "Head" tag into a kill.
		zombie.myBody = body.AddComponent<CapsuleCollider>();
		zombie.myBody.radius = 0.35f;
		zombie.myBody.height = 1.2f;
		var head = Make("Head", z.transform, 0f, 1.7f, 0f);
		head.tag = "Head";
		zombie.myHead = head.AddComponent<SphereCollider>();
		zombie.myHead.radius = 0.3f;
		zombie.shotText = Make("ShotText", prefabs);
		zombie.shotText.AddComponent<Text>();
		zombie.runningSpeed = 4;
		zombie.thisIsTarget = true;
		return z;
	}

	// runs one command, then tells what the last frame drew
	public static string Command(string line)
	{
		// Runs of spaces collapse, so "click  play" gives the words click and play. rest is every
		// word after the first, joined by single spaces.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string rest = string.Join(" ", words.Skip(1));
		float x = 0f, y = 0f;
		// point holds only for exactly three words whose last two parse as numbers in invariant
		// culture, with a dot as decimal point. "tap 640.5 360" qualifies; "click 640" does not.
		bool point = words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
			&& float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
		int frames = 1;
		KeyCode key;
		switch (words.Length == 0 ? "" : words[0])
		{
			case "frames":
				// N is parsed from the whole rest, and anything but one integer gives Help.
				// "frames 0" runs no frame but still reports.
				if (!int.TryParse(rest, out frames)) return Help;
				break;
			case "key":
				// Names match ignoring case, so "key escape" gives KeyCode.Escape. Enum.TryParse
				// also accepts a plain integer, even one that names no member.
				if (!Enum.TryParse(rest, true, out key)) return "no key " + rest + "\n";
				Host.Key(key);
				break;
			case "tap":
				if (!point) return Help;
				Host.Tap(x, y);
				break;
			case "click":
				// The button is looked up among what the last frame drew, by style name or by
				// text, and clicked at its rect's center. With two numbers the point wins, even if
				// a button also matches.
				Drawn button = Host.drawn.FirstOrDefault(d => d.kind == "button" && (d.style == rest || d.text == rest));
				if (!point && button == null) return "no button " + rest + "\n";
				if (!point) Host.Click(button.rect.center.x, button.rect.center.y);
				else Host.Click(x, y);
				break;
			default:
				return Help;
		}
		// Inputs set above reach only the first of these frames, since Frame clears the key,
		// mouse, touches and click before it ends. The loop stops early once the game quits.
		int scene = Application.loadedLevel;
		for (int i = 0; i < frames && !Host.quit; i++) Host.Frame();
		// a scene that was loaded is shown after its first frame
		if (scene != Application.loadedLevel && !Host.quit) Host.Frame();
		return Shown();
	}

	static string Shown()
	{
		// The report starts with the index and name of the scene now loaded.
		var s = new StringBuilder("scene " + Application.loadedLevel + " " + Application.loadedLevelName + "\n");
		foreach (Drawn d in Host.drawn)
		{
			if (d.kind == "texture") s.Append("texture " + d.text);
			else if (d.kind == "guitexture") s.Append("guitexture " + d.text + " " + d.rect.center.x + " " + d.rect.center.y);
			else s.Append(d.kind + " " + d.style + (d.text == "" ? "" : " \"" + d.text + "\"") + (d.color.a < 1f ? " alpha " + d.color.a.ToString("F2", CultureInfo.InvariantCulture) : ""));
			s.Append("\n");
		}
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
			s.Append("text \"" + t.text + "\"\n");
		// Each enabled camera reports every enabled collider whose position projects in front of
		// it (z > 0) and inside the 1280 by 720 screen, named by its root object and tag.
		// Math.Round rounds halves to even, so 640.5 prints as 640.
		foreach (Camera c in UnityEngine.Object.FindObjectsOfType<Camera>().Where(c => c.enabled))
			foreach (Collider k in UnityEngine.Object.FindObjectsOfType<Collider>())
			{
				Vector3 p = c.WorldToScreenPoint(k.transform.position);
				if (k.enabled && p.z > 0f && p.x >= 0f && p.x < UnityEngine.Screen.width && p.y >= 0f && p.y < UnityEngine.Screen.height)
					s.Append(c.gameObject.name + " sees " + k.transform.root.gameObject.name + " " + k.tag + " " + Math.Round(p.x) + " " + Math.Round(p.y) + "\n");
			}
		return s.ToString();
	}
}
