// Pause, resume and the ways out of a level (M8), resuming after a suspend (M9) and fitting the screen (M11), run
// through example/ as a user would.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

public class MenuTests
{
	static readonly string[] Player = { "Show_Intro=0", "Navigation_Tutorial_State=3", "Heart_Tutorial_State=-1", "Player_Progress=3" };

	// Level aLevel of world 1 is playing when this ends (Level1 is the intro: its pause button waits for the intro's end).
	static string ToLevel(int aLevel)
	{
		return "seed 1;wait 6;click NoThanksButton;wait 3;click WorldMap/World1;wait 3;click Level" + aLevel + ";wait 1;click MainPlayButton;wait 6;";
	}

	static string Time(string aScreen)
	{
		// This returns an empty string when the screen has no TimeLabel.
		return Regex.Match(aScreen, "TimeLabel  label \"([^\"]*)\"").Groups[1].Value;
	}

	// Pause stops the clock and the music and shows the pause panel; Next resumes; the tap blocker is on only while the
	// panel slides out; from a second pause the map button leaves the level for the map.
	[Fact]
	public void PauseStopsPlayResumeGoesOnAndTheMapButtonLeavesTheLevel()
	{
		StartRun lRun = StartRun.Play(ToLevel(2) + "click PauseButton;wait 1;screen;wait 3;screen;click NextButton;click ClickCollision;wait 1;click ClickCollision;wait 2;screen;"
			+ "click PauseButton;wait 1;click BackToMapButton;wait 5;screen", Player);
		Assert.Contains("WorldMenu/Menu/LevelID_Label  label \"Paused\"", lRun.Screen(0));
		Assert.Contains("WorldMenu/Menu/NextButton", lRun.Screen(0));
		Assert.Contains("WorldMenu/Menu/InGameLevelSelectButton", lRun.Screen(0));
		Assert.Contains("BackToMap/BackToMapMenu/BackToMapButton", lRun.Screen(0));
		Assert.DoesNotContain("plays Music_InGame ", lRun.Screen(0));
		// The time is the same before and after the "wait 3" taken while paused: the clock is
		// stopped.
		Assert.Equal(Time(lRun.Screen(0)), Time(lRun.Screen(1)));
		// Right after Next the blocker takes the click. A second later the blocker is gone, so
		// exactly one "not clickable" is printed.
		Assert.Single(Regex.Matches(lRun.Output, "not clickable: ClickCollision"));
		Assert.DoesNotContain("WorldMenu/Menu/", lRun.Screen(2));
		Assert.Contains("PauseButton/Background", lRun.Screen(2));
		// After the resume the clock runs again.
		Assert.NotEqual(Time(lRun.Screen(1)), Time(lRun.Screen(2)));
		Assert.Contains("WorldMap/Map_Background", lRun.Screen(3));
		Assert.DoesNotContain(" shape ST_", lRun.Screen(3));
		Assert.DoesNotContain("TimeLabel", lRun.Screen(3));
	}

	// The level select from the pause panel: the level stops and the world's level select comes back with its music.
	[Fact]
	public void TheLevelSelectFromPauseLeavesTheLevel()
	{
		StartRun lRun = StartRun.Play(ToLevel(3) + "click PauseButton;wait 1;click InGameLevelSelectButton;wait 5;screen", Player);
		Assert.DoesNotContain("PauseButton", lRun.Screen(0));
		Assert.DoesNotContain("TimeLabel", lRun.Screen(0));
		Assert.DoesNotContain("WorldMenu/Menu/", lRun.Screen(0));
		Assert.Contains("Sounds/Music_Menu  plays", lRun.Screen(0));
		Assert.Contains("World1/GUI_LevelSelect/Level3/LevelID_Label", lRun.Screen(0));
	}

	// The world's map button goes back to the map.
	[Fact]
	public void TheLevelSelectsMapButtonGoesBackToTheMap()
	{
		StartRun lRun = StartRun.Play("wait 6;click NoThanksButton;wait 3;click WorldMap/World1;wait 3;screen;click MapButton;wait 4;screen", Player);
		Assert.DoesNotContain("WorldMap/Map_Background", lRun.Screen(0));
		Assert.Contains("WorldMap/Map_Background", lRun.Screen(1));
		Assert.DoesNotContain("World1/GUI_LevelSelect", lRun.Screen(1));
	}

