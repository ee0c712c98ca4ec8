/*
 * Holds the analytics logging entry points for level play, level and world selection, purchases,
 * new users and popups. MainAppInit stores this component on RootSingleton. In the shown code,
 * only the heart and amulet methods have an effect, and that effect is writing a Debug.Log line.
 * Two private helpers gather the current level's state as string key/value pairs.
 * GetPlayedLevelDictionary reads the result, score, stars, times and active power-ups from
 * RootSingleton, MainSingleton and PlayerPrefs. GetLevelAndWorldDictionary pairs the level and
 * world names.
 */
using System.Collections.Generic;

using UnityEngine;

public class FlurryHelper : MonoBehaviour
{
    void Start()
    {
    }

    public void LogLevelPlayed()
    {
    }

    public void LogLevelFailTryAgain()
    {
    }

    public void LogLevelFailRestart()
    {
    }

    public void LogLevelCompleteRestart()
    {
    }

    public void LogClickLevel()
    {
    }

    public void LogClickWorld(string aWorldName, bool isUnlocked)
    {
    }

    public void LogDidShowStarcapInApp(string aWorldName)
    {
    }

    public void LogClickPlayButtonWorld()
    {
    }

    public void LogClickPlayButtonInGame()
    {
    }

    public void LogClickLevelSelectButtonWorld()
    {
    }

    public void LogClickLevelSelectButtonInGame()
    {
    }

    private int GetBirthYear(string mmddyyyy)
    {
        return 0;
    }

    private GA_User.Gender GetGender(string gender)
    {
        return GA_User.Gender.Unknown;
    }

    public void LogNewUser(string birthYear, string gender, int friendCount)
    {
    }

    public void LogPurchaseSuccessful(InAppInfo someInfo)
    {
    }

    public void LogPurchaseCancelled(InAppInfo someInfo)
    {
    }

    public void LogPurchaseFailed(InAppInfo someInfo)
    {
    }

    public void LogHeartButtonClick()
    {
        Debug.Log("Logging HeartButtonClick");
    }

    public void LogHeartPopup()
    {
        Debug.Log("Logging HeartPopup");
    }

    public void LogAmuletButton()
    {
        Debug.Log("Logging AmuletButton");
    }

    public void LogAmuletPopup(string aType, string aLocation)
    {
        // Both arguments are placed into one formatted line in the order type, then location.
        Debug.Log(string.Format("Logging AmuletPopup, Type: {0}, Location: {1}", aType, aLocation));
    }

    public void LogShowBoosterPopup(string aType)
    {
    }

    /// <summary>
    /// Every value is converted with ToString, so a bool appears as "True" or "False".
    /// RootSingleton's CurrentLevelInfo and MainSingleton's WinCondition must already be set before
    /// this is called.
    /// </summary>
    private Dictionary<string, string> GetPlayedLevelDictionary()
    {
        string levelWin = RootSingleton.GetInstance().CurrentLevelInfo.DidWin.ToString();
        string totalPlayTime = RootSingleton.GetInstance().GetTotalGamePlayTime().ToString();
        string score = RootSingleton.GetInstance().CurrentLevelInfo.CurrentScore.ToString();

        // The cast to int truncates toward zero, so an elapsed time of 47.9 is logged as "47".
        string levelTime = ((int)MainSingleton.GetInstance().WinCondition.ElapsedTime).ToString();

        // GetInt returns 0 for a key that has never been saved, so a fresh install logs "0"
        // hearts.
        string hearts = PlayerPrefs.GetInt("Current_Number_Hearts").ToString();
        string stars = RootSingleton.GetInstance().CurrentLevelInfo.CurrentStars.ToString();
        string magicArrow = RootSingleton.GetInstance().CurrentLevelInfo.IsPowerActive(E_PowerUps.EPU_MAGIC_ARROW).ToString();
        string sleepyClock = RootSingleton.GetInstance().CurrentLevelInfo.IsPowerActive(E_PowerUps.EPU_SLEEPY_HOURGLASS).ToString();
        string electricButterfly = RootSingleton.GetInstance().CurrentLevelInfo.IsPowerActive(E_PowerUps.EPU_ELECTRIC_BUTTERFLY).ToString();

		// The capacity of 10 matches the ten keys added below. Dictionary.Add throws on a repeated
		// key, so every key name must stay distinct.
		Dictionary<string, string> dictionary = new Dictionary<string, string>(10);
		dictionary.Add("LevelComplete", levelWin);
        dictionary.Add("Total_Play_Time", totalPlayTime);
        dictionary.Add("Score", score);
        dictionary.Add("Level_Time", levelTime);
		dictionary.Add("Nr_Hearts_Owned", hearts);
		dictionary.Add("Nr_Stars", stars);
		dictionary.Add("Magic_Arrow_Active", magicArrow);
		dictionary.Add("Sleepy_Clock_Active", sleepyClock);
		dictionary.Add("Electric_Butterfly_Active", electricButterfly);

		// FirstTime stays true unless a positive high score is stored under the level name plus
		// "_HighScore". For example, level "L3" with "L3_HighScore" = 1200 logs "False", while an
		// unsaved key reads 0 and logs "True".
		bool firstTime = true;
		if (PlayerPrefs.GetInt(RootSingleton.GetInstance().CurrentLevelInfo.LevelName + "_HighScore") > 0)
		{
			firstTime = false;
		}

		dictionary.Add("FirstTime", firstTime.ToString());

        return dictionary;
    }

    private Dictionary<string, string> GetLevelAndWorldDictionary()
    {
        string levelName = RootSingleton.GetInstance().CurrentLevelInfo.LevelName;
        string worldName = RootSingleton.GetInstance().CurrentLevelInfo.WorldName;

        // The result always holds exactly two entries, both read from the current level info.
        Dictionary<string, string> dictionary = new Dictionary<string, string>(2) { { "Level_Name", levelName }, { "World_Name", worldName } };

        return dictionary;
    }
}
