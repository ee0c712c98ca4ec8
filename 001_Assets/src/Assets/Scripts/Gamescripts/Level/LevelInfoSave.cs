/*
 * Holds the result of the level just played and writes it to PlayerPrefs. Init loads the current
 * level from the progress keys, and CalculateNextLevelInfo advances it by one. Save turns the
 * score into stars and coins, and updates the high score, the star totals, the world star-cap
 * unlock and the player's money.
 */
using UnityEngine;

public class LevelInfoSave : MonoBehaviour 
{
	private string myLevelName;
	private string myWorldName;
	private int myLevelID;
	private int myWorldID;
	private int myCurrentCoins;
	private int myCurrentScore;
	private int myCurrentStars;
	private bool myMadeHighScore;
	private bool myDidWin;
	/// <summary>
	/// Indexed by (int)E_PowerUps; Awake sizes it to 4.
	/// </summary>
	private bool[] myPowerupActiveStates;
	private bool myCameraIsBlocking = false;
	public int BoosterCount{ get; set; }
	
	#region GetSet
	public void SetPowerupStates( bool[] someStates )
	{
		myPowerupActiveStates = someStates;
		BoosterCount = 0;
		// Index 0 is skipped, so only entries 1 to 3 count as boosters, and the array needs at
		// least 4 entries.
		for(int i =1; i<4;i++)
		{
			if(myPowerupActiveStates[i])
			{
				BoosterCount++;
			}
		}
		
	}
	
	public bool IsPowerActive( E_PowerUps aPowerup )
	{
		return myPowerupActiveStates[ (int)aPowerup ];
	}
	#endregion //GetSet
	// Use this for initialization
	private void Awake()
	{
		myPowerupActiveStates = new bool[ 4 ];
	}
	
	public void Init()
	{
		myLevelName      = PlayerPrefs.GetString( "Player_Progress_LevelName" );
		myLevelID        = PlayerPrefs.GetInt( "Player_Progress" );
		myWorldID        = RootSingleton.GetInstance().GlobalLevelInfoManager.GetWorldID( myLevelID );
		myWorldName      = RootSingleton.GetInstance().GlobalLevelInfoManager.GetWorldName( myLevelID );
	}
	
	
	
	public void CalculateNextLevelInfo()
	{
		// The next level is named "Level" plus the next ID. If it isn't registered, the world
		// lookups return -1 and an empty string.
		myLevelName = "Level" + ( myLevelID + 1 ).ToString();
		myLevelID = myLevelID + 1;
		
		myWorldID = RootSingleton.GetInstance().GlobalLevelInfoManager.GetWorldID( myLevelID );
		myWorldName = RootSingleton.GetInstance().GlobalLevelInfoManager.GetWorldName( myLevelID );
	}
	
		
	public string GetNextLevelName()
	{
		return "Level" + ( myLevelID + 1 ).ToString();
	}
	
