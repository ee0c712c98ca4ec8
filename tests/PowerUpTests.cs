// Power-ups, fever and the A-bomb (P1-P8, G7, E5), played through example/ as a user would. Runs start with `seed N`,
// so that the boards repeat: the chains dragged here were read from `screen` in earlier runs of the same seed.
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;
using Xunit;

public class PowerUpTests
{
	/// <summary>
	/// Intro and tutorials are marked done. Progress and the tests add their own keys after these.
	/// </summary>
	static readonly string[] Player = { "Show_Intro=0", "Navigation_Tutorial_State=3", "Heart_Tutorial_State=-1",
		"Completed_Key_Tutorial=1", "Completed_Mystery_Tutorial=1", "Player_Progress=2" };
	// Past the bomb's unlock level (fever is on), every booster owned and switched on.
	static readonly string[] Boosters = Progress(5);

	/// <summary>
	/// Level 5 (Boosters) is past the bomb's unlock and level 3 is before it, which is all
	/// BeforeTheBombIsUnlockedThereIsNoFever changes. Every booster but the bomb gets a count of 3.
	/// </summary>
	static string[] Progress(int aLevel)
	{
		return StartRun.With(Player, "Player_Progress=" + aLevel, "EPU_BOMB_IsActive=1", "EPU_MAGIC_ARROW_IsActive=1", "EPU_MAGIC_ARROW_Count=3",
		"EPU_SLEEPY_HOURGLASS_IsActive=1", "EPU_SLEEPY_HOURGLASS_Count=3", "EPU_ELECTRIC_BUTTERFLY_IsActive=1", "EPU_ELECTRIC_BUTTERFLY_Count=3");
	}

	/// <summary>
	/// The seed comes first, so the board repeats. The result ends with ';', so a test appends its
	/// drags straight on, as in ToLevel(1, 2) + "drag ...".
	/// </summary>
	static string ToLevel(int aSeed, int aLevel)
	{
		return "seed " + aSeed + ";wait 6;click NoThanksButton;wait 3;click WorldMap/World1;wait 3;click Level" + aLevel + ";wait 1;click MainPlayButton;wait 6;";
	}

	/// <summary>
	/// aPattern is a regular expression, so brackets in names must be escaped, as in
	/// "ClusterProjectile\\(Clone\\)/Sprite".
	/// </summary>
	static int Count(string aText, string aPattern)
	{
		return Regex.Matches(aText, aPattern).Count;
	}

	// ---- P8, P1, P3: a booster switched on in the menu is spent on Play; in the level a chain of 5 makes its piece ----

	[Fact]
	public void TheMagicArrowSpentOnPlayGivesAnXRayThatKeepsTheBestColourUntilTheNextExplosion()
	{
		// Written out instead of ToLevel because it takes a screen between MainPlayButton and
		// PowerUpPlayButton, before the arrow is spent. The piece appears on the last cell of its
		// chain (0,-1), and the next drag runs through that cell to set it off.
		StartRun lRun = StartRun.Play("seed 1;wait 6;click NoThanksButton;wait 3;click WorldMap/World1;wait 3;click Level2;wait 1;click MainPlayButton;wait 1;screen;"
			+ "click PowerUpPlayButton;wait 6;drag 0,-3 1,-3 1,-2 0,-2 0,-1;wait 1;screen;drag -1,-1 0,-1 1,-1;wait 1;screen;drag -3,-1 -3,-2 -2,-2;wait 1;screen",
			StartRun.With(Player, "Completed_Level_Show_Shop=1", "EPU_MAGIC_ARROW_Count=3", "EPU_MAGIC_ARROW_IsActive=1"));
		Assert.Contains("Booster_MagicArrow/Owned/Count  label \"3\"", lRun.Screen(0));
		Assert.Contains("Starting Level:Level2", lRun.Output);
		// One arrow is spent on Play: 3 before, 2 saved.
		Assert.Equal("2", lRun.Save["EPU_MAGIC_ARROW_Count"]);
		Assert.Contains("Sphere_XRay(Clone)  shape ST_SPHERE Shape_Blue at 0,-1", lRun.Screen(1));
		Assert.Contains("Sphere_XRay(Clone)/Icon  sprite POWER_XRay", lRun.Screen(1));
		// The hexagons (the colour worth most) stay as they are; every other shape turns see-through.
		Assert.Contains("XRayEffect(Clone)  plays Sound_XRay", lRun.Screen(2));
		// More than 20 see-through shapes, none of them a hexagon, and as many greens as hexagons.
		Assert.True(Count(lRun.Screen(2), "Shape_Transparent") > 20);
		Assert.Equal(Count(lRun.Screen(2), "shape ST_HEXAGON"), Count(lRun.Screen(2), "Shape_Green"));
		Assert.Equal(0, Count(lRun.Screen(2), "ST_HEXAGON Shape_Transparent"));
		// The next chain ends it: the board is opaque again (a shape removed while see-through comes back from its pool so).
		Assert.DoesNotContain("XRayEffect", lRun.Screen(3));
		Assert.True(Count(lRun.Screen(3), "Shape_Opaque") > 20);
		Assert.True(Count(lRun.Screen(3), "Shape_Transparent") < 3);
	}

