/*
 * Decides when the daily spin pop-up appears, using a timestamp and a streak count kept in
 * PlayerPrefs. At start, and on resume outside a level, it compares the current time with the
 * saved timestamp. Inside the reward window it advances the streak, saves and shows the pop-up;
 * past the window it resets the streak.
 */
using UnityEngine;

public class DailySpinManager : MonoBehaviour
{
	/// <summary>
	/// Static, so the streak is shared by all instances; Awake loads it from PlayerPrefs.
	/// </summary>
	public static int myDayCount{get; set;}
	
	public int myHourToShowReward = 24;
	
	private int myDayInSeconds;
	
	private const int Day = 24;
	private PopUpStruct myStruct;
	private int Hour = 3600;

	private void Awake() 
	{
		myStruct = new PopUpStruct();// default screen
		myStruct.myScreen = PopUpScreens.PUS_DAILY_REWARD_SCREEN;
		myStruct.myIsSmal = false;
		myStruct.myTarget = Vector3.zero;
		
		// Converts hours to seconds: the default 24 becomes 86400, which makes the window end
		// myDayInSeconds 86400 + 86400 = 172800.
		myHourToShowReward *= Hour;
		myDayInSeconds = myHourToShowReward + Day * Hour;
		
		myDayCount = PlayerPrefs.GetInt("Daily_Spin_Day_Count");
	}
	
	void Start()
	{
		LoadDailyTimeAndClearPush();
	}
	
	void OnApplicationPause(bool aState)
	{
		if(aState)
		{
			SaveDailyTimeAndSchedulePush();
		}
		else if(!aState && !(RootSingleton.GetInstance().IsInLevel))
		{
			LoadDailyTimeAndClearPush();
		}
	}

	// ----- Saving and Loading Time -----
	
	private void SaveDailyTimeAndSchedulePush()
	{
		int timeNow = CustomUtility.GetTimeStamp();
		int savedDailyTime = PlayerPrefs.GetInt("Daily_Spin_TimeStamp");
		
		int timeToNextReward = myHourToShowReward - (timeNow - savedDailyTime);
		
		// A negative remainder means the cooldown has already passed, and it is replaced by 60
		// seconds.
		if(timeToNextReward < 0)
			timeToNextReward = 60;
	}
	
	private void LoadDailyTimeAndClearPush()
	{
		
		int timeNow = CustomUtility.GetTimeStamp();
		int savedDailyTime = PlayerPrefs.GetInt("Daily_Spin_TimeStamp");
		
		// A missing timestamp reads as 0; the first run stores the current time, which starts a
		// fresh cooldown.
		if(savedDailyTime == 0)
		{
			savedDailyTime = timeNow;
			PlayerPrefs.SetInt("Daily_Spin_TimeStamp", savedDailyTime);
			PlayerPrefs.Save();
		}
		
		// cooldown has passed
		int timeDiff = timeNow - savedDailyTime;
		// Example with the defaults: a difference of 100000 s lies between 86400 and 172800 and
		// grants a spin, and a streak of 4 becomes 5, which wraps to 1. A difference below 86400
		// changes nothing.
		if(timeDiff >= myHourToShowReward && timeDiff <= myDayInSeconds)
		{
			myDayCount++;
			if(myDayCount >= 5)
				myDayCount = 1;
			
			PlayerPrefs.SetInt("Daily_Spin_Day_Count", myDayCount);
			
			PlayerPrefs.SetInt("Daily_Spin_TimeStamp", timeNow);
			PlayerPrefs.Save();
			
			Invoke("ShowSpin", 0.5f);
		}
		else if(timeDiff > myDayInSeconds)
		{
			myDayCount = 0;
			
			PlayerPrefs.SetInt("Daily_Spin_Day_Count", myDayCount);

			PlayerPrefs.SetInt("Daily_Spin_TimeStamp", timeNow);
			PlayerPrefs.Save();
		}
	}
	
	private void ShowSpin()
	{
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_POP_UP, myStruct);
	}
}
