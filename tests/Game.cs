using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's scene as the program does, and plays it through the console player's commands.
static class Game
{
	static readonly string prefs = Path.Combine(Path.GetTempPath(), "bowling-tests-" + Environment.ProcessId + ".txt");
	public static StringWriter log;

	// A new start of the program; fresh forgets what earlier starts kept.
	public static void Start(bool fresh = true, bool touch = false) {
		PlayerPrefs.path = prefs;
		if(fresh) File.Delete(prefs);
		Program.Build(touch);
		// a new process: no leaderboard from an earlier start is registered
		typeof(GRLeaderboard).GetField("leaderboards", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Find("FrameRateCounter").GetComponent<FrameRateLock>().enabled = false;
		log = new StringWriter();
		Console.SetOut(log);
		Player.Start();
	}

	public static void Do(params string[] commands) { foreach(string c in commands) Player.Execute(c); }
	public static GameObject Find(string name) { return GameObject.scene.Find(go => go.name == name); }
	public static bool Drawn(string text) { return GUI.lastFrame.Exists(c => c.text == text); }
	public static bool Logged(string text) { return log.ToString().Contains(text); }

	// Picks the ball up where it is on screen and flicks it up the lane; the throw is counted and the lane reset.
	public static void Throw(int sideways = 0) {
		Vector3 p = Camera.main.WorldToScreenPoint(Ball.instance.transform.position);
		float x = p.x, y = Screen.height - p.y;
		Do("drag " + x + " " + y + " " + (x + sideways) + " " + (y - 290) + " 10");
		for(int i = 0; i < 600 && !Drawn("Pick up the ball") && !Drawn("Your score"); i++) Do("frames 1");
	}
}