	// P1's rule: the piece is capped at the best active booster (here none: the bomb), and nothing without the bomb.
	[Fact]
	public void AChainOfFiveMakesABombWhenNoBoosterIsOnAndNothingWhenTheBombIsLocked()
	{
		// The same seed and drag run twice and only the save differs. The piece comes on the
		// chain's last cell, 3,2.
		StartRun lRun = StartRun.Play(ToLevel(1, 2) + "drag 3,-2 3,-1 2,0 3,1 3,2;wait 1;screen", StartRun.With(Player, "EPU_BOMB_IsActive=1"));
		Assert.Contains("Triangle_TapBomb(Clone)  shape ST_TRIANGLE Shape_Pink at 3,2", lRun.Screen(0));
		Assert.DoesNotContain("XRay", lRun.Screen(0));
		// Player alone leaves the bomb switched off, and no piece of any kind may appear, hence
		// the general "(Clone)/Icon".
		lRun = StartRun.Play(ToLevel(1, 2) + "drag 3,-2 3,-1 2,0 3,1 3,2;wait 1;screen", Player);
		Assert.DoesNotContain("(Clone)/Icon", lRun.Screen(0));
	}

	// ---- P2: the explosive (sphere), the cluster bomb (hexagon) and the tap bomb (triangle) ----

	[Fact]
	public void BombsClearAroundThemselvesTheClusterBombFiresTwoProjectilesAndTheTapBombGoesOffWhenTapped()
	{
		// The chain's last cell, -1,-1, holds the bomb and starts the second drag. The screen that
		// must show the explosion playing comes a few frames after it, not after a wait.
		StartRun lRun = StartRun.Play(ToLevel(1, 2) + "drag 1,-3 0,-3 0,-2 -1,-1;wait 1;screen;drag -1,-1 0,-1 1,-2;frames 3;screen", Boosters);
		Assert.Contains("Sphere_Bomb(Clone)/Icon  sprite POWER_Bomb", lRun.Screen(0));
		Assert.Contains("AT_CHAIN_POWER_UP_1  plays", lRun.Screen(1));
		Assert.DoesNotContain("Sphere_Bomb", lRun.Screen(1));

		// Seed 6 gives a hexagon chain. The cluster bomb again sits at -1,-1, where the second
		// drag begins.
		lRun = StartRun.Play(ToLevel(6, 2) + "drag 1,-3 0,-2 -1,-2 -1,-1;wait 1;screen;drag -1,-1 0,0 -1,1;frames 2;screen", Boosters);
		Assert.Contains("Hexagon_ClusterBomb(Clone)/Icon  sprite POWER_ClusterBomb", lRun.Screen(0));
		Assert.Contains("AT_CHAIN_POWER_UP_2  plays", lRun.Screen(1));
		Assert.Equal(2, Count(lRun.Screen(1), "ClusterProjectile\\(Clone\\)/Sprite"));

		// Worked number: the tapped bomb takes the score from 600 to 1400, which is 800 points.
		lRun = StartRun.Play(ToLevel(1, 2) + "drag -3,-2 -2,-2 -3,-1 -2,-1;wait 1;screen;click Triangle_TapBomb(Clone);frames 2;screen", Boosters);
		Assert.Contains("FeverBar/ScoreLabel  label \"600\"", lRun.Screen(0));
		Assert.Contains("AT_GRENADE_POWER_UP  plays", lRun.Screen(1));
		Assert.DoesNotContain("Triangle_TapBomb", lRun.Screen(1));
		Assert.Contains("FeverBar/ScoreLabel  label \"1400\"", lRun.Screen(1));
	}

