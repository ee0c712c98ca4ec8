// The menu parts placed in the scenes (M10), run through example/ as a user would.
using Xunit;

public class MenuPlacementTests
{
	// The key tip's close button (CloseScreen) plays its sound and takes the tip off the screen before it leaves by itself.
	[Fact]
	public void TheKeyTipClosesWithItsButton()
	{
		// "wait 6" plus "wait 31" passes the 30 s at which the key tip drops in. The screen is
		// taken with no wait after the click, so the tip is gone at once.
		StartRun lRun = StartRun.Play("seed 1;wait 6;click NoThanksButton;wait 3;click WorldMap/World1;wait 3;click Level3;wait 1;click MainPlayButton;wait 6;"
			+ "wait 31;screen;click KeyTipScreen/CloseButton;screen", "Show_Intro=0", "Navigation_Tutorial_State=3", "Heart_Tutorial_State=-1", "Player_Progress=3",
			"Completed_Key_Tutorial=1");
		Assert.Contains("KeyTip/KeyTipScreen/Label", lRun.Screen(0));
		Assert.DoesNotContain("KeyTipScreen", lRun.Screen(1));
		Assert.Contains("Sound_Effects/AT_NOTIFICATION  plays", lRun.Screen(1));
	}
}
