// The jobs that needed a level: extra time and the time bonus (E4), the milestone chest (R3), the amulet ad on the map
// (A1), the level's music while paused and when leaving (C2, C3); each through example/ as a user would, then the rules
// they rest on.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

public class ProgressTests
{
	static readonly string[] Player = { "Show_Intro=0", "Navigation_Tutorial_State=3", "Heart_Tutorial_State=-1",
		"Completed_Key_Tutorial=1", "Completed_Mystery_Tutorial=1" };
	/// <summary>
	/// This ends with ';' and ToLevel below does not, so ToLevel's callers start their commands
	/// with ';' (";wait 10").
	/// </summary>
	const string ToWorld1 = "seed 1;wait 6;click NoThanksButton;wait 3;click WorldMap/World1;wait 3;";

	static string ToLevel(int aLevel)
	{
		return ToWorld1 + "click Level" + aLevel + ";wait 1;click MainPlayButton;wait 6";
	}

	// The first chain of three touching shapes of one colour on the board that `screen` printed, as "x,y x,y x,y".
	static string Chain(string aScreen)
	{
		// Maps each cell "x,y" to a shape type. From "shape ST_SPHERE Shape_Blue at 0,-1" the key
		// is "0,-1" and the value is "ST_SPHERE". The colour word is skipped, so cells match on
		// shape type.
		Dictionary<string, string> lBoard = new Dictionary<string, string>();
		foreach (Match lMatch in Regex.Matches(aScreen, @"shape (\w+) \S+ at (-?\d+),(-?\d+)"))
		{
			lBoard[lMatch.Groups[2].Value + "," + lMatch.Groups[3].Value] = lMatch.Groups[1].Value;
		}
		foreach (KeyValuePair<string, string> lCell in lBoard)
		{
			List<string> lPath = new List<string> { lCell.Key };
			// The search is greedy: each step takes the first matching neighbour and never
			// backtracks, so a start whose path dead-ends before three cells is passed over. A
			// rock never starts a chain.
			while (lCell.Value != "ST_ROCK" && lPath.Count < 3 && Next(lBoard, lPath) != null)
			{
				lPath.Add(Next(lBoard, lPath));
			}
			if (lPath.Count == 3)
			{
				return string.Join(" ", lPath);
			}
		}
		return null;
	}

	static string Next(Dictionary<string, string> aBoard, List<string> aPath)
	{
		string[] lAt = aPath[aPath.Count - 1].Split(',');
		int lX = int.Parse(lAt[0]), lY = int.Parse(lAt[1]);
		// Only the four straight neighbours are tried, so each step moves one cell along x or y.
		foreach (string lNext in new[] { (lX + 1) + "," + lY, (lX - 1) + "," + lY, lX + "," + (lY + 1), lX + "," + (lY - 1) })
		{
			// The neighbour must have the same shape type as the path's first cell and must not
			// already be on the path.
			if (aBoard.ContainsKey(lNext) && aBoard[lNext] == aBoard[aPath[0]] && !aPath.Contains(lNext))
			{
				return lNext;
			}
		}
		return null;
	}

	// Plays level aLevel of world 1 to its win: one chain at a time, read from the board, until the level is won. A board
	// with no chain of three in sight (cells still refilling, or the win's sweep already running once the target is
	// reached, before "LevelWon" is logged) is left to play on for two seconds instead of dragged.
	static InProcess WinLevel(int aLevel, params string[] aSave)
	{
		InProcess lRun = new InProcess(aSave);
		lRun.Do(ToLevel(aLevel));
		// At most 12 rounds. Each round takes exactly one screen and ToLevel takes none, so
		// Screen(i) is this round's board.
		for (int i = 0; i < 12 && !lRun.Output.Contains("LevelWon"); i++)
		{
			lRun.Do("screen");
			string lChain = Chain(lRun.Screen(i));
			lRun.Do(lChain == null ? "wait 2" : "drag " + lChain + ";wait 2");
		}
		// Lets the end-of-level sequence run before the caller looks at it.
		lRun.Do("wait 15");
		return lRun;
	}

	// ---- R3: the milestone chest ----

