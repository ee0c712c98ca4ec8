// PM_CLOSE_LEVELUP_SCREEN user data: ExpLevelUpMenuManager slides the chest menu back out for 0
// (1 hides the upgrade frame, 2 skips the Facebook chest).
public enum TreasurePopUpTypes
{
	/// <summary>
	/// Only 0 has a name here; 1 and 2 are unnamed.
	/// </summary>
	TPT_BACK = 0
}
