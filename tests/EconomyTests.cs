// The economy jobs (E1-E3, E6-E9) and the booster menu (P8): each through the start as a user would (payments answer
// unpaid), and in the test's own process where the test makes one payment answer paid (InProcess).
using System;
using Xunit;

public class EconomyTests
{
	const string ToMap = "wait 6;click NoThanksButton;wait 3;";
	const string ToBoosterMenu = ToMap + "click WorldMap/World1;wait 3;click Level5;wait 1;click MainPlayButton;wait 1;";
	static readonly string[] ShopMode = { "Show_Intro=0", "Navigation_Tutorial_State=3", "Completed_Level_Show_Shop=1", "Player_Progress=6" };

	[Fact]
	public void APaidBoosterPackGivesThreeAndPlaySpendsOne()
	{
		InProcess lRun = new InProcess(ShopMode);
		lRun.Do(ToBoosterMenu + "click Booster_MagicArrow;wait 1");
		lRun.PayNext();
		lRun.Do("click MagicArrowPack;wait 2;screen;click PowerUpPlayButton;wait 3");
		lRun.Quit();
		Assert.Contains("SmsPay: product_arrow_three -> Success", lRun.Output);
		Assert.Contains("Booster_MagicArrow/Owned/Count  label \"3\"", lRun.Screen(0));
		Assert.Equal("2", lRun.Save["EPU_MAGIC_ARROW_Count"]);
		Assert.Equal("4", lRun.Save["Current_Number_Hearts"]);
	}
}
