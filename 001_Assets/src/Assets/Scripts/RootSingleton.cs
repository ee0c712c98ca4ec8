using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// A plain C# singleton, not a MonoBehaviour, so its state lasts across scene loads. Scene objects
/// register themselves here in Awake, e.g. MusicManager and ParticleSystemFactory.
/// </summary>
public class RootSingleton
{
	// Particle ids of the win panel, indexes into ParticleSystemFactory.myParticleSystems (see Particles_Prefabs).
	public static class ESystem
	{
		public const int BestScoreParticle = (int)Particles_Prefabs.PARTICLE_BEST_SCORE;
		public const int StarParticle = (int)Particles_Prefabs.PARTICLE_STAR;
		public const int StarLevelComplete = (int)Particles_Prefabs.PARTICLE_STAR_LEVEL_COMPLETE;
	}

	public PMMessageType myLoadMesssage = PMMessageType.PM_SHOW_SHOP;
	private static RootSingleton myInstance; 
	private Player myPlayer;

	private AchiementsManager myAchiementsManager;

	private string myCurrentLevelToLoad;
	private int myLevelsInWorldCount;
	private SplineController mySplineController;
	private ParticleSystemFactory myParticleSystemFactory;

	private string myWorldName;

	private bool myIsTutorialShopOn;

	//If it is a new level, the graphics isn't downloaded, but the gui is pulled. Because it also show the win screen etc, we have to hide it at startup.
	private bool myDontShowInGameGuiStartUp;

	//FACEBOOK
	private bool myIsFBSessionValid;
	private string myFBID = string.Empty;
	private string myFBFriendsString = string.Empty;

	private bool myShowABombTutorial;
	private bool myShowSlotsTutorial;

	private Texture2D myAppIconTexture;

	private bool myIsGoToMainMenu;
	private bool IsAddHearts;
	public GameObject myMainAppInit;

	private RootSingleton()
	{
		myLevelIconAnimationQueue = new List<string>(4);
		IsTutorialHeartOn = false;
	}
	
	/// <summary>
	/// Created on first access; the same instance is returned afterwards.
	/// </summary>
	public static RootSingleton GetInstance()
	{
		if(myInstance == null)
		{
			myInstance = new RootSingleton();
		}
		
		return myInstance;
	}
	
	/// <summary>
	/// Creates the instance like GetInstance; it never replaces an existing one.
	/// </summary>
	public static void Create()
	{
		if(myInstance == null)
		{
			myInstance = new RootSingleton();
		}
	}

	/// <summary>
	/// Replaces the Player with a new one and resets the pitch to 1.
	/// </summary>
	public void Init(int money, int stars)
	{
		myPlayer = new Player(money, stars);
		myCurrentPitch = 1.0f;
	}

	#region Global variables
	public Texture2D AppIconTexture
	{
		get{return myAppIconTexture;}
		set{myAppIconTexture = value;}
	}

	public bool ShowSlotsTutorial
	{
		get{return myShowSlotsTutorial;}
		set{myShowSlotsTutorial = value;}
	}


	public bool ShowABombTutorial
	{
		get{return myShowABombTutorial;}
		set{myShowABombTutorial = value;}
	}


	public PowerUpInAppManager PowerUpInAppManager
	{get;set;}


	public bool IsFBSessionValid
	{
		get{return myIsFBSessionValid;}
		set{myIsFBSessionValid = value;}
	}
	
  public string FBID
  {
    get{return myFBID;}
    set{myFBID = value;}
  }

  public string FBFriendsString
  {
    get{return myFBFriendsString;}
    set{myFBFriendsString = value;}
  }
	
	public AchiementsManager AchiementsManager
	{
		get{return myAchiementsManager;}
		set{myAchiementsManager = value;}
	}

	//If it is a new level, the graphics isn't downloaded, but the gui is pulled. Because it also show the win screen etc, we have to hide it at startup. 
	public bool DontShowInGameGuiStartUp
	{
		get{return myDontShowInGameGuiStartUp;}
		set{myDontShowInGameGuiStartUp = value;}
	}

	public bool IsTutorialHeartOn
	{get;set;}

