// The jobs of the start, title and world map (M1-M6), each run through example/ as a user would.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// These tests drive the game with scripts of semicolon-separated commands (wait, click, key,
/// frames, screen) through StartRun.Play, after seeding the save with "key=value" entries. They
/// then check the text snapshots that each "screen" command takes, read back in order with
/// Screen(n), and the save as it stands at the end. Most tests combine AfterIntro with ToMap so the
/// script begins on the world map. One test runs the game in process to read a widget's alpha
/// between frames through reflection. Another builds map characters directly from AnimationFunk
/// components.
/// </summary>
public class StartTests
{
	// A player past the intro and the navigation tutorial.
	static readonly string[] AfterIntro = { "Show_Intro=0", "Navigation_Tutorial_State=3" };
	/// <summary>
	/// Waits out the splash, taps NoThanksButton, then waits for the map. The trailing semicolon
	/// lets a test append its own commands directly.
	/// </summary>
	const string ToMap = "wait 6;click NoThanksButton;wait 3;";

	[Fact]
	public void BootSeedsThePlayerAndTheSettingsButASaveWins()
	{
		// Only the hearts are seeded, so Money, Stars, ExpLevel and the refill timer come from
		// boot, while the seeded hearts value of 2 survives it.
		StartRun lRun = StartRun.Play("wait 1", "Current_Number_Hearts=2");
		Assert.Equal("100", lRun.Save["Money"]);
		Assert.Equal("100", lRun.Save["Stars"]);
		Assert.Equal("1", lRun.Save["ExpLevel"]);
		Assert.Equal("30", lRun.Save["Refill_Heart_Timer"]);
		Assert.Equal("2", lRun.Save["Current_Number_Hearts"]);
	}

	[Fact]
	public void SplashShowsTheLogosThenTheTitle()
	{
		// Screen(0) is taken after 1 second, with the logos up. Screen(1) is taken after 7
		// seconds, once the title has replaced them.
		StartRun lRun = StartRun.Play("wait 1;screen;wait 6;screen");
		Assert.Contains("sprite SPLASH_Logo_Publisher", lRun.Screen(0));
		Assert.DoesNotContain("gui_main", lRun.Screen(0));
		Assert.Contains("gui_main/Logo  sprite TITLE_Logo", lRun.Screen(1));
		Assert.DoesNotContain("SPLASH_", lRun.Screen(1));
	}

	[Fact]
	public void PlayOnTheTitleLoadsTheMap()
	{
		StartRun lRun = StartRun.Play(ToMap + "screen", AfterIntro);
		Assert.Contains("WorldMap_2D/WorldMap/World1/Unlocked", lRun.Screen(0));
		Assert.Contains("WorldMap_2D/WorldMap/World2/Locked", lRun.Screen(0));
		Assert.DoesNotContain("gui_main/Logo", lRun.Screen(0));
	}

	// Once the map has loaded, the title fades out: its widgets go transparent before it moves away.
	[Fact]
	public void PlayFadesTheTitleOut()
	{
		// InProcess is used instead of StartRun because this test must read a live widget after
		// every single frame, not only at screen commands.
		InProcess lGame = new InProcess(AfterIntro);
		lGame.Do("wait 6;click NoThanksButton");
		Type lSprite = lGame.GameType("UISprite");
		MethodInfo lFind = lGame.GameType("UnityEngine.GameObject").GetMethod("Find");
		float lLeast = 1f;
		// Over 120 single frames the lowest alpha is kept, so the check does not depend on the
		// exact frame where the fade is most transparent.
		for (int i = 0; i < 120; i++)
		{
			lGame.Do("frames 1");
			// The logo is looked up again on each frame rather than held, and its UISprite alpha
			// is read through reflection on the game's own types.
			object lLogo = lFind.Invoke(null, new object[] { "gui_main/Logo" });
			object lWidget = lLogo.GetType().GetMethod("GetComponent", new[] { typeof(Type) }).Invoke(lLogo, new object[] { lSprite });
			lLeast = Math.Min(lLeast, (float)lSprite.GetProperty("alpha").GetValue(lWidget));
		}
		lGame.Do("screen");
		// The game quits before the asserts run. Screen(0) is the snapshot taken after the 120
		// frames, when the logo must already be gone.
		lGame.Quit();
		Assert.True(lLeast < 0.2f, "the title's least alpha: " + lLeast);
		Assert.DoesNotContain("gui_main/Logo", lGame.Screen(0));
	}