	// ---- P4: Sleepy Hourglass: slow motion for 2 s of game time (10 s at a fifth of the speed) ----

	[Fact]
	public void TheHourglassSlowsTimeUntilTheChainManagerEndsIt()
	{
		// Worked numbers: 2 s of game time at a fifth of the speed is 10 s. The first screen falls
		// 9 s after the chain that sets the hourglass off, so it is inside that time, and the next
		// one falls 11 s after, past it. The hourglass is made on 0,0, where the second drag
		// starts.
		StartRun lRun = StartRun.Play(ToLevel(11, 2) + "drag -1,-2 -2,-1 -2,0 -2,1 -1,0 0,0;wait 1;screen;drag 0,0 0,1 1,1;wait 9;screen;wait 2;screen", Boosters);
		Assert.Contains("Triangle_SlowMotion(Clone)/Icon  sprite POWER_SlowMotion", lRun.Screen(0));
		Assert.Contains("SlowmoEffect(Clone)  plays Sound_SlowMotion", lRun.Screen(1));
		Assert.DoesNotContain("SlowmoEffect", lRun.Screen(2));
	}

	// ---- P5: Electric Butterfly: the colour pick (sphere) and the Tezla zaps (triangle) ----

	[Fact]
	public void TheButterflyPicksAColourOrSendsZaps()
	{
		// Both pieces come on -1,1, the chain's last cell, and each second drag passes through it.
		StartRun lRun = StartRun.Play(ToLevel(9, 2) + "drag 0,-3 -1,-3 -1,-2 -1,-1 -2,0 -2,1 -1,1;wait 1;screen;drag 0,0 -1,1 -1,2;wait 0.1;screen", Boosters);
		Assert.Contains("Sphere_ColorBomb(Clone)/Icon  sprite POWER_ColorBomb", lRun.Screen(0));
		Assert.Contains("AT_COLOR_PICK_SHAPE_EXPLOSION  plays", lRun.Screen(1));

		lRun = StartRun.Play(ToLevel(5, 2) + "drag -2,-3 -3,-3 -3,-2 -3,-1 -2,0 -1,0 -1,1;wait 1;screen;drag 1,1 0,2 -1,1;wait 0.6;screen", Boosters);
		Assert.Contains("Triangle_Tezla(Clone)/Icon  sprite POWER_Tezla", lRun.Screen(0));
		Assert.Contains("AT_CHAIN_POWER_UP_3_ZAPPER  plays", lRun.Screen(1));
	}

	// ---- G7: chains fill the fever pot; a full pot (30) starts fever for 10 s ----

	const string ThreeLongChains = "drag 3,-1 3,0 2,-1 1,0 2,1 3,2 3,3;wait 3;drag -1,1 -1,2 -2,3 -2,2 -3,1;wait 3;drag -2,1 -1,0 0,-1 0,0 0,1 0,2 1,3;wait 3;screen;";

