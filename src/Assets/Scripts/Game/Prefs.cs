/// <summary>
/// Holds string constants shared across the game: keys for saved settings and totals, such as
/// PREF_GAME_TOTAL, under which ScoreManagerClassic saves the last game's score, and FLURRY_
/// labels, two of which end in a space.
/// </summary>
public class Prefs {
	public const string PREF_GAME_MODE = "prefgamemode";
	public const string PREF_THEME = "preftheme";
	public const string THEME_LOCKED = "themelocked";
	public const string GAME_COINS = "gamecoins";
	public const string PREF_GAME_TOTAL = "prefgametotal";
	
	public const string FLURRY_GAME_STARTED = "Game Started";
	public const string FLURRY_THEME_PLAYED = "Theme Played ";
	public const string FLURRY_THEME_UNLOCKED = "Theme Unlocked ";
	public const string FLURRY_SOUND_ADJUST = "Sound Adjusted";
	public const string FLURRY_STATS_PAGE = "Stats Page";
	public const string FLURRY_LOCAL_SCORES = "Local Scores";
	public const string FLURRY_GAME_AD_CLICK = "Game Ad Clicked";
}
