/*
 * Runs the game's on-screen menus as a small state machine held in state, drawn each GUI event by
 * OnGUI and moved by buttons there and by the Escape and Menu keys in Update. Awake copies styles
 * and sizes from AssetImport.TheImages. Start then fills the tab labels, lays out every rectangle
 * with SetOrientation and applies the current theme with SetTheme, in that order. LoadGame,
 * PauseGame, ResumeGame, MainMenu and ShowRecap switch states and also create or destroy the
 * alley, set Time.timeScale and toggle the in-game UI and screenScroll. DrawHighscore draws the
 * bottom panel with its local-score, stats and theme tabs and their scrolling, and ends with the
 * note bar.
 */
using UnityEngine;
using System.Collections;

public class MenuGUI: MonoBehaviour {

	/// <summary>
	/// Set by the first instance to run Awake; only that instance starts the services coroutine in
	/// Start.
	/// </summary>
	public static MenuGUI instance;
	
	/// <summary>
	/// Vertical space kept clear at the top of the screen; the title, options button and ofRect are
	/// placed below it.
	/// </summary>
	public static int AD_SPACE = 80;
	/// <summary>
	/// The four button sizes are overwritten in Awake from AssetImport.TheImages before
	/// SetOrientation reads them, so these values only hold until then.
	/// </summary>
	private static int BUTTON_WIDTH = 400;
	private static int BUTTON_HEIGHT = 120;
	private static int SUB_BUTTON_HEIGHT = 100;
	private static int SUB_BUTTON_WIDTH = 100;
	private static string SCORE_REPLACE = "<s>";
	
	/// <summary>
	/// Tab indices double as indices into scoreToolbarStrings and scoreToolbarMainStrings, together
	/// with TAB_LOCAL = 0 below.
	/// </summary>
	private static int TAB_STATS = 1;
	private static int TAB_THEMES = 2;
	
	private static int GAME_MODE_CLASSIC = 0;
	private static int GAME_MODE_ARCADE = 1;
	
	private static int MIN_THEMES = 12;
	
	/// <summary>
	/// Copied into the two leaderboards' serverLeaderboardKey by StartServices.
	/// </summary>
	private string grLeaderboardKey = "YOUR_LEADERBOARD_KEY";
	private string grArcadeLeaderboardKey = "YOUR_ARCADE_LEADERBOARD_KEY";

	GUIStyle buttonStyle;
	GUIStyle subButtonStyle;
	public GUIStyle orangeBoxStyle;
	public GUIStyle whiteBoxStyle;
	public GUIStyle localWhiteBoxStyle;
	
	private Texture2D titleImage;
	
	public InGameGUI gameUI;
	
	Rect titleRect;
	GameObject bowlingAlley;
	public GameObject soundClickPrefab;
	
	//START - Buttons for the main screen
	Rect button1Rect;
	Rect button2Rect;
	
	//Sub Menu Buttons
	Rect buttonSub1Rect;
	Rect buttonSub2Rect;
	Rect buttonSub3Rect;
	
	public Texture2D optionsTexture;
	public Texture2D backTexture;
	public Texture2D pauseTexture;
	Rect optionsRect;
	
	//Sub menu settings
	public Transform cameraGroupStart;
	
	//Friend Names
	GUIStyle friendTabStyle;
	/// <summary>
	/// The main-menu toolbar has three tabs (local, stats, themes); the pause and recap toolbar has
	/// only the first two.
	/// </summary>
	string[] scoreToolbarMainStrings = new string[3];
	string[] scoreToolbarStrings = new string[2];
	/// <summary>
	/// Currently selected tab, shared by both toolbars; DrawHighscore clamps it when only two tabs
	/// are shown.
	/// </summary>
	private int scoreToolbarInt = 0;
	/// <summary>
	/// Height of the bottom panel; overwritten in Awake and used by most rectangles in
	/// SetOrientation.
	/// </summary>
	private int orangeRectHeight = 190;
	Rect orangeRect;
	private int friendRectX = 10;
	Rect friendRect;
	Rect friendToolbarRect;
	
	public string fb_userName = string.Empty;
	
	
	private int FACEBOOK_BOX_WIDTH = 623;
	Rect facebookConnectRect;
	Rect facebookConnectButtonRect;
	Rect facebookLogoutButtonRect;
	public GUIStyle facebookConnectButton;
	public GUIStyle facebookLogoutButton;
	public Texture2D facebookDefaultImage;
	Rect facebookImageRect;
	
	Rect statsRect;
	GUIStyle statStyle;
	public GUIStyle statDescStyle;
	private string yourScore = "" ;
	public GUIStyle infoStyle;
	GUIStyle scoreStyle;
	
	public GUIStyle friendBoxScoreStyle;
	public GUIStyle friendNameScoreStyle;
	
	//Settings
	GUIStyle toggleStyle;
	Rect sndFxRect;
	Rect sndFxLabelRect;
	public GUIStyle settingTextStyle;
	Rect legalTextRect;
	public GUIStyle legalTextStyle;
	
	/// <summary>
	/// Current screen; OnGUI draws only the branch for this value and Update maps key presses from
	/// it.
	/// </summary>
	private MenuState state = MenuState.MENU_MAIN;
	
	
	private enum MenuState
	{	
		MENU_MAIN,
		MENU_INGAME,
		MENU_INGAME_PAUSE,
		MENU_RECAP,
		MENU_MAIN_OPTIONS,
		MENU_INGAME_OPTIONS
	}	
	
	GUIStyle titleStyle;

	public GRLeaderboard localLeaderboard;
	public GRLeaderboard arcadeLeaderboard;
	public ScreenScroll screenScroll;
	
	private bool startServices = false;
	
	private int friendInfoText;
	private int worldInfoText;
	
	/// <summary>
	/// Original background scale captured in Awake, so SetOrientation always scales from it and
	/// repeated calls do not compound.
	/// </summary>
	Vector3 backgroundScale = new Vector3(0.0f,0.0f,0.0f);
	
	/// <summary>
	/// Counts mouse-button releases while the main options screen is open; reset each time that
	/// screen is entered.
	/// </summary>
	private int cheatTaps = 0;
	
	public TelriNexGameAd gameAdPrefab;
	private TelriNexGameAd gameAd;
	private GameObject grAd = null;
		
	/// <summary>
	/// Horizontal scroll offsets for the bottom panel, built up from screenScroll.horizInput frame
	/// by frame.
	/// </summary>
	private float friendOffsetX = 0.0f;
	private float worldOffsetX = 0.0f;
	private float localOffsetX = 0.0f;
	private float themeOffsetX = 0.0f;
	private static int TAB_LOCAL = 0;
	/// <summary>
	/// Frame time taken from Time.realtimeSinceStartup, so the scroll easing keeps moving while
	/// PauseGame holds Time.timeScale at 0.
	/// </summary>
	private float lastTime = 0.0f;
	private float realDeltaTime = 0.0f;
	
