// The economy jobs (E1-E3, E6-E9) and the booster menu before a level (P8): each through the start as a user would
// (every payment answers unpaid), and in the test's own process where the test makes one payment answer paid.
using System;
using Xunit;

/// <summary>
/// The InProcess cases keep one order: Do reaches the screen before the purchase, PayNext arms the
/// payment, a second Do clicks the item, then Quit. Save is filled only by Quit, which also fails
/// on any "Exception" in the output. Output and the count of screen commands run on across both Do
/// calls.
/// </summary>
public class EconomyTests
{
	/// <summary>
	/// Each entry is "Key=Value", and InProcess writes every one as an int line of the save file.
	/// So values here, and in the arrays built from it, must be integers.
	/// </summary>
	static readonly string[] AfterIntro = { "Show_Intro=0", "Navigation_Tutorial_State=3" };
	/// <summary>
	/// Ends with ';' so that more commands can be appended straight after it; ToBoosterMenu and
	/// every test append at least one.
	/// </summary>
	const string ToMap = "wait 6;click NoThanksButton;wait 3;";
	const string ToBoosterMenu = ToMap + "click WorldMap/World1;wait 3;click Level5;wait 1;click MainPlayButton;wait 1;";
	static readonly string[] ShopMode = StartRun.With(AfterIntro, "Completed_Level_Show_Shop=1", "Player_Progress=6");

	// A player past the intro and the navigation tutorial, with more keys.
	// Hearts and the refill clock as the top bar saved them aAgo seconds ago with aLeft seconds to the next heart.
	static string[] Hearts(int aHearts, int aAgo, int aLeft, params string[] aMore)
	{
		// The refill timestamp is StartRun.Now() minus aAgo, so the save looks written aAgo
		// seconds back. For example, Hearts(2, 3600, 1800) stores a stamp an hour old with 1800 s
		// to the next heart.
		string[] lHearts = StartRun.With(AfterIntro, "Current_Number_Hearts=" + aHearts, "Current_Heart_Refill_TimeStamp=" + (StartRun.Now() - aAgo),
			"Current_Heart_Refill_Time=" + aLeft);
		return StartRun.With(lHearts, aMore);
	}

	// ---- E1 and P8: booster packs ----

	[Fact]
	public void PlayInShopModeOpensTheBoosterMenuAndAnUnpaidPackGivesNothing()
	{
		// The three screens are the booster menu, the pack panel after Booster_MagicArrow, and the
		// menu again after the pack's payment answers Cancel.
		StartRun lRun = StartRun.Play(ToBoosterMenu + "screen;click Booster_MagicArrow;wait 1;screen;click MagicArrowPack;wait 1;screen", ShopMode);
		Assert.Contains("PowerUpMenuPanel/Description  label \"The Magic Arrow shows the best colour to chain\"", lRun.Screen(0));
		Assert.Contains("PowerUpMenuPanel/Booster_MagicArrow/Buy", lRun.Screen(0));
		Assert.Contains("MagicArrowPack/Description  label \"3 Magic Arrows\"", lRun.Screen(1));
		Assert.DoesNotContain("SleepyHourglassPack", lRun.Screen(1));
		Assert.Contains("SmsPay: product_arrow_three -> Cancel", lRun.Output);
		// After Cancel the purchase screen is gone, the booster still shows Buy, and no count key
		// is written.
		Assert.DoesNotContain("PUS_POWERUP_PURCHASE_SCREEN", lRun.Screen(2));
		Assert.Contains("Booster_MagicArrow/Buy", lRun.Screen(2));
		Assert.False(lRun.Save.ContainsKey("EPU_MAGIC_ARROW_Count"));
	}

	[Fact]
	public void APaidBoosterPackGivesThreeAndPlaySpendsOneWithAHeart()
	{
		// PayNext runs after the booster menu is reached and before MagicArrowPack is clicked, so
		// that pack's payment is the one answering Success.
		InProcess lRun = new InProcess(ShopMode);
		lRun.Do(ToBoosterMenu + "click Booster_MagicArrow;wait 1");
		lRun.PayNext();
		lRun.Do("click MagicArrowPack;wait 2;screen;click PowerUpPlayButton;wait 3");
		lRun.Quit();
		Assert.Contains("SmsPay: product_arrow_three -> Success", lRun.Output);
		Assert.Contains("Booster_MagicArrow/Owned/Count  label \"3\"", lRun.Screen(0));
		Assert.Contains("Booster_MagicArrow/Owned/Checked", lRun.Screen(0));
		Assert.Equal("1", lRun.Save["EPU_MAGIC_ARROW_IsActive"]);
		// Two is the three bought minus the one that PowerUpPlayButton spent with the booster
		// checked.
		Assert.Equal("2", lRun.Save["EPU_MAGIC_ARROW_Count"]);
		// ShopMode holds no hearts key, and the play leaves 4, as the plain Level2 play in
		// LevelTests does.
		Assert.Equal("4", lRun.Save["Current_Number_Hearts"]);
	}

