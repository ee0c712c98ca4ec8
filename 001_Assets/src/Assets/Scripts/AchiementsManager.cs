using System.Collections.Generic;

using UnityEngine;

// (sic) The achievements: counts destroyed shapes and locks in PlayerPrefs and notes completed and unlocked worlds.
// Each achievement is reached once and then shows the achievement banner (PM_SHOW_ACHIEVEMENTS_BANNER with the
// (int)AchievementsTypes, see AchievementPopUp). Registers itself as RootSingleton's AchiementsManager.
public class AchiementsManager : MonoBehaviour
{
	// the counts at which the destroyed-shapes and destroyed-locks achievements are reached
	public List<int> myShapeThresholds = new List<int>(new int[] { 500, 2500, 10000 });
	public List<int> myLockThresholds = new List<int>(new int[] { 10, 50, 200 });

	private const string DESTROYED_SHAPES_KEY = "Achievement_Destroyed_Shapes";
	private const string DESTROYED_LOCKS_KEY = "Achievement_Destroyed_Locks";
	private const string ALL_STARS_KEY = "Achievement_All_Stars_";
	private const string UNLOCKED_WORLD_KEY = "Achievement_Unlocked_World";
	private const string TOTAL_STARS_SUFFIX = "_Total_Stars";

	private void Awake()
	{
		// Registers this instance on RootSingleton and keeps it across scene loads, so the
		// counters keep working on every scene.
		RootSingleton.GetInstance().AchiementsManager = this;
		DontDestroyOnLoad(gameObject);
	}

	private void OnDestroy()
	{
		// Clears the slot only if it still points here, so destroying a stray copy does not
		// unregister the live one.
		if (RootSingleton.GetInstance().AchiementsManager == this)
		{
			RootSingleton.GetInstance().AchiementsManager = null;
		}
	}

	// aCount more shapes were destroyed by a chain.
	public void DestroyShapesCount(int aCount)
	{
		AddToCounter(DESTROYED_SHAPES_KEY, aCount, myShapeThresholds, AchievementsTypes.AT_DESTROYED_SHAPES);
	}

	// aCount more locks (keys) were destroyed.
	public void DestroyLocksCount(int aCount)
	{
		AddToCounter(DESTROYED_LOCKS_KEY, aCount, myLockThresholds, AchievementsTypes.AT_DESTROYED_LOCKS);
	}

	// aWorldName is the world's star key ("World2_Total_Stars") and aTotalWorldStars its new value: reached when
	// it holds every star of the world's levels.
	public void GotAllStars(ref string aWorldName, ref int aTotalWorldStars)
	{
		if (string.IsNullOrEmpty(aWorldName))
		{
			return;
		}

		// Strips the suffix, so "World2_Total_Stars" becomes "World2" and plain "World2" is kept
		// as it is.
		string lWorld = aWorldName.EndsWith(TOTAL_STARS_SUFFIX) ? aWorldName.Substring(0, aWorldName.Length - TOTAL_STARS_SUFFIX.Length) : aWorldName;
		int lWorldID;
		GlobalLevelInfoManager lLevelInfoManager = RootSingleton.GetInstance().GlobalLevelInfoManager;
		// "World" is five characters, so "World2" parses to world ID 2. Names that fail to parse,
		// or no level info manager, reach nothing.
		if (lLevelInfoManager == null || !lWorld.StartsWith("World") || !int.TryParse(lWorld.Substring(5), out lWorldID))
		{
			return;
		}

		int lMaxStars = lLevelInfoManager.GetTotalStarsOnWorld(lWorldID);

		// A world whose star total is 0 or unknown never counts as complete.
		if (lMaxStars > 0 && aTotalWorldStars >= lMaxStars)
		{
			Reach(ALL_STARS_KEY + lWorld, AchievementsTypes.AT_ALL_STARS_WORLD);
		}
	}

	// The world number aWorld (1 = World1) was unlocked.
	public void UnlockedWorld(ref int aWorld)
	{
		Reach(UNLOCKED_WORLD_KEY + aWorld.ToString(), AchievementsTypes.AT_UNLOCKED_WORLD);
	}

	private void AddToCounter(string aKey, int aCount, List<int> aThresholds, AchievementsTypes aType)
	{
		// Zero or negative counts are ignored, so the stored counter never goes down.
		if (aCount <= 0)
		{
			return;
		}

		// A missing key reads as 0, so the first call starts from zero.
		int lOld = PlayerPrefs.GetInt(aKey);
		int lNew = lOld + aCount;
		PlayerPrefs.SetInt(aKey, lNew);

		for (int i = 0; i < aThresholds.Count; i++)
		{
			// Only one banner per call, even if several thresholds are crossed. For example, 400 +
			// 2200 = 2600 crosses both 500 and 2500 but shows one banner.
			if (lOld < aThresholds[i] && lNew >= aThresholds[i])
			{
				ShowBanner(aType);
				return;
			}
		}
	}

	// Shows the banner the first time the achievement aKey is reached.
	private void Reach(string aKey, AchievementsTypes aType)
	{
		// A stored 1 marks the achievement as reached; any other value, including a missing key,
		// lets it fire.
		if (PlayerPrefs.GetInt(aKey) == 1)
		{
			return;
		}
		PlayerPrefs.SetInt(aKey, 1);
		ShowBanner(aType);
	}

	private void ShowBanner(AchievementsTypes aType)
	{
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_ACHIEVEMENTS_BANNER, (int)aType);
	}
}