	[Fact]
	public void ThreeLongChainsStartFeverForTenSeconds()
	{
		// The second screen comes 8 s after the first, which came 3 s after the last chain. That
		// makes 11 s, past fever's 10.
		StartRun lRun = StartRun.Play(ToLevel(7, 3) + ThreeLongChains + "wait 8;screen", Boosters);
		Assert.Contains("FeverEffect(Clone)  plays Sound_Fever", lRun.Screen(0));
		Assert.DoesNotContain("FeverEffect", lRun.Screen(1));
	}

	[Fact]
	public void BeforeTheBombIsUnlockedThereIsNoFever()
	{
		// Same seed, level and chains as above, with only Progress(3). The 3900 score shows the
		// chains were played, and still no fever starts.
		StartRun lRun = StartRun.Play(ToLevel(7, 3) + ThreeLongChains, Progress(3));
		Assert.Contains("FeverBar/ScoreLabel  label \"3900\"", lRun.Screen(0));
		Assert.DoesNotContain("FeverEffect", lRun.Screen(0));
	}

	// ---- E5 and P7: after three tries the lose offer is the giant mushroom; unpaid it gives nothing, paid its A-bomb
	// clears the board and wins the level with three stars ----

	const string ToLoseOffer = "seed 1;wait 6;click NoThanksButton;wait 3;click WorldMap/World1;wait 3;click Level2;wait 1;click MainPlayButton;wait 6;wait 10;";
	/// <summary>
	/// Level2_Time=8 runs out within ToLoseOffer's 6 + 10 s of waiting. Level2_LoseCounter=3 gives
	/// the three tries the offer waits for.
	/// </summary>
	static readonly string[] ThirdTry = StartRun.With(Player, "Level2_Time=8", "Level2_LoseCounter=3");

	[Fact]
	public void AfterThreeTriesTheLoseOfferIsTheGiantMushroomAndUnpaidItGivesNothing()
	{
		StartRun lRun = StartRun.Play(ToLoseOffer + "screen;click GiantMushroom;wait 1;screen", ThirdTry);
		Assert.Contains("PUS_LOOSE_INAPP/GiantMushroom/Background  sprite POPUP_Button_ABomb", lRun.Screen(0));
		Assert.DoesNotContain("ExtraTimeInApp", lRun.Screen(0));
		Assert.Contains("SmsPay: product_mushroom -> Cancel", lRun.Output);
		Assert.Contains("PUS_LOOSE_INAPP/GiantMushroom", lRun.Screen(1));
		// Fails only if three stars were recorded. An absent key or another count passes.
		Assert.False(lRun.Save.ContainsKey("Level2_NrOfStars") && lRun.Save["Level2_NrOfStars"] == "3");
		Assert.False(lRun.Save.ContainsKey("Buy_Abomb_nums"));
	}

	[Fact]
	public void APaidGiantMushroomClearsTheBoardAndWinsTheLevelWithThreeStars()
	{
		// InProcess is used so that PayNext can come before the click, which makes that purchase
		// answer Success. Without it the answer is Cancel, as in the test above.
		InProcess lRun = new InProcess(ThirdTry);
		// ToLoseOffer is built for appending, so its last ';' is dropped when it is sent alone.
		lRun.Do(ToLoseOffer.TrimEnd(';'));
		lRun.PayNext();
		lRun.Do("click GiantMushroom;wait 0.5;screen;wait 12;screen");
		lRun.Quit();
		Assert.Contains("SmsPay: product_mushroom -> Success", lRun.Output);
		Assert.Contains("ABombEffect(Clone)/Blast  sprite EFFECT_ABomb", lRun.Screen(0));
		Assert.DoesNotContain("PUS_LOOSE_INAPP", lRun.Screen(0));
		Assert.DoesNotContain(" shape ST_", lRun.Screen(0));
		Assert.Equal("3", lRun.Save["Level2_NrOfStars"]);
		Assert.Equal("0", lRun.Save["Level2_Locked"]);
		// Winning level 2 from Player_Progress=2 moves progress on to 3 and counts one A-bomb
		// bought.
		Assert.Equal("3", lRun.Save["Player_Progress"]);
		Assert.Equal("1", lRun.Save["Buy_Abomb_nums"]);
	}