	// Level 4 is the Arrow Amulet's level: the chest slides in, a tap opens it, the amulet rises and its presentation
	// opens; closed, a tap on the dimmed frame closes the chest and the win panel opens. The chest check runs twice
	// (WinCondition calls it twice), so the amulet badge counts two.
	[Fact]
	public void R3_AMilestoneLevelOpensTheChestWithItsAmuletThenTheWinPanel()
	{
		InProcess lRun = WinLevel(4, StartRun.With(Player, "Player_Progress=4"));
		// This is the number of screens taken so far, and so the index of the first screen taken
		// below. WinLevel takes a varying number of screens.
		int lScreens = Regex.Matches(lRun.Output, "> screen").Count;
		lRun.Do("screen;click UnlockChest;wait 6;screen;click PUS_AMULET_PRESENTATION_SCREEN/CloseButton;wait 1;click UpgradeFrame;wait 10;screen");
		lRun.Quit();
		Assert.Contains("LevelUpMenu/Chest/ChestShape1", lRun.Screen(lScreens));
		Assert.Contains("LevelUpMenu/UnlockDescription  label \"You unlocked a new amulet\"", lRun.Screen(lScreens));
		Assert.DoesNotContain("WorldMenu/Menu/NextButton", lRun.Screen(lScreens));
		Assert.Contains("PUS_AMULET_PRESENTATION_SCREEN/Title  label \"Amulet unlocked\"", lRun.Screen(lScreens + 1));
		Assert.Contains("PUS_AMULET_PRESENTATION_SCREEN/AmuletTitle  label \"Arrow Amulet\"", lRun.Screen(lScreens + 1));
		Assert.Contains("LevelUpMenu/RewardSpace/Reward/Icon  sprite AMULET_ArrowAmulet", lRun.Screen(lScreens + 1));
		Assert.Contains("WorldMenu/Menu/NextButton", lRun.Screen(lScreens + 2));
		Assert.DoesNotContain("LevelUpMenu", lRun.Screen(lScreens + 2));
		Assert.DoesNotContain("PUS_AMULET_PRESENTATION_SCREEN", lRun.Screen(lScreens + 2));
		Assert.Equal("0", lRun.Save["AT_MAGIC_ARROW_Locked"]);
		Assert.Equal("2", lRun.Save["Amuler_Notis_Count"]);
		Assert.Equal("1", lRun.Save["Completed_Level_Show_Shop"]);
		Assert.Equal("1", lRun.Save["ChainTutorial_To_Show"]);
	}

	// Chaining the chest's three shapes opens it as a tap does: the shapes die, the amulet rises and its presentation opens.
	[Fact]
	public void R3_ChainingTheMilestoneChestsShapesOpensIt()
	{
		InProcess lRun = WinLevel(4, StartRun.With(Player, "Player_Progress=4"));
		int lScreens = Regex.Matches(lRun.Output, "> screen").Count;
		lRun.Do("drag ChestShape1 ChestShape2 ChestShape3;wait 6;screen");
		lRun.Quit();
		Assert.DoesNotContain("ChestShape", lRun.Screen(lScreens));
		Assert.Contains("LevelUpMenu/RewardSpace/Reward/Icon  sprite AMULET_ArrowAmulet", lRun.Screen(lScreens));
		Assert.Contains("PUS_AMULET_PRESENTATION_SCREEN/AmuletTitle  label \"Arrow Amulet\"", lRun.Screen(lScreens));
	}

	// The chest comes only at a level that is an amulet's active level.
	[Fact]
	public void NoChestAtALevelThatIsNoAmuletsLevel()
	{
		// Moves the arrow's level to 9, so level 4 is no amulet's level.
		InProcess lRun = WinLevel(4, StartRun.With(Player, "Player_Progress=4", "AT_MAGIC_ARROW_ACTIVE_LEVEL=9"));
		lRun.Do("screen");
		lRun.Quit();
		// The index of the last screen is the count less one.
		string lScreen = lRun.Screen(Regex.Matches(lRun.Output, "> screen").Count - 1);
		Assert.Contains("WorldMenu/Menu/NextButton", lScreen);
		Assert.DoesNotContain("LevelUpMenu", lScreen);
		Assert.False(lRun.Save.ContainsKey("Amuler_Notis_Count"));
	}

	// ---- E4: extra time and the time bonus ----

	// Paid, the extra time closes the offer and the clock goes on with PLAY_MORE_TIME + 1 = 16 seconds.
	[Fact]
	public void E4_PaidExtraTimeResumesTheLevelWithSixteenSeconds()
	{
		InProcess lRun = new InProcess(StartRun.With(Player, "Player_Progress=2", "Level2_Time=8"));
		// With 8 s on the clock, 10 s of waiting runs it out and brings up the offer.
		lRun.Do(ToLevel(2) + ";wait 10");
		lRun.PayNext();
		// Worked numbers: 16 s less three frames reads 0:15, and 3 s later it reads 0:12, so the
		// clock is running again.
		lRun.Do("click ExtraTimeInApp;frames 3;screen;wait 3;screen");
		lRun.Quit();
		Assert.Contains("SmsPay: product_dealy_clock_time -> Success", lRun.Output);
		Assert.Contains("StarManager/TimeLabel  label \"0:15\"", lRun.Screen(0));
		Assert.Contains("StarManager/TimeLabel  label \"0:12\"", lRun.Screen(1));
		Assert.DoesNotContain("PUS_LOOSE_INAPP", lRun.Screen(1));
		Assert.DoesNotContain("Level failed", lRun.Output);
	}