	[Fact]
	public void AnUnlockedWorldZoomsInToItsLevelSelect()
	{
		StartRun lRun = StartRun.Play(ToMap + "click WorldMap/World1;wait 3;screen", AfterIntro);
		Assert.Contains("World1/GUI_LevelSelect/Level1/LevelSelectMarker", lRun.Screen(0));
		Assert.Contains("World1/GUI_LevelSelect/Level2/Lock", lRun.Screen(0));
		Assert.DoesNotContain("WorldMap_2D/WorldMap/World1", lRun.Screen(0));
	}

	// The map's two characters idle on: the slow one that wakes first has five idles, the other four, and each picks
	// only its own.
	[Fact]
	public void TheMapCharactersIdleEachFromItsOwnClips()
	{
		StartRun lRun = StartRun.Play(ToMap + "wait 60;screen", AfterIntro);
		Assert.Contains("WorldMap/Map_Character2/Body  sprite WorldMap_Character", lRun.Screen(0));
		Assert.Contains("WorldMap/Map_Character/Body  sprite WorldMap_Character", lRun.Screen(0));
	}

	// A map character's costume switch (its clip's event SwitchProps, reached at a rare draw) puts on one of its own
	// costumes, though a character with two costumes woke first; on the engine stand-in in the test's own process.
	[Fact]
	public void AMapCharacterSwitchesToItsOwnCostume()
	{
		// Map_Character2 wakes first with two costumes, so the one-costume character built next
		// must not pick those up. After three SwitchProps calls it must wear its own Prop_Hat0
		// clone.
		MapCharacter("Map_Character2", 2);
		AnimationFunk lFunk = MapCharacter("Map_Character", 1);
		for (int i = 0; i < 3; i++)
		{
			lFunk.SwitchProps();
		}
		Assert.NotNull(lFunk.transform.Find("Prop_Hat0(Clone)"));
	}

	// A map character woken with aCostumes costumes of one prop each ("Prop_Hat0", ...).
	static AnimationFunk MapCharacter(string aName, int aCostumes)
	{
		// The object stays inactive while its clips and costumes are assigned. Only
		// SetActive(true) at the end wakes it, with every field already in place.
		GameObject lObject = Build.Inactive(aName, null);
		Build.Object("Body", lObject);
		lObject.AddComponent<Animation>();
		AnimationFunk lFunk = lObject.AddComponent<AnimationFunk>();
		lFunk.myStart = Build.List(Build.Clip("Character_Start", 1f));
		lFunk.myIdle = Build.List(Build.Clip("Character_Idle_1", 1f));
		lFunk.myEnd = Build.List(Build.Clip("Character_End", 1f));
		lFunk.myCostumeSwitcher = Build.Clip("Character_Costume_Switch", 1f);
		lFunk.myCostumeObjects = new List<CostumeList>();
		for (int i = 0; i < aCostumes; i++)
		{
			GameObject lProp = Build.Inactive("Prop_Hat" + i, null);
			Host.MakePrefab(lProp);
			CostumeClass lCostume = new CostumeClass();
			// The costume's transform is the character itself, which is why the clone is expected
			// as its direct child.
			lCostume.myTransformation = lObject.transform;
			lCostume.myProp = lProp;
			lFunk.myCostumeObjects.Add(new CostumeList { myList = Build.List(lCostume) });
		}
		lObject.SetActive(true);
		return lFunk;
	}

	[Fact]
	public void ALockedWorldOpensItsStarCapPopUp()
	{
		StartRun lRun = StartRun.Play(ToMap + "click WorldMap/World2;wait 1;screen", AfterIntro);
		Assert.Contains("PUS_STAR_CAP_SCREEN_WO_INAPP/Title", lRun.Screen(0));
		Assert.DoesNotContain("GUI_LevelSelect", lRun.Screen(0));
	}

