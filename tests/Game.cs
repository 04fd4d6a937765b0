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

	// A new start of the program; fresh forgets what earlier starts kept. The frame rate lock is off but in its own test.
	public static void Start(bool fresh = true, bool touch = false, bool frameRateLock = false) {
		PlayerPrefs.path = prefs;
		if(fresh) File.Delete(prefs);
		Player.Reset();
		Program.Build(touch);
		// a new process: no leaderboard from an earlier start is registered
		typeof(GRLeaderboard).GetField("leaderboards", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Find("FrameRateCounter").GetComponent<FrameRateLock>().enabled = frameRateLock;
		log = new StringWriter();
		Console.SetOut(log);
		Player.Start();
	}

	public static void Do(params string[] commands) { foreach(string c in commands) Player.Execute(c); }
	public static GameObject Find(string name) { return GameObject.scene.Find(go => go.name == name); }
	public static GUI.Call Drawn(string text) { return GUI.lastFrame.Find(c => c.text == text); }
	public static bool Logged(string text) { return log.ToString().Contains(text); }
	public static int Prefs(string key) { return PlayerPrefs.GetInt(key); }

	// Picks the ball up where it is on screen and flicks it up the lane, then waits for the lane to be set again.
	public static void Throw(int sideways = 0) {
		Vector3 p = Camera.main.WorldToScreenPoint(Ball.instance.transform.position);
		float x = p.x, y = Screen.height - p.y;
		Do("drag " + x + " " + y + " " + (x + sideways) + " " + (y - 290) + " 10");
		WaitForNextThrow();
	}

	public static void WaitForNextThrow() {
		for(int i = 0; i < 600 && Drawn("Pick up the ball") == null && Drawn("Your score") == null; i++) Do("frames 1");
	}

	// Throws that knock these pins down, handed to the score as the lane does once a roll is over.
	public static void Bowl(params int[] pins) {
		foreach(int p in pins) {
			ScoreManagerClassic.instance.AddThrow(p);
			Do("frames 46");
		}
	}
}
