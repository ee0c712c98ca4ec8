/*
 * Drives the world map. It sets each world's clouds to complete, unlocked or locked from
 * PlayerPrefs, and reacts to Postmaster messages to zoom into a world, return to the map, open a
 * level select and play unlock effects. Awake subscribes to seven message types and sizes
 * myWorldsActive. The first PM_INIT_WORLD_CONTROLLER runs Init, which fills myWorldRoots and sets
 * up the map; later enables rerun that setup. Camera moves carry a tween id of 1, 2 or 3 that
 * OnTweenComplete uses to pick the follow-up. myWorldRoots, myGUIWorlds and myWorldMarkers share
 * one zero-based world index.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldController : MonoBehaviour
{
	#region public vars
	/// <summary>
	/// One root per world. Init replaces each entry with the object two levels above that world's
	/// last level, and the list's count is published as WorldCount.
	/// </summary>
	public List<GameObject> myWorldRoots;
	/// <summary>
	/// Map entries, one per world. Children named Locked, Unlocked, Complete, GUI_Clouds and
	/// Collider are looked up by name, and each object's name prefixes its PlayerPrefs keys.
	/// </summary>
	public List<GameObject> myGUIWorlds;
	public List<GameObject> myWorldMarkers;
	/// <summary>
	/// Whether the camera is already inside each GUI world. Awake replaces the serialized value
	/// with all false, and PM_GO_TO_MAP clears it again.
	/// </summary>
	public List<bool> myWorldsActive;
	public CameraController myCameraController;
	#endregion
	
	#region private vars
	private Dictionary<int, LevelInfo> myLevelInfos;
	/// <summary>
	/// Zero-based index of the world whose unlock clouds are handled next. It is read by
	/// PM_UNLOCKED_WORLD_ANIMATION_COMPLETE and by tween id 3.
	/// </summary>
	private int myLastUnlockedWorld;
	private string myWorldName;
	private string myLevelCapUnlocked;
	private int myWorldID;
	/// <summary>
	/// Stays true until Init runs, so OnEnable skips SetupGUIWorlds while the world roots are still
	/// unknown.
	/// </summary>
	private bool myActiveFirstTime = true;
	#endregion
	#region public methods
	#endregion
	
	#region private methods
	void Awake()
	{
		RootSingleton.GetInstance().IsInWorld = false;
		Debug.Log("IsInWorld " + RootSingleton.GetInstance().IsInWorld);	
		
		// Each handled type is subscribed once here, and RecieveMessage tells them apart by
		// PMMessageType.
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GO_TO_WORLD);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GO_TO_MAP);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_SHOW_LEVEL_SELECT);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_UNLOCKED_WORLD_ANIMATION_COMPLETE);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_INIT_WORLD_CONTROLLER);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_STAR_CAP_INAPP_SUCCESS);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_WORLDCONTROLLER_START_INTRO_LEVEL);
		
		// The constructor argument is only a capacity; the loop adds one false per GUI world so
		// the list can be indexed like myGUIWorlds.
		myWorldsActive = new List<bool>(myGUIWorlds.Count);
		for (int i = 0; i < myGUIWorlds.Count; ++i)
		{
			myWorldsActive.Add(false);
		}
		
		// WorldCount comes from the inspector list size, before Init replaces the list's entries.
		RootSingleton.GetInstance().WorldCount = myWorldRoots.Count;	
	}
	
	void Start()
	{
	}
	/// <summary>
	/// Overwrites an existing slot, so aIndex must be below the list's current count.
	/// </summary>
	public void AddWorld(int aIndex, GameObject aGameObject)
	{
		myWorldRoots[aIndex] = aGameObject;
	}

	void Update()
	{
		// Escape opens the main menu only after Navigation_Tutorial_State passes 2 and while
		// ShowPopUp.HasClicked is false.
		if (Input.GetKeyDown(KeyCode.Escape)&& PlayerPrefs.GetInt("Navigation_Tutorial_State") > 2 && !ShowPopUp.HasClicked)
		{
			RootSingleton.GetInstance().isGoToMainMenu = true;			
			Postmaster.GetInstance().SendMessage(PMMessageType.VALDEDOR_GUI_SHOW_MAIN_MENU);		
		}
	}
	
	void OnEnable()
	{
		if (!myActiveFirstTime)
		{
			SetupGUIWorlds();
		}
	}
	
	void OnDestroy()
	{
		// Removes the same subscriptions Awake made; PM_INIT_WORLD_CONTROLLER was already removed
		// by its handler if it arrived.
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GO_TO_WORLD);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GO_TO_MAP);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_SHOW_LEVEL_SELECT);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_UNLOCKED_WORLD_ANIMATION_COMPLETE);	
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_STAR_CAP_INAPP_SUCCESS);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_WORLDCONTROLLER_START_INTRO_LEVEL);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_INIT_WORLD_CONTROLLER);
	}

	private void Init()
	{
		myActiveFirstTime = false;
		// the world roots load in their own scenes (World1..World7): take them from their registered level selects
		for (int i = 0; i < myWorldRoots.Count; ++i)
		{
			// GetLastLevelInWorld is called with i + 1, the world number counted from one. That
			// level's grandparent is taken as the world root, so the level hierarchy must keep
			// that depth.
			AddWorld(i, RootSingleton.GetInstance().GlobalLevelInfoManager.GetLastLevelInWorld(i + 1).transform.parent.parent.gameObject);
		}
		SetupGUIWorlds();	
	}
	
	private void SetupGUIWorlds()
	{
		// Index of the last world found unlocked. The final loop clears both clouds on worlds from
		// finalWorld + 2 onward.
		int finalWorld = 0;
		for (int i = 0; i < myGUIWorlds.Count; ++i)
		{
			// Get world total stars
			string worldName = myGUIWorlds[i].name;			
			// Per-world key: a GUI world named World3 reads World3_Total_Stars.
			int worldTotalStars = PlayerPrefs.GetInt(worldName + "_Total_Stars");
			
			// Get if unlocked and set active			
			worldName += "_Unlocked";	

			
			// Get locked/unlocked cloud
			GameObject lockedCloudRoot = myGUIWorlds[i].transform.FindChild("Locked").gameObject;
			GameObject unLockedCloudRoot = myGUIWorlds[i].transform.FindChild("Unlocked").gameObject;
			// Get clouds for unlockin animation
			GameObject GUI_Cloud = myGUIWorlds[i].transform.FindChild("GUI_Clouds").gameObject;
			GameObject worldCompleteCloudRoot = myGUIWorlds[i].transform.FindChild("Complete").gameObject;
			
			// An unlocked world shows its marker and moves finalWorld forward.
			if (PlayerPrefs.GetInt(worldName) == 1)
			{
				finalWorld = i;
				// Example: 45 stored stars against a world total of 45 shows the Complete cloud,
				// while 44 shows the Unlocked cloud.
				if (worldTotalStars == RootSingleton.GetInstance().GlobalLevelInfoManager.GetTotalStarsOnWorld(finalWorld+1))
				{
					worldCompleteCloudRoot.SetActiveRecursively(true);
					lockedCloudRoot.SetActiveRecursively(false);
					unLockedCloudRoot.SetActiveRecursively(false);
					GUI_Cloud.SetActiveRecursively(false);
				}
				else
				{
					worldCompleteCloudRoot.SetActiveRecursively(false);
					lockedCloudRoot.SetActiveRecursively(false);
					unLockedCloudRoot.SetActiveRecursively(true);
					GUI_Cloud.SetActiveRecursively(false);
				}
				// Show marker
				myWorldMarkers[i].SetActiveRecursively(true);				
			}
			else
			{
				// Check if the levelcap has finally been reached and is unlocked
				int unlockedLevelCap = PlayerPrefs.GetInt("StarCap_" + myGUIWorlds[i].name + "_Unlocked");
				// Check if level before is already unlocked && unlocked for the world
				if (unlockedLevelCap == 1 && !RootSingleton.GetInstance().GlobalLevelInfoManager.IsLastLevelLocked(i-1))
				{
					// Check if level has been finished
					string lastLevelStarsKey = RootSingleton.GetInstance().GlobalLevelInfoManager.GetLastLevelInWorld(i).LevelName +
						"_NrOfStars";
					// Reached when the StarCap unlock flag is 1 and IsLastLevelLocked(i - 1) is
					// false. With i zero-based, GetLastLevelInWorld(i) names the last level of the
					// preceding world number.
					int stars = PlayerPrefs.GetInt(lastLevelStarsKey);

					// Only playu marker if player has 1 or more stars on the last level
					if (stars > 0)
					{
						// Mark the world as unlocked because all levels are finished
						PlayerPrefs.SetInt(worldName, 1);
						// The achievements call takes the one-based world number by ref, so a copy
						// is passed instead of touching the loop index.
						int worldNum = i + 1;
						RootSingleton.GetInstance().AchiementsManager.UnlockedWorld(ref worldNum);
						myLastUnlockedWorld = i;				
						// Skips all cloud and marker changes for this world; it is only saved as
						// unlocked and recorded in myLastUnlockedWorld.
						continue;
					}
				}
				
				worldCompleteCloudRoot.SetActiveRecursively(false);
				
				// Get unlock Level
				string playerprefsUnlockLevelName = "StarCap_" + myGUIWorlds[i].name;
				int unlockedLvel = PlayerPrefs.GetInt(playerprefsUnlockLevelName);
				int playerStars = PlayerPrefs.GetInt("Player_Total_Stars");
				// The lock shows only while total stars are below this world's StarCap value and
				// the cap flag is 0. For example, 30 stars against a cap of 40 with flag 0 shows
				// it, and 40 stars hides it.
				if (playerStars < unlockedLvel && unlockedLevelCap == 0)
				{
					lockedCloudRoot.SetActiveRecursively(true);
				}
				else
				{
					lockedCloudRoot.SetActiveRecursively(false);
				}		
				
				// Worlds that are not yet unlocked show the GUI_Clouds cover and hide their
				// marker.
				unLockedCloudRoot.SetActiveRecursively(false);
				GUI_Cloud.SetActiveRecursively(true);
				myWorldMarkers[i].SetActiveRecursively(false);				
			}
		}

		// Worlds two or more past the last unlocked one lose both Locked and Unlocked clouds,
		// overriding the loop above. For example, finalWorld 2 clears index 4 and up.
		for (int i = finalWorld+2; i < myGUIWorlds.Count; ++i)
		{
			GameObject lockedCloudRoot = myGUIWorlds[i].transform.FindChild("Locked").gameObject;
			GameObject unLockedCloudRoot = myGUIWorlds[i].transform.FindChild("Unlocked").gameObject;					
			lockedCloudRoot.SetActiveRecursively(false);
			unLockedCloudRoot.SetActiveRecursively(false);
		}
	}
	/// <summary>
	/// Single handler for every subscribed type. UserData holds a one-based world number for
	/// PM_GO_TO_WORLD and PM_STAR_CAP_INAPP_SUCCESS.
	/// </summary>
	void RecieveMessage(EventMessage aMessage)
	{
		if (aMessage.PMMessageType == PMMessageType.PM_GO_TO_WORLD)
		{
			Debug.Log("IsInWorld " + RootSingleton.GetInstance().IsInWorld);	
			
			// UserData is one-based: a value of 3 selects myGUIWorlds[2].
			int index =(int) aMessage.UserData - 1;
			string worldName = myGUIWorlds[index].name;
			worldName += "_Unlocked";	
			
			if (PlayerPrefs.GetInt(worldName) == 1)
			{			
				// myWorldsActive blocks a second zoom into the same world until PM_GO_TO_MAP
				// clears it.
				if (!myWorldsActive[index])
				{
					RootSingleton.GetInstance().IsInWorld = true;		
					myWorldsActive[index] = true;
					RootSingleton.GetInstance().CurrentWorldID = index;
					// CurrentWorldID is set before MoveTo because OnTweenComplete reads it. Tween
					// id 1 then hides the map and opens this world's level select.
					myCameraController.MoveTo(myGUIWorlds[index].transform.FindChild("Collider").transform.position, index, 1.0f, 0.0f, OnTweenComplete, 1);	
					Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_ZOOM_BUTTON);
					Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_ZOOM);	
					Postmaster.GetInstance().SendMessage(PMMessageType.PM_START_ANIMATION_FUNK);
				}
			}		
			else
			{
				// For a locked world, the non-small PUS_STAR_CAP_SCREEN popup is sent only when
				// IsLastLevelLocked(index - 1) is false and the last level from
				// GetLastLevelInWorld(index) has at least one star. Otherwise the small
				// PUS_STAR_CAP_SCREEN_WO_INAPP popup is sent.
				string lastLevelStarsKey = RootSingleton.GetInstance().GlobalLevelInfoManager.GetLastLevelInWorld(index).LevelName +
						"_NrOfStars";
				int stars = PlayerPrefs.GetInt(lastLevelStarsKey);
				if (!RootSingleton.GetInstance().GlobalLevelInfoManager.IsLastLevelLocked(index - 1) && stars > 0)
				{
					PopUpStruct popupStruct; 
					popupStruct.myIsSmal = false;
					popupStruct.myScreen = PopUpScreens.PUS_STAR_CAP_SCREEN;
					popupStruct.myTarget = Vector3.zero;
					Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_POP_UP, popupStruct);
					
				}
				else
				{
					PopUpStruct popupStruct; 
					popupStruct.myIsSmal = true;
					popupStruct.myScreen =PopUpScreens.PUS_STAR_CAP_SCREEN_WO_INAPP;
					popupStruct.myTarget = Vector3.zero;
					Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_POP_UP, popupStruct);
				}
			}		
		}
		else if (aMessage.PMMessageType == PMMessageType.PM_GO_TO_MAP)
		{
			RootSingleton.GetInstance().IsInWorld = false;		
			for (int i = 0; i < myGUIWorlds.Count; ++i)
			{			
				myWorldsActive[i] = false;
			}
			int prevWorldID = RootSingleton.GetInstance().CurrentWorldID;
			
			myLastUnlockedWorld = prevWorldID;
			

			
			// Reactivates the map, which tween id 1 had deactivated, before DeactivateWorlds hides
			// every world root.
			gameObject.SetActiveRecursively(true);				
			DeactivateWorlds();
			// Zoom to prev unlock world
			
			if (prevWorldID == myLastUnlockedWorld)
			{
				// Zooms back to the world just left at the default zoom. Tween id 2 then makes
				// OnTweenComplete send the progress sync message.
				myCameraController.MoveTo(myGUIWorlds[prevWorldID].transform.FindChild("Collider").transform.position, prevWorldID, myCameraController.myDefaultZoom, -0.0f, OnTweenComplete, 2);
				Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_INGAME_ADVERTISING);
			}
			else
			{			
				GameObject lockedCloudRoot = myGUIWorlds[myLastUnlockedWorld].transform.FindChild("Locked").gameObject;
				GameObject unLockedCloudRoot = myGUIWorlds[myLastUnlockedWorld].transform.FindChild("Unlocked").gameObject;		
				
				GameObject worldCompleteCloudRoot = myGUIWorlds[myLastUnlockedWorld].transform.FindChild("Complete").gameObject;
				worldCompleteCloudRoot.SetActiveRecursively(false);
				
				lockedCloudRoot.SetActiveRecursively(false);
				unLockedCloudRoot.SetActiveRecursively(true);
				
				if (myLastUnlockedWorld+1 < myGUIWorlds.Count) {
					GameObject nextLockedCloudRoot = myGUIWorlds[myLastUnlockedWorld + 1].transform.FindChild("Locked").gameObject;
					nextLockedCloudRoot.SetActiveRecursively(true);
					PlayerPrefs.SetString("Player_Progress_WorldName",  myGUIWorlds[myLastUnlockedWorld].name);
				}
				
				myCameraController.MoveTo(myGUIWorlds[myLastUnlockedWorld].transform.FindChild("Collider").transform.position, myLastUnlockedWorld, myCameraController.myDefaultZoom, 0.0f, OnTweenComplete, 3);
			}
		}
		else if (aMessage.PMMessageType == PMMessageType.PM_SHOW_LEVEL_SELECT)
		{
			RootSingleton.GetInstance().IsInLevel = false;			
			// While a level is paused, the level select opens 2 seconds later through Invoke,
			// which finds ShowLevelSelect by its name.
			if (!RootSingleton.GetInstance().LevelIsPaused)
			{
				ShowLevelSelect();
			}
			else
			{
				Invoke("ShowLevelSelect", 2.0f);
			}
		}
		else if (aMessage.PMMessageType == PMMessageType.PM_UNLOCKED_WORLD_ANIMATION_COMPLETE)
		{
			// Hides the cover clouds of myLastUnlockedWorld once their unlock animation reports
			// completion.
			GameObject GUI_Cloud = myGUIWorlds[myLastUnlockedWorld].transform.FindChild("GUI_Clouds").gameObject;
			GUI_Cloud.SetActiveRecursively(false);	
			
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_FACEBOOK_SYNC_USER_PROGRESS_AND_REQUESTS);
		}
		else if (aMessage.PMMessageType == PMMessageType.PM_INIT_WORLD_CONTROLLER)
		{
			// Unsubscribes before Init so a repeated init message cannot rebuild the world roots.
			Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_INIT_WORLD_CONTROLLER);
			Init();
		}
		else if (aMessage.PMMessageType == PMMessageType.PM_STAR_CAP_INAPP_SUCCESS)
		{
			// The one-based world number is passed by ref to the achievements call, then
			// decremented to the zero-based index used below. For example, 4 becomes 3 if the call
			// leaves it unchanged.
			myLastUnlockedWorld = (int)aMessage.UserData;

			RootSingleton.GetInstance().AchiementsManager.UnlockedWorld(ref myLastUnlockedWorld);
			myLastUnlockedWorld--;
			
			GameObject GUI_Cloud = myGUIWorlds[myLastUnlockedWorld].transform.FindChild("GUI_Clouds").gameObject;
			GameObject lockedCloudRoot = myGUIWorlds[myLastUnlockedWorld].transform.FindChild("Locked").gameObject;
			GameObject unLockedCloudRoot = myGUIWorlds[myLastUnlockedWorld].transform.FindChild("Unlocked").gameObject;	
			unLockedCloudRoot.SetActiveRecursively(true);
			lockedCloudRoot.SetActiveRecursively(false);
			GUI_Cloud.animation.Play("GUI_Clouds_End");
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_WORLD_UNLOCKED);	
			
			myWorldMarkers[myLastUnlockedWorld].SetActiveRecursively(true);
			
			// Guards the last world: the next world's lock is shown and the progress world name
			// saved only when a next world exists.
			if (myLastUnlockedWorld + 1 < myGUIWorlds.Count)
			{
				GameObject nextLockedCloudRoot = myGUIWorlds[myLastUnlockedWorld + 1].transform.FindChild("Locked").gameObject;
				nextLockedCloudRoot.SetActiveRecursively(true);
				PlayerPrefs.SetString("Player_Progress_WorldName",  myGUIWorlds[myLastUnlockedWorld].name);
			}
		}
		else if (aMessage.PMMessageType == PMMessageType.PM_WORLDCONTROLLER_START_INTRO_LEVEL)
		{
			// Only when Show_Intro is 1 does this deactivate the map and load the Level1 and
			// InGameGui scenes additively in the background.
			if (PlayerPrefs.GetInt("Show_Intro") == 1)
			{
				RootSingleton.GetInstance().IsInWorld = true;		
				Debug.Log("IsInWorld " + RootSingleton.GetInstance().IsInWorld);	
				
				gameObject.SetActiveRecursively(false);
				Application.LoadLevelAdditiveAsync("Level1");
				Application.LoadLevelAdditiveAsync("InGameGui");
			}	
		}
	}
	
	
	/// <summary>
	/// Uses CurrentWorldID as a zero-based index into myWorldRoots. That root must have a
	/// GUI_LevelSelect child carrying a LevelInfoManager.
	/// </summary>
	private void ShowLevelSelect()
	{
		int worldID = RootSingleton.GetInstance().CurrentWorldID;
		Transform levelSelect = myWorldRoots[worldID].transform.FindChild("GUI_LevelSelect");		
		levelSelect.GetComponent<LevelInfoManager>().PlayTweenChain();		
	}
	
	private void DeactivateWorlds()
	{
		for (int i = 0; i < myWorldRoots.Count; ++i)
		{
			myWorldRoots[i].SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Runs after each camera move. A paused level is first unpaused, with the time scale set back
	/// to 1 and the DestoryScene scene loaded, and then the tween id picks the follow-up.
	/// </summary>
	private void OnTweenComplete(AbstractTween aTween)
	{
		int worldID = RootSingleton.GetInstance().CurrentWorldID;
		
		if (RootSingleton.GetInstance().LevelIsPaused)
		{
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_SWITCH_MUSIC);
			Time.timeScale = 1.0f;
			RootSingleton.GetInstance().LevelIsPaused = false;
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_PAUSE_MENU_HIDDEN);
			Application.LoadLevelAsync("DestoryScene");		
		}
		
		if (aTween.id == 1)
		{
			// Id 1 swaps the map for the chosen world root and plays its level-select tween chain.
			gameObject.SetActiveRecursively(false);
			myWorldRoots[worldID].SetActiveRecursively(true);		
			Transform levelSelect = myWorldRoots[worldID].transform.FindChild("GUI_LevelSelect");		
			levelSelect.GetComponent<LevelInfoManager>().PlayTweenChain();			
		}
		else if (aTween.id == 2)
		{
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_FACEBOOK_SYNC_USER_PROGRESS_AND_REQUESTS);
		}
		else if (aTween.id == 3)
		{
			// Id 3 plays the clouds' end animation and the unlock sound for myLastUnlockedWorld
			// and shows its marker.
			GameObject GUI_Cloud = myGUIWorlds[myLastUnlockedWorld].transform.FindChild("GUI_Clouds").gameObject;			
			GUI_Cloud.animation.Play("GUI_Clouds_End");
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_WORLD_UNLOCKED);
			
			myWorldMarkers[myLastUnlockedWorld].SetActiveRecursively(true);
		}
	}	
	#endregion
}