	// Back after a short time away: a playing level shows the pause panel; on the map nothing changes.
	[Fact]
	public void AfterAShortSuspendThePauseMenuShows()
	{
		StartRun lRun = StartRun.Play("wait 6;click NoThanksButton;wait 3;pause;resume;wait 1;screen;click WorldMap/World1;wait 3;click Level2;wait 1;click MainPlayButton;wait 6;"
			+ "pause;resume;wait 1;screen", Player);
		Assert.DoesNotContain("WorldMenu/Menu/", lRun.Screen(0));
		Assert.Contains("WorldMenu/Menu/LevelID_Label  label \"Paused\"", lRun.Screen(1));
	}

	// More than three days away (the suspend's time stamp is kept in memory, on the device's clock: a test moves it back):
	// any pop-up closes, the sale shows and a world goes back to the map. The save cannot move this clock.
	[Fact]
	public void AfterMoreThanThreeDaysTheSaleAndTheMapShow()
	{
		InProcess lGame = new InProcess("Show_Intro=0", "Navigation_Tutorial_State=3", "Heart_Tutorial_State=-1", "Player_Progress=6", "Show_Sale_Banner=1");
		// The game is paused first, so that ToMapAfterLongSuspend takes its time stamp before
		// AwayFor moves it.
		lGame.Do(ToLevel(2).TrimEnd(';') + ";pause");
		// 3 x 24 x 3600 + 60 = 259260 s, one minute past three days.
		AwayFor(lGame, 3 * 24 * 3600 + 60);
		lGame.Do("resume;wait 5;screen");
		lGame.Quit();
		Assert.Contains("Sending GO_TO_MAP Message from ToMapAfterLongSuspend", lGame.Output);
		Assert.Contains("PUS_AMULET_SALE_PESENTATION/SaleTitle", lGame.Screen(0));
		Assert.Contains("WorldMap/Map_Background", lGame.Screen(0));
		Assert.DoesNotContain("WorldMenu/Menu/LevelID_Label  label \"Paused\"", lGame.Screen(0));
	}

	// Moves the time stamp ToMapAfterLongSuspend took at the suspend back by aSeconds.
	static void AwayFor(InProcess aGame, int aSeconds)
	{
		// The watcher's type must come from this run's own copy of the game, which is held in the
		// private myGame field.
		Assembly lGame = (Assembly)typeof(InProcess).GetField("myGame", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(aGame);
		Type lObject = lGame.GetType("ToMapAfterLongSuspend");
		// FindObjectOfType is static on UnityEngine.Object. GetMethod does not return a base
		// type's static methods without FlattenHierarchy, so the loop walks up to that type.
		while (lObject.FullName != "UnityEngine.Object")
		{
			lObject = lObject.BaseType;
		}
		object lWatcher = lObject.GetMethod("FindObjectOfType", new[] { typeof(Type) }).Invoke(null, new object[] { lGame.GetType("ToMapAfterLongSuspend") });
		FieldInfo lStamp = lWatcher.GetType().GetField("myTimeStamp", BindingFlags.NonPublic | BindingFlags.Instance);
		// The stamp is an int count of seconds. Subtracting moves the suspend back in time.
		lStamp.SetValue(lWatcher, (int)lStamp.GetValue(lWatcher) - aSeconds);
	}

	// The helpers fit the cameras to the screen that the device reports: the iPhone 5 widens the level's and the map
	// background's view, the iPad narrows the level's and keeps the background's.
	[Fact]
	public void TheCamerasFitTheScreen()
	{
		Dictionary<string, string> lFov = new Dictionary<string, string>();
		foreach (string lResolution in new[] { "960 640", "1136 640", "1024 768" })
		{
			// The resolution is set before anything else in the run.
			string lScreen = StartRun.Play("resolution " + lResolution + ";" + ToLevel(2) + "screen", Player).Screen(0);
			// The leading "\n" matches only a top-level "Main Camera" line, and the position picks
			// the level's camera.
			lFov[lResolution] = Regex.Match(lScreen, "\nMain Camera  camera fov (\\S+) at 0,0,-10.15").Groups[1].Value + " "
				+ Regex.Match(lScreen, "Camera_Background  camera fov (\\S+)").Groups[1].Value;
		}
		Assert.Equal("40 60", lFov["960 640"]);
		Assert.Equal("46.6 66.6", lFov["1136 640"]);
		Assert.Equal("35.9 60", lFov["1024 768"]);
	}
}