	public bool IsTutorialShopOn
	{
		get{return myIsTutorialShopOn;}
		set{myIsTutorialShopOn = value;}
	}

	public bool isGoToMainMenu
	{
		get{return myIsGoToMainMenu;}
		set{myIsGoToMainMenu=value;}
	}
	
	
	public bool isAddHearts
	{
		get{return IsAddHearts;}
		set{IsAddHearts=value;}
	}

	public int WhichLevelToShowShop
	{
		// 0 while the key has never been saved.
		get{return UnityEngine.PlayerPrefs.GetInt("EPU_MAGIC_ARROW_UnlockLevel");}
	}

	public Player Player
	{
		get { return myPlayer; }
	}

	public string CurrentLevelToLoad
	{
		get { return myCurrentLevelToLoad; }
		set { myCurrentLevelToLoad = value; }
	}
	
	public string WorldName
	{
		get { return myWorldName; }
		set { myWorldName = value; }
	}
	
	public int LevelsInWorldCount
	{
		get { return myLevelsInWorldCount; }
		set { myLevelsInWorldCount = value; }
	}

	public SplineController SplineController
	{
		get{ return mySplineController; }
		set{ mySplineController = value; }
	}

	public ParticleSystemFactory ParticleSystemFactory
	{
		get{ return myParticleSystemFactory; }
		set{ myParticleSystemFactory = value; }
	}


	//This is for randomizing the ratings gui so the player don't see that alot of times. (no settings for that on the ios)
	private iOSRateOurGameManager myRateOurGameManager;
	public iOSRateOurGameManager RateOurGameManager
	{
		get{ return myRateOurGameManager; }
		set{ myRateOurGameManager = value; }
	}

	public LevelInfoSave myCurrentLevelInfo;
	/// <summary>
	/// GlobalLevelInfoManager must be set before this is called, because the world ID comes from
	/// it.
	/// </summary>
	public void SetCurrentLevelInfo(LevelInfo aLevelInfo)
	{
		myCurrentLevelInfo.LevelName = aLevelInfo.LevelName;
		myCurrentLevelInfo.LevelID = aLevelInfo.LevelID;
		myCurrentLevelInfo.CoinsThisSession = aLevelInfo.CoinsThisSession;
		myCurrentLevelInfo.WorldName = aLevelInfo.WorldName;
		myCurrentLevelInfo.WorldID = myGlobalLevelinfoManager.GetWorldID(aLevelInfo.LevelID);
	}

	public LevelInfoSave CurrentLevelInfo
	{
		get { return myCurrentLevelInfo; }
		set { myCurrentLevelInfo = value; }
	}

	private bool myLevelIsPaused;
	public bool LevelIsPaused
	{
		get { return myLevelIsPaused; }
		set { myLevelIsPaused = value; }
	}	
	
	private bool myIsInLevel;
	public bool IsInLevel
	{
		get{ return myIsInLevel; }
		set{ myIsInLevel = value; }
	}

	private LoadingScreenManager myLoadingScreenManager;
	public LoadingScreenManager LoadingScreenManager
	{
		get{ return myLoadingScreenManager; }
		set{ myLoadingScreenManager = value; }
	}	
	
	private int myNrOfConsecutiveLevels;
	public int ConsecutiveLevels
	{
		get	{ return myNrOfConsecutiveLevels; }
		set	{ myNrOfConsecutiveLevels = value; }
	}

	private List<string> myLevelIconAnimationQueue;	//max 3(4 including LevelEncounteredNewLevel), queue
	public List<string> LevelIconAnimationQueue
	{
		get { return myLevelIconAnimationQueue; }
	}
	/// <summary>
	/// Keeps the last 3 level names with the oldest dropped first, e.g. [A, B, C] plus D becomes
	/// [B, C, D].
	/// </summary>
	public void AddLevelToAnimationQueue()
	{
		if(myLevelIconAnimationQueue.Count < 3)
		{
			myLevelIconAnimationQueue.Add(myCurrentLevelInfo.LevelName);
		}else
		{
			myLevelIconAnimationQueue.RemoveAt(0);
			myLevelIconAnimationQueue.Add(myCurrentLevelInfo.LevelName);
		}
	}

