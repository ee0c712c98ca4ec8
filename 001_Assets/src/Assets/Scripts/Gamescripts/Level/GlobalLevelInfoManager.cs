/*
 * Registry of per-world LevelInfoManagers keyed by WorldID; it finds the world for a level by
 * scanning each manager's levels. Each manager registers itself, and registration adds its level
 * count and initialises it. When the world matches RootSingleton's WorldCount, registration also
 * initialises the current level info and posts PM_INIT_WORLD_CONTROLLER.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlobalLevelInfoManager : MonoBehaviour 
{
	private Dictionary< int, LevelInfoManager > myLevelInfoManagers;

	private int myTotalNrOfLevels = 0;
	
	// Use this for initialization
	private void Awake () 
	{
		// Awake must run before any manager calls RegisterManager, or the dictionary is still
		// null.
		myLevelInfoManagers = new Dictionary< int, LevelInfoManager >( 7 );
	}
	
	private void OnDestroy()
	{
	}
	
	public void RegisterManager( LevelInfoManager aManager )
	{
		// For a duplicate WorldID, the first manager and its level count are kept, but Init and
		// the world check below still run for the new one.
		if ( !myLevelInfoManagers.ContainsKey( aManager.WorldID ) )
		{
			myLevelInfoManagers.Add( aManager.WorldID, aManager );
			myTotalNrOfLevels += aManager.GetNrOfLevels();
		}
		aManager.Init();
		if ( aManager.WorldID == RootSingleton.GetInstance().WorldCount )
		{
			RootSingleton.GetInstance().CurrentLevelInfo.Init();
			Postmaster.GetInstance().SendMessage( PMMessageType.PM_INIT_WORLD_CONTROLLER );
		}
	}
	
	public int GetWorldID( int aLevelID )
	{
		foreach ( KeyValuePair< int, LevelInfoManager > pair in myLevelInfoManagers )
		{
			if ( pair.Value.ContainsLevel( aLevelID ) )
			{
				return pair.Value.WorldID;
			}
		}
		return -1;
	}
	
	public string GetWorldName( int aLevelID )
	{
		foreach ( KeyValuePair< int, LevelInfoManager > pair in myLevelInfoManagers )
		{
			if ( pair.Value.ContainsLevel( aLevelID ) )
			{
				return pair.Value.WorldName;
			}
		}
		return string.Empty;
	}
	
	public int GetTotalStarsOnWorld( int aWorldID )
	{
		// The maximum is three stars per level, so 10 levels give 30. An unregistered world throws
		// KeyNotFoundException.
		return myLevelInfoManagers[aWorldID].GetNrOfLevels() * 3;
	}
	
	public bool IsLastLevelLocked( int aWorldID )
	{
		return myLevelInfoManagers[aWorldID + 1].IsLastLevelLocked();
	}
	
	private LevelInfo GetLevelInfo( int aLevelID )
	{
		foreach ( KeyValuePair< int, LevelInfoManager > pair in myLevelInfoManagers )
		{
			if ( pair.Value.ContainsLevel( aLevelID ) )
			{
				return pair.Value.GetLevelInfo( aLevelID );
			}
		}
		return null;
	}
	
	public LevelInfo GetLastLevelInWorld( int aWorldID )
	{
		return myLevelInfoManagers[aWorldID].GetLastLevelInfo ();
	}
	
	public int TotalNrOfLevels
	{
		get
		{
			return myTotalNrOfLevels;
		}
	}
}
