// Tutorials (T1-T6), run through example/ as a user would, from a fresh save or from a save as the step before left it.
using Xunit;

public class TutorialTests
{
	// The intro's board is designed: blue spheres at (-1..1, 0), purple cubes at (-2..1, -2), green hexagons and pink
	// triangles by turns elsewhere (diagonal chains of one colour).
	const string Intro = "seed 1;wait 6;click NoThanksButton;wait 5;";
	/// <summary>
	/// Each chain is followed by a wait before Continue is tapped, because Continue takes no tap
	/// until it has faded in.
	/// </summary>
	const string IntroSteps = "drag -1,0 0,0 1,0;wait 4;click TutorialContinueButton;wait 2;drag -2,-2 -1,-2 0,-2 1,-2;wait 4;"
		+ "click TutorialContinueButton;wait 3;";

	// What the intro left: the navigation finger's first step, Level2 next.
	static readonly string[] AfterIntro = { "Show_Intro=0", "Navigation_Tutorial_State=1", "Player_Progress=2", "Level1_Locked=0", "Level1_NrOfStars=3" };
	/// <summary>
	/// GUI_LevelSelect_Tutorial is tapped before Level2 because the level takes no tap until the
	/// tutorial has had its own.
	/// </summary>
	const string ToLevel2 = "wait 6;click NoThanksButton;wait 3;click WorldMap/World1;wait 4;click GUI_LevelSelect_Tutorial;click Level2;wait 2;";

	[Fact]
	public void AFreshSavesFirstPlayIsTheIntroLevel()
	{
		// Seven screens, 0 to 6, are taken in order. The last one is taken after Next.
		StartRun lRun = StartRun.Play(Intro + "screen;drag -1,0 0,0 1,0;wait 4;screen;click TutorialContinueButton;wait 2;screen;"
			+ "drag -2,-2 -1,-2 0,-2 1,-2;wait 4;screen;click TutorialContinueButton;wait 3;screen;"
			+ "drag 3,3 2,2 3,1 2,0 3,-1 2,-2 3,-3;drag 2,3 3,2 2,1 3,0 2,-1 3,-2 2,-3;drag -3,3 -2,2 -3,1 -2,0 -3,-1;wait 2;screen;"
			+ "drag -2,3 -3,2 -2,1 -3,0 -2,-1 -3,-2 -2,-3;drag -1,-3 -1,-2 -1,-1 0,0 1,1 0,2 1,3;drag 0,-1 -1,0 0,1 -1,2 0,3;wait 20;click NextButton;wait 2;screen");
		Assert.DoesNotContain("Scene not built", lRun.Output);
		Assert.Contains("Tutorial2/Text  label \"Chain the 3 blue spheres\"", lRun.Screen(0));
		// Three spheres: 300 points and the panel whose Continue comes after it has moved in.
		Assert.Contains("ScoreLabel  label \"300\"", lRun.Screen(1));
		Assert.Contains("Tutorial3/Panel/TutorialContinueButton/Label  label \"Continue\"", lRun.Screen(1));
		Assert.Contains("Tutorial4/Text  label \"Now chain the 4 purple cubes\"", lRun.Screen(2));
		Assert.Contains("ScoreLabel  label \"700\"", lRun.Screen(3));
		Assert.Contains("Tutorial5/Panel/Panel/Text", lRun.Screen(3));
		// Play starts from the intro: the clock runs, the last hint stays until 4200 points.
		Assert.DoesNotContain("Intro/Fade", lRun.Screen(4));
		Assert.Contains("IntroLast/HintPanel/Text", lRun.Screen(4));
		Assert.Contains("TimeLabel  label \"0:5", lRun.Screen(4));
		Assert.Contains("ScoreLabel  label \"4600\"", lRun.Screen(5));
		Assert.DoesNotContain("IntroGui", lRun.Screen(5));
		Assert.Contains("LevelWon: CurrentLevel: 1", lRun.Output);
		// Won: the intro is not shown again, the navigation finger points at the map; Next waits for it.
		Assert.Equal("0", lRun.Save["Show_Intro"]);
		Assert.Equal("2", lRun.Save["Player_Progress"]);
		Assert.Equal("1", lRun.Save["Navigation_Tutorial_State"]);
		Assert.Contains("BackToMapMenu/FingerTutorial  sprite TUTORIAL_Finger", lRun.Screen(6));
		Assert.DoesNotContain("Starting Level", lRun.Output);
	}

