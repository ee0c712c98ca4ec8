// The four power-ups, in Player.PowerUps order (0-based; ExpLevelUpMenuManager casts a reward index to it).
// The names are PlayerPrefs key prefixes ("EPU_MAGIC_ARROW_UnlockLevel", "BuyNums_EPU_MAGIC_ARROW").
public enum E_PowerUps
{
	EPU_BOMB = 0,
	EPU_MAGIC_ARROW = 1,
	EPU_SLEEPY_HOURGLASS = 2,
	EPU_ELECTRIC_BUTTERFLY = 3,
	EPU_NONE = 4
}
