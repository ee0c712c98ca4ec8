/*
 * Per-world owner of the level tiles under it, keyed by level ID. Awake takes the world ID from
 * the parent's name, sorts and stores the tiles, and registers with GlobalLevelInfoManager. It
 * also subscribes to PM_LEVEL_UNLOCKED and builds a scale-in tween chain. PlayTweenChain places
 * the progress marker, refreshes the Facebook slots and replays the chain, whose completion
 * handler fires the unlock particle for a tile that armed it. An unlock message refreshes the
 * named tile and, when the next tile is now the progress level, that one as well.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelInfoManager : MonoBehaviour 
{
	public GameObject myLevelSelectMarker;
	private Dictionary< int, LevelInfo > myLevelInfos;
	private string myWorldName;
	private int myWorldID;
	private int myLastLevelinfoID;
	private TweenChain myTweenChain;
	private Facebook_LevelSelect_GetProfilePic[] myLevelFacebookSlots;
	// Use this for initialization
	private void Awake () 
	{
		myWorldName = this.transform.parent.name;
		// The parent name is "World" plus digits, so "World3" gives 3.
		myWorldID = int.Parse( myWorldName.Substring( 5 ) );
		LevelInfo[] allLevelInfos = this.gameObject.GetComponentsInChildren<LevelInfo>();

		// Sorting by level ID leaves myLastLevelinfoID holding the highest ID and element 0
		// holding the lowest.
		System.Array.Sort<LevelInfo>( allLevelInfos, delegate( LevelInfo info1, LevelInfo info2 )
		                                   {
			return info1.LevelID.CompareTo( info2.LevelID );
		}
		);

		myLevelInfos = new Dictionary< int, LevelInfo >( allLevelInfos.Length );
		for ( int i = 0; i < allLevelInfos.Length; ++i )
		{
			myLevelInfos.Add( allLevelInfos[ i ].LevelID, allLevelInfos[ i ] );
			myLastLevelinfoID = allLevelInfos[ i ].LevelID;
		}
		// Registering runs Init on every tile, so the dictionary must be filled before this call.
		RootSingleton.GetInstance().GlobalLevelInfoManager.RegisterManager( this );
		Postmaster.GetInstance().AddSubsriber( this.RecieveMessage, PMMessageType.PM_LEVEL_UNLOCKED );
		
		myTweenChain = new TweenChain();
		myTweenChain.setUpdateType( UpdateType.Update );
		myTweenChain.autoRemoveOnComplete = false;
		myTweenChain.setOnCompleteHandler( this.OnTweenComplete );
		// The 0.05-second gap is split across the tiles, so 10 tiles wait 0.005 s between tweens.
		float delay = 0.05f / myLevelInfos.Count;
		foreach ( KeyValuePair< int, LevelInfo > pair in myLevelInfos )
		{
			// Tiles start at zero scale, so each tween grows them to full size in turn.
			pair.Value.transform.localScale = Vector3.zero;
			Tween tween = Go.to ( pair.Value.transform, 0.05f, new TweenConfig().scale( 1.0f, false ) );
			myTweenChain.append( tween ).appendDelay( delay );
		}
		
		// The marker starts parented to the lowest tile. A world with no tiles throws an index
		// error here.
		LevelInfo levelInfo = myLevelInfos[ allLevelInfos[ 0 ].LevelID ];
		myLevelSelectMarker.transform.parent = levelInfo.transform;
		Vector3 markerPosition = levelInfo.transform.position;
		markerPosition.z++;
		myLevelSelectMarker.transform.position = markerPosition;
		myLevelSelectMarker.transform.localScale = new Vector3( 194.0f, 194.0f, 1.0f );
		myLevelSelectMarker.active = false;

		myLevelFacebookSlots = this.GetComponentsInChildren<Facebook_LevelSelect_GetProfilePic>( true );
	}
	
	void OnEnable()
	{
		myLevelSelectMarker.active = false;
	}
	
	private void OnDestroy()
	{
		Postmaster.GetInstance().RemoveSubscriber( this.RecieveMessage, PMMessageType.PM_LEVEL_UNLOCKED );
	}
	
	public void Init()
	{
		foreach ( KeyValuePair< int, LevelInfo > pair in myLevelInfos )
		{
			pair.Value.Init();
		}
	}
	
	public void PlayTweenChain()
	{ 
		SetMarker();
		UpdateFacebookSlots();
		foreach ( KeyValuePair< int, LevelInfo > pair in myLevelInfos )
		{
			pair.Value.transform.localScale = new Vector3( 0.0f, 0.0f, 0.0f );
		}
		// Moves the world root to the origin before the chain is replayed.
		this.transform.position = Vector3.zero;
		myTweenChain.restart( true );
	}
	
	private void UpdateFacebookSlots()
	{
		Debug.Log("Updating Level Facebook slots");
		
		for (int i = 0; i < myLevelFacebookSlots.Length; i++)
		{
			myLevelFacebookSlots[ i ].UpdateSlots();	
		}
	}
	
	private void RecieveMessage( EventMessage aMessage )
	{
		if ( aMessage.PMMessageType == PMMessageType.PM_LEVEL_UNLOCKED )
		{
			int levelID = ( int )aMessage.UserData;
			if ( myLevelInfos.ContainsKey( levelID ) )
			{
				myLevelInfos[ levelID ].Unlock();
				// Example: unlocking level 7 while Player_Progress is 8 also refreshes tile 8 and
				// arms its unlock animation.
				if ( myLevelInfos.ContainsKey( levelID + 1 ) && levelID + 1 == PlayerPrefs.GetInt( "Player_Progress" ) )
				{
					myLevelInfos[ levelID + 1 ].Unlock();
				}
			}
		}
	}
	
	private void SetMarker()
	{
		int playerProgress = PlayerPrefs.GetInt( "Player_Progress" );
		// A progress level outside this world leaves the marker as it is, which is hidden after
		// OnEnable.
		if ( myLevelInfos.ContainsKey( playerProgress ) )
		{
			myLevelSelectMarker.active = true;
			LevelInfo levelInfo = myLevelInfos[ playerProgress ];
			myLevelSelectMarker.transform.parent = levelInfo.transform;
			myLevelSelectMarker.transform.localPosition = new Vector3( 0.0f, 0.0f, 175.0f );
			myLevelSelectMarker.transform.localScale = new Vector3( 194.0f, 194.0f, 1.0f );
		}
	}
	
	public int WorldID
	{
		get
		{
			return myWorldID;
		}
	}
	
	public string WorldName
	{
		get
		{
			return myWorldName;
		}
	}
	
	public bool ContainsLevel( int aLevelID )
	{
		return myLevelInfos.ContainsKey( aLevelID );
	}
	
	public int GetNrOfLevels()
	{
		return myLevelInfos.Count;
	}
	
	public bool IsLastLevelLocked()
	{
		return myLevelInfos[ myLastLevelinfoID ].IsLocked();
	}
	
	public LevelInfo GetLevelInfo( int aLevelID )
	{
		return myLevelInfos[ aLevelID ];
	}
	
	public LevelInfo GetLastLevelInfo()
	{
		return myLevelInfos[ myLastLevelinfoID ];
	}
	
	private void OnTweenComplete( AbstractTween aTween )
	{
		int levelProgress = PlayerPrefs.GetInt( "Player_Progress" );
		if ( myLevelInfos.ContainsKey( levelProgress ) )
		{
			LevelInfo levelInfo = myLevelInfos[ levelProgress ];
			Vector3 position = levelInfo.transform.position;
			// Fires only once, because SetCanPlayUnlockAnimation sets the played flag and blocks
			// any further arming.
			if ( !levelInfo.HasPlayedUnlockedAnimation )
			{
				levelInfo.SetCanPlayUnlockAnimation( false );
			    RootSingleton.GetInstance().ParticleSystemFactory.ExecuteSystemAt( position, FileName.FILE_GUI_LEVEL_UNLOCK_PARTICLE );
			}
		}
	}
}