	// ---- P6: mystery boxes (one in 20 spawned shapes here); the first three are good whatever the odds ----

	const string ToBox = "drag -2,1 -1,0 0,-1 0,0 0,1 0,2 1,3;wait 2;screen;drag 0,0 1,-1 2,-1;frames 3;screen";

	// A secret-box level of -4 makes the odds 0 good in 10 (40 % + 10 % a level).
	[Fact]
	public void TheThirdMysteryBoxIsStillGoodAndSendsZaps()
	{
		// Worked number: 40 % + 10 % × (−4) = 0 %. A good count of 2 makes this the third box,
		// which is good whatever the odds and is then counted as the third.
		StartRun lRun = StartRun.Play(ToLevel(7, 3) + ToBox, StartRun.With(Player, "Player_Progress=3", "Mystery_Box_Good_Count=2", "SI_PASSIVE_SECRET_BOX=-4"));
		Assert.Contains("Cube_MysteryBox(Clone)/Icon  sprite POWER_MysteryBox", lRun.Screen(0));
		Assert.Contains("AT_MYSTERYBOX_HAPPY  plays", lRun.Screen(1));
		Assert.Equal("3", lRun.Save["Mystery_Box_Good_Count"]);
	}

	[Fact]
	public void AfterThreeABadBoxDropsSevenRocks()
	{
		// Same odds, with three good boxes already given, so this one is bad.
		StartRun lRun = StartRun.Play(ToLevel(7, 3) + ToBox, StartRun.With(Player, "Player_Progress=3", "Mystery_Box_Good_Count=3", "SI_PASSIVE_SECRET_BOX=-4"));
		// There is no rock before the box, so all seven come from it.
		Assert.Equal(0, Count(lRun.Screen(0), "shape ST_ROCK"));
		Assert.Contains("AT_MYSTERYBOX_SAD  plays", lRun.Screen(1));
		Assert.Equal(7, Count(lRun.Screen(1), "shape ST_ROCK"));
	}
}

// G8: no code of the game loads an endless (Blitz) scene, so WinCondition_Endless has no way in from the start; its
// rules are tested here on the engine stand-in in the test's own process: two stages, the objects it reaches.
public class EndlessModeTests
{
	/// <summary>
	/// The component is added while its object is switched off. Under Unity's rules its Awake then
	/// waits until the test has set its fields and activates the object.
	/// </summary>
	static T Inactive<T>(string aName) where T : Component
	{
		GameObject lObject = new GameObject(aName);
		lObject.SetActive(false);
		return lObject.AddComponent<T>();
	}