	public Texture2D[] localMedals;
	public GUIStyle localTopScoreStyle;
	
	public GUIStyle gameModeStyle;
	private string[] gameModeToolbarStrings = new string[2];
	Rect gameModeToolbarRect;
	
	private Texture2D noteImage;
	GUIStyle noteStyle;
	Rect noteImageRect;
	Rect noteTextRect;
	Rect noteIconTextRect;
	Rect noteIconRect;
	private string noteText = string.Empty;
	private string noteIconUrl = string.Empty;
	private string noteHref = string.Empty;
	private Texture2D noteIcon;
	private bool noteUseIcon = false;
	
	public GUIStyle themeStyle;
	private int themeIndex = 0;
	public Renderer backgroundRenderer;
	
	public Texture2D themeLockImg;
	public Texture2D themeLockWhiteImg;
	
	public GUIStyle coinText;
	public GUIStyle popupBoxStyle;
	private bool showConfirmThemeBuy = false;
	private int themeToBuy = 0;
	public GUIStyle yesNoStyle;
	private string coinReplaceStr = "<credits>";
	
	public Texture2D emptyTheme;
	
	public Transform messageBottom;
	
	private GUIStyle quitButtonStyle;
	
	public GUIStyle openFeintStyle;
	private Rect ofRect;
	
	private Texture2D tempImage;
	
	/// <summary>
	/// Loads shared images, styles and sizes, which must be in place before Start calls
	/// SetOrientation and SetTheme.
	/// </summary>
	void Awake()
	{
		// Unity's object test is used here, so a destroyed former instance also counts as absent.
		if(!instance)
		{
			instance = this;
			startServices = true;
		}
		else
		{
			startServices = false;
		}
		
		backgroundScale = backgroundRenderer.gameObject.transform.localScale;
		
		titleImage = AssetImport.TheImages.titleImage;
		noteImage = AssetImport.TheImages.noteImage;
		
		buttonStyle = AssetImport.TheImages.buttonStyle;
		quitButtonStyle = AssetImport.TheImages.quitButtonStyle;
		subButtonStyle = AssetImport.TheImages.subButtonStyle;
		
		BUTTON_WIDTH = AssetImport.TheImages.mainButtonWidth;
		BUTTON_HEIGHT = AssetImport.TheImages.mainButtonHeight;
		SUB_BUTTON_HEIGHT = AssetImport.TheImages.subButtonHeight;
		SUB_BUTTON_WIDTH = AssetImport.TheImages.subButtonWidth;
		
		friendTabStyle = AssetImport.TheImages.friendTabStyle;
		FACEBOOK_BOX_WIDTH = AssetImport.TheImages.facebookBoxWidth;
		
		statStyle = AssetImport.TheImages.statStyle;
		
		noteStyle = AssetImport.TheImages.noteStyle;
		
		orangeRectHeight = AssetImport.TheImages.orangeRectHeight;
		
		scoreStyle = AssetImport.TheImages.scoreStyle;
		infoStyle = AssetImport.TheImages.yourScoreStyle;
		titleStyle = AssetImport.TheImages.menuTitleStyle;

		settingTextStyle = AssetImport.TheImages.settingTextStyle;
		
		toggleStyle = AssetImport.TheImages.toggleStyle;
		
		// Shifts messageBottom by a per-device offset; it is applied once per Awake, so each new
		// instance moves it again.
		Vector3 tempPos = messageBottom.position;
		tempPos.y += AssetImport.TheImages.messageOffsetBottom;
		messageBottom.position = tempPos;
		
	}
	
	void Start () {
		// Counts launches in PlayerPrefs; a missing key reads as 0, so the first launch stores 1.
		int startCount = PlayerPrefs.GetInt("prefstartcount");
		startCount++;
		PlayerPrefs.SetInt("prefstartcount", startCount);
		
		// Turning off GUI layout skips the Layout event; every control here uses an explicit Rect,
		// so none needs it.
		useGUILayout = false;
		
		themeIndex = ThemeManager.instance.themeIndex;
		
		// Each label goes in at its tab index, so toolbar position and tab constant stay matched.
		scoreToolbarStrings[TAB_LOCAL] = StringTable.Get(Strings.LOCAL);
		scoreToolbarStrings[TAB_STATS] = StringTable.Get(Strings.STATS);
		
		scoreToolbarMainStrings[TAB_LOCAL] = StringTable.Get(Strings.LOCAL);
		scoreToolbarMainStrings[TAB_STATS] = StringTable.Get(Strings.STATS);
		scoreToolbarMainStrings[TAB_THEMES] = StringTable.Get(Strings.THEMES);
		
		gameModeToolbarStrings[GAME_MODE_CLASSIC] = StringTable.Get(Strings.GAME_MODE_CLASSIC);
		gameModeToolbarStrings[GAME_MODE_ARCADE] = StringTable.Get(Strings.GAME_MODE_ARCADE);
		
		// Every menu start resets the mode to classic, which selects the classic leaderboards and
		// stats in DrawHighscore.
		GameModeManager.gameMode = GameModeManager.CLASSIC;
		
		SetOrientation();
		
		state = MenuState.MENU_MAIN;
		
		SetTheme();
		
		showConfirmThemeBuy = false;
		
		// Fills noteText for the starting tab so the note bar is not blank on the first frame.
		SetNoteText(scoreToolbarInt);
		
		if(startServices)
		{
			StartCoroutine(StartServices());
		}
		
	}
	