	[Fact]
	public void AnOwnedBoosterAmuletShowsTheInfiniteSignInsteadOfACount()
	{
		// With AT_MAGIC_ARROW=1 its booster shows the Infinite sign and no count label. The Sleepy
		// Hourglass, which has no amulet, still shows Buy.
		StartRun lRun = StartRun.Play(ToBoosterMenu + "screen", StartRun.With(AfterIntro, "Completed_Level_Show_Shop=1", "Player_Progress=6", "AT_MAGIC_ARROW=1"));
		Assert.Contains("Booster_MagicArrow/Owned/Infinite", lRun.Screen(0));
		Assert.DoesNotContain("Booster_MagicArrow/Owned/Count  label", lRun.Screen(0));
		Assert.Contains("Booster_SleepyHourglass/Buy", lRun.Screen(0));
	}

	// ---- E2: heart refill ----

	[Fact]
	public void OutOfHeartsTheHeartScreenOffersARefillAndAnUnpaidOneGivesNothing()
	{
		// Hearts(0, 0, 1800): none are left and the next is half an hour away, so no heart comes
		// back during the run.
		StartRun lRun = StartRun.Play(ToMap + "click HeartButton;wait 1;screen;click BuyHeartsButton;wait 1", Hearts(0, 0, 1800));
		// The plain BUTTON_Purchase sprite marks the refill as buyable. With hearts left, the test
		// below sees BUTTON_Purchase_Clicked instead.
		Assert.Contains("PUS_HEART_SCREEN/BuyHeartsButton/Background  sprite BUTTON_Purchase", lRun.Screen(0));
		Assert.Contains("SmsPay: product_refill_heart -> Cancel", lRun.Output);
		Assert.Equal("0", lRun.Save["Current_Number_Hearts"]);
	}

	[Fact]
	public void APaidRefillFliesFiveHeartsToTheTopBar()
	{
		InProcess lRun = new InProcess(Hearts(0, 0, 1800));
		lRun.Do(ToMap + "click HeartButton;wait 1");
		lRun.PayNext();
		// frames 2 catches the flying hearts mid-flight for Screen(0). wait 2 lets them land and
		// the heart screen close before Screen(1).
		lRun.Do("click BuyHeartsButton;frames 2;screen;wait 2;screen");
		lRun.Quit();
		Assert.Contains("MoveContainer/FlyingHeart", lRun.Screen(0));
		Assert.Contains("Hearts/HeartsLabel  label \"5\"", lRun.Screen(1));
		Assert.DoesNotContain("PUS_HEART_SCREEN", lRun.Screen(1));
		Assert.Equal("5", lRun.Save["Current_Number_Hearts"]);
	}

	[Fact]
	public void WithHeartsLeftTheRefillCannotBeBought()
	{
		// With two hearts the click is rejected as not clickable, so no payment is asked for and
		// no SmsPay line appears.
		StartRun lRun = StartRun.Play(ToMap + "click HeartButton;wait 1;screen;click BuyHeartsButton;wait 1", Hearts(2, 0, 1800));
		Assert.Contains("BuyHeartsButton/Background  sprite BUTTON_Purchase_Clicked", lRun.Screen(0));
		Assert.Contains("not clickable: BuyHeartsButton", lRun.Output);
		Assert.DoesNotContain("SmsPay", lRun.Output);
	}

	// ---- E3: amulets ----

