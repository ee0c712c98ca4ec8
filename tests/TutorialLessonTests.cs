// Tutorials, second part: the butterfly's chain tutorial (T4), the shop tutorial's hints and its tap-catcher (T5), the
// in-level lessons (T6), run through example/ as a user would.
using Xunit;

public class TutorialLessonTests
{
	/// <summary>
	/// Seed 1 fixes the board's draws, so the drag coordinates land on the shapes the assertions
	/// expect.
	/// </summary>
	const string ToWorld1 = "seed 1;wait 6;click NoThanksButton;wait 3;click WorldMap/World1;wait 3;";
	/// <summary>
	/// Navigation state 4 and heart state -1 keep those tutorials out of the way.
	/// </summary>
	static readonly string[] Player = { "Show_Intro=0", "Navigation_Tutorial_State=4", "Heart_Tutorial_State=-1" };

	[Fact]
	public void TheButterflysChainTutorialShowsItsZapsBeforeTheChainThroughIt()
	{
		// The whole row (seven) makes the butterfly's piece; its show marks the green hexagons above and zaps them.
		StartRun lRun = StartRun.Play(ToWorld1 + "click Level2;wait 1;click MainPlayButton;wait 6;drag -3,0 -2,0 -1,0 0,0 1,0 2,0 3,0;frames 10;screen;"
			+ "wait 2;screen;drag 3,0 2,1 1,2;wait 6;screen",
			StartRun.With(Player, "Player_Progress=16", "ChainTutorial_To_Show=3", "EPU_ELECTRIC_BUTTERFLY_IsActive=1", "EPU_ELECTRIC_BUTTERFLY_Count=1"));
		// Ten frames after the chain, the butterfly's show is still running; two seconds later its
		// marker is gone.
		Assert.Contains("Hexagon_Tezla(Clone)  shape ST_HEXAGON Shape_Green at 3,0", lRun.Screen(0));
		Assert.Contains("ChainTutorial_4/TezlaTutorial/ZapTarget/Marker", lRun.Screen(0));
		Assert.DoesNotContain("ZapTarget", lRun.Screen(1));
		Assert.Contains("Hexagon_Tezla(Clone)", lRun.Screen(1));
		Assert.DoesNotContain("ChainTutorial_4", lRun.Screen(2));
		Assert.Equal("0", lRun.Save["EPU_ELECTRIC_BUTTERFLY_Locked"]);
		Assert.Equal("-1", lRun.Save["ChainTutorial_To_Show"]);
	}

	[Fact]
	public void TheShopTutorialsHintsEndWithItsTapCatcherAndPlayThenSpendsAHeart()
	{
		// The Magic Arrow's part of the booster tutorial (Completed_Consumable_Tutorial = 1).
		StartRun lRun = StartRun.Play(ToWorld1 + "click Level5;wait 1;click MainPlayButton;wait 1;screen;click Booster_MagicArrow;wait 1;"
			+ "click MagicArrowPack;wait 2;click Tutorial2Collider;wait 1;screen;click PowerUpPlayButton;wait 6;screen",
			StartRun.With(Player, "Player_Progress=5", "ChainTutorial_To_Show=1", "Completed_Level_Show_Shop=1", "Completed_Consumable_Tutorial=1"));
		Assert.Contains("ShopTutorial/TopBarCollider/ConsumableTutorial/Label  label \"Tap the Magic Arrow to activate it\"", lRun.Screen(0));
		// The tap ends the tutorial and its hints, and starts nothing.
		Assert.DoesNotContain("ConsumableTutorial", lRun.Screen(1));
		// Tutorial2Collider is the tap-catcher: it must not leave the tutorial's own Play button
		// behind.
		Assert.DoesNotContain("Tutorial2/TutorialPlayButton", lRun.Screen(1));
		Assert.Contains("Booster_MagicArrow/Owned/Count  label \"3\"", lRun.Screen(1));
		Assert.Equal("1", lRun.Save["Completed_A_BOMB_Tutorial"]);
		Assert.Equal("2", lRun.Save["Completed_Consumable_Tutorial"]);
		// The menu's own Play: a heart, the menu goes, the booster's chain tutorial.
		Assert.Equal("4", lRun.Save["Current_Number_Hearts"]);
		Assert.DoesNotContain("PowerUpMenu", lRun.Screen(2));
		Assert.Contains("ChainTutorial_2/TutorialGui", lRun.Screen(2));
	}

	[Fact]
	public void TheFirstKeyLevelTeachesKeysBeforeItStarts()
	{
		// The lesson runs before the level: there is no timer until its three keys are chained.
		StartRun lRun = StartRun.Play(ToWorld1 + "click Level3;wait 1;click MainPlayButton;wait 6;screen;drag -1,0 0,0 1,0;wait 2;screen",
			StartRun.With(Player, "Player_Progress=3"));
		Assert.Contains("Level3/KeyTutorial/KeyShapes/Key  shape ST_CUBE Shape_Purple key at -1,0", lRun.Screen(0));
		Assert.DoesNotContain("TimeLabel", lRun.Screen(0));
		// Chained: the lesson goes, the level starts with its key stage, the lesson's key not counted.
		Assert.DoesNotContain("KeyTutorial", lRun.Screen(1));
		Assert.Contains("TimeLabel  label \"0:59\"", lRun.Screen(1));
		// The level's own key, at its starting place, distinct from the lesson's key.
		Assert.Contains("Level3/BottomRow/Key  shape ST_CUBE Shape_Purple key at -3,-3", lRun.Screen(1));
		Assert.Equal("1", lRun.Save["Completed_Key_Tutorial"]);
	}

	// A suspend while the lesson's chain is being dragged shows the pause panel; resumed, the same shapes chain again.
	[Fact]
	public void TheKeyLessonsShapesChainAgainAfterAPauseInTheMiddleOfADrag()
	{
		// "hold" keeps the drag open, so the pause arrives in the middle of it. NextButton leaves
		// the pause panel.
		StartRun lRun = StartRun.Play(ToWorld1 + "click Level3;wait 1;click MainPlayButton;wait 6;drag -1,0 0,0 hold;pause;resume;wait 1;screen;"
			+ "click NextButton;wait 2;drag -1,0 0,0 1,0;wait 2;screen",
			StartRun.With(Player, "Player_Progress=3"));
		Assert.Contains("WorldMenu/Menu/LevelID_Label  label \"Paused\"", lRun.Screen(0));
		Assert.DoesNotContain("KeyTutorial", lRun.Screen(1));
		Assert.Equal("1", lRun.Save["Completed_Key_Tutorial"]);
	}

	[Fact]
	public void TheFirstRockLevelTeachesTheMysteryBoxOnce()
	{
		StartRun lRun = StartRun.Play(ToWorld1 + "click Level4;wait 1;click MainPlayButton;wait 6;screen;drag -1,0 0,0 1,0;wait 3;screen",
			StartRun.With(Player, "Player_Progress=4"));
		Assert.Contains("Level4/MysteryTutorial/Stones/Wave/MysteryBox/Icon  sprite POWER_MysteryBox", lRun.Screen(0));
		Assert.DoesNotContain("TimeLabel", lRun.Screen(0));
		Assert.DoesNotContain("MysteryTutorial", lRun.Screen(1));
		Assert.Contains("ScoreLabel  label \"0\"", lRun.Screen(1));
		// The prefix matches any time from 0:50 to 0:59, since the clock runs during the
		// three-second wait.
		Assert.Contains("TimeLabel  label \"0:5", lRun.Screen(1));
		Assert.Equal("1", lRun.Save["Completed_Mystery_Tutorial"]);
	}
}
