// PM_SHOW_MAIN_MENU user data: WorldMenuManager opens its in-level (win/lose) panel for 1, the map panel for 0.
public enum PauseMenuShowType
{
	/// <summary>
	/// Only the victory value is named; 0 opens the map panel.
	/// </summary>
	PMST_VICTORY = 1
}