	[Fact]
	public void TheAmuletShopShowsItsCardsAndInfoAndAnUnpaidAmuletStaysUnbought()
	{
		// Amuler_Notis_Count=1 lets the shop visit be seen clearing it to 0. The screens are the
		// shop, ArrowAmuletSlot's info panel, and the shop after the unpaid ArrowAmulet click.
		StartRun lRun = StartRun.Play(ToMap + "click AmuletButton;wait 1;screen;click ArrowAmuletSlot/InfoButton;wait 1;screen;click ArrowAmulet;wait 1;screen",
			StartRun.With(AfterIntro, "Amuler_Notis_Count=1"));
		Assert.Contains("ArrowAmulet/Price/PriceLabel  label \"Buy\"", lRun.Screen(0));
		Assert.DoesNotContain("ArrowAmulet/Bought", lRun.Screen(0));
		Assert.Contains("HugeHeartAmulet/Title  label \"Huge Heart Amulet\"", lRun.Screen(0));
		Assert.DoesNotContain("AmuletInfo", lRun.Screen(0));
		Assert.Contains("AmuletInfo/Description", lRun.Screen(1));
		Assert.Contains("SmsPay: product_arrow -> Cancel", lRun.Output);
		Assert.Contains("ArrowAmulet/Price/PriceLabel", lRun.Screen(2));
		// Unlike the unpaid booster pack, whose count key stays absent, the unpaid amulet leaves
		// AT_MAGIC_ARROW in the save as 0.
		Assert.Equal("0", lRun.Save["AT_MAGIC_ARROW"]);
		Assert.Equal("0", lRun.Save["Amuler_Notis_Count"]);
	}

	// Newly unlocked amulets show their count on the amulet button's badge.
	[Fact]
	public void TheAmuletButtonShowsTheBadgeOfNewAmulets()
	{
		StartRun lRun = StartRun.Play(ToMap + "screen", StartRun.With(AfterIntro, "Amuler_Notis_Count=2"));
		Assert.Contains("AmuletButton/NotisBadge  sprite TOPBAR_Badge", lRun.Screen(0));
		Assert.Contains("AmuletButton/NotisCount  label \"2\"", lRun.Screen(0));
	}

	[Fact]
	public void APaidHugeHeartRaisesTheHeartCapToEightAndFillsIt()
	{
		// Starting from five hearts, the Huge Heart both raises the cap and fills to it, so the
		// label and the save read 8 right after the purchase.
		InProcess lRun = new InProcess(Hearts(5, 0, 1800));
		lRun.Do(ToMap + "click AmuletButton;wait 1");
		lRun.PayNext();
		lRun.Do("click HugeHeartAmulet;wait 1;screen");
		lRun.Quit();
		Assert.Contains("SmsPay: product_expanded_heart -> Success", lRun.Output);
		Assert.Contains("HugeHeartAmulet/Bought/Label  label \"Active\"", lRun.Screen(0));
		Assert.Contains("Hearts/HeartsLabel  label \"8\"", lRun.Screen(0));
		Assert.Equal("1", lRun.Save["AT_HUGE_HEART"]);
		Assert.Equal("8", lRun.Save["Current_Number_Hearts"]);
	}

	// ---- E6: coins ----

	[Fact]
	public void TheCoinShopShowsItsPacksAndAnUnpaidPackGivesNothing()
	{
		StartRun lRun = StartRun.Play(ToMap + "click AddCoinsButton;wait 1;screen;click CoinPack2;wait 2;click CloseButton;wait 1;screen", AfterIntro);
		// The pack label groups thousands with a space ("3 000"), while the coin counter prints
		// plain digits (see "3100" below).
		Assert.Contains("CoinPack2/Coins  label \"3 000\"", lRun.Screen(0));
		Assert.Contains("SmsPay: Coins_Pack_2 -> Cancel", lRun.Output);
		Assert.DoesNotContain("PUS_COIN_SCREEN", lRun.Screen(1));
		Assert.Contains("CoinsLabel  label \"100\"", lRun.Screen(1));
		Assert.Equal("100", lRun.Save["Money"]);
	}

	[Fact]
	public void APaidCoinPackAddsItsCoinsAndFliesThemToTheCounter()
	{
		InProcess lRun = new InProcess(AfterIntro);
		lRun.Do(ToMap + "click AddCoinsButton;wait 1");
		lRun.PayNext();
		// Screen(0) catches the flying coins. After wait 2 the counter shows 100 + 3000 = 3100.
		lRun.Do("click CoinPack2;frames 2;screen;wait 2;screen");
		lRun.Quit();
		Assert.Contains("MoveContainer/FlyingCoin", lRun.Screen(0));
		Assert.Contains("CoinsLabel  label \"3100\"", lRun.Screen(1));
		Assert.Equal("3100", lRun.Save["Money"]);
	}

	// ---- E7: the next world through its purchase screen (by stars: StartTests) ----