	// A replay (Show_Intro 0) plays the same intro; at its end the game shows the pause button, which pauses.
	[Fact]
	public void AReplayOfTheIntroLevelShowsThePauseButtonAfterItsSteps()
	{
		// Heart_Tutorial_State -1 is the value the low-hearts warning leaves, so no heart screen
		// comes between Play and the board.
		StartRun lRun = StartRun.Play("seed 1;wait 6;click NoThanksButton;wait 3;click WorldMap/World1;wait 3;click Level1;wait 1;click MainPlayButton;wait 5;"
			+ "screen;" + IntroSteps + "screen;click PauseButton;wait 1;screen", "Show_Intro=0", "Navigation_Tutorial_State=3", "Heart_Tutorial_State=-1");
		Assert.Contains("Tutorial2/Text  label \"Chain the 3 blue spheres\"", lRun.Screen(0));
		// While the intro's steps run, the pause button is not on screen yet.
		Assert.DoesNotContain("PauseButton", lRun.Screen(0));
		Assert.Contains("PauseRoot/PauseButton/Background", lRun.Screen(1));
		Assert.Contains("WorldMenu/Menu/LevelID_Label  label \"Paused\"", lRun.Screen(2));
	}

	// Short chains after the steps: at 31 shapes and 3100 points the stage goes on and the last hint stays.
	[Fact]
	public void TheIntroStageLastsPastTheLastHint()
	{
		// Worked count: 3 spheres and 4 cubes, then eight chains of three, make 31 shapes. At 100
		// points each, that is 3100.
		StartRun lRun = StartRun.Play(Intro + IntroSteps + "drag 3,3 2,2 3,1;drag 3,-1 2,-2 3,-3;drag 2,3 3,2 2,1;drag 2,-1 3,-2 2,-3;drag -3,3 -2,2 -3,1;"
			+ "drag -3,-1 -2,0 -1,1;drag -2,3 -3,2 -2,1;drag -2,-1 -3,-2 -2,-3;wait 25;screen");
		Assert.Contains("ScoreLabel  label \"3100\"", lRun.Screen(0));
		Assert.Contains("IntroLast/HintPanel/Text", lRun.Screen(0));
		// The 25-second wait gives the stage time to end on its own. It must still not be won.
		Assert.DoesNotContain("LevelWon", lRun.Output);
	}

	[Fact]
	public void TheIntroTakesOnlyTheShapesItAsksFor()
	{
		// Three green hexagons in step 1, then the spheres: only the spheres count.
		StartRun lRun = StartRun.Play(Intro + "drag -3,3 -2,2 -3,1;wait 2;screen;drag -1,0 0,0 1,0;wait 1;screen;click TutorialContinueButton");
		Assert.Contains("ScoreLabel  label \"0\"", lRun.Screen(0));
		// The shape at -2,2, part of the chain drawn out of turn, is still on the board.
		Assert.Contains("-2,2", lRun.Screen(0));
		Assert.Contains("ScoreLabel  label \"300\"", lRun.Screen(1));
		// Continue shows at once but takes a tap only once it has faded in.
		Assert.Contains("not clickable: TutorialContinueButton", lRun.Output);
	}

