// The reward jobs (R1 daily chest, R2 daily spin, R4 achievement banner) and the pop-ups (M10), run through example/
// with a returning player's save: the saved time stamps say how long ago the last reward was.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RewardTests
{
	const string Daily = "PUS_DAILY_REWARD_SCREEN";
	const string ToMap = "wait 6;click NoThanksButton;wait 3;";

	// Past the intro, hearts as saved (no refill), the chest last opened aHoursAgo on day aDay.
	static string[] Save(double aHoursAgo, int aDay, params string[] aMore)
	{
		// Worked number: 30 hours ago stamps now − 108000 s. The (int) cast drops any fraction of
		// a second.
		List<string> lSave = new List<string>
		{
			"Show_Intro=0", "Navigation_Tutorial_State=3", "Current_Heart_Refill_TimeStamp=" + StartRun.Now(), "Current_Heart_Refill_Time=1800",
			"Daily_Reward_TimeStamp=" + (StartRun.Now() - (int)(aHoursAgo * 3600)), "Daily_Reward_Day_Count=" + aDay
		};
		lSave.AddRange(aMore);
		return lSave.ToArray();
	}

	[Fact]
	public void AfterADayTheChestShowsOpensByChainingItsShapesAndPaysTheNextDay()
	{
		// A save without Money ends at 100 when nothing is paid (the 23 h case below), so day 2
		// pays 150 coins. Its one heart takes the hearts from 1 to 2.
		StartRun lRun = StartRun.Play(ToMap + "screen;drag ChestShape1 ChestShape2 ChestShape3;wait 9;screen;click CloseDailyReward;wait 2;screen",
			Save(30, 1, "Current_Number_Hearts=1"));
		Assert.Contains(Daily + "/Chest/ChestShape3", lRun.Screen(0));
		Assert.DoesNotContain(Daily + "/Rewards", lRun.Screen(0));
		Assert.DoesNotContain("ChestShape", lRun.Screen(1));
		Assert.Contains("Rewards/Day2/Highlight", lRun.Screen(1));
		Assert.Contains("Rewards/Day2/Hearts/Label  label \"1\"", lRun.Screen(1));
		Assert.Contains("CloseDailyReward/Label", lRun.Screen(1));
		Assert.DoesNotContain("PopUpManager/", lRun.Screen(2));
		Assert.Equal("250", lRun.Save["Money"]);
		Assert.Equal("2", lRun.Save["Current_Number_Hearts"]);
		Assert.Equal("2", lRun.Save["Daily_Reward_Day_Count"]);
	}

	[Fact]
	public void TappingTheChestOpensItAndAfterDayFourTheCountStartsAtDayOne()
	{
		// 47 h is still inside two days, so the chest shows. Day 4 wraps to day 1, which pays 200
		// − 100 = 100 coins.
		StartRun lRun = StartRun.Play(ToMap + "click UnlockChest;wait 9;screen", Save(47, 4));
		Assert.Contains("Rewards/Day1/Highlight", lRun.Screen(0));
		Assert.Equal("200", lRun.Save["Money"]);
		Assert.Equal("1", lRun.Save["Daily_Reward_Day_Count"]);
	}

	[Fact]
	public void AwayMoreThanTwoDaysResetsTheCountAndLessThanOneDayShowsNothing()
	{
		long lStart = StartRun.Now();
		// 49 h is past two days, so the count resets to 0 and the stamp is set anew, no earlier
		// than the test's start.
		StartRun lRun = StartRun.Play(ToMap + "screen", Save(49, 3));
		Assert.DoesNotContain(Daily, lRun.Screen(0));
		Assert.Equal("0", lRun.Save["Daily_Reward_Day_Count"]);
		Assert.True(long.Parse(lRun.Save["Daily_Reward_TimeStamp"]) >= lStart);

		// 23 h is under a day, so nothing shows and the stamp stays the one saved.
		string[] lSave = Save(23, 3);
		lRun = StartRun.Play(ToMap + "screen", lSave);
		Assert.DoesNotContain(Daily, lRun.Screen(0));
		Assert.Equal("3", lRun.Save["Daily_Reward_Day_Count"]);
		Assert.Contains("Daily_Reward_TimeStamp=" + lRun.Save["Daily_Reward_TimeStamp"], lSave);
		Assert.Equal("100", lRun.Save["Money"]);
	}

	// The spin build of the daily pop-up (the slot machine in place of the chest).
	static StartRun PlaySpin(string aCommands, int aSecondsAgo, int aDay)
	{
		// The variable is cleared in finally, even if Play throws, so later runs get the chest.
		Environment.SetEnvironmentVariable("CHAIN_DAILY_SCREEN", "spin");
		try
		{
			return StartRun.Play(aCommands, "Show_Intro=0", "Navigation_Tutorial_State=3",
				"Daily_Spin_TimeStamp=" + (StartRun.Now() - aSecondsAgo), "Daily_Spin_Day_Count=" + aDay);
		}
		finally
		{
			Environment.SetEnvironmentVariable("CHAIN_DAILY_SCREEN", null);
		}
	}

	[Fact]
	public void TheSpinShowsAfterItsCooldownSpinsWhenTheArmIsPulledAndCreditsNoCoins()
	{
		// 30 h ago on day 4: the count goes back to 1, and Money stays at 100 because no coins are
		// credited.
		StartRun lRun = PlaySpin(ToMap + "screen;click SpinArm;wait 6;screen", 30 * 3600, 4);
		Assert.Contains(Daily + "/SpinMachine/Wheel3", lRun.Screen(0));
		Assert.DoesNotContain("SpinMachine/Prize", lRun.Screen(0));
		Assert.Contains("SpinMachine/Prize/Sprite", lRun.Screen(1));
		Assert.Equal("100", lRun.Save["Money"]);
		Assert.Equal("1", lRun.Save["Daily_Spin_Day_Count"]);
	}

	[Fact]
	public void TheSpinWaitsADayAndAfterTwoDaysItsCountStartsAgain()
	{
		// At 23 h there is no spin and the count is kept. At 49 h there is no spin and the count
		// is reset to 0.
		StartRun lRun = PlaySpin(ToMap + "screen", 23 * 3600, 2);
		Assert.DoesNotContain(Daily, lRun.Screen(0));
		Assert.Equal("2", lRun.Save["Daily_Spin_Day_Count"]);

		lRun = PlaySpin(ToMap + "screen", 49 * 3600, 2);
		Assert.DoesNotContain(Daily, lRun.Screen(0));
		Assert.Equal("0", lRun.Save["Daily_Spin_Day_Count"]);
	}

	// The prize pops up after the wheels stop, then its coins fly from it to the coin counter one after another (each
	// shows for 0.3 s of every 0.5 s, so one of two looks 8 frames apart sees one).
	[Fact]
	public void ThePrizeSendsItsCoinsFlying()
	{
		StartRun lRun = PlaySpin(ToMap + "click SpinArm;wait 5.5;screen;frames 8;screen", 30 * 3600, 1);
		Assert.Contains("SpinMachine/Prize/Sprite", lRun.Screen(0));
		Assert.Contains("SpinCoin(Clone)  sprite TOPBAR_Coin", lRun.Screen(0) + lRun.Screen(1));
	}

	// The slot machine on the engine stand-in in the test's own process: three wheels and the prize.
	static DailySpinController SpinMachine()
	{
		GameObject lObject = new GameObject("SpinArm");
		// The object is switched off while the wheels and prize are set. Under Unity's rules Awake
		// runs only at SetActive(true), after they are in place.
		lObject.SetActive(false);
		DailySpinController lSpin = lObject.AddComponent<DailySpinController>();
		lSpin.mySpinWheel1 = new GameObject("Wheel1").transform;
		lSpin.mySpinWheel2 = new GameObject("Wheel2").transform;
		lSpin.mySpinWheel3 = new GameObject("Wheel3").transform;
		lSpin.myPrizeObj = new GameObject("Prize");
		lObject.SetActive(true);
		return lSpin;
	}

	[Fact]
	public void TwoSpinsInEveryThreeWin()
	{
		DailySpinController lSpin = SpinMachine();
		// OnStartTween is private, so it is invoked by reflection with null as its one argument.
		MethodInfo lStartSpin = typeof(DailySpinController).GetMethod("OnStartTween", BindingFlags.NonPublic | BindingFlags.Instance);
		// Two wins in every group of three, checked over three groups in a row, so the win count
		// is not left to chance.
		for (int lRound = 0; lRound < 3; lRound++)
		{
			int lWins = 0;
			for (int i = 0; i < 3; i++)
			{
				lStartSpin.Invoke(lSpin, new object[] { null });
				lWins += lSpin.myWin;
			}
			Assert.Equal(2, lWins);
		}
	}

	// A losing spin never stops the three wheels on one symbol, though they start on different symbols (each wheel
	// turns by its end rotation from where it stands).
	[Fact]
	public void ALosingSpinNeverStopsTheWheelsOnOneSymbol()
	{
		DailySpinController lSpin = SpinMachine();
		Transform[] lWheels = { lSpin.mySpinWheel1, lSpin.mySpinWheel2, lSpin.mySpinWheel3 };
		string[] lEnds = { "myWheel1Rot", "myWheel2Rot", "myWheel3Rot" };
		MethodInfo lStartSpin = typeof(DailySpinController).GetMethod("OnStartTween", BindingFlags.NonPublic | BindingFlags.Instance);
		// The seed is fixed, so the 900 spins repeat.
		UnityEngine.Random.seed = 1;
		for (int i = 0; i < 900; i++)
		{
			for (int w = 0; w < 3; w++)
			{
				// Before every spin the wheels are set to 0, 45 and 90 degrees, on different
				// symbols.
				lWheels[w].localEulerAngles = new Vector3(0f, 0f, 45f * w);
			}
			lStartSpin.Invoke(lSpin, new object[] { null });
			if (lSpin.myWin == 1)
			{
				continue;
			}
			int[] lStops = new int[3];
			for (int w = 0; w < 3; w++)
			{
				Vector3 lEnd = (Vector3)typeof(DailySpinController).GetField(lEnds[w], BindingFlags.NonPublic | BindingFlags.Instance).GetValue(lSpin);
				// Stop angle = start + end rotation, rounded, mod 360. A wheel at 90 turning by
				// 300 stops at 390 % 360 = 30.
				lStops[w] = (int)Math.Round(45f * w + lEnd.z) % 360;
			}
			Assert.False(lStops[0] == lStops[1] && lStops[1] == lStops[2], "all three wheels stop at " + lStops[0]);
		}
	}

	[Fact]
	public void AnUnlockedWorldRaisesTheAchievementBannerOnce()
	{
		const string lCommands = "wait 6;click NoThanksButton;wait 2;screen;wait 6;screen";
		// World2 is unlocked in this save but its achievement is not yet recorded. The second run
		// adds that key and must raise no banner.
		string[] lSave = { "Show_Intro=0", "Navigation_Tutorial_State=3", "StarCap_World2_Unlocked=1", "Level10_Locked=0", "Level10_NrOfStars=1" };
		StartRun lRun = StartRun.Play(lCommands, lSave);
		Assert.Contains("AchievementPopUp/AchievementCamera/Banner/Content/Description  label \"New world unlocked\"", lRun.Screen(0));
		// The banner is gone 6 s later.
		Assert.DoesNotContain("AchievementPopUp", lRun.Screen(1));
		Assert.Equal("1", lRun.Save["Achievement_Unlocked_World2"]);

		List<string> lAgain = new List<string>(lSave);
		lAgain.Add("Achievement_Unlocked_World2=1");
		lRun = StartRun.Play(lCommands, lAgain.ToArray());
		Assert.DoesNotContain("AchievementPopUp", lRun.Screen(0));
	}

	[Fact]
	public void APopUpDimsTheScreenAnotherReplacesItAndCloseHidesBoth()
	{
		// World2's click opens the star cap pop-up, and the heart pop-up then replaces it.
		StartRun lRun = StartRun.Play(ToMap + "click WorldMap/World2;wait 1;screen;click HeartButton;wait 1;screen;click CloseButton;wait 1;screen",
			"Show_Intro=0", "Navigation_Tutorial_State=3");
		Assert.Contains("PopUpManager/PopUpFade/BG  sprite POPUP_Fade", lRun.Screen(0));
		Assert.Contains("PUS_STAR_CAP_SCREEN_WO_INAPP/Title", lRun.Screen(0));
		Assert.Contains("PUS_HEART_SCREEN/Title", lRun.Screen(1));
		Assert.DoesNotContain("PUS_STAR_CAP", lRun.Screen(1));
		Assert.DoesNotContain("PopUpManager/", lRun.Screen(2));
	}

	// A pop-up closed while its dimmed background fades in (a second opening, a few frames after it) leaves the
	// background to fade out and switch off, so the next pop-up dims the screen again.
	[Fact]
	public void APopUpClosedWhileItsBackgroundFadesInLetsTheNextOneDim()
	{
		// The heart pop-up is opened and closed once in full, then closed four frames after
		// opening, during the fade-in. The final opening must dim the screen again.
		StartRun lRun = StartRun.Play(ToMap + "click HeartButton;wait 1;click CloseButton;wait 1;click HeartButton;frames 4;click CloseButton;wait 1;screen;"
			+ "click HeartButton;wait 1;screen", "Show_Intro=0", "Navigation_Tutorial_State=3");
		Assert.DoesNotContain("PopUpManager/", lRun.Screen(0));
		Assert.Contains("PopUpManager/PopUpFade/BG  sprite POPUP_Fade", lRun.Screen(1));
		Assert.Contains("PUS_HEART_SCREEN/Title", lRun.Screen(1));
	}

	[Fact]
	public void TheDailyRewardPopUpIsNotReplacedUntilItCloses()
	{
		// HeartButton pressed while the daily pop-up is up leaves that pop-up in place. After
		// CloseDailyReward the same click opens the heart pop-up.
		StartRun lRun = StartRun.Play(ToMap + "click HeartButton;wait 1;screen;click UnlockChest;wait 9;click CloseDailyReward;wait 1;click HeartButton;wait 1;screen",
			Save(30, 1));
		Assert.Contains(Daily + "/Title", lRun.Screen(0));
		Assert.DoesNotContain("PUS_HEART_SCREEN", lRun.Screen(0));
		Assert.Contains("PUS_HEART_SCREEN/Title", lRun.Screen(1));
		Assert.DoesNotContain(Daily, lRun.Screen(1));
	}
}