	/// <summary>
	/// Recomputes every menu rectangle from the current Screen size; all use integer pixel math,
	/// for example a 768-wide screen with a 400-wide button gives x = 384 - 200 = 184.
	/// </summary>
	public void SetOrientation()
	{
		if(AssetImport.IsIPad)
		{
			// On iPad a 1024-pixel width is treated as landscape, and the Facebook box grows by
			// 254 pixels.
			if(Screen.width == 1024)
			{
				FACEBOOK_BOX_WIDTH = AssetImport.TheImages.facebookBoxWidth + 254;
			}
			else
			{
				FACEBOOK_BOX_WIDTH = AssetImport.TheImages.facebookBoxWidth;
			}
		}
		
		titleRect = new Rect((Screen.width/2) - (titleImage.width/2),AD_SPACE + 20,titleImage.width,titleImage.height);
		
		button1Rect = new Rect((Screen.width/2) - (BUTTON_WIDTH/2),(Screen.height/2)- 80,BUTTON_WIDTH,BUTTON_HEIGHT);
		button2Rect = new Rect((Screen.width/2) - (BUTTON_WIDTH/2),button1Rect.y + BUTTON_HEIGHT + 16,BUTTON_WIDTH,BUTTON_HEIGHT);
		
		buttonSub1Rect = new Rect((Screen.width/2) - (SUB_BUTTON_WIDTH/2),Screen.height/3,SUB_BUTTON_WIDTH,SUB_BUTTON_HEIGHT);
		
		buttonSub2Rect = new Rect((Screen.width/2) - (SUB_BUTTON_WIDTH/2),Screen.height/3 + SUB_BUTTON_HEIGHT + 20,SUB_BUTTON_WIDTH,SUB_BUTTON_HEIGHT);
		buttonSub3Rect = new Rect((Screen.width/2) - (SUB_BUTTON_WIDTH/2),Screen.height/3 + ((SUB_BUTTON_HEIGHT + 20) * 2),SUB_BUTTON_WIDTH,SUB_BUTTON_HEIGHT);
		
		optionsRect = new Rect((Screen.width - AssetImport.TheImages.optionsBlack.width) - 8,AD_SPACE,AssetImport.TheImages.optionsBlack.width,AssetImport.TheImages.optionsBlack.height);
		
		// Screen.width/10*8 divides first, so a 768-wide screen gives 76 * 8 = 608, not 614.
		sndFxRect = new Rect(Screen.width/10*8,Screen.height/3,toggleStyle.normal.background.width,toggleStyle.normal.background.height);
		sndFxLabelRect = new Rect(Screen.width/10,Screen.height/3,Screen.width,toggleStyle.normal.background.height + 20);
		
		legalTextRect = new Rect(20,Screen.height - 20,Screen.width - 40,Screen.height);
		
		orangeRect = new Rect(0,Screen.height - orangeRectHeight,Screen.width, orangeRectHeight);
		
		friendRect = new Rect(friendRectX,Screen.height - orangeRectHeight + 10,87,158);
		
		friendToolbarRect = new Rect(0,Screen.height - orangeRectHeight - friendTabStyle.onNormal.background.height, Screen.width,friendTabStyle.onNormal.background.height);
		
		facebookConnectRect = new Rect(friendRectX,Screen.height - orangeRectHeight + 10,FACEBOOK_BOX_WIDTH,158);
		
		facebookConnectButtonRect = new Rect(facebookConnectRect.x + (facebookConnectRect.width / 2) - (facebookConnectButton.normal.background.width / 2), 
										facebookConnectRect.y + (facebookConnectRect.height/2) - (facebookConnectButton.normal.background.height/2),
										facebookConnectButton.normal.background.width,
										facebookConnectButton.normal.background.height );
		
		// The logout button is centred on the sound toggle's x and sits 55 pixels below it.
		facebookLogoutButtonRect = new Rect(sndFxRect.x  - (facebookLogoutButton.normal.background.width / 2), 
										sndFxRect.y + 55,
										facebookLogoutButton.normal.background.width,
										facebookLogoutButton.normal.background.height );
		
		facebookImageRect = new Rect(0,0,50,50);
		
		// Rect is a struct, so statsRect takes a copy of the Facebook box position and then widens
		// to the full screen minus both side margins.
		statsRect = facebookConnectRect;
		statsRect.width = (Screen.width - (2 * friendRectX));
		
		screenScroll.touchRect = new Rect(0,0,Screen.width,orangeRectHeight);
		
		// The game-mode toolbar sits directly below the title image.
		gameModeToolbarRect = new Rect(20,titleRect.y + titleRect.height,Screen.width - 40,gameModeStyle.onNormal.background.height);
		
		
		// The note bar occupies the bottom noteImage.height pixels; the icon variant of its text
		// starts 50 pixels in to leave room for the 42x44 icon.
		noteImageRect = new Rect(0,Screen.height - noteImage.height,Screen.width,noteImage.height);
		noteTextRect = new Rect(0,Screen.height - noteImage.height,Screen.width,noteImage.height);
		noteIconTextRect = new Rect(50,Screen.height - noteImage.height,Screen.width - 60,noteImage.height);
		
		noteIconRect = new Rect(18,Screen.height - (noteImage.height / 2) - 14, 42, 44);
		
		ofRect = new Rect(5,AD_SPACE,openFeintStyle.normal.background.width,openFeintStyle.normal.background.height);
		
		// On iPad landscape the background is scaled by 1.35 from the size captured in Awake;
		// portrait restores that size exactly.
		if(AssetImport.IsIPad)
		{
			//set background size
			if(Screen.width == 1024)
			{
				backgroundRenderer.gameObject.transform.localScale = new Vector3(backgroundScale.x * 1.35f, backgroundScale.y*1.35f,backgroundScale.z*1.35f);
				MIN_THEMES = 16;
			}
			else
			{
				backgroundRenderer.gameObject.transform.localScale = backgroundScale;
				MIN_THEMES = 12;
			}
		}
	}
	
	/// <summary>
	/// Runs once for the first instance: sets both placeholder info texts, gives the leaderboards
	/// their server keys and shows the ad, then yields a single frame.
	/// </summary>
	IEnumerator StartServices()
	{
		friendInfoText = Strings.WAITING_FOR_SERVER;
		worldInfoText = Strings.WAITING_FOR_SERVER;
		
		// Cleared here so the flag no longer reports that services still need starting.
		startServices = false;
		localLeaderboard.serverLeaderboardKey = grLeaderboardKey;
		arcadeLeaderboard.serverLeaderboardKey = grArcadeLeaderboardKey;
		
		AdController.ShowAd();
		
		yield return 0;
	}
	
	public void OnApplicationPause(bool pause)
	{
	}
	
	/// <summary>
	/// Expects a message whose first two space-separated tokens are handed to the new ad object;
	/// once gameAd is set the main menu draws it every GUI pass.
	/// </summary>
	public void HandleMoreGames(string message)
	{
		string[] ad = message.Split(' ');
		gameAd = (TelriNexGameAd)Instantiate(gameAdPrefab);
		gameAd.SetGameAd(ad[0], ad[1]);
	}
	
	void FacebookLogin()
	{
	}
			
	/// <summary>
	/// Clears the local leaderboard score only when it was marked as submitted.
	/// </summary>
	void FacebookLogout()
	{
		GRScoreInt gls = localLeaderboard.GetScore();
		if(gls.submitted)
			localLeaderboard.ResetScore();
	}

	void StartAppDelegate(string s)
	{
	}
	
	void FacebookDialogDelegate(bool succeed)
	{
	}
	
	void LoginDelegate()
	{
	}
	
	public void RefreshFromServer()
	{
	
	}
			