	[Fact]
	public void TheNavigationFingerLeadsFromTheMapToPlay()
	{
		StartRun lRun = StartRun.Play("wait 6;click NoThanksButton;wait 3;click WorldMap/World1;wait 4;screen;click Level2;"
			+ "click GUI_LevelSelect_Tutorial;click Level2;wait 2;screen;click MainPlayButton;wait 6",
			StartRun.With(AfterIntro, "Heart_Tutorial_State=-1"));
		// The world's finger (state 1 -> 2) leads to the level select's (2 -> 3).
		Assert.Contains("GUI_LevelSelect_Tutorial/TutorialText/Label  label \"Tap the level to play it\"", lRun.Screen(0));
		// The level waits for the tap on the tutorial; then the finger is on Play.
		Assert.Contains("not clickable: Level2", lRun.Output);
		Assert.Contains("WorldMenu/Menu/PressPlayFinger", lRun.Screen(1));
		Assert.Contains("Starting Level:Level2", lRun.Output);
		Assert.Equal("4", lRun.Save["Navigation_Tutorial_State"]);
	}

	[Fact]
	public void TheFirstHeartSpentShowsTheHeartTutorial()
	{
		StartRun lRun = StartRun.Play(ToLevel2 + "click MainPlayButton;wait 2;screen;click PlayButton_HeartTut;wait 6",
			StartRun.With(AfterIntro, "Navigation_Tutorial_State=3"));
		Assert.Contains("PUS_HEART_TUTORIAL_GAME_SCREEN/Description  label \"You get a new heart every30minutes\"", lRun.Screen(0));
		Assert.Contains("Starting Level:Level2", lRun.Output);
		Assert.Equal("1", lRun.Save["Heart_Tutorial_State"]);
		Assert.Equal("4", lRun.Save["Current_Number_Hearts"]);
	}

	[Fact]
	public void OutOfHeartsInTheTutorialTheRefillIsFree()
	{
		// The refill time stamp is now, so the 1800 seconds have not run out. The count of 5 can
		// only come from the free refill, not the clock.
		StartRun lRun = StartRun.Play("wait 6;screen;click BuyHeartsButton;wait 2",
			"Show_Intro=0", "Navigation_Tutorial_State=4", "Heart_Tutorial_State=1", "Current_Number_Hearts=0",
			"Current_Heart_Refill_Time=1800", "Current_Heart_Refill_TimeStamp=" + StartRun.Now());
		Assert.Contains("PUS_HEART_SCREEN/Title  label \"You are out of hearts\"", lRun.Screen(0));
		Assert.Equal("5", lRun.Save["Current_Number_Hearts"]);
		Assert.Equal("2", lRun.Save["Heart_Tutorial_State"]);
	}

	[Fact]
	public void AtTwoHeartsLeftTheTutorialWarnsOnce()
	{
		// Three hearts before Play: spending one leaves the 2 the warning names. The warning then
		// sets the state to -1, so it is not shown again.
		StartRun lRun = StartRun.Play(ToLevel2 + "click MainPlayButton;wait 2;screen;click PlayButton_HeartTut;wait 6",
			StartRun.With(AfterIntro, "Navigation_Tutorial_State=4", "Heart_Tutorial_State=2", "Current_Number_Hearts=3",
			"Current_Heart_Refill_Time=1800", "Current_Heart_Refill_TimeStamp=" + StartRun.Now()));
		Assert.Contains("PUS_HEART_TUTORIAL_LOW_SCREEN/Text  label \"You have 2 hearts left\"", lRun.Screen(0));
		Assert.Contains("Starting Level:Level2", lRun.Output);
		Assert.Equal("-1", lRun.Save["Heart_Tutorial_State"]);
		Assert.Equal("2", lRun.Save["Current_Number_Hearts"]);
	}

