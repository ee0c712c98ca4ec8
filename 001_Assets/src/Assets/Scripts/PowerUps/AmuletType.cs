// Amulet ids: they index Player.Amulets (11 slots) and are the PlayerPrefs keys of the amulets.
// TopBarMenuManager reads PM_BOUGHT_AMULET as 1 = Huge Heart (+3 hearts), 2 = infinite hearts, 3 = secret box level 5;
// the booster amulets take the Yodo1 pay numbers 4-6 that AmuletInApp and AmuletPresentation switch on.
public enum AmuletType
{
	AT_HUGE_HEART = 1,
	AT_MAGIC_ARROW = 4,
	AT_ELECTRIC_BUTTERFLY = 5,
	AT_SLEEPY_HOURGLASS = 6
}
