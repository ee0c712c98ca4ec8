// Playing a level (M7, G1-G6), run through example/ as a user would. Runs start with `seed 1`, so that a run repeats
// another run's board: a test reads the board from `screen` in a first run, then drags in a second one.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelTests
{
	// Past the intro (Level1), with Level2 open.
	static readonly string[] Player = { "Show_Intro=0", "Navigation_Tutorial_State=3", "Heart_Tutorial_State=-1",
		"Completed_Key_Tutorial=1", "Completed_Mystery_Tutorial=1", "Player_Progress=2" };

	// From the title to level aLevel of world 1, pressing Play; play has started when this ends.
	static string ToLevel(int aLevel)
	{
		// "seed 1" comes first so that every run fills the same board.
		return "seed 1;wait 6;click NoThanksButton;wait 3;click WorldMap/World1;wait 3;click Level" + aLevel + ";wait 1;click MainPlayButton;wait 6;";
	}

	// The board in a `screen` output: cell -> shape type (rocks included).
	static Dictionary<string, string> Board(string aScreen)
	{
		Dictionary<string, string> lBoard = new Dictionary<string, string>();
		// Group 1 is the shape type and group 4 is the cell as "x,y". The key and static markers
		// are optional.
		foreach (Match lMatch in Regex.Matches(aScreen, @"shape (\w+) \S+( key)?( static)? at (-?\d+,-?\d+)"))
		{
			lBoard[lMatch.Groups[4].Value] = lMatch.Groups[1].Value;
		}
		return lBoard;
	}

	static string Cell(int aX, int aY)
	{
		return aX + "," + aY;
	}

	// Up to aCount disjoint paths of aLength touching cells of one colour (no rocks), as "x,y x,y ...".
	static List<string> Chains(Dictionary<string, string> aBoard, int aLength, int aCount)
	{
		// The search is greedy in board order: the first full path from each start is taken, and
		// later chains avoid the cells of earlier ones. It can return fewer than aCount chains.
		// Callers that index [0] need at least one.
		List<string> lChains = new List<string>();
		HashSet<string> lUsed = new HashSet<string>();
		foreach (KeyValuePair<string, string> lCell in aBoard)
		{
			List<string> lPath = Path(aBoard, lUsed, new List<string> { lCell.Key }, aLength);
			// A rock never starts a chain. Every cell of a path shares its start's type, so a rock
			// never joins a chain either.
			if (lCell.Value != "ST_ROCK" && !lUsed.Contains(lCell.Key) && lPath != null && lChains.Count < aCount)
			{
				lUsed.UnionWith(lPath);
				lChains.Add(string.Join(" ", lPath));
			}
		}
		return lChains;
	}

	/// <summary>
	/// This is a depth-first search through the neighbours +x, -x, +y, -y. It returns the first
	/// path of aLength cells, or null. Each step extends a copy of the path, so backing up leaves
	/// the caller's list unchanged.
	/// </summary>
	static List<string> Path(Dictionary<string, string> aBoard, HashSet<string> aUsed, List<string> aPath, int aLength)
	{
		if (aPath.Count == aLength)
		{
			return aPath;
		}
		string[] lAt = aPath[aPath.Count - 1].Split(',');
		int lX = int.Parse(lAt[0]), lY = int.Parse(lAt[1]);
		foreach (string lNext in new[] { Cell(lX + 1, lY), Cell(lX - 1, lY), Cell(lX, lY + 1), Cell(lX, lY - 1) })
		{
			if (aBoard.ContainsKey(lNext) && aBoard[lNext] == aBoard[aPath[0]] && !aUsed.Contains(lNext) && !aPath.Contains(lNext))
			{
				List<string> lLonger = Path(aBoard, aUsed, new List<string>(aPath) { lNext }, aLength);
				if (lLonger != null)
				{
					return lLonger;
				}
			}
		}
		return null;
	}

	static Dictionary<string, string> Level2Board()
	{
		string lScreen = StartRun.Play(ToLevel(2) + "screen", Player).Screen(0);
		// 49 shapes means every cell is filled once play has started.
		Assert.Equal(49, Regex.Matches(lScreen, " shape ST_").Count);
		return Board(lScreen);
	}

	[Fact]
	public void PlaySpendsAHeartAndLoadsTheLevelWithItsGui()
	{
		StartRun lRun = StartRun.Play(ToLevel(2) + "screen", Player);
		Assert.Contains("Starting Level:Level2", lRun.Output);
		Assert.Equal("4", lRun.Save["Current_Number_Hearts"]);
		Assert.Contains("StartGameAnimation(Clone)/LevelName  label \"Level2\"", lRun.Screen(0));
		Assert.Contains("StarManager/TimeLabel  label \"0:5", lRun.Screen(0));
		Assert.Contains("FeverBar/ScoreLabel  label \"0\"", lRun.Screen(0));
		Assert.DoesNotContain("Scene not built", lRun.Output);
	}

	[Fact]
	public void WithNoHeartsPlayOpensTheHeartShop()
	{
		// No heart left, the last one spent a moment ago (a refill takes 30 minutes).
		StartRun lRun = StartRun.Play(ToLevel(1) + "screen", StartRun.With(Player, "Current_Number_Hearts=0", "Current_Heart_Refill_Time=1800",
			"Current_Heart_Refill_TimeStamp=" + CustomUtility.GetTimeStamp()));
		Assert.Contains("PUS_HEART_SCREEN/Title", lRun.Screen(0));
		Assert.DoesNotContain("Starting Level", lRun.Output);
	}

	[Fact]
	public void TheBoardFillsAndRefillsAfterAChain()
	{
		Dictionary<string, string> lBoard = Level2Board();
		Assert.Equal(49, lBoard.Count);
		string lChain = Chains(lBoard, 3, 1)[0];
		// "wait 10" lets the refill finish. The score is 3 x 100.
		StartRun lRun = StartRun.Play(ToLevel(2) + "drag " + lChain + ";wait 10;screen", Player);
		Assert.Contains("ScoreLabel  label \"300\"", lRun.Screen(0));
		Assert.Equal(49, Regex.Matches(lRun.Screen(0), " shape ST_").Count);
		Assert.Equal(49, Board(lRun.Screen(0)).Count);
	}

	// A chain of three scores its shapes (100 each); two shapes, or a drag that runs into another colour, do nothing.
	[Fact]
	public void ThreeShapesOfOneColourChainButTwoOrAnotherColourDoNot()
	{
		Dictionary<string, string> lBoard = Level2Board();
		string[] lThree = Chains(lBoard, 3, 1)[0].Split(' ');
		string lOther = null;
		foreach (KeyValuePair<string, string> lCell in lBoard)
		{
			// lOther is a cell of another colour next to the chain's second cell. If several
			// qualify, the last one in board order is kept.
			string[] lAt = lThree[1].Split(',');
			if (lCell.Value != lBoard[lThree[0]] && Math.Abs(int.Parse(lCell.Key.Split(',')[0]) - int.Parse(lAt[0])) + Math.Abs(int.Parse(lCell.Key.Split(',')[1]) - int.Parse(lAt[1])) == 1)
			{
				lOther = lCell.Key;
			}
		}
		// The two failing drags come first, so the board still holds the seeded layout when the
		// valid chain is drawn. "frames 2" is too short for a refill, so the removed cell is still
		// absent on the last screen.
		StartRun lRun = StartRun.Play(ToLevel(2) + "drag " + lThree[0] + " " + lThree[1] + ";frames 2;screen;drag " + lThree[0] + " " + lThree[1] + " " + lOther
			+ ";frames 2;screen;drag " + string.Join(" ", lThree) + ";frames 2;screen", Player);
		Assert.Contains("ScoreLabel  label \"0\"", lRun.Screen(0));
		Assert.Equal(49, Board(lRun.Screen(0)).Count);
		Assert.Contains("ScoreLabel  label \"0\"", lRun.Screen(1));
		Assert.Equal(49, Board(lRun.Screen(1)).Count);
		Assert.Contains("ScoreLabel  label \"300\"", lRun.Screen(2));
		Assert.False(Board(lRun.Screen(2)).ContainsKey(lThree[1]));
	}

	[Fact]
	public void AChainOfFourScoresTheChainBonus()
	{
		string lChain = Chains(Level2Board(), 4, 1)[0];
		StartRun lRun = StartRun.Play(ToLevel(2) + "drag " + lChain + ";frames 2;screen", Player);
		// Four shapes at 100 each make 400, so the chain bonus is 200.
		Assert.Contains("ScoreLabel  label \"600\"", lRun.Screen(0));
	}

	// Level 4 has rocks at (-1,-3) and (1,-3): a drag that starts on a rock chains nothing.
	[Fact]
	public void ARockCannotBeChained()
	{
		// Player_Progress=4 opens Level4.
		StartRun lRun = StartRun.Play(ToLevel(4) + "screen;drag -1,-3 0,-3 1,-3;frames 2;screen", StartRun.With(Player, "Player_Progress=4"));
		Assert.Contains("Level4/BottomRow/Rock  shape ST_ROCK Shape_Grey at -1,-3", lRun.Screen(0));
		Assert.Contains("ScoreLabel  label \"0\"", lRun.Screen(1));
		Assert.Contains("shape ST_ROCK Shape_Grey at 1,-3", lRun.Screen(1));
	}

	// Level 3 starts with a key stage: after 30 s the key tip drops in; the two keys (5000 each) end the stage, the
	// cube sweeps the board and the free stage fills it again.
	[Fact]
	public void AKeyStageShowsTheKeyTipAndItsKeysChangeTheStage()
	{
		StartRun lRun = StartRun.Play(ToLevel(3) + "screen;wait 31;screen;drag -3,-3 -2,-3 -1,-3;drag 3,-3 2,-3 1,-3;frames 30;screen;wait 2;screen",
			StartRun.With(Player, "Player_Progress=3"));
		Assert.Contains("Level3/BottomRow/Key  shape ST_CUBE Shape_Purple key at -3,-3", lRun.Screen(0));
		Assert.DoesNotContain("KeyTipScreen", lRun.Screen(0));
		Assert.Contains("KeyTip/KeyTipScreen/Label", lRun.Screen(1));
		Assert.Contains("ScoreLabel  label \"10200\"", lRun.Screen(2));
		Assert.Empty(Board(lRun.Screen(2)));
		// Only the key stage's shapes are gone: no cell in the refilled board holds a key.
		Assert.InRange(Board(lRun.Screen(3)).Count, 42, 49);
		Assert.DoesNotContain(" key ", lRun.Screen(3));
	}

	// Level 5's bottom row holds static shapes that change colour on a timer (3 s delay, then every 5 s).
	[Fact]
	public void StaticShapesChangeColourOnATimer()
	{
		// "wait 8" covers the 3 s delay plus one 5 s period, so the first cell has changed at
		// least once.
		StartRun lRun = StartRun.Play(ToLevel(5) + "screen;wait 8;screen", StartRun.With(Player, "Player_Progress=5"));
		Assert.Contains("Level5/BottomRow/Cube_Static  shape ST_CUBE Shape_Purple static at -3,-3", lRun.Screen(0));
		Assert.DoesNotContain("shape ST_CUBE Shape_Purple static at -3,-3", lRun.Screen(1));
		Assert.Contains("Level5/BottomRow/", lRun.Screen(1));
		Assert.Matches("_Static\\(Clone\\)  shape ST_\\w+ Shape_\\w+ static at -3,-3", lRun.Screen(1));
	}

	// Level 12 has the colour laser between the rows y = 0 and y = 1: every shape placed across it turns into another
	// colour. Level 11, without it, fills the same board from the same seed.
	[Fact]
	public void TheColourLaserChangesTheShapesItCrosses()
	{
		string[] lSave = StartRun.With(Player, "Player_Progress=12", "World2_Unlocked=1", "StarCap_World2_Unlocked=1");
		string lToWorld2 = "seed 1;wait 6;click NoThanksButton;wait 3;click WorldMap/World2;wait 3;click Level";
		// lToWorld2 ends in "click Level", so the level number is appended. The row y = 3 being
		// equal shows that both runs filled the same board.
		Dictionary<string, string> lPlain = Board(StartRun.Play(lToWorld2 + "11;wait 1;click MainPlayButton;wait 6;screen", lSave).Screen(0));
		Dictionary<string, string> lLaser = Board(StartRun.Play(lToWorld2 + "12;wait 1;click MainPlayButton;wait 6;screen", lSave).Screen(0));
		for (int x = -3; x <= 3; x++)
		{
			Assert.NotEqual(lPlain[Cell(x, 0)], lLaser[Cell(x, 0)]);
			Assert.NotEqual(lPlain[Cell(x, 1)], lLaser[Cell(x, 1)]);
			Assert.Equal(lPlain[Cell(x, 3)], lLaser[Cell(x, 3)]);
		}
	}

	// Level 2 needs 15 shapes: five chains win it; the score adds 500 a second left; three new stars pay the world's
	// rewards for stars 0-3 (10 + 50 + 75 + 100); the next level opens; Next plays it.
	[Fact]
	public void WinningSavesTheLevelAndNextPlaysTheNextOne()
	{
		// Five chains x 3 shapes = the 15 shapes Level 2 needs.
		List<string> lChains = Chains(Level2Board(), 3, 5);
		Assert.Equal(5, lChains.Count);
		StartRun lRun = StartRun.Play(ToLevel(2) + "drag " + string.Join(";drag ", lChains) + ";wait 20;screen;click NextButton;wait 8;screen", Player);
		Assert.Contains("LevelWon: CurrentLevel: 2", lRun.Output);
		Assert.Contains("WorldMenu/Menu/NextButton", lRun.Screen(0));
		Assert.Contains("WorldMenu/Menu/Stars/Star3", lRun.Screen(0));
		int lScore = int.Parse(lRun.Save["Level2_HighScore"]);
		// The chains give 5 x 3 x 100 = 1500, and the rest comes in whole 500s. A score above 1500
		// + 50 x 500 means more than 50 seconds were left.
		Assert.True(lScore > 1500 + 50 * 500 && (lScore - 1500) % 500 == 0, "score " + lScore);
		Assert.Equal("3", lRun.Save["Level2_NrOfStars"]);
		// 100 starting coins + 10 + 50 + 75 + 100 = 335.
		Assert.Equal("335", lRun.Save["Money"]);
		Assert.Equal("3", lRun.Save["Player_Total_Stars"]);
		Assert.Equal("3", lRun.Save["World1_Total_Stars"]);
		Assert.Equal("3", lRun.Save["Player_Progress"]);
		Assert.Equal("Level3", lRun.Save["Player_Progress_LevelName"]);
		Assert.Contains("Starting Level:Level3", lRun.Output);
		Assert.Contains("LevelName  label \"Level3\"", lRun.Screen(1));
		// There are two plays, Level2 and then Level3 through Next: 5 - 2 = 3 hearts.
		Assert.Equal("3", lRun.Save["Current_Number_Hearts"]);
	}

	// Stars come from the thresholds: a third-star score out of reach leaves two stars and pays rewards 0-2.
	[Fact]
	public void StarsFollowTheThresholds()
	{
		List<string> lChains = Chains(Level2Board(), 3, 5);
		// Raising the third threshold in the save keeps the third star out of reach.
		StartRun lRun = StartRun.Play(ToLevel(2) + "drag " + string.Join(";drag ", lChains) + ";wait 12", StartRun.With(Player, "Level2_Star_3_Score=999999"));
		Assert.Equal("2", lRun.Save["Level2_NrOfStars"]);
		// 100 + 10 + 50 + 75 = 235.
		Assert.Equal("235", lRun.Save["Money"]);
		Assert.Equal("2", lRun.Save["Player_Total_Stars"]);
	}

	// Time runs out: the last-chance offer (extra time is billing: unpaid here) counts down; closing it fails the
	// level, the lose panel opens, and Retry plays the level again for a heart.
	[Fact]
	public void LosingOffersExtraTimeThenFailsAndRetryPlaysAgain()
	{
		// Level2_Time=8 makes the time run out within "wait 10".
		StartRun lRun = StartRun.Play(ToLevel(2) + "wait 10;screen;click ExtraTimeInApp;wait 1;screen;click PUS_LOOSE_INAPP/CloseButton;wait 8;screen;click RestartButton;wait 8;screen",
			StartRun.With(Player, "Level2_Time=8"));
		Assert.Contains("PUS_LOOSE_INAPP/ExtraTimeText  label \"Get 15 seconds that you can use right away!\"", lRun.Screen(0));
		Assert.Contains("PUS_LOOSE_INAPP/CountDown/Seconds", lRun.Screen(0));
		Assert.Contains("PUS_LOOSE_INAPP/CloseButton", lRun.Screen(1));
		Assert.Contains("TimeLabel  label \"0:00\"", lRun.Screen(1));
		Assert.Contains("WorldMenu/Menu/LevelID_Label  label \"Level failed\"", lRun.Screen(2));
		Assert.Contains("PresentationPanel/Label  label \"Loser\"", lRun.Screen(2));
		Assert.Contains("WorldMenu/Menu/RestartButton", lRun.Screen(2));
		Assert.Equal(2, Regex.Matches(lRun.Output, "Starting Level:Level2").Count);
		Assert.Contains("LevelName  label \"Level2\"", lRun.Screen(3));
		Assert.DoesNotContain("Level failed", lRun.Screen(3));
		Assert.Equal("2", lRun.Save["Level2_LoseCounter"]);
		Assert.False(lRun.Save.ContainsKey("Level2_NrOfStars"));
		// A level without a new star pays the world's star-0 reward, lost or won.
		Assert.Equal("110", lRun.Save["Money"]);
		// There are two plays, the first and the retry: 5 - 2 = 3 hearts.
		Assert.Equal("3", lRun.Save["Current_Number_Hearts"]);
	}

	// In world 3 both characters present the end of a level (the right one, with a single idle, jumps in first); back
	// on the map, entering the world again starts them idling, and the game goes on.
	[Fact]
	public void BackInTheWorldAfterALevelBothCharactersIdle()
	{
		string[] lSave = StartRun.With(Player, "Player_Progress=22", "World2_Unlocked=1", "StarCap_World2_Unlocked=1", "World3_Unlocked=1",
			"StarCap_World3_Unlocked=1", "Level21_Time=8");
		// "wait 16" covers the 6 s to the start of play plus Level21_Time=8, so the last-chance
		// offer is open when it is closed.
		StartRun lRun = StartRun.Play("seed 1;wait 6;click NoThanksButton;wait 3;click WorldMap/World3;wait 3;click Level21;wait 1;click MainPlayButton;wait 16;" +
			"click PUS_LOOSE_INAPP/CloseButton;wait 8;click BackToMapButton;wait 3;click WorldMap/World3;wait 5;screen", lSave);
		Assert.Contains("PresentationCharacters/LeftCharacter/Body", lRun.Screen(0));
		Assert.Contains("PresentationCharacters/RightCharacter/Body", lRun.Screen(0));
		Assert.Contains("World3/GUI_LevelSelect/Level21", lRun.Screen(0));
	}

	// Two characters with four and five idles, on the engine stand-in in the test's own process: the one that wakes
	// second idles from its own four clips.
	[Fact]
	public void ACharacterIdlesFromItsOwnClips()
	{
		// RightCharacter is built first, so LeftCharacter wakes second.
		Character("RightCharacter", 5);
		CharacterAnimationEnd lLeft = Character("LeftCharacter", 4);
		// Each of five draws must play one of the left character's own four idles.
		for (int i = 0; i < 5; i++)
		{
			lLeft.PlayIdle();
			Assert.Contains(lLeft.myIdle, lClip => lLeft.animation.IsPlaying(lClip.name));
		}
	}

	static CharacterAnimationEnd Character(string aName, int aIdles)
	{
		GameObject lObject = Build.Inactive(aName, null);
		Build.Object("Body", lObject);
		lObject.AddComponent<Animation>();
		CharacterAnimationEnd lCharacter = lObject.AddComponent<CharacterAnimationEnd>();
		lCharacter.myCostumeSwitcher = Build.Clip(aName + "_Switch", 1f);
		lCharacter.myStart = Build.List(Build.Clip(aName + "_Start", 1f));
		lCharacter.myWinIdle = Build.List(Build.Clip(aName + "_WinIdle", 1f));
		lCharacter.myLoseIdle = Build.List(Build.Clip(aName + "_LoseIdle", 1f));
		lCharacter.myIdle = new List<AnimationClip>();
		for (int i = 1; i <= aIdles; i++)
		{
			lCharacter.myIdle.Add(Build.Clip(aName + "_Idle" + i, 1f));
		}
		lCharacter.myEnd = Build.List(Build.Clip(aName + "_End", 1f));
		lCharacter.myCostumeObjects = new List<CostumeList>();
		// The character is activated only after every clip list is set.
		lObject.SetActive(true);
		return lCharacter;
	}
}
