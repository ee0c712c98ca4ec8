// Achievements, sent as an int with PM_SHOW_ACHIEVEMENTS_BANNER; AchievementPopUp shows the localised text of the name.
public enum AchievementsTypes
{
	/// <summary>
	/// These values travel as ints in the banner message, so keep the existing numbers when adding
	/// entries.
	/// </summary>
	AT_DESTROYED_SHAPES = 0,
	AT_DESTROYED_LOCKS = 1,
	AT_ALL_STARS_WORLD = 2,
	AT_UNLOCKED_WORLD = 3
}
