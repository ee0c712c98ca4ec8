/*
 * Decides which in-game promotion pop-up to show, if any, at scene start and on each
 * show-advertising message. A timer counted in real time, saved on pause and restored on wake,
 * must reach the InGame_Advertising_Max_Timer setting before an ad is picked. A shuffle bag then
 * chooses between an unlocked-amulet presentation and a prefilled send-hearts screen. A requested
 * login reward screen takes priority, tutorial and progress checks block all ads, and a sale
 * presentation replaces the normal ads when its banner flag is set. Every pop-up goes out as a
 * Postmaster message after a short Invoke delay.
 */
using UnityEngine;

public class InGameAdvertisingController : IgnoreTimeScale
{
	PopUpStruct myPopUpStruct;
	Player myPlayer;
	int myRandomValue;

	System.Collections.Generic.List<AmuletInApp> myUnlockedAmulets;
	 Oxide.Collections.ShuffleBagCollection<int> myShuffleAdvertising;
	
	public float AdvertiseTimer { get; set; }
	
	public bool ShowLogginReward { get; set; }
	
	/// <summary>
	/// tracks the sale screen
	/// </summary>
	bool myShowingSale = false;
	
	void Awake()
	{
		ShowLogginReward = false;
		
		AdvertiseTimer = PlayerPrefs.GetFloat("InGame_Advertising_Timer", 0);
		
		myPopUpStruct = new PopUpStruct();
		myPopUpStruct.myScreen = PopUpScreens.PUS_AMULET_PRESENTATION_SCREEN;
		myPopUpStruct.myTarget = Vector3.zero;
		myPopUpStruct.myIsSmal = false;
		
		myPlayer = RootSingleton.GetInstance().Player;
		
		int amuletCount = PlayerPrefs.GetInt("ADVERTISING_AMULETS");
		int sendHeartCount = PlayerPrefs.GetInt("ADVERTISING_SEND_HEARTS");
		
		// The bag holds value 0 weighted by the amulet count and value 1 weighted by the
		// send-heart count, and it is seeded from the current clock millisecond.
		myShuffleAdvertising = new Oxide.Collections.ShuffleBagCollection<int>(amuletCount + sendHeartCount, new MersenneTwister( (uint)System.DateTime.Now.Millisecond ));
		myShuffleAdvertising.Add(0, amuletCount);
		myShuffleAdvertising.Add(1, sendHeartCount);	
	}
	
	void Start()
	{
		//do not show if tutorialheart is active
		//do not show if heart is in position -> not level 1
		//do not show if player reached not level x
		if (RootSingleton.GetInstance().IsTutorialHeartOn || ((PlayerPrefs.GetInt("Heart_Tutorial_State") == 1 && PlayerPrefs.GetInt("Current_Number_Hearts") == 0) || PlayerPrefs.GetInt("Show_Intro") == 1 || PlayerPrefs.GetInt("Player_Progress") < PlayerPrefs.GetInt("ADVERTISING_ACTIVE_LEVEL")))
		{	
			RootSingleton.GetInstance().IsTutorialHeartOn = false;
			return;
		}
		
		//show sale screen instead of other ads
		if(PlayerPrefs.GetInt("Show_Sale_Banner") == 1)
		{
			Invoke("ShowSalePresentation", 0.5f);
		}
		else
		{
			AdChooser(0.5f);
		}
	}
	
	void OnEnable()
	{
		Postmaster.GetInstance().AddSubsriber(ReciveMessage, PMMessageType.PM_SHOW_INGAME_ADVERTISING);
		Postmaster.GetInstance().AddSubsriber(ReciveMessage, PMMessageType.PM_SHOW_SALE_PRESENTATION);
	}
	
	void OnDisable()
	{
		Postmaster.GetInstance().RemoveSubscriber(ReciveMessage, PMMessageType.PM_SHOW_INGAME_ADVERTISING);
		Postmaster.GetInstance().RemoveSubscriber(ReciveMessage, PMMessageType.PM_SHOW_SALE_PRESENTATION);
	}
	