	// The time bonus stops the offer's countdown while it pays; unpaid, nothing is given and the countdown stays stopped
	// (nothing sends the in-app screen's close, which would restart it).
	[Fact]
	public void E4_TheTimeBonusStopsTheCountdownAndUnpaidGivesNothing()
	{
		StartRun lRun = StartRun.Play(ToLevel(2) + ";wait 10;screen;click TimeBonusPurchaseButton;wait 1;screen;wait 3;screen", StartRun.With(Player, "Player_Progress=2", "Level2_Time=8"));
		Assert.Contains("PUS_LOOSE_INAPP/TimeBonus/TimeBonusText  label \"Get 15 seconds that you can use right away!\"", lRun.Screen(0));
		Assert.Contains("SmsPay: product_dealy_clock_time -> Cancel", lRun.Output);
		// Regex.Match gives "" when nothing matches, so the NotEqual proves the label was found
		// before its value is looked for 3 s later.
		string lSeconds = Regex.Match(lRun.Screen(1), "CountDown/Seconds  label \"\\d+\"").Value;
		Assert.NotEqual("", lSeconds);
		Assert.Contains(lSeconds, lRun.Screen(2));
		Assert.False(lRun.Save.ContainsKey("TIME_BONUS"));
	}

	[Fact]
	public void E4_APaidTimeBonusIsSavedForTheLevelsToCome()
	{
		InProcess lRun = new InProcess(StartRun.With(Player, "Player_Progress=2", "Level2_Time=8"));
		lRun.Do(ToLevel(2) + ";wait 10");
		lRun.PayNext();
		lRun.Do("click TimeBonusPurchaseButton;wait 1");
		lRun.Quit();
		Assert.Contains("SmsPay: product_dealy_clock_time -> Success", lRun.Output);
		Assert.Equal("1", lRun.Save["TIME_BONUS"]);
	}

	// ---- A1: the amulet ad on the map ----

	// Back on the map once the ad timer has passed its maximum, an unlocked amulet that is not bought is offered; before
	// that, nothing. (Amulet ads only: no send-heart ads in the ads' shuffle bag.)
	[Fact]
	public void A1_BackOnTheMapAfterTheAdTimeAnUnlockedAmuletIsOffered()
	{
		// The waits before the first screen add up to 6 + 3 + 3 + 3 = 15 s, under the 20 s
		// maximum. Before the second they add up to 15 + 15 + 3 = 33 s, past it. Player_Progress=7
		// is past level 4, the Arrow Amulet's level.
		StartRun lRun = StartRun.Play(ToWorld1 + "click BackToMapButton;wait 3;screen;click WorldMap/World1;wait 15;click BackToMapButton;wait 3;screen",
			StartRun.With(Player, "Player_Progress=7", "InGame_Advertising_Max_Timer=20", "ADVERTISING_SEND_HEARTS=0"));
		Assert.DoesNotContain("PUS_AMULET_PRESENTATION_SCREEN", lRun.Screen(0));
		Assert.Contains("PUS_AMULET_PRESENTATION_SCREEN/Title  label \"Buy amulet\"", lRun.Screen(1));
		Assert.Matches("PUS_AMULET_PRESENTATION_SCREEN/Icon  sprite AMULET_\\w+Amulet", lRun.Screen(1));
	}

	// ---- C2, C3: the level's music ----

	// Level 2 plays the level music instead of the menu music, pauses it with the game, and leaving the level for the
	// map switches back to the menu music.
	[Fact]
	public void C3_ALevelPlaysItsMusicAndLeavingItSwitchesBackToTheMenuMusic()
	{
		StartRun lRun = StartRun.Play(ToLevel(2) + ";screen;click PauseButton;wait 1;screen;click BackToMapButton;wait 4;screen", StartRun.With(Player, "Player_Progress=2"));
		Assert.Contains("Sounds/Music_InGame  plays Music_InGame at volume 1", lRun.Screen(0));
		Assert.DoesNotContain("Music_Menu", lRun.Screen(0));
		Assert.Contains("WorldMenu/Menu/LevelID_Label  label \"Paused\"", lRun.Screen(1));
		Assert.DoesNotContain("plays Music_InGame", lRun.Screen(1));
		Assert.Contains("Sounds/Music_Menu  plays Music_Menu at volume 1", lRun.Screen(2));
		Assert.DoesNotContain("Music_InGame", lRun.Screen(2));
	}

	// With the music muted, the pause button leaves the level music off.
	[Fact]
	public void C2_WithTheMusicMutedTheLevelMusicNeverStarts()
	{
		// The time label shows the level is running, so the music's absence is not just a screen
		// taken too early.
		StartRun lRun = StartRun.Play(ToLevel(2) + ";screen", StartRun.With(Player, "Player_Progress=2", "Mute_Music=1"));
		Assert.Contains("StarManager/TimeLabel", lRun.Screen(0));
		Assert.DoesNotContain("Music_InGame", lRun.Screen(0));
	}
}