	/// <summary>
	/// Destroys the in-game scoreboard texture, if there is one, and then clears the reference so
	/// it is not used after destruction.
	/// </summary>
	void OnDisable()
	{
		if(gameUI.scoreBoardTexture)
			Destroy(gameUI.scoreBoardTexture);
			
		gameUI.scoreBoardTexture = null;
	}
	
	/// <summary>
	/// Measures real frame time, handles the hidden tap reward on the options screen and maps the
	/// Escape and Menu keys to state changes.
	/// </summary>
	void Update () 
	{
		
		realDeltaTime = Time.realtimeSinceStartup - lastTime;
		lastTime = Time.realtimeSinceStartup;
		
		if(state == MenuState.MENU_MAIN_OPTIONS)
		{
			if(Input.GetMouseButtonUp(0))
			{
				cheatTaps++;
				// Fires only on exactly the 21st release and only if the tapCheat key has never
				// been saved, so the 150 coins are granted once per install; SetNoteText then
				// refreshes the coin count shown.
				if(cheatTaps == 21 && !PlayerPrefs.HasKey("tapCheat"))
				{
					Instantiate(soundClickPrefab,Camera.main.transform.position,Camera.main.transform.rotation);
					PlayerPrefs.SetInt("tapCheat", 1);
					ThemeManager.instance.AddCoins(150);
					SetNoteText(scoreToolbarInt);
				}
			}
			
		}
		
		// Escape pauses a running game and backs out of either options screen; on the other
		// screens it does nothing.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			switch(state){
				case MenuState.MENU_MAIN:
					break;
				case MenuState.MENU_INGAME:
					PauseGame();
					break;
				case MenuState.MENU_INGAME_PAUSE:
					break;
				case MenuState.MENU_RECAP:
					break;
				case MenuState.MENU_MAIN_OPTIONS:
					state = MenuState.MENU_MAIN;
					break;
				case MenuState.MENU_INGAME_OPTIONS:
					state = MenuState.MENU_INGAME_PAUSE;
					break;
			}
			
		}
		
		
		
		
		// The Menu key opens options from the main menu or pause screen (resetting the tap counter
		// on the main one) and pauses a running game.
		if (Input.GetKeyDown(KeyCode.Menu)){
			
			switch(state){
				case MenuState.MENU_MAIN:
					state = MenuState.MENU_MAIN_OPTIONS;
					cheatTaps = 0;
					break;
				case MenuState.MENU_INGAME:
					PauseGame();
					break;
				case MenuState.MENU_INGAME_PAUSE:
					state = MenuState.MENU_INGAME_OPTIONS;
					break;
				case MenuState.MENU_RECAP:
					break;
				case MenuState.MENU_MAIN_OPTIONS:
					break;
				case MenuState.MENU_INGAME_OPTIONS:
					break;
			}
		}
	}
	
	/// <summary>
	/// Draws only the controls for the current state; a button returns true in the GUI pass where
	/// it is clicked, and its handler runs immediately inside that pass.
	/// </summary>
	void OnGUI()
	{
		
		switch(state){
			case MenuState.MENU_MAIN:
				GUI.DrawTexture(titleRect,titleImage);
				if(GUI.Button(button1Rect,StringTable.Get(Strings.PLAY),buttonStyle))
				{
					Instantiate(soundClickPrefab,Camera.main.transform.position,Camera.main.transform.rotation);
					LoadGame();
				}
				
				if(GUI.Button(button2Rect,StringTable.Get(Strings.QUIT),quitButtonStyle))
				{
					Instantiate(soundClickPrefab,Camera.main.transform.position,Camera.main.transform.rotation);
					Application.Quit();
				}
				
				if(GUI.Button(optionsRect,optionsTexture,buttonStyle))
				{
					Instantiate(soundClickPrefab,Camera.main.transform.position,Camera.main.transform.rotation);
					state = MenuState.MENU_MAIN_OPTIONS;
					cheatTaps = 0;
				}
				
				// The bottom panel is drawn with the full three-tab toolbar only here on the main
				// menu.
				DrawHighscore(true);
				if(gameAd)
					gameAd.DrawAd();
				break;
			case MenuState.MENU_INGAME:
				if(GUI.Button(optionsRect,pauseTexture,buttonStyle))
				{
					Instantiate(soundClickPrefab,Camera.main.transform.position,Camera.main.transform.rotation);
					PauseGame();
				}
				break;
			case MenuState.MENU_INGAME_PAUSE:
				
				GUI.Label(titleRect,StringTable.Get(Strings.TITLE_PAUSE),titleStyle);
				
				if(GUI.Button(buttonSub1Rect,StringTable.Get(Strings.RESUME),subButtonStyle))
				{
					Instantiate(soundClickPrefab,Camera.main.transform.position,Camera.main.transform.rotation);
					ResumeGame();
				}
				
				if(GUI.Button(buttonSub2Rect,StringTable.Get(Strings.MAIN_MENU),subButtonStyle))
				{
					Instantiate(soundClickPrefab,Camera.main.transform.position,Camera.main.transform.rotation);
					MainMenu();
				}
				
				if(GUI.Button(optionsRect,optionsTexture,buttonStyle))
				{
					Instantiate(soundClickPrefab,Camera.main.transform.position,Camera.main.transform.rotation);
					state = MenuState.MENU_INGAME_OPTIONS;
				}
				
				DrawHighscore(false);
				break;
			case MenuState.MENU_RECAP:
				Rect yourTextRect = new Rect(0,20 + AD_SPACE, Screen.width, 80);
				Rect scoreTextRect = new Rect(0,90 + AD_SPACE, Screen.width, 80);
				
				// On iPad the recap labels use fixed y positions that ignore AD_SPACE.
				if(AssetImport.IsIPad)
				{
					yourTextRect.height = 80;
					scoreTextRect.height = 64;
					
					scoreTextRect.y = 132;
					yourTextRect.y = 56;
				}
				
				GUI.Label(yourTextRect,StringTable.Get(Strings.YOUR_SCORE),infoStyle);
				GUI.Label(scoreTextRect,yourScore,scoreStyle);
				
				if(GUI.Button(buttonSub1Rect,StringTable.Get(Strings.PLAY_AGAIN),subButtonStyle))
				{
					Instantiate(soundClickPrefab,Camera.main.transform.position,Camera.main.transform.rotation);
					LoadGame();
				}
				if(GUI.Button(buttonSub2Rect,StringTable.Get(Strings.MAIN_MENU),subButtonStyle))
				{
					Instantiate(soundClickPrefab,Camera.main.transform.position,Camera.main.transform.rotation);
					MainMenu();
				}
				
				DrawHighscore(false);
				break;
			case MenuState.MENU_MAIN_OPTIONS:
			case MenuState.MENU_INGAME_OPTIONS:
				GUI.Label(titleRect,StringTable.Get(Strings.TITLE_SETTINGS),titleStyle);
				
				GUI.Label(sndFxLabelRect,StringTable.Get(Strings.SOUND_EFFECTS),settingTextStyle);
				
				// The toggle is given the saved setting and its result is compared with it, so
				// logging, saving and the click sound happen only in the pass where the user flips
				// it.
				bool _sndenabled = SoundManager.SoundFX();
				bool _sndtoggle = GUI.Toggle(sndFxRect, _sndenabled, string.Empty, toggleStyle);
				if (_sndenabled != _sndtoggle) {
					DataCollect.LogEvent(Prefs.FLURRY_SOUND_ADJUST);
					SoundManager.SetSoundFX(_sndtoggle);
					Instantiate(soundClickPrefab,Camera.main.transform.position,Camera.main.transform.rotation);
				}
				
				GUI.Label(legalTextRect,StringTable.Get(Strings.LEGAL_LINE),legalTextStyle);
				
				if(GUI.Button(optionsRect,backTexture,buttonStyle))
				{
					Instantiate(soundClickPrefab,Camera.main.transform.position,Camera.main.transform.rotation);
					// The shared options screen returns to whichever screen opened it: the pause
					// screen for in-game options, otherwise the main menu.
					if(state == MenuState.MENU_INGAME_OPTIONS)
						state = MenuState.MENU_INGAME_PAUSE;
					else
						state = MenuState.MENU_MAIN;
				}
				break;
		}
	}
	
	/// <summary>
	/// Starts a game from the main menu or recap: builds a fresh alley, restores normal time, shows
	/// the in-game UI and alley renderers, stops panel scrolling and tells every object under the
	/// root to prepare and then begin a new game.
	/// </summary>
	private void LoadGame()
	{
		// Destroying first keeps a single alley in the scene when Play Again is pressed.
		DestroyAlley();
		CreateAlley();
		
		Time.timeScale = 1;
		
		gameUI.gameObject.SetActiveRecursively(true);
		gameUI.SetOrientation();
		
		Component[] allRenders = bowlingAlley.GetComponentsInChildren(typeof(Renderer));
		foreach(Renderer r in allRenders)
		{
			r.enabled = true;
		}
		
		screenScroll.enabled = false;
		
		// PreNewGame is broadcast before NewGame, so every listener finishes its preparation
		// before any of them starts the game.
		RootGameObject.instance.gameObject.BroadcastMessage("PreNewGame");
		RootGameObject.instance.gameObject.BroadcastMessage("NewGame");
		
		state = MenuState.MENU_INGAME;
		DataCollect.LogEvent(Prefs.FLURRY_GAME_STARTED);
		// The theme index is appended to the event name, so each theme is logged as its own event.
		DataCollect.LogEvent(Prefs.FLURRY_THEME_PLAYED + themeIndex);
	}
	
	/// <summary>
	/// Freezes game time and hides the alley and in-game UI so the pause menu and bottom panel show
	/// over the background.
	/// </summary>
	private void PauseGame()
	{
		Time.timeScale = 0;
		
		Component[] allRenders = bowlingAlley.GetComponentsInChildren(typeof(Renderer));
		foreach(Renderer r in allRenders)
		{
			r.enabled = false;
		}
		
		screenScroll.enabled = true;
		
		gameUI.gameObject.SetActiveRecursively(false);
		
		// Clears any touch still held, so it is not taken as still pressed when play resumes.
		BallCurveMouse.instance.touchDown = false;
		
		RootGameObject.instance.gameObject.BroadcastMessage("DoGamePauseBroadcast");
		state = MenuState.MENU_INGAME_PAUSE;
	}
	
	/// <summary>
	/// Reverses PauseGame: restores time and alley renderers, turns panel scrolling off, shows the
	/// in-game UI again and lays it out for the current screen.
	/// </summary>
	private void ResumeGame()
	{
		Time.timeScale = 1;
		
		Component[] allRenders = bowlingAlley.GetComponentsInChildren(typeof(Renderer));
		foreach(Renderer r in allRenders)
		{
			r.enabled = true;
		}
		
		screenScroll.enabled = false;
		
		gameUI.gameObject.SetActiveRecursively(true);
		gameUI.SetOrientation();
		state = MenuState.MENU_INGAME;
	}
	
	/// <summary>
	/// Time.timeScale is reset because this is reached from the pause screen, where it was 0.
	/// </summary>
	private void MainMenu()
	{
		Time.timeScale = 1;
		
		DestroyAlley();
		gameUI.CleanImages();
		gameUI.gameObject.SetActiveRecursively(false);
		screenScroll.enabled = true;
		state = MenuState.MENU_MAIN;
		
	}
	
	/// <summary>
	/// Turns panel scrolling back on, then shows the recap screen.
	/// </summary>
	private void GameOver()
	{
		
		screenScroll.enabled = true;
		ShowRecap();
	}
	
	/// <summary>
	/// Removes the alley and in-game UI and loads the game total for the recap; if no stored score
	/// is found, yourScore keeps its previous text.
	/// </summary>
	private void ShowRecap()
	{
		DestroyAlley();
		
		gameUI.gameObject.SetActiveRecursively(false);
		
	    GRScoreInt gls = GRScoreInt.Get(Prefs.PREF_GAME_TOTAL);
        if (gls != null)
        {
            yourScore = gls.score + "";
        }
		gls = null;
		
		RefreshFromServer();
		state = MenuState.MENU_RECAP;
		
	}
	
	/// <summary>
	/// Moves the camera to its start point and instantiates the alley prefab named for the current
	/// theme from Resources, under the same parent as this object.
	/// </summary>
	private void CreateAlley()
	{
		Camera.main.transform.position = cameraGroupStart.position;
		
		bowlingAlley = (GameObject)Instantiate(Resources.Load(ThemeManager.instance.themeName[themeIndex]),Vector3.zero,Quaternion.identity);
		bowlingAlley.transform.parent = gameObject.transform.parent;
	}
	
	/// <summary>
	/// Does nothing when no alley exists; otherwise it resets message positions and broadcasts
	/// CleanUpAlley while the alley still exists, then destroys it.
	/// </summary>
	private void DestroyAlley()
	{
		if(bowlingAlley)
		{
			MessageManager.instance.ResetMessagePositions();
			
			RootGameObject.instance.gameObject.BroadcastMessage("CleanUpAlley");
			Destroy(bowlingAlley.gameObject);
		}
	}
	
	
	/// <summary>
	/// Draws the bottom panel for the selected tab, then the tab toolbar (three tabs when isMain,
	/// otherwise two), handles tab changes and finally draws the note bar on top.
	/// </summary>
	private void DrawHighscore(bool isMain)
	{
		GUI.Box(orangeRect,string.Empty,orangeBoxStyle);
		
		int xOffset = 5;
		
		if(scoreToolbarInt == TAB_LOCAL)
		{
			// friendRect is reused as a moving cursor, so its x is reset each pass to the
			// rightmost card and cards are then laid out from right to left.
			float startX = Screen.width - friendRect.width - 10;
			
			friendRect.x = startX;
			
			// Furthest scroll that still shows the leftmost card; for example, with 87-pixel cards
			// on a 640-wide screen and TOP_COUNT of 10, it is 11 * 89 - 640 = 339.
			float maxOffset = (LocalLeaderboard.TOP_COUNT + 1) * (friendRect.width + 2) - Screen.width;
			
			friendRect.x += localOffsetX;
			
			// Only non-iPad screens scroll; on iPad the stored offset is used as it is.
			if(!AssetImport.IsIPad)
			{
				localOffsetX += screenScroll.horizInput;
				float gotoOffsetX = -1;
				// Past either end the drag input is dropped, and once the finger lifts the offset
				// eases back toward the nearest limit by realDeltaTime * 10 of the gap each frame.
				if(localOffsetX < 0)
				{
					screenScroll.horizInput = 0;
					gotoOffsetX = 0;
				}
				else if(localOffsetX > maxOffset && !Mathf.Approximately(localOffsetX,0))
				{
					screenScroll.horizInput = 0;
					gotoOffsetX = maxOffset;
				}
				
				if(gotoOffsetX != -1 && !screenScroll.touchDown)
				{
					localOffsetX = Mathf.Lerp(localOffsetX, gotoOffsetX,realDeltaTime * 10);
				}
			}
			
			for(int i=0;i<LocalLeaderboard.TOP_COUNT;i++)
			{
				// Scores and strikes come from the classic or the arcade local leaderboard,
				// following the current game mode.
				int sc = GameModeManager.gameMode == GameModeManager.CLASSIC ? LocalLeaderboard.instance.GetScoreAt(i) : LocalArcadeLeaderboard.instance.GetScoreAt(i);
				int strikes = GameModeManager.gameMode == GameModeManager.CLASSIC ? LocalLeaderboard.instance.GetStrikesAt(i) : LocalArcadeLeaderboard.instance.GetStrikesAt(i);
				string strikeStr = StringTable.Get(Strings.STAT_STRIKES) + "\n" + strikes + "\n\n" + StringTable.Get(Strings.LOCAL_SCORE) + "\n\n";
				
				GUI.Box(friendRect,strikeStr,localWhiteBoxStyle);
				GUI.Label (friendRect, string.Empty + sc, localTopScoreStyle);
				
				// A medal is drawn only for positions that have a medal texture and a score above
				// zero.
				if(i < localMedals.Length && sc > 0)
				{
					int medalW = localMedals[i].width;
					int medalH = localMedals[i].height;
					Rect medalRect = new Rect(friendRect.x + friendRect.width - medalW + 3, friendRect.y + friendRect.height - medalH + 3, medalW,medalH);
					GUI.DrawTexture(medalRect,localMedals[i]);
				}
				
				friendRect.x -= (friendRect.width + xOffset);
			}
		}
		else if(scoreToolbarInt == TAB_STATS)
		{
			
			// Labels and values share one rect and one style, drawn twice with left and then right
			// alignment, so they form two columns.
			GUI.Box(statsRect,string.Empty,whiteBoxStyle);
			string g_played_key = GameModeManager.gameMode == GameModeManager.CLASSIC ? GameStats.STAT_GAMES_PLAYED : GameStats.STAT_ARCADE_GAMES_PLAYED;
			string t_score_key = GameModeManager.gameMode == GameModeManager.CLASSIC ? GameStats.STAT_TOTAL_SCORE : GameStats.STAT_ARCADE_TOTAL_SCORE;
			string perfect_key = GameModeManager.gameMode == GameModeManager.CLASSIC ? GameStats.STAT_PERFECT : GameStats.STAT_ARCADE_PERFECT;
			string strikes_key = GameModeManager.gameMode == GameModeManager.CLASSIC ? GameStats.STAT_STRIKE : GameStats.STAT_ARCADE_STRIKE; 
			
			string statLabels = StringTable.Get(Strings.STAT_GAMES_PLAYED) + "\n" +
								StringTable.Get(Strings.STAT_PERFECT) + "\n" +
								StringTable.Get(Strings.STAT_STRIKES) + "\n" +
								StringTable.Get(Strings.STAT_AVG_SCORE);
			
			statStyle.alignment = TextAnchor.MiddleLeft;
			GUI.Label(statsRect,statLabels,statStyle);
			
			int gamesPlayed = GameStats.GetStat(g_played_key);
			
			int avgScore = 0;
			// Skipping the division at zero games avoids a divide-by-zero; integer division
			// truncates, so 450 points over 4 games shows 112.
			if(gamesPlayed > 0)
			{
				avgScore = GameStats.GetStat(t_score_key)/gamesPlayed;
			}
			
			string statStr = gamesPlayed + "\n" +
							 GameStats.GetStat(perfect_key) + "\n" +
							 GameStats.GetStat(strikes_key) + "\n" +
							 avgScore;
			
			statStyle.alignment = TextAnchor.MiddleRight;
			GUI.Label(statsRect,statStr,statStyle);
			
			GUI.Label(statsRect,StringTable.Get(Strings.STAT_DESCRIPTION),statDescStyle);
		}
		else if(scoreToolbarInt == TAB_THEMES)
		{
			// While the buy confirmation is open, it replaces the theme strip.
			if(showConfirmThemeBuy)
			{
				Rect popupTextRect = new Rect(orangeRect.x + 5,orangeRect.y + 10,orangeRect.width - 8,orangeRect.height - noteImage.height);
				GUI.Box(popupTextRect,StringTable.Get(Strings.THEME_UNLOCK_CONFIRM),popupBoxStyle);
				
				int yesnoW = 88;
				int yesnoH = 76;
				
				Rect yesRect = new Rect(Screen.width/2 - 10 - yesnoW,popupTextRect.y + 20,yesnoW,yesnoH);
				Rect noRect = new Rect(Screen.width/2 + 10 ,popupTextRect.y + 20,yesnoW,yesnoH);
				
				if(GUI.Button(yesRect,StringTable.Get(Strings.YES),yesNoStyle))
				{
					Instantiate(soundClickPrefab,Camera.main.transform.position,Camera.main.transform.rotation);
					// Yes spends the coins, selects and saves the bought theme, logs it, applies
					// its look and refreshes the note with the new coin count.
					showConfirmThemeBuy = false;
					ThemeManager.instance.BuyTheme(themeToBuy);
					themeIndex = themeToBuy;
					ThemeManager.instance.SetThemeIndex(themeIndex);
					DataCollect.LogEvent(Prefs.FLURRY_THEME_UNLOCKED + themeIndex);
					SetTheme();
					SetNoteText(TAB_THEMES);
				}
				
				if(GUI.Button(noRect,StringTable.Get(Strings.NO),yesNoStyle))
				{
					showConfirmThemeBuy = false;
					Instantiate(soundClickPrefab,Camera.main.transform.position,Camera.main.transform.rotation);
				}
			}
			else
			{
				
				// The strip scrolls everywhere except iPad landscape, where it eases back to
				// offset 0.
				if(!AssetImport.IsIPad || (AssetImport.IsIPad && !AssetImport.IsLandscape))
				{
					// Uses the first preview's width for every card; each card takes its width
					// plus 5 pixels, and the extra 4 pixels give a small margin at the left end.
					float maxOffset = ThemeManager.instance.previewImages.Length * (ThemeManager.instance.previewImages[0].width + 5) - Screen.width + 4;
				
					themeOffsetX += screenScroll.horizInput;
					float _gotoOffsetX = -1;
					if(themeOffsetX < 0)
					{
						screenScroll.horizInput = 0;
						_gotoOffsetX = 0;
					}
					else if(themeOffsetX > maxOffset && !Mathf.Approximately(themeOffsetX,0))
					{
						screenScroll.horizInput = 0;
						_gotoOffsetX = maxOffset;
					}
					
					if(_gotoOffsetX != -1 && !screenScroll.touchDown)
					{
						// Same rubber-band rule as the local tab, but easing by only realDeltaTime
						// of the gap per frame, so it settles more slowly.
						themeOffsetX = Mathf.Lerp(themeOffsetX, _gotoOffsetX,realDeltaTime);
					}
				}
				else
				{
					themeOffsetX = Mathf.Lerp(themeOffsetX, 0,realDeltaTime);
				}
				int themeCount = ThemeManager.instance.previewImages.Length;
				for(int i=0;i<themeCount;i++)
				{
					if(i < ThemeManager.instance.previewImages.Length)
					{
					// Cards run from the right edge leftward; with 100-pixel previews on a
					// 640-wide screen and no offset, card 0 sits at x 535 and card 1 at 430.
					Rect themeRect = new Rect(Screen.width - (ThemeManager.instance.previewImages[i].width * (i+1)) - 5 * (i+1) + themeOffsetX, friendRect.y, ThemeManager.instance.previewImages[i].width, ThemeManager.instance.previewImages[i].height);
					
						GUI.DrawTexture(themeRect, ThemeManager.instance.previewImages[i]);
						
						bool locked = ThemeManager.instance.IsThemeLocked(i);
						// A locked theme can be unlocked when the coin count is at least its
						// price.
						bool canUnlock = ThemeManager.instance.GetCoinCount() >= ThemeManager.instance.themeCoinUnlock[i] ? true:false;
						
						if(locked)
						{
							Rect lockRect = new Rect(themeRect.x,themeRect.y + themeRect.height - themeLockImg.height,themeLockImg.width,themeLockImg.height);
							
							if(canUnlock)
							{
								GUI.DrawTexture(lockRect,themeLockImg);
								GUI.Label(lockRect,ThemeManager.instance.themeCoinUnlock[i] + string.Empty,coinText);
							}
							else
							{
								// An unaffordable lock is drawn as the white lock with the normal
								// lock over it at 55% alpha; GUI.color applies to every later
								// draw, so alpha is set back to 1 afterwards.
								GUI.DrawTexture(lockRect,themeLockWhiteImg);
								Color	oldColor = GUI.color;
								oldColor.a = 0.55f;
								GUI.color = oldColor;
								GUI.DrawTexture(lockRect,themeLockImg);
								
								GUI.Label(lockRect,ThemeManager.instance.themeCoinUnlock[i] + string.Empty,coinText);
								
								
								oldColor.a = 1;
								GUI.color = oldColor;
								
							}
						}
						
						// The invisible button covers the whole card: a locked, affordable theme
						// opens the confirmation, a locked, unaffordable one ignores the click,
						// and an unlocked one is selected at once.
						if(GUI.Button(themeRect,string.Empty,themeStyle))
						{
							if(locked)
							{
								//BUY THEM HERE
								if(canUnlock)
								{
									Instantiate(soundClickPrefab,Camera.main.transform.position,Camera.main.transform.rotation);
									
									themeToBuy = i;
									showConfirmThemeBuy = true;
								}
							}
							else
							{
								Instantiate(soundClickPrefab,Camera.main.transform.position,Camera.main.transform.rotation);
	
								themeIndex = i;
								ThemeManager.instance.SetThemeIndex(themeIndex);
								SetTheme();
							}
						}
					}
					else
					{
						Rect emptyRect = new Rect(Screen.width - (emptyTheme.width * (i+1)) - 5 * (i+1) + themeOffsetX, friendRect.y, emptyTheme.width, emptyTheme.height);
						GUI.DrawTexture(emptyRect,emptyTheme);
					}
				}
			}
		}
		
		// The previous tab is kept so a change made by the toolbar can be detected below.
		int oldScoreVal = scoreToolbarInt;
		
		if(isMain)
		{
			scoreToolbarInt = GUI.Toolbar(friendToolbarRect, scoreToolbarInt, scoreToolbarMainStrings, friendTabStyle);
		}
		else
		{
			// The pause and recap toolbars lack the themes tab, so a themes selection from the
			// main menu falls back to the last tab shown there.
			if(scoreToolbarInt >= scoreToolbarStrings.Length)
				scoreToolbarInt = scoreToolbarStrings.Length - 1;
			
			scoreToolbarInt = GUI.Toolbar(friendToolbarRect, scoreToolbarInt, scoreToolbarStrings, friendTabStyle);
		}
		
		// On a tab change, scrolling is turned off for stats and on for the local and themes tabs,
		// and the note text is rebuilt for the new tab.
		if(oldScoreVal != scoreToolbarInt)
		{
			Instantiate(soundClickPrefab,Camera.main.transform.position,Camera.main.transform.rotation);
			
			if(scoreToolbarInt == TAB_STATS)
			{
				screenScroll.enabled = false;
				DataCollect.LogEvent(Prefs.FLURRY_STATS_PAGE);
				SetNoteText(scoreToolbarInt);
			}
			else if(scoreToolbarInt == TAB_LOCAL)
			{
				screenScroll.enabled = true;
				DataCollect.LogEvent(Prefs.FLURRY_LOCAL_SCORES);
				SetNoteText(scoreToolbarInt);
			}
			else if(scoreToolbarInt == TAB_THEMES)
			{
				screenScroll.enabled = true;
				SetNoteText(scoreToolbarInt);
			}
		}
		
		DrawNote();
	}
	
	/// <summary>
	/// The themes tab shows the coin count, using a separate string when exactly one coin is held,
	/// and passes the &lt;credits&gt; token with the count; every other tab shows the default note.
	/// </summary>
	private void SetNoteText(int tab)
	{
		if(tab == TAB_THEMES)
		{
			noteUseIcon = false;
			if(ThemeManager.instance.GetCoinCount() == 1)
			{
				noteText = StringTable.Get(Strings.THEME_UNLOCK_INFO_1,coinReplaceStr,ThemeManager.instance.GetCoinCountStr()); 
			}					
			else
			{
				noteText = StringTable.Get(Strings.THEME_UNLOCK_INFO,coinReplaceStr,ThemeManager.instance.GetCoinCountStr());
			}
		}
		else
		{
			noteUseIcon = false;
			noteText = StringTable.Get(Strings.NOTE_DEFAULT);
		}
	}
	
	/// <summary>
	/// The icon layout is used only when noteUseIcon is set and an icon URL exists; a non-empty
	/// noteHref adds an invisible button over the note that opens that URL.
	/// </summary>
	private void DrawNote()
	{
		GUI.DrawTexture(noteImageRect,noteImage);
		if(noteUseIcon && noteIconUrl != string.Empty)
		{
			if(noteIcon != null)
			{
				GUI.DrawTexture(noteIconRect,noteIcon);
			}
			
			GUI.Label(noteIconTextRect,noteText,noteStyle);
		}
		else
		{
			GUI.Label(noteTextRect,noteText,noteStyle);
		}
		
		if(noteHref != string.Empty)
		{
			if(GUI.Button(noteTextRect,string.Empty,noteStyle))
			{
				Application.OpenURL(noteHref);
			}
		}
	}
	
	/// <summary>
	/// Draws one player card: when not logged in it shows the local score labelled as you, when
	/// logged in it shows the given friend, and it draws nothing when logged in with a null friend.
	/// </summary>
	private void DrawPlayerHighscore(Rect playerRect,BowlingFriend friend,bool loggedIn)
	{
		if(friend != null || !loggedIn)
		{
		   GUI.Box(playerRect,string.Empty,whiteBoxStyle);	
		   // These styles are shared, so the alignment set here carries over; they are left
		   // bottom-centred when the method returns.
		   friendBoxScoreStyle.alignment = TextAnchor.UpperCenter;
		   friendNameScoreStyle.alignment = TextAnchor.UpperCenter;
		   GUI.Label(playerRect,loggedIn ? friend.friendName:StringTable.Get(Strings.YOU),friendNameScoreStyle);
		   
		   friendBoxScoreStyle.alignment = TextAnchor.LowerCenter;
		   friendNameScoreStyle.alignment = TextAnchor.LowerCenter;
		   
		   // The score label is drawn 12 pixels above the card's base; the two later additions
		   // restore y, so the count label and avatar use the original position.
		   playerRect.y -=2;

		   int displayScore = 0;
		   int displayScoreCount = 0;
		
		   if(loggedIn)
		   {
               displayScore = friend.friendScore;
		       displayScoreCount = friend.friendScoreCount;		
		   }
           else
           {
                GRScoreInt gls = localLeaderboard.GetScore();
                if(gls != null)
                {
                    displayScore = gls.score;
		            displayScoreCount = gls.counter;
                }
           }
		   		
		   playerRect.y -= 10;
		   
		   GUI.Label(playerRect,string.Empty + displayScore,friendBoxScoreStyle);
		   
		   playerRect.y += 10;
		   
		   playerRect.y += 2;
		   
		   // A count is drawn only above 1, for example as "x3"; a single score shows no count.
		   if(displayScoreCount > 1)
		   {
		   		GUI.Label(playerRect,"x" + displayScoreCount,friendNameScoreStyle);
		   }
		
		   facebookImageRect.x = playerRect.x + 4;
		   facebookImageRect.y = playerRect.y + 25;
		   
		   if(friend == null)
		   {
			   tempImage = null;
		   }
		   else
		   {
			   tempImage = BowlingFriendManager.instance.GetImageForUrl(friend.friendImageUrl);
		   }
		   
		   // The friend's downloaded picture is used only when logged in and the image is
		   // available; otherwise the default image is drawn.
		   GUI.DrawTexture(facebookImageRect,loggedIn && tempImage != null ? tempImage:facebookDefaultImage);
		}
		else
		{
		}
	}
	
	/// <summary>
	/// Applies the current theme: loads its background into the renderer's shared material, colours
	/// the menu text styles and picks black or white toggle, options, back and pause icons to match
	/// the theme colour.
	/// </summary>
	private void SetTheme()
	{
		// The texture is set on sharedMaterial, so every renderer using that material changes with
		// it.
		backgroundRenderer.sharedMaterial.mainTexture = Resources.Load(ThemeManager.instance.backgroundImages[themeIndex]) as Texture2D;
		
		infoStyle.normal.textColor = ThemeManager.instance.themeFontColor[themeIndex];
		buttonStyle.normal.textColor = ThemeManager.instance.themeFontColor[themeIndex];
		quitButtonStyle.normal.textColor = ThemeManager.instance.themeFontColor[themeIndex];
		settingTextStyle.normal.textColor = ThemeManager.instance.themeFontColor[themeIndex];
		titleStyle.normal.textColor = ThemeManager.instance.themeFontColor[themeIndex];
		subButtonStyle.normal.textColor = ThemeManager.instance.themeFontColor[themeIndex];
		legalTextStyle.normal.textColor = ThemeManager.instance.themeFontColor[themeIndex];
		
		if(ThemeManager.instance.themeColor[themeIndex] == ThemeManager.ThemeColor.BLACK)
		{
			toggleStyle.onNormal.background = AssetImport.TheImages.toggleCheckedBlack;
			toggleStyle.normal.background = AssetImport.TheImages.toggleEmptyBlack;
			
			//options icon
			optionsTexture = AssetImport.TheImages.optionsBlack;
			backTexture = AssetImport.TheImages.backBlack;
			pauseTexture = AssetImport.TheImages.pauseBlack;
		}
		else
		{
			toggleStyle.onNormal.background = AssetImport.TheImages.toggleCheckedWhite;
			toggleStyle.normal.background = AssetImport.TheImages.toggleEmptyWhite;
			
			//options icon
			optionsTexture = AssetImport.TheImages.optionsWhite;
			backTexture = AssetImport.TheImages.backWhite;
			pauseTexture = AssetImport.TheImages.pauseWhite;
		}
	}
}
