/*
 * Tracks a daily login streak in PlayerPrefs, checked when the app starts and when it resumes
 * outside a level. The gap since the stored timestamp decides the result. Under the reward
 * interval nothing happens. Up to one extra day later the day count advances and the daily reward
 * pop-up is requested, and any longer gap resets the count to 0.
 */
using UnityEngine;

public class DailyRewardManager : MonoBehaviour 
{
	public int myHourToShowReward = 24;
	
	int myDayInSeconds;
	
	PopUpStruct myStruct;
	
	public static int myDayCount { set; get; }
	
	void Awake()
	{
		myStruct = new PopUpStruct();
		myStruct.myScreen = PopUpScreens.PUS_DAILY_REWARD_SCREEN;
		myStruct.myIsSmal = false;
		myStruct.myTarget = Vector3.zero;
		
		// From here on myHourToShowReward holds seconds, so 24 hours becomes 86400 and the upper
		// bound myDayInSeconds becomes 172800.
		myHourToShowReward *= 3600;
		myDayInSeconds = myHourToShowReward;
		myDayInSeconds += 86400;
		
		myDayCount = PlayerPrefs.GetInt("Daily_Reward_Day_Count");
	}
	
	void Start() 
	{
		LoadDailyTimeAndClearPush();
	}	
	
	void OnApplicationPause(bool aState)
	{
		if (aState) //App pauses
		{
			SaveDailyTimeAndSchedulePush();
		}
		else if (!aState && !RootSingleton.GetInstance().IsInLevel)
		{
			LoadDailyTimeAndClearPush();	
		}
	}
	
	void SaveDailyTimeAndSchedulePush()
	{
		int timeStamp = (int)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds;
		int lastTimeStamp = PlayerPrefs.GetInt("Daily_Reward_TimeStamp");
			
		int pushTime = myHourToShowReward - Mathf.Abs(timeStamp - lastTimeStamp);
		
		if (pushTime < 0) //player was offline longer than 24 hours
		{
			pushTime = 60;
		}
	}
	
	void LoadDailyTimeAndClearPush()
	{
		int timeStamp = (int)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds;
		int lastTimeStamp = PlayerPrefs.GetInt("Daily_Reward_TimeStamp");
		
		// On the first run the timestamp is stored as now, which gives a gap of 0 and so no
		// reward.
		if (lastTimeStamp == 0)
		{
			lastTimeStamp = timeStamp;
			PlayerPrefs.SetInt("Daily_Reward_TimeStamp", lastTimeStamp);
			PlayerPrefs.Save();
		}
		
		int diff = Mathf.Abs(timeStamp - lastTimeStamp);
		
		//player was offline longer than 24hours , but not longer than 48 hours
		if (diff >= myHourToShowReward && diff <= myDayInSeconds)
		{
			myDayCount += 1;
			
			// The count runs from 1 to 4, and day 4 plus one wraps back to 1.
			if (myDayCount == 5)
			{
				myDayCount = 1;
			}
			
			PlayerPrefs.SetInt("Daily_Reward_Day_Count", myDayCount);
			PlayerPrefs.SetInt("Daily_Reward_TimeStamp", timeStamp);
			PlayerPrefs.Save();
			
			//show daily reward if the player was offline
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_POP_UP, myStruct);
		}
		else if (diff > myDayInSeconds)
		{	
			myDayCount = 0;
			PlayerPrefs.SetInt("Daily_Reward_Day_Count", myDayCount);
			PlayerPrefs.SetInt("Daily_Reward_TimeStamp", timeStamp);
			PlayerPrefs.Save();
		}
	}
}