	void Update()
	{
		UpdateRealTimeDelta();
		// Grows in unscaled time, so the ad interval counts even when the game is paused through
		// timeScale.
		AdvertiseTimer += realTimeDelta;
	}
	
	
	void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			PlayerPrefs.SetFloat("InGame_Advertising_Timer", AdvertiseTimer);
			PlayerPrefs.Save();
		}
	}
	
	void ReciveMessage(EventMessage aMessage)
	{
		if (aMessage.PMMessageType == PMMessageType.PM_SHOW_INGAME_ADVERTISING)
		{
			//Hack
			bool showingSaleWasActive = myShowingSale;
			
			myShowingSale = false;
			
			//log-in rewardscreen was asked to start
			if (ShowLogginReward)
			{
				Invoke("ShowLoginRewardScreen", 0.3f);
				ShowLogginReward = false;
			}
			else if (RootSingleton.GetInstance().IsTutorialHeartOn || ((PlayerPrefs.GetInt("Heart_Tutorial_State") == 1 && PlayerPrefs.GetInt("Current_Number_Hearts") == 0) || PlayerPrefs.GetInt("Player_Progress") < PlayerPrefs.GetInt("ADVERTISING_ACTIVE_LEVEL")))
			{	
				RootSingleton.GetInstance().IsTutorialHeartOn = false;
			}
			else 
			{
				if(showingSaleWasActive == false)
				{
					AdChooser(0.3f);
				}	
			}
		}
		else if (aMessage.PMMessageType == PMMessageType.PM_SHOW_SALE_PRESENTATION)
		{
			if (RootSingleton.GetInstance().IsTutorialHeartOn || ((PlayerPrefs.GetInt("Heart_Tutorial_State") == 1 && PlayerPrefs.GetInt("Current_Number_Hearts") == 0) || PlayerPrefs.GetInt("Player_Progress") < PlayerPrefs.GetInt("ADVERTISING_ACTIVE_LEVEL")))
			{	
				return;
			}
			
			if(PlayerPrefs.GetInt("Show_Sale_Banner") == 1)
			{
				myShowingSale = true;
				Invoke("ShowSalePresentation", 0.3f);
			}
		}
	}
	
	
	void AdChooser(float aDelay)
	{
		// The timer resets whenever the interval is reached, even if the picked ad is then skipped
		// by its PlayerPrefs switch or because no amulets are unlocked.
		if (AdvertiseTimer >= PlayerPrefs.GetInt("InGame_Advertising_Max_Timer"))
		{
			if (myShuffleAdvertising.Next() == 0)
			{
				SetupUnlockedAmulets(aDelay);
			}
			else
			{
				Invoke("ShowPrefilledSendHearts", aDelay);
			}
			
			AdvertiseTimer = 0;
		}
	}
	
	void SetupUnlockedAmulets(float aDelay)
	{
		if (PlayerPrefs.GetInt("SHOW_UNLOCKED_AMULET_IGAD") == 0)
		{
			return;
		}
		
		myUnlockedAmulets = new System.Collections.Generic.List<AmuletInApp>(myPlayer.Amulets.Count);
		
		for (int i = 0; i < myPlayer.Amulets.Count; i++)
		{
			if (myPlayer.Amulets[i] == null)
			{
				continue;	
			}
			
			// Only amulets that are unlocked but not yet bought are offered.
			if (!myPlayer.Amulets[i].myLocked && !myPlayer.Amulets[i].myBought)
			{	
				myUnlockedAmulets.Add( myPlayer.Amulets[i] );
			}
		}
		
		if (myUnlockedAmulets.Count > 0)
		{
			Invoke("ShowPopUp", aDelay);
		}
	}
	
	void ShowPopUp()
	{
		myRandomValue = Random.Range(0, myUnlockedAmulets.Count);
		
		myPopUpStruct.myScreen = PopUpScreens.PUS_AMULET_PRESENTATION_SCREEN;
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_POP_UP, myPopUpStruct);
		
		// The amulet type follows the pop-up request. Random.Range with int bounds excludes the
		// upper one, so any index from 0 to Count-1 can come out.
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_AMULET_PRESENTATION, myUnlockedAmulets[myRandomValue].myAmuletType);
		
		myUnlockedAmulets.Clear();
		myUnlockedAmulets = null;
	}
	
	void ShowSalePresentation()
	{
		myPopUpStruct.myScreen = PopUpScreens.PUS_AMULET_SALE_PESENTATION;
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_POP_UP, myPopUpStruct);
	}
	
	void ShowPrefilledSendHearts()
	{
		if (PlayerPrefs.GetInt("SHOW_PREFILLED_SENDHEART_IGAD") == 0)
		{
			return;
		}
		
  		myPopUpStruct.myScreen = PopUpScreens.PUS_PREFILLED_SEND_HEART_SCREEN;
  		Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_POP_UP, myPopUpStruct);
	}
	
	void ShowLoginRewardScreen()
	{
		PopUpStruct loginStruct = new PopUpStruct();
		loginStruct.myScreen = PopUpScreens.PUS_LOGIN_REWARD_SCREEN;
		loginStruct.myTarget = Vector3.zero;
		// Unlike the shared struct, the login reward screen is requested as a small pop-up.
		loginStruct.myIsSmal = true;
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_POP_UP, loginStruct); 
	}
}
