// The start: builds in code what the Unity scene and its prefabs hold, with blank placeholder art
// of the sizes the scripts read, then runs the console player on standard input.
using System;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Theme names by index. Each index also picks that theme's alley, background, colours and
	/// unlock price below. Index 1 is the one with white text and fog.
	/// </summary>
	static readonly string[] themes = { "Classic", "Midnight", "Retro" };

	public static void Main(string[] args) {
		// The word touch anywhere among the arguments gives the ball touch control instead of
		// mouse control.
		Build(Array.IndexOf(args, "touch") >= 0);
		Player.shown = PrintScoreboard;
		Player.Run(Console.In);
	}

	/// <summary>
	/// Position is set before the parent because Transform.parent's setter keeps the world
	/// position, so x, y and z are world coordinates, not offsets from the parent.
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, float z = 0) {
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		if(parent) go.transform.parent = parent.transform;
		return go;
	}

	static GameObject Prefab(string name) { return Player.Asset(new GameObject(name)); }

	/// <summary>
	/// The name is what GUI.DrawTexture and texture buttons record, so blank textures can still be
	/// told apart in the recorded calls.
	/// </summary>
	static Texture2D Tex(string name, int width, int height) { return new Texture2D(width, height) { name = name }; }

	// A font atlas placeholder: each pixel holds its own place, so that a glyph cut from it can be told apart.
	static Texture2D Font(string name, int width, int height) {
		Texture2D t = Tex(name, width, height);
		var pixels = new Color[width * height];
		// Red carries the column and green the row, both over 255. With width 128, pixel 72 * 128
		// + 33 gets r = 33/255 and g = 72/255. Sizes up to 256 keep both within 0 to 1.
		for(int i = 0; i < pixels.Length; i++) pixels[i] = new Color(i % width / 255f, i / width / 255f, 1);
		t.SetPixels(0, 0, width, height, pixels);
		return t;
	}

	// The score letter whose left column a pixel cut from the font placeholder is, or "": digits at the atlas' row 72, / and X at row 56.
	public static string ScoreLetter(Color c) {
		// Rounding undoes the division in Font. For example, r = 33/255 and g = 72/255 give ax 33
		// and ay 72, a multiple of 11 below 110 on row 72, so "3". On row 56, ax 0 gives "/" and
		// ax 11 gives "X".
		int ax = (int)Math.Round(c.r * 255), ay = (int)Math.Round(c.g * 255);
		return ax % 11 != 0 ? "" : ay == 72 && ax < 110 ? (ax / 11).ToString() : ay == 56 && ax < 22 ? (ax == 0 ? "/" : "X") : "";
	}

	// What `show` prints of the scoreboard: its rows of throws and totals, read back letter by letter, a | between frames.
	static void PrintScoreboard() {
		Texture2D board = InGameGUI.instance ? InGameGUI.instance.scoreBoardTexture : null;
		if(!board) return;
		// The top row comes first, as texture rows count from the bottom.
		for(int y = board.height - 1; y >= 0; y--) {
			Color[] row = board.GetPixels(0, y, board.width, 1);
			string line = "";
			int last = -1;
			for(int x = 0; x < board.width; x++) {
				// A bar goes before columns 60, 120 and so on up to 540, nine in all, matching the
				// 60-pixel width of the score tile placeholder. It is added even where no letter
				// follows.
				if(x > 0 && x % 60 == 0 && x <= 540) line += " |";
				string letter = ScoreLetter(row[x]);
				if(letter == "") continue;
				// Letters whose left columns are at most 11 apart join into one number: "1" at x
				// 100 and "0" at x 111 give "10". A wider gap adds a space.
				line += (last >= 0 && x - last <= 11 ? "" : " ") + letter;
				last = x;
			}
			if(last >= 0) Console.WriteLine("scoreboard" + line);
		}
	}

	static GUIStyle Style(Texture2D background) {
		var style = new GUIStyle();
		style.normal.background = style.onNormal.background = background;
		return style;
	}

	static Renderer Show(GameObject go) {
		var r = go.AddComponent<Renderer>();
		// Each object gets a fresh material, so MessageManager.SetMessageMaterial finds a Renderer
		// with a material on every message.
		r.sharedMaterial = new Material();
		return r;
	}

	// A shown sphere that physics moves.
	static void Body(GameObject go, float radius, float mass, float drag) {
		go.AddComponent<SphereCollider>().radius = radius;
		// Pin and LaneController read this Rigidbody's velocity to tell when a throw has come to
		// rest.
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.mass = mass;
		body.drag = drag;
		Show(go);
	}

	static void Trigger(GameObject go, Vector3 size) {
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = true;
	}

	static GameObject Sound(string clip, float length) {
		GameObject go = Prefab(clip + " sound");
		go.AddComponent<AudioSource>().clip = new AudioClip { name = clip, length = length };
		go.AddComponent<SoundFXPrefab>();
		return go;
	}

	public static void Build(bool touch) {
		Screen.SetResolution(480, 800, true);
		// Images are registered first. Then each theme gets its alley and a 512 by 1024 background
		// under "background <theme>", the names ThemeManager.backgroundImages lists below.
		BuildImages();
		for(int i = 0; i < themes.Length; i++) {
			Player.AddResource(themes[i], BuildAlley(i, touch));
			Player.AddResource("background " + themes[i], Tex("background " + themes[i], 512, 1024));
		}

		GameObject root = Make("Root", null);
		// Every scene object below is made under Root, so BroadcastMessage from
		// RootGameObject.instance reaches their components.
		root.AddComponent<RootGameObject>();
		Vector3 cameraStart = new Vector3(-2.4f, 1.5f, 0);
		GameObject cam = Make("Main Camera", root, cameraStart.x, cameraStart.y, cameraStart.z);
		cam.tag = "MainCamera";
		// Yaw 90 turns the camera to look down the lane along +x, and pitch 15 tilts it down.
		cam.transform.rotation = Quaternion.Euler(15, 90, 0);
		cam.AddComponent<Camera>();
		cam.AddComponent<BallFollowCamera>();
		cam.AddComponent<SphereCollider>().radius = 0.3f;

		ThemeManager themeManager = Make("ThemeManager", root).AddComponent<ThemeManager>();
		// These arrays run in parallel, one entry per theme index. Midnight gets WHITE and white
		// text, and unlocking costs 0, 100 and 300 coins.
		themeManager.themeName = themes;
		themeManager.backgroundImages = Array.ConvertAll(themes, t => "background " + t);
		themeManager.themeColor = new[] { ThemeManager.ThemeColor.BLACK, ThemeManager.ThemeColor.WHITE, ThemeManager.ThemeColor.BLACK };
		themeManager.previewImages = Array.ConvertAll(themes, t => Tex("preview " + t, 87, 150));
		themeManager.themeFontColor = new[] { Color.black, Color.white, new Color(0.4f, 0.2f, 0) };
		themeManager.themeCoinUnlock = new[] { 0, 100, 300 };

		Make("GameModeManager", root).AddComponent<GameModeManager>();
		Make("SoundManager", root).AddComponent<SoundManager>();
		Make("AdController", root).AddComponent<AdController>();
		Make("ScoreManagerClassic", root).AddComponent<ScoreManagerClassic>();
		Make("LocalLeaderboard", root).AddComponent<LocalLeaderboard>();

		GameObject messages = Make("MessageManager", root, 0, 100, 0);
		MessageManager messageManager = messages.AddComponent<MessageManager>();
		Show(messageManager.strikeMessage = Make("Strike", messages, 0, 100, 0));
		Show(messageManager.spareMessage = Make("Spare", messages, 0, 100, 0));
		Show(messageManager.baggerMessage = Make("Bagger", messages, 0, 100, 0));
		Camera messageCamera = Make("Message Camera", messages, 0, 100, -10).AddComponent<Camera>();
		messageCamera.orthographic = true;
		Make("BaggerNumber", messageManager.baggerMessage, 0, 100, 0).AddComponent<BaggerNumber>().cam = messageCamera;

		GameObject gameUI = Make("InGameGUI", root);
		InGameGUI inGame = gameUI.AddComponent<InGameGUI>();
		inGame.sndNewRoundPrefab = Sound("new round", 1.0f);
		// It starts inactive, so broadcasts from Root pass over InGameGUI until it is switched on.
		gameUI.active = false;

		GameObject menu = Make("MenuGUI", root);
		GRLeaderboard classic = menu.AddComponent<GRLeaderboard>();
		classic.leaderBoardName = "classic";
		// Two leaderboards share this object and are told apart by name.
		// ScoreManagerClassic.EndGame submits to localLeaderboard, which is the classic one.
		GRLeaderboard arcade = menu.AddComponent<GRLeaderboard>();
		arcade.leaderBoardName = "arcade";
		MenuGUI menuGUI = menu.AddComponent<MenuGUI>();
		menuGUI.localLeaderboard = classic;
		menuGUI.arcadeLeaderboard = arcade;
		menuGUI.screenScroll = menu.AddComponent<ScreenScroll>();
		menuGUI.gameUI = inGame;
		menuGUI.soundClickPrefab = Sound("click", 0.2f);
		menuGUI.cameraGroupStart = Make("CameraGroupStart", root, cameraStart.x, cameraStart.y, cameraStart.z).transform;
		menuGUI.messageBottom = Make("MessageBottom", root, 0, 97, 0).transform;
		menuGUI.backgroundRenderer = Show(Make("Background", root, 60, 5, 0));
		menuGUI.facebookConnectButton = Style(Tex("facebook connect", 200, 50));
		menuGUI.facebookLogoutButton = Style(Tex("facebook logout", 100, 40));
		menuGUI.openFeintStyle = Style(Tex("openfeint", 64, 64));
		menuGUI.gameModeStyle = Style(Tex("game mode tab", 220, 40));
		menuGUI.localMedals = new[] { Tex("medal gold", 32, 32), Tex("medal silver", 32, 32), Tex("medal bronze", 32, 32) };
		menuGUI.themeLockImg = Tex("lock", 87, 40);
		menuGUI.themeLockWhiteImg = Tex("lock white", 87, 40);
		TelriNexGameAd ad = Prefab("TelriNexGameAd").AddComponent<TelriNexGameAd>();
		menuGUI.gameAdPrefab = ad;

		GameObject frameRate = Make("FrameRateCounter", root);
		frameRate.AddComponent<GUIText>();
		frameRate.AddComponent<FrameRateCounter>();
		frameRate.AddComponent<FrameRateLock>();
	}

	static void BuildImages() {
		ImageImporter images = Prefab("ImageImport Android").AddComponent<ImageImporter>();
		Player.AddResource("ImageImport Android", images.gameObject);
		images.titleImage = Tex("title", 400, 120);
		images.noteImage = Tex("note", 480, 40);
		images.mainButtonWidth = 300;
		images.mainButtonHeight = 90;
		images.subButtonWidth = 300;
		images.subButtonHeight = 80;
		images.friendTabStyle = Style(Tex("tab", 160, 40));
		images.facebookBoxWidth = 460;
		images.orangeRectHeight = 190;
		images.toggleEmptyBlack = Tex("toggle empty", 64, 64);
		// The black and white variants share one name, so recorded GUI calls cannot tell them
		// apart.
		images.toggleEmptyWhite = Tex("toggle empty", 64, 64);
		images.toggleCheckedBlack = Tex("toggle checked", 64, 64);
		images.toggleCheckedWhite = Tex("toggle checked", 64, 64);
		images.toggleStyle = Style(images.toggleEmptyBlack);
		images.pauseBlack = Tex("pause", 64, 64);
		images.pauseWhite = Tex("pause", 64, 64);
		images.backBlack = Tex("back", 64, 64);
		images.backWhite = Tex("back", 64, 64);
		images.optionsBlack = Tex("options", 64, 64);
		images.optionsWhite = Tex("options", 64, 64);
		images.messageOrthoSize = 5;
		images.messageOffsetBottom = 0.5f;
	}

	// The alley, in metres, the lane along +x from the foul line.
	static GameObject BuildAlley(int theme, bool touch) {
		GameObject alley = Prefab(themes[theme]);
		Show(Make("Lane", alley, 9, 0, 0));

		// The ball is raised by its 0.109 radius, so it rests on the lane at y 0.
		GameObject ball = Make("Ball", alley, 0, 0.109f, 0);
		ball.layer = 8;
		Body(ball, 0.109f, 7, 0.05f);
		ball.AddComponent<Ball>();
		// Touch or mouse control throws the ball, but curving always goes by the mouse.
		if(touch) ball.AddComponent<BallControlTouch>();
		else ball.AddComponent<BallControlMouse>();
		ball.AddComponent<BallCurveMouse>();

		GameObject lane = Make("LaneController", alley);
		lane.AddComponent<LaneController>();
		for(int row = 0, n = 1; row < 4; row++)
			for(int k = 0; k <= row; k++, n++) {
				// Rows 0 to 3 hold 1 to 4 pins, numbered 1 to 10, and each row is centred on z 0.
				// For example, row 2, k 0 is Pin 4, at x 18.29 + 2 * 0.2639 = 18.8178 and z (0 -
				// 1) * 0.3048 = -0.3048.
				GameObject pin = Make("Pin " + n, lane, 18.29f + row * 0.2639f, 0.109f, (k - row / 2f) * 0.3048f);
				Body(pin, 0.08f, 1.5f, 6); // 8 cm: a tipping pin reaches a little past its 6 cm belly
				// Pin takes its resting spot from where it stands when woken, so its position must
				// already be set.
				pin.AddComponent<Pin>();
			}

		// The box, 1 m deep, spans x 19.4 to 20.4, behind the last pin row at x 19.0817.
		GameObject pit = Make("BallHoleTrigger", alley, 19.9f, 0.1f, 0);
		Trigger(pit, new Vector3(1, 1, 3));
		GameObject hole = Prefab("BallHole");
		hole.AddComponent<BallHole>();
		pit.AddComponent<BallHoleTrigger>().holePrefab = hole;

		GameObject stop = Make("CameraStopTrigger", alley, 15, 1.5f, 0);
		Trigger(stop, new Vector3(0.5f, 1, 3));
		// Make keeps world coordinates, so WatchPosition sits at the trigger's own point, not 15
		// further on.
		stop.AddComponent<CameraStopTrigger>().watchPosition = Make("WatchPosition", stop, 15, 1.5f, 0).transform;

		ThemeSetup setup = Make("ThemeSetup", alley).AddComponent<ThemeSetup>();
		setup.messageMaterial = new Material();
		setup.messageTexture = Tex("messages", 256, 256);
		setup.iphoneScoreTile = Tex("score tile", 60, 70);
		setup.iphoneScoreTileEnd = Tex("score tile end", 80, 70);
		// At 128 by 128, rows 56 and 72, which ScoreLetter reads, lie inside the atlas.
		setup.iphoneFontTexture = Font("score font", 128, 128);
		// Only theme 1, Midnight, gets white hint text and fog.
		setup.hintTextColor = theme == 1 ? Color.white : new Color(66f / 255f, 68f / 255f, 160f / 255f);
		setup.useFog = theme == 1;
		setup.useFogColor = Color.black;
		setup.useFogDensity = 0.02f;

		GameObject speed = Make("SpeedDisplay", alley);
		speed.AddComponent<GUIText>();
		speed.AddComponent<SpeedDisplay>().ball = ball;
		return alley;
	}
}