	[Fact]
	public void EndlessPlaysRandomStagesWithoutWinningUntilThePlayerFails()
	{
		RootSingleton.GetInstance().CurrentLevelInfo = new GameObject("LevelInfo").AddComponent<LevelInfoSave>();
		Build.Camera("Main Camera", null, Vector3.zero, true).gameObject.AddComponent<Animation>();
		ShapeContainer lContainer = Inactive<ShapeContainer>("Container");
		// Set while the container is still switched off, before its Awake runs.
		lContainer.myDontRemoveTransition = true;
		lContainer.gameObject.SetActive(true);
		lContainer.myStartGameAnimation = Build.Object("StartGameAnimation", null);
		lContainer.myTransitionCube = Build.Object("TransitionCube", null);
		Build.Animation(lContainer.myTransitionCube, 1f, "Anim_StageTransition");
		lContainer.myTransitionCube.AddComponent<AnimationPMEvent>().myLabel = Build.Label(lContainer.myTransitionCube, "Label", "");
		MainSingleton.GetInstance().ShapeContainer = lContainer;
		for (int i = 1; i <= 2; i++)
		{
			// Two stages with targets 3 and 4 (2 + i), so the targets collected below tell which
			// stage was picked.
			StageWinCondition lStage = Inactive<StageWinCondition>("Stage" + i);
			lStage.myWinConditionMode = WIN_CONDITION_MODE.WC_GENERIC;
			lStage.myWinConditionTargetScore = 2 + i;
			lStage.myStageText = "Stage " + i;
			lStage.gameObject.SetActive(true);
		}
		WinCondition_Endless lEndless = new GameObject("Endless").AddComponent<WinCondition_Endless>();
		Assert.True(lEndless.IsEndless());

		// Each stage is one of the two at random; finishing it starts the stage change, never the win.
		UnityEngine.Random.seed = 1;
		// With the seed fixed, the twelve picks repeat from run to run and include both stages.
		List<int> lTargets = new List<int>();
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_GAME_TRANSITION_START_GAME);
		for (int lRound = 0; lRound < 12; lRound++)
		{
			lTargets.Add(lEndless.WinConditionTargetScore);
			// The target is reached exactly on the last report, and the transition must not start
			// any earlier.
			for (int i = 0; i < lEndless.WinConditionTargetScore; i++)
			{
				Assert.False(lContainer.IsInTransitionToNextStage());
				lEndless.ReportShape(100, false);
			}
			Assert.True(lContainer.IsInTransitionToNextStage());
			Assert.False(lEndless.WinConditionComplete);
			// The transition is ended by hand: its animation is stopped and its done message sent,
			// since no frame runs in this test.
			lContainer.myTransitionCube.animation.Stop();
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE);
		}
		Assert.Contains(3, lTargets);
		Assert.Contains(4, lTargets);

		// After the player fails, a finished stage starts no next one.
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_GAME_LEVEL_FAILED);
		for (int i = 0; i < lEndless.WinConditionTargetScore; i++)
		{
			lEndless.ReportShape(100, false);
		}
		Assert.False(lContainer.IsInTransitionToNextStage());
	}

	// Each stage change leaves the copy of the stage it ends: only the stage being played stays.
	[Fact]
	public void EndlessKeepsOnlyTheStageBeingPlayed()
	{
		RootSingleton.GetInstance().CurrentLevelInfo = new GameObject("LevelInfo").AddComponent<LevelInfoSave>();
		Build.Camera("Main Camera", null, Vector3.zero, true).gameObject.AddComponent<Animation>();
		MainSingleton.GetInstance().ShapeContainer = Inactive<ShapeContainer>("Container");
		for (int i = 1; i <= 2; i++)
		{
			StageWinCondition lStage = Inactive<StageWinCondition>("Stage" + i);
			lStage.myWinConditionMode = WIN_CONDITION_MODE.WC_GENERIC;
			lStage.myWinConditionTargetScore = 3;
			// "Kept" marks these stages, so the count below finds only their copies.
			lStage.myStageText = "Kept " + i;
			lStage.gameObject.SetActive(true);
		}
		MainSingleton.GetInstance().WinCondition = new GameObject("Endless").AddComponent<WinCondition_Endless>();

		Postmaster.GetInstance().SendMessage(PMMessageType.PM_GAME_TRANSITION_START_GAME);
		// Five stage changes; all copies but the current one must be gone.
		for (int lRound = 0; lRound < 5; lRound++)
		{
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE);
		}
		// Unity removes destroyed objects at the end of a frame, so one frame runs before they are
		// counted.
		Host.Frame();
		int lCopies = 0;
		foreach (GameObject lObject in Host.AllObjects)
		{
			StageWinCondition lStage = lObject.GetComponent<StageWinCondition>();
			// Copies are told apart from the two originals by the "(Clone)" that Unity adds to an
			// instantiated object's name.
			if (lStage != null && lStage.myStageText.StartsWith("Kept") && lObject.name.EndsWith("(Clone)"))
			{
				lCopies++;
			}
		}
		Assert.Equal(1, lCopies);
	}
}