	[Fact]
	public void AWorldUnlocksWhenItsStarCapIsReachedAndThePreviousWorldIsDone()
	{
		// This save meets both conditions in the test's name: the StarCap flag is set, and Level10
		// is unlocked, has a star and is passed by Player_Progress=11. The click then unlocks
		// World2 instead of opening the pop-up.
		StartRun lRun = StartRun.Play(ToMap + "click WorldMap/World2;wait 3;screen",
			StartRun.With(AfterIntro, "StarCap_World2_Unlocked=1", "Level10_Locked=0", "Level10_NrOfStars=1", "Player_Progress=11"));
		Assert.Equal("1", lRun.Save["World2_Unlocked"]);
		Assert.Contains("World2/GUI_LevelSelect/Level11", lRun.Screen(0));
		Assert.DoesNotContain("PUS_STAR_CAP", lRun.Screen(0));
	}

	[Fact]
	public void AnUnlockedLevelOpensThePanelWithItsNameGoalAndPlay()
	{
		StartRun lRun = StartRun.Play(ToMap + "click WorldMap/World1;wait 3;click Level1;wait 1;screen", AfterIntro);
		Assert.Contains("WorldMenu/Menu/LevelID_Label  label \"Level1\"", lRun.Screen(0));
		Assert.Contains("GoalLabel  label \"Goal:3000\"", lRun.Screen(0));
		Assert.Contains("MainPlayButton", lRun.Screen(0));
	}

	[Fact]
	public void ThePanelAimsAtTheNextStarAndShowsTheBestScore()
	{
		StartRun lRun = StartRun.Play(ToMap + "click WorldMap/World1;wait 3;click Level1;wait 1;screen",
			StartRun.With(AfterIntro, "Level1_NrOfStars=2", "Level1_HighScore=4567", "Player_Progress=2", "Level1_Locked=0"));
		// With 2 stars on Level1 the goal is 7000, against 3000 for a fresh level, and the stored
		// high score of 4567 is shown.
		Assert.Contains("GoalLabel  label \"Goal:7000\"", lRun.Screen(0));
		Assert.Contains("label \"4567\"", lRun.Screen(0));
	}

	[Fact]
	public void ALockedLevelDoesNotOpen()
	{
		StartRun lRun = StartRun.Play(ToMap + "click WorldMap/World1;wait 3;click Level5;wait 1;screen", AfterIntro);
		Assert.DoesNotContain("WorldMenu/Menu", lRun.Screen(0));
	}

	[Fact]
	public void EscapeOnTheMapShowsTheTitleMenu()
	{
		StartRun lRun = StartRun.Play(ToMap + "key escape;wait 1;screen", AfterIntro);
		Assert.Contains("gui_main/Logo", lRun.Screen(0));
	}

	[Fact]
	public void EscapeDoesNothingDuringTheNavigationTutorial()
	{
		// State 2, one step short of AfterIntro's 3, keeps the navigation tutorial running, so
		// escape must not bring up the title.
		StartRun lRun = StartRun.Play(ToMap + "key escape;wait 1;screen", "Show_Intro=0", "Navigation_Tutorial_State=2");
		Assert.DoesNotContain("gui_main/Logo", lRun.Screen(0));
	}

	[Fact]
	public void ALockedAmuletLevelOpensItsChestUnlessAFacebookChestTakesItsPlace()
	{
		const string lCommands = ToMap + "click WorldMap/World3;wait 3;click Level25;wait 1;screen";
		StartRun lRun = StartRun.Play(lCommands, StartRun.With(AfterIntro, "World3_Unlocked=1", "Player_Progress=24"));
		Assert.Contains("Level25/GUI_Levelselect_Chest", lRun.Screen(0));
		Assert.Contains("PUS_CHEST_POPUP/Title", lRun.Screen(0));

		// The same commands run again with FB_CHEST_ACTIVE_WORLD_3=25. This time Level25 shows its
		// Lock and opens no chest pop-up.
		lRun = StartRun.Play(lCommands, StartRun.With(AfterIntro, "World3_Unlocked=1", "Player_Progress=24", "FB_CHEST_ACTIVE_WORLD_3=25"));
		Assert.Contains("Level25/Lock", lRun.Screen(0));
		Assert.DoesNotContain("PUS_CHEST_POPUP", lRun.Screen(0));
	}
}
