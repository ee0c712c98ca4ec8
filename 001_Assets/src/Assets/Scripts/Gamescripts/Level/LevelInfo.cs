/*
 * Level-select tile that takes its level ID from its GameObject name, links itself to the next
 * tile, and shows a lock, a chest or its stars based on PlayerPrefs. Awake reads the name and
 * finds the children. Init, called from its LevelInfoManager, looks up the world ID and runs
 * SetupInfo, and each later enable refreshes the tile again. Clicking a playable tile selects it
 * and shows the main menu; clicking a chest opens the chest pop-up. Unlock and the animation flags
 * let the manager play an unlock effect once for the progress level.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelInfo : MonoBehaviour 
{
	private List< GameObject > myStars;
	private GameObject myLevelLabel;
	private GameObject myLock;
    private GameObject myChest;
	private GameObject myStarFrame;
	private string myLevelName;
	private string myWorldName;
	private int myLevelID;
	private int myWorldID;
	private int myCurrentCoins;
	private LevelInfo myNextLevel;
	private LevelInfo myPrevLevel;
	/// <summary>
	/// Keeps OnEnable from running SetupInfo before Init has done the first setup and set
	/// myWorldID.
	/// </summary>
	private bool myFirstSetup = true;
	/// <summary>
	/// Unlock clears this for the progress level. The manager plays the particle effect while it is
	/// false, and SetCanPlayUnlockAnimation sets it back to true.
	/// </summary>
	private bool myHasPlayedUnlockAnimation = true;
	private bool myCanPlayUnlockAnimation  = true;
	// Use this for initialization
	private void Awake()
	{
		myStars = new List< GameObject >( 3 );
		
		myLevelName = this.gameObject.name;
		// The world name comes from the grandparent object.
		myWorldName = this.transform.parent.parent.gameObject.name;
		// Names are expected to be "Level" plus digits, so "Level12" gives 12. int.Parse throws on
		// any other form.
		myLevelID = int.Parse( myLevelName.Substring( 5 ) );
		if ( !PlayerPrefs.HasKey( myLevelName + "_SecToNextStar" ) )
		{
			PlayerPrefs.SetFloat( myLevelName + "_SecToNextStar", 0.0f );
		}
		FindNextLevelInfo();
		myStars.Add( this.transform.FindChild( "star1" ).gameObject );
		myStars.Add( this.transform.FindChild( "star2" ).gameObject );
		myStars.Add( this.transform.FindChild( "star3" ).gameObject );
		myLevelLabel = this.transform.FindChild( "LevelID_Label" ).gameObject;
		myLock = this.transform.FindChild( "Lock" ).gameObject;
        myChest = this.transform.FindChild("GUI_Levelselect_Chest").gameObject;
		myStarFrame = this.transform.FindChild( "Sprite (StarFrame)" ).gameObject;
		myLevelLabel.GetComponent<UILabel>().text = myLevelID.ToString();
	}
	
	public void Init()
	{
		myWorldID = RootSingleton.GetInstance().GlobalLevelInfoManager.GetWorldID( myLevelID );
		SetupInfo();
	}
	
	void OnEnable()
	{
		if ( myFirstSetup == false )
		{
			SetupInfo();
		}
	}
	
	private void FindNextLevelInfo()
	{
		// Only finds the next level if its object is active, because GameObject.Find skips
		// inactive objects. The link is also stored on the next tile as its previous level.
		GameObject level = GameObject.Find( "Level" + ( myLevelID + 1 ).ToString() );
		
		if ( level != null )
		{
			myNextLevel = level.GetComponent<LevelInfo>();
			myNextLevel.myPrevLevel = this;
		}
	}
	
	public void SetupInfo()
	{
		myFirstSetup = false;
		for ( int i = 0; i < 3; ++i )
		{
			myStars[ i ].active = false;
		}
		
		string lockedPrefName = myLevelName + "_Locked";
		
		bool locked = true;
		
		// A missing _Locked key counts as locked and is written as 1.
		if( PlayerPrefs.HasKey( lockedPrefName ) )
		{
			locked = BoolIntConverter( PlayerPrefs.GetInt( lockedPrefName ) );
		}
		else
		{
			PlayerPrefs.SetInt( lockedPrefName, 1 );
		}
		
		int nrOfStars = PlayerPrefs.GetInt( myLevelName + "_NrOfStars", 0 );
		// The lock alone isn't enough: the tile stays open whenever its ID is at or below
		// Player_Progress.
		if ( locked && myLevelID > PlayerPrefs.GetInt( "Player_Progress" ) )
		{
            Player player = RootSingleton.GetInstance().Player;

            bool hasAmulet = false;
			for ( int i = 0; i < player.Amulets.Count; ++i )
            {
				if ( player.Amulets[ i ] == null )
				{
					continue;
				}
				// The first amulet whose active level is this one decides the result, and only
				// levels 4, 9, 15 and 25 count.
				if ( player.Amulets[ i ].myActiveLevel == myLevelID )
				{
					if ( myLevelID == 4 ||
					     myLevelID == 9 ||
					     myLevelID == 15 ||
					     myLevelID == 25)
					{
						hasAmulet = true;
						break;
					}
					else
					{
						hasAmulet = false;
						break;
					}
				}
            }
			if ( myLevelID == 25 )
			{
				hasAmulet = true;
			}
			// A Facebook chest set for this world on this level takes precedence and hides the
			// amulet chest.
			if ( PlayerPrefs.GetInt( "FB_CHEST_ACTIVE_WORLD_" + myWorldID.ToString() ) == myLevelID )
			{
				if ( hasAmulet )
				{
					Debug.LogError( "Conflicting chest placed on level" + myLevelID );
				}
				hasAmulet = false;
			}
			if ( hasAmulet )
			{
				myLock.active = false;
				myChest.SetActiveRecursively( true );
			}
			else
			{
				myLock.active = true;
            	myChest.SetActiveRecursively(false);
			}
			myLevelLabel.active = false;
			myStarFrame.active = false;
		}
		else
		{
            myChest.SetActiveRecursively(false);
			myLock.active = false;
			myLevelLabel.active = true;
			myStarFrame.active = true;
			// nrOfStars is used as a count of star objects, so only values 0 to 3 are valid.
			for ( int i = 0; i < nrOfStars; ++i )
			{
				myStars[ i ].active = true;
			}
		}
	}
	
	void OnClick()
	{
		// The level is playable when its ID is at or below Player_Progress, whatever its _Locked
		// key says.
		if ( PlayerPrefs.GetInt( "Player_Progress" ) >= myLevelID )
		{
			RootSingleton.GetInstance().CurrentLevelToLoad = myLevelName;
			RootSingleton.GetInstance().SetCurrentLevelInfo( this );	
			this.transform.parent.animation.Play("Anim_GUI_Level_Select_MoveOut");
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_MAIN_MENU, 0);
		}
        else if(myChest.active == true)
        {
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_LOCKED_POWERUP_ON_LEVEL);
            PopUpStruct popup = new PopUpStruct();
            popup.myScreen = PopUpScreens.PUS_CHEST_POPUP;
            popup.myTarget = Vector3.zero;
            popup.myIsSmal = true;
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_POP_UP, popup);
        }
	}
	
	public void Unlock()
	{
		int levelProgress = PlayerPrefs.GetInt( "Player_Progress" );
		// Only the level that matches Player_Progress arms its unlock animation, and only if that
		// is allowed and it isn't already armed.
		if ( myLevelID == levelProgress )
		{
			if ( myCanPlayUnlockAnimation && myHasPlayedUnlockAnimation )
			{
				myHasPlayedUnlockAnimation = false;
			}
		}
		SetupInfo();	
	}
	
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
	
	public LevelInfo NextLevelInfo
	{
		get
		{
			return myNextLevel;
		}
	}
	
	public LevelInfo PrevLevelInfo
	{
		get
		{
			return myPrevLevel;
		}
	}
	
	private bool BoolIntConverter( int aIntValue )
	{
		if ( aIntValue == 0 )
		{
			return false;
		}
		return true;
	}
	
	public bool IsLocked()
	{
		Debug.Log( "IsLocked: " + myLevelName + " : " + BoolIntConverter( PlayerPrefs.GetInt( myLevelName + "_Locked" ) ) );
		return BoolIntConverter( PlayerPrefs.GetInt( myLevelName + "_Locked" ) );
	}
	
	public bool HasPlayedUnlockedAnimation
	{
		get
		{
			return myHasPlayedUnlockAnimation;
		}
	}
	
	public void SetCanPlayUnlockAnimation( bool aState )
	{
		myCanPlayUnlockAnimation = aState;
		myHasPlayedUnlockAnimation = true;
	}
}
