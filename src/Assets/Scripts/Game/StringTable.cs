/// <summary>
/// UI text is looked up by numeric id in one English array. Get with find and replace fills a
/// placeholder: Get(id, "&lt;credits&gt;", "5") gives "You have 5 coins...". An id outside the
/// array throws IndexOutOfRangeException.
/// </summary>
public class StringTable {
	// English, in the order of the ids in Strings.
	static string[] english = {
		"Play",
		"Quit",
		"Play again",
		"Main menu",
		"Resume",
		"Paused",
		"Settings",
		"Sound effects",
		"Bowling. All rights reserved.",
		"Your score",
		"You",
		"Yes",
		"No",
		"Frame",
		"Pick up the ball",
		"Roll the ball",
		"Spin the ball",
		"Local",
		"Stats",
		"Stats",
		"Themes",
		"Score",
		"Games played",
		"Perfect games",
		"Strikes",
		"Average score",
		"Classic games on this device",
		"Pick up the ball and flick it down the lane.",
		"You have <credits> coins. Tap a locked theme to unlock it.",
		"You have <credits> coin. Tap a locked theme to unlock it.",
		"Unlock this theme?",
		"Waiting for server...",
		"Classic",
		"Arcade",
		"Score: ",
		"Balls: ",
		"Knock down as many pins as you can.",
	};
	
	public static string Get(int id){
		return english[id];
	}
	
	public static string Get(int id, string find, string replace){
		return english[id].Replace(find, replace);
	}
}
