using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartShowsTheMainMenuAndKeepsTheBannerFresh() {
		Game.Start();
		foreach(string text in new[] { "title", "Play", "Quit", "options", "Local", "Stats", "Themes", "note", StringTable.Get(Strings.NOTE_DEFAULT) })
			Assert.NotNull(Game.Drawn(text));
		Assert.True(Game.Logged("Mobclix: banner BANNER created at (80, 0)"));
		Assert.True(MobclixAndroid.bannerShown);
		Assert.False(Game.Logged("new ad requested"));
		Game.Do("frames 600");
		Assert.True(Game.Logged("Mobclix: new ad requested"));
	}

	[Fact]
	public void OptionsTurnSoundOffAndOnAndGiveCoinsOnce() {
		Game.Start();
		Game.Do("press options");
		Assert.NotNull(Game.Drawn("Settings"));
		Assert.True(GUI.lastFrame.Find(c => c.kind == "Toggle").on);
		Game.Do("click 416 298");
		Assert.Equal(0, Game.Prefs("psndfx"));
		Assert.True(Game.Logged("DataCollect: Sound Adjusted"));
		Assert.False(GUI.lastFrame.Find(c => c.kind == "Toggle").on);
		Game.Do("click 416 298", "key Escape");
		Assert.Equal(1, Game.Prefs("psndfx"));
		Assert.NotNull(Game.Drawn("Play"));
		Game.Do("key Menu", "frames 1");
		Assert.NotNull(Game.Drawn("Settings"));
		for(int i = 0; i < 21; i++) Game.Do("click 10 700");
		Assert.Equal(150, ThemeManager.instance.GetCoinCount());
		Game.Do("press back", "press options");
		for(int i = 0; i < 21; i++) Game.Do("click 10 700");
		Assert.Equal(150, ThemeManager.instance.GetCoinCount());
		Game.Do("press back");
		Assert.NotNull(Game.Drawn("Play"));
	}

	[Fact]
	public void ClicksSoundOnlyWhileSoundEffectsAreOn() {
		Game.Start();
		Game.Do("press Stats");
		Assert.True(Game.Logged("sound: click plays"));
		SoundManager.SetSoundFX(false);
		Game.log.GetStringBuilder().Clear();
		Game.Do("press Local", "frames 10");
		Assert.False(Game.Logged("sound: click plays"));
	}

	[Fact]
	public void QuitEndsTheProgram() {
		Game.Start();
		Player.Run(new StringReader("press Quit\nshow"));
		Assert.True(Game.Logged("Application.Quit"));
		Assert.DoesNotContain("gui", Game.log.ToString().Substring(Game.log.ToString().IndexOf("Application.Quit")));
	}

	[Fact]
	public void FrameRateIsCountedAndLockedAndTheBallsSpeedShown() {
		Game.Start(frameRateLock: true);
		var clock = Stopwatch.StartNew();
		Game.Do("frames 22");
		Assert.InRange(clock.Elapsed.TotalSeconds, 0.95, 3);
		Assert.Equal("30.00", Game.Find("FrameRateCounter").GetComponent<GUIText>().text);
		Game.Find("FrameRateCounter").GetComponent<FrameRateLock>().enabled = false;
		Game.Do("press Play", "drag 240 587 240 300 10");
		Assert.InRange(float.Parse(Game.Find("SpeedDisplay").GetComponent<GUIText>().text), 5, 12);
	}
}