	private int myCurrentWorldID;	//this is calculated in the MainMenu and the MapScreenManager
	public int CurrentWorldID
	{
		set { myCurrentWorldID = value; }
		get { return myCurrentWorldID; }
	}

	public PowerUpButtonManager PowerUpButtonManager
	{ get; set; }

	private bool myGameCameraIsMoving;
	public bool GameCameraIsMoving
	{
		get { return myGameCameraIsMoving; }
		set { myGameCameraIsMoving = value;}
	}

	public int WorldCount
	{get;set;}

	public bool LevelIsLoaded
	{get;set;}


	public PowerUpLockedPopUp PowerUpLockedPopUp
	{get;set;}

	public float myCurrentPitch
	{get;set;}

	public MusicManager MusicManager
	{get;set;}

	/// <summary>
	/// Gets the last unlocked world as a string
	/// </summary>
	/// <returns>
	/// E.g "World3".
	/// </returns>
	public string GetLastUnlockedWorldAsString()
	{
		// Counts worlds up to the first one whose "WorldN_Unlocked" key is 0 or missing. With
		// World1 and World2 set to 1 and World3 missing, this gives "World2". A locked World1 or a
		// WorldCount of 0 gives "World0".
		int nrOfworlds = WorldCount;
		for (int i = 1; i <= nrOfworlds; i++)
		{
			string worldName = "World" + i + "_Unlocked";
			if (UnityEngine.PlayerPrefs.GetInt(worldName) == 0)
			{
				return "World" + (i - 1);
			}
		}
		return "World" + nrOfworlds;
	}
	/// <summary>
	/// Gets the last unlocked world as an int
	/// </summary>
	/// <returns>
	/// E.g 3.
	/// </returns>
	public int GetLastUnlockedWorldAsInt()
	{
		// Same rule as GetLastUnlockedWorldAsString, without the "World" prefix.
		int nrOfworlds = WorldCount;
		for (int i = 1; i <= nrOfworlds; i++)
		{
			string worldName = "World" + i + "_Unlocked";
			if (UnityEngine.PlayerPrefs.GetInt(worldName) == 0)
			{
				return i - 1;
			}
		}
		return nrOfworlds;
	}

	///<summary>
	///Gets and sets if we are in the worldmap or not.
	///</summary>
	public bool IsInWorld
	{get;set;}

	public ActivityManager ActivityManager
	{
		get;
		set;
	}

	private GlobalLevelInfoManager myGlobalLevelinfoManager;
	public GlobalLevelInfoManager GlobalLevelInfoManager
	{
		get { return myGlobalLevelinfoManager;}
		set{myGlobalLevelinfoManager = value;}
	}

	private FlurryHelper myFlurryHelper;
	public FlurryHelper FlurryHelper
	{
		get{ return myFlurryHelper; }
		set{ myFlurryHelper = value; }
	}
	
	
	private int prevTimeSinceStartup;
	private int currentTimeSinceStartup;
	/// <summary>
	/// Each call adds the whole seconds since the previous call to the saved total; the first call
	/// counts from startup. Example: 600 saved and 90 s since the last call store 690 and return
	/// 11. The total is saved to disk on every call.
	/// </summary>
	public int GetTotalGamePlayTime()
	{
		prevTimeSinceStartup = currentTimeSinceStartup;
		currentTimeSinceStartup = (int)UnityEngine.Time.realtimeSinceStartup;
		
		int currentSessionGamePlayTime = currentTimeSinceStartup -  prevTimeSinceStartup;
		
		int totalGameplayTime = UnityEngine.PlayerPrefs.GetInt("Total_GamePlay_Time", 0);
		
		totalGameplayTime += currentSessionGamePlayTime;
		
		UnityEngine.PlayerPrefs.SetInt("Total_GamePlay_Time", totalGameplayTime);
		
		UnityEngine.PlayerPrefs.Save();
		return totalGameplayTime / 60;	//It is not really minutes...
	}

	
	//these is the font which shows the no internetconnection.
	//IT is set in the start scene.
	public UIFont myFont
	{get;set;}
	
	#endregion
}