	[Fact]
	public void AfterTheBombChestTheChainTutorialUnlocksItAndPlaysTheLevel()
	{
		// As the milestone chest leaves it (Player.UnlockPowerUp): the bomb switched on, its tutorial next; one bomb
		// owned keeps it on at the start (PowerUpButton switches off boosters that are not owned).
		StartRun lRun = StartRun.Play("wait 6;click NoThanksButton;wait 3;click WorldMap/World1;wait 3;click Level4;wait 1;click MainPlayButton;wait 6;"
			+ "screen;drag -3,0 -2,0 -1,0 0,0;wait 1;screen;drag 0,0 1,0 2,0;wait 6;screen",
			"Show_Intro=0", "Navigation_Tutorial_State=4", "Heart_Tutorial_State=-1", "Player_Progress=4",
			"ChainTutorial_To_Show=0", "EPU_BOMB_IsActive=1", "EPU_BOMB_Locked=0", "EPU_BOMB_Count=1");
		Assert.Contains("ChainTutorial_1/TutorialGui/TutorialCamera/Tutorial/TutorialScreen/Text", lRun.Screen(0));
		// The first chain, -3,0 to 0,0, is four long and ends on 0,0, where the bomb's piece
		// appears. The second chain starts from that piece.
		Assert.Contains("ChainTutorial_1/TutorialBoard/Hexagon  shape ST_HEXAGON Shape_Green at -3,0", lRun.Screen(0));
		// The guided chain of four turns its last shape into the bomb's piece.
		Assert.Contains("Hexagon_ClusterBomb(Clone)  shape ST_HEXAGON Shape_Green at 0,0", lRun.Screen(1));
		// ClusterSpawner: the second chain's hexagons come in only now (myDropChain).
		Assert.DoesNotContain("DropChain", lRun.Screen(0));
		Assert.Contains("ChainTutorial_1/DropChain/Hexagon  shape ST_HEXAGON Shape_Green at 1,0", lRun.Screen(1));
		Assert.DoesNotContain("TutorialBoard/Hexagon  shape ST_HEXAGON Shape_Green at -3,0", lRun.Screen(1));
		// Chained through it: the real level.
		Assert.DoesNotContain("ChainTutorial_1", lRun.Screen(2));
		Assert.Contains("Level4/BottomRow", lRun.Screen(2));
		Assert.Equal("-1", lRun.Save["ChainTutorial_To_Show"]);
		Assert.Equal("0", lRun.Save["EPU_BOMB_Locked"]);
	}

	[Fact]
	public void TheShopTutorialGivesThePackThenPlayLeadsToTheBoostersChainTutorial()
	{
		// As the chest leaves the magic arrow (Player.UnlockPowerUp): shop mode, its tutorial next.
		StartRun lRun = StartRun.Play("wait 6;click NoThanksButton;wait 3;click WorldMap/World1;wait 3;click Level5;wait 1;click MainPlayButton;wait 1;"
			+ "screen;click Booster_MagicArrow;wait 1;click MagicArrowPack;wait 2;screen;click TutorialPlayButton;wait 6;screen;"
			+ "drag -3,0 -2,0 -1,0 0,0 1,0;wait 1;screen;drag 1,0 2,0 3,0;wait 6;screen",
			"Show_Intro=0", "Navigation_Tutorial_State=4", "Heart_Tutorial_State=-1", "Player_Progress=5",
			"ChainTutorial_To_Show=1", "Completed_Level_Show_Shop=1");
		Assert.Contains("ShopTutorial/Finger/FingerSprite", lRun.Screen(0));
		// The pack was free; the finger moves to Play.
		Assert.Contains("ShopTutorial/Tutorial2/TutorialPlayButton", lRun.Screen(1));
		// With no SmsPay call in the output, the pack was given rather than bought.
		Assert.DoesNotContain("SmsPay", lRun.Output);
		Assert.Contains("ChainTutorial_2/TutorialGui", lRun.Screen(2));
		// The tutorial's Play hides the booster menu, so its Play can't start the level again.
		Assert.DoesNotContain("PowerUpPlayButton", lRun.Screen(2));
		// A chain of five: the arrow's piece; through it, the arrow is unlocked and Level5 starts.
		Assert.Contains("Hexagon_XRay(Clone)  shape ST_HEXAGON Shape_Green at 1,0", lRun.Screen(3));
		Assert.Contains("LevelName  label \"Level5\"", lRun.Screen(4));
		Assert.DoesNotContain("ChainTutorial_2", lRun.Screen(4));
		Assert.Equal("3", lRun.Save["EPU_MAGIC_ARROW_Count"]);
		Assert.Equal("0", lRun.Save["EPU_MAGIC_ARROW_Locked"]);
		Assert.Equal("-1", lRun.Save["ChainTutorial_To_Show"]);
	}
}