	static readonly string[] World1Done = StartRun.With(AfterIntro, "Level10_Locked=0", "Level10_NrOfStars=1", "Player_Progress=11");

	[Fact]
	public void ALockedWorldAfterTheLastLevelOffersItsPurchaseAndUnpaidItStaysLocked()
	{
		// World1Done marks Level10 open with one star and Player_Progress at 11, so World2 shows
		// PUS_STAR_CAP_SCREEN. After the unpaid BuyButton, a second World2 click still opens no
		// level select.
		StartRun lRun = StartRun.Play(ToMap + "click WorldMap/World2;wait 1;screen;click BuyButton;wait 1;click WorldMap/World2;wait 3;screen", World1Done);
		Assert.Contains("PUS_STAR_CAP_SCREEN/BuyButton", lRun.Screen(0));
		Assert.Contains("SmsPay: product_new_world -> Cancel", lRun.Output);
		Assert.DoesNotContain("GUI_LevelSelect", lRun.Screen(1));
		Assert.False(lRun.Save.ContainsKey("World2_Unlocked"));
	}

	[Fact]
	public void APaidWorldUnlocksAndOpens()
	{
		InProcess lRun = new InProcess(World1Done);
		lRun.Do(ToMap + "click WorldMap/World2;wait 1");
		lRun.PayNext();
		lRun.Do("click BuyButton;wait 3;click WorldMap/World2;wait 3;screen");
		lRun.Quit();
		Assert.Contains("World2/GUI_LevelSelect/Level11", lRun.Screen(0));
		Assert.Equal("1", lRun.Save["World2_Unlocked"]);
		Assert.Equal("1", lRun.Save["StarCap_World2_Unlocked"]);
	}

	// ---- E9: lives ----

	[Fact]
	public void HeartsComeBackForTheTimeAwayAndTheTopBarShowsThem()
	{
		// The first heart comes at 1800 s and the next after another 1800 s, so 2 + 2 = 4 at 3600
		// s. The refill label then counts down from just under 30 minutes ("29:").
		StartRun lRun = StartRun.Play(ToMap + "screen", Hearts(2, 3600, 1800));
		Assert.Contains("Hearts/HeartsLabel  label \"4\"", lRun.Screen(0));
		Assert.Contains("Hearts/RefillLabel  label \"29:", lRun.Screen(0));
		Assert.Equal("4", lRun.Save["Current_Number_Hearts"]);
	}

	[Fact]
	public void AHeartComesBackEveryRefillTimeWhilePlayingUpToTheCap()
	{
		// Refill every 60 s from four hearts: ToMap's waits (6 + 3) plus 55 put the run about 64 s
		// in, past the first 60, giving five. Another 60 s adds none, since the label reads Full.
		StartRun lRun = StartRun.Play(ToMap + "wait 55;screen;wait 60;screen", Hearts(4, 0, 60, "Refill_Heart_Timer=1"));
		Assert.Contains("Hearts/HeartsLabel  label \"5\"", lRun.Screen(0));
		Assert.Contains("Hearts/FullLabel  label \"Full\"", lRun.Screen(1));
		Assert.Equal("5", lRun.Save["Current_Number_Hearts"]);
	}

	[Fact]
	public void TheHugeHeartCapsTheRefillAtEight()
	{
		// Ten hours at 1800 s a heart would be 20 hearts, so only the Huge Heart's cap of 8 limits
		// the count. No screen is taken; only the save is read.
		StartRun lRun = StartRun.Play("wait 6", Hearts(5, 36000, 1800, "AT_HUGE_HEART=1"));
		Assert.Equal("8", lRun.Save["Current_Number_Hearts"]);
	}

	[Fact]
	public void InfiniteHeartsShowTheSignAndPlaySpendsNone()
	{
		// The screen is taken on Level1's panel before MainPlayButton, where the Infinite sprite
		// replaces HeartsLabel. The play then logs heart index 0 and the save keeps 3.
		StartRun lRun = StartRun.Play(ToMap + "click WorldMap/World1;wait 3;click Level1;wait 1;screen;click MainPlayButton;wait 4",
			Hearts(3, 0, 1800, "AT_INFINITE_HEART=1"));
		Assert.Contains("Hearts/Infinite  sprite TOPBAR_Infinite", lRun.Screen(0));
		Assert.DoesNotContain("HeartsLabel", lRun.Screen(0));
		Assert.Contains("Play Heart Index: 0", lRun.Output);
		Assert.Equal("3", lRun.Save["Current_Number_Hearts"]);
	}
}