	public string GetNextWorldName()
	{
		return RootSingleton.GetInstance().GlobalLevelInfoManager.GetWorldName( myLevelID + 1 );
	}
	public string GetRealNextWorldName()
	{
		// Builds the name from the ID instead of doing a lookup, so world 2 gives "World3".
		return "World" + (myWorldID + 1);
		
	}
	public void Save( int aScore, bool didWin, bool isAbomb )
	{
		myDidWin = didWin;
		Player player = RootSingleton.GetInstance().Player;
		string highScorePrefName = myLevelName + "_HighScore";
		int oldHighScoreLevel = PlayerPrefs.GetInt( highScorePrefName );

		myCurrentStars = 0;
		// A loss flagged on completion leaves stars at 0 and myCurrentScore unchanged from the
		// previous call.
		if ( !MainSingleton.GetInstance().ShapeContainer.myLosedOnComplete )
		{
			myCurrentScore = aScore;
			if ( didWin && !MainSingleton.GetInstance().myHasBoughtAbomb )
			{
				myCurrentScore += MainSingleton.GetInstance().ShapeContainer.myPowerUpBonus;
				
				float timeLeft = MainSingleton.GetInstance().WinCondition.myTotalTime - MainSingleton.GetInstance().WinCondition.ElapsedTime;
				// Time bonus is whole seconds left times 500, so 12.7 s left adds 6000.
				myCurrentScore += ( int )( timeLeft ) * 500;
				SetStars();
				
                Debug.Log( "You are win -->" + myCurrentScore );
			}
		}	
		// isAbomb forces 3 stars whatever the score.
		if ( isAbomb )
		{
			myCurrentStars = 3;
		}
		
		myMadeHighScore = false;
		
		if ( myCurrentScore > oldHighScoreLevel )
		{
			PlayerPrefs.SetInt( highScorePrefName, myCurrentScore );
			myMadeHighScore = true;
		}
		
		string starPrefName = myLevelName + "_NrOfStars";
		int oldStars = PlayerPrefs.GetInt( starPrefName );
		myCurrentCoins = 0;
		
		// Coins and totals change only when the star count improves.
		if ( myCurrentStars > oldStars )
		{
			PlayerPrefs.SetInt( starPrefName, myCurrentStars );
			
			int starDiff = myCurrentStars - oldStars;
			int offset = 0;
			// Example: a first win with 2 stars sets oldStars to -1 and offset to 1, so i runs
			// from 1 to 3 and pays star rewards 0, 1 and 2. Going from 1 to 3 stars pays rewards 2
			// and 3.
			if ( oldStars == 0 )
			{
				oldStars = -1;
				offset = 1;
			}
			for ( int i = 1; i <= starDiff + offset; ++i )
			{
                int starNr = oldStars + i;
				myCurrentCoins += PlayerPrefs.GetInt( myWorldName + "_Star" + ( starNr ).ToString() + "_Reward" );
			}
            Debug.Log("before-->myCurrentCoins::" + myCurrentCoins + ",myCurrentScore:" + myCurrentScore + ",myCurrentStars:" + myCurrentStars);
			int currStars = PlayerPrefs.GetInt( "Player_Total_Stars" );
			currStars += starDiff;
			PlayerPrefs.SetInt( "Player_Total_Stars", currStars );
			

			// The world after the last unlocked one gets its StarCap unlock flag set once the
			// total stars reach its StarCap value.
			int worldNewUnlocked = RootSingleton.GetInstance().GetLastUnlockedWorldAsInt() + 1;
			string worldNewUnlockedName = "World" + worldNewUnlocked;
			
			string newStarCap = "StarCap_" + worldNewUnlockedName;
			
			int myNewStarCap = PlayerPrefs.GetInt( newStarCap );
			if ( currStars >= myNewStarCap )
			{
				PlayerPrefs.SetInt( "StarCap_" + worldNewUnlockedName + "_Unlocked", 1 );
			}
			
			string worldStarsPrefName = myWorldName + "_Total_Stars";
			int worldStars = PlayerPrefs.GetInt( worldStarsPrefName );
			worldStars += starDiff;
			PlayerPrefs.SetInt( worldStarsPrefName, worldStars );
			
			RootSingleton.GetInstance().AchiementsManager.GotAllStars( ref worldStarsPrefName, ref worldStars );
		}
		else
		{
			// Without a star improvement, only the world's Star0 reward is paid.
			myCurrentCoins = PlayerPrefs.GetInt( myWorldName + "_Star0_Reward" );
		}
		float coinMultiplier = 1;
		myCurrentCoins = ( int )( myCurrentCoins * coinMultiplier );
		player.Money += myCurrentCoins;
		// Below three stars, the level's _SecToNextStar is reset to 10.
		if ( myCurrentStars < 3 )
		{
			SaveSecFromNextStar( myCurrentStars );
		}
		// Flushes all the PlayerPrefs writes above to disk.
		PlayerPrefs.Save();
        Debug.Log("after-->myCurrentCoins::" + myCurrentCoins + ",myCurrentScore:" + myCurrentScore + ",myCurrentStars:" + myCurrentStars);
	}
		
	private void SetStars()
	{
		WinCondition winCondition = MainSingleton.GetInstance().WinCondition;
			myCurrentStars = 0;
			// Thresholds are checked from three stars down. A score between the two-star and
			// three-star values gives 2, and a score below the one-star value gives 0.
			if ( myCurrentScore >= winCondition.myStarThreeScore )
			{
				myCurrentStars = 3;
			}
			else if ( myCurrentScore >= winCondition.myStarTwoScore )
			{
				myCurrentStars = 2;
			}
			else if ( myCurrentScore >= winCondition.myStarOneScore )
			{
				myCurrentStars = 1;
			}
	}
	
	private void SaveSecFromNextStar( int aNrOfStars )
	{
	    PlayerPrefs.SetFloat( myLevelName + "_SecToNextStar", 10.0f );
	}
	
	#region GetSet
	public string LevelName
	{
		get
		{
			return myLevelName;
		}
		set 
		{
			myLevelName = value;
		}
	}
	
	public string WorldName
	{
		get
		{
			return myWorldName;
		}
		set 
		{
			myWorldName = value;
		}
	}
	
	public int LevelID
	{
		get
		{
			return myLevelID;
		}
		set
		{
			myLevelID = value;
		}
	}
	
	public int CoinsThisSession
	{
		get
		{
			return myCurrentCoins;
		}
		set
		{
			myCurrentCoins = value;
		}
	}
	
	public int CurrentScore
	{
		get
		{
			return myCurrentScore;
		}
		set
		{
			myCurrentScore = value;
		}
	}
	
	public int CurrentStars
	{
		get
		{
			return myCurrentStars;
		}
		set
		{
			myCurrentStars = value;
		}
	}
	
	public bool DidWin
	{
		get
		{
			return myDidWin;
		}
		set
		{
			myDidWin = value;
		}
	}
	
	public bool MadeHighScore
	{
		get
		{
			return myMadeHighScore;
		}
		set
		{
			myMadeHighScore = value;
		}
	}
	
	public int WorldID
	{
		get
		{
			return myWorldID;
		}
		set
		{
			myWorldID = value;
		}
	}
	
	public int NextWorldID
	{
		// Computed, not stored: one more than the current world ID.
		get
		{
			return myWorldID + 1;
		}
	}
	
	#endregion //GetSet
}
