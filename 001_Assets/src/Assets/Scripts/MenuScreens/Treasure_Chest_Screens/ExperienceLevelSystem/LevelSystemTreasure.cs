// Chest types of PM_SETUP_EXPLEVEL_MENU: Player.CheckAmuletChest sends 0 for an amulet chest and 25 for the
// level-25 Huge Heart chest; the Facebook invite chest has no sender.
public enum LevelSystemTreasure
{
	/// <summary>
	/// Value sent by Player.CheckAmuletChest for an amulet chest.
	/// </summary>
	LST_HOUSE_OF_AMULETS = 0,
	LST_INVITE_FRIENDS = 1,
	/// <summary>
	/// 25 matches the level of the Huge Heart chest.
	/// </summary>
	LST_AMULET_EASTERBUNNY = 25
}
