/*
 * Runs the end-of-level presentation: on Postmaster messages it brings in the left, right or both
 * characters according to the current world's entry in myCharacterStates, shows a win or lose
 * banner, plays fireworks and later moves on to the main menu or the amulet chest. Jump-ins with a
 * result go through SetWinCondition, plain jump-ins through PlayStart and idle entry through
 * PlayIdle. PM_END_ANIMATION_FUNK plays the end clips and hides the banner and particles. Delayed
 * steps run through Invoke by method name, and Update hides the win banner once its animation
 * stops.
 */
using UnityEngine;
using System.Collections.Generic;

public class PresentationCharacters : MonoBehaviour 
{
	public CharacterAnimationEnd myLeftCharacter;
	public CharacterAnimationEnd myRightCharacter;

	public List<GameObject> myParticleSystem;
	
	public GameObject myPanelRoot;
	public UILabel myLabel;
	
	public string myWinString = "Winner";
	public string myLoseString = "Loser";
	public string myBeatString = "Buzzer Beater";
		
	private bool myCheckAnimation;
	
	public List<GameObject> myStarDisableObjs;
	
	public List<CharacterState> myCharacterStates;
		
	void Start()
	{	
		// Star objects are hidden once, in Start, not on each enable.
		for (int i = 0; i < myStarDisableObjs.Count; i++)
		{
			myStarDisableObjs[i].SetActiveRecursively(false);
		}
	
	}		
		
	void OnEnable()
	{		
		// Subscriptions last only while enabled, so messages sent while the object is inactive are
		// missed.
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_LEVEL_FAILED);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE);
			
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_END_ANIMATION_FUNK);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GO_TO_WORLD);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PRESENTATION_END_STATES);
		
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_START_ANIMATION_FUNK);
	}
	
	void OnDisable()
	{
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_LEVEL_FAILED);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE);
			
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_END_ANIMATION_FUNK);		
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GO_TO_WORLD);		
	
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_PRESENTATION_END_STATES);		
			
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_START_ANIMATION_FUNK);
	}



	
	void Update()
	{
		// Set only for the win banner; the lose banner stays up until PM_END_ANIMATION_FUNK hides
		// it.
		if (myCheckAnimation == true)
		{
			if (myPanelRoot.animation.isPlaying == false)
			{
				myPanelRoot.SetActiveRecursively(false);
				myCheckAnimation = false;		
			}
		}
	}
	
	public void RecieveMessage(EventMessage aMessage)
	{
		if (aMessage.PMMessageType == PMMessageType.PM_PRESENTATION_END_STATES)
		{
			// UserData must be a boxed int: 0 shows the win banner, 1 jumps the characters in as
			// winners and opens the menu after 1.7 seconds, 10 plays particles after 0.2 seconds;
			// other values do nothing.
			int type = (int) aMessage.UserData;
			if (type == 0)
			{
				myPanelRoot.SetActiveRecursively(true);
				myLabel.text = myWinString;
				myCheckAnimation = true;
			}
			else if (type == 1)
			{
				StartByJumpingIn(true);
				// Invoke takes the method name as a string, so renaming ShowMainMenu or
				// PlayParticles breaks these calls.
				Invoke("ShowMainMenu",1.7f);
			}
			else if (type == 10)
			{
				Invoke("PlayParticles", 0.2f);
			}
		}
		else if (aMessage.PMMessageType == PMMessageType.PM_GAME_LEVEL_FAILED)
		{
			myPanelRoot.SetActiveRecursively(true);			
			myLabel.text = myLoseString;
			
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_LEVEL_FAILED);
			
			StartByJumpingIn(false);
			// A loss waits 4 seconds before the menu, against 1.7 for a win.
			Invoke("ShowMainMenu",4f);		
		}		
		else if (aMessage.PMMessageType == PMMessageType.PM_END_ANIMATION_FUNK)
		{
			// Indexed by the current world ID, so myCharacterStates needs an entry for every
			// world.
			CharacterState lState = myCharacterStates[RootSingleton.GetInstance().CurrentWorldID];
			if (lState == CharacterState.CS_ONLY_LEFT)
			{
				myLeftCharacter.PlayEndAnimation();
			}
			else if (lState == CharacterState.CS_BOTH)
			{
				myLeftCharacter.PlayEndAnimation();
				myRightCharacter.PlayEndAnimation();
			}
			else if (lState == CharacterState.CS_ONLY_RIGHT)
			{
				myRightCharacter.PlayEndAnimation();
			}
			
			// Banner and particles are hidden whatever the character state.
			myPanelRoot.SetActiveRecursively(false);
			for (int i =0; i < myParticleSystem.Count; i++)
			{
				myParticleSystem[i].SetActiveRecursively(false);
			}
		}
		else if (aMessage.PMMessageType == PMMessageType.PM_START_ANIMATION_FUNK)
		{
			// Any non-null payload means jump in; null means start straight in idle.
			if (aMessage.UserData == null)
			{
				StartInIdle();
			}
			else
			{
				StartByJumpingIn();
			}
		}		
	}
		
	private void StartInIdle()
	{
		CharacterState lState = myCharacterStates[RootSingleton.GetInstance().CurrentWorldID];
						
		if (lState == CharacterState.CS_ONLY_LEFT)
		{
			// Each character is activated before it is told to play, so its Awake has registered
			// clips and set up its state first.
			myLeftCharacter.gameObject.SetActiveRecursively(true);			
			myLeftCharacter.PlayIdle();			
			// In one-character worlds the other character is deactivated.
			myRightCharacter.gameObject.SetActiveRecursively(false);
		}
		else if (lState == CharacterState.CS_BOTH)
		{
			myLeftCharacter.gameObject.SetActiveRecursively(true);			
			myLeftCharacter.PlayIdle();
			myRightCharacter.gameObject.SetActiveRecursively(true);
			myRightCharacter.PlayIdle();
		}
		else if (lState == CharacterState.CS_ONLY_RIGHT)
		{
			myRightCharacter.gameObject.SetActiveRecursively(true);
			myRightCharacter.PlayIdle();
			myLeftCharacter.gameObject.SetActiveRecursively(false);
		}									
	}
		
	private void StartByJumpingIn(bool aWinCondition)
	{
		CharacterState lState = myCharacterStates[RootSingleton.GetInstance().CurrentWorldID];
						
		if (lState == CharacterState.CS_ONLY_LEFT)
		{
			myLeftCharacter.gameObject.SetActiveRecursively(true);			
			myLeftCharacter.SetWinCondition (aWinCondition);						
			myRightCharacter.gameObject.SetActiveRecursively(false);
		}
		else if (lState == CharacterState.CS_BOTH)
		{
			// Both characters receive the same result.
			myRightCharacter.gameObject.SetActiveRecursively(true);
			myRightCharacter.SetWinCondition (aWinCondition);
			myLeftCharacter.gameObject.SetActiveRecursively(true);			
			myLeftCharacter.SetWinCondition (aWinCondition);			
		}
		else if (lState == CharacterState.CS_ONLY_RIGHT)
		{
			myRightCharacter.gameObject.SetActiveRecursively(true);
			myRightCharacter.SetWinCondition (aWinCondition);
			myLeftCharacter.gameObject.SetActiveRecursively(false);
		}											
	}
		
	
	private void StartByJumpingIn()
	{
		CharacterState lState = myCharacterStates[RootSingleton.GetInstance().CurrentWorldID];
						
		if (lState == CharacterState.CS_ONLY_LEFT)
		{
			myLeftCharacter.gameObject.SetActiveRecursively(true);			
			myLeftCharacter.PlayStart();			
			myRightCharacter.gameObject.SetActiveRecursively(false);
		}
		else if (lState == CharacterState.CS_BOTH)
		{
			myRightCharacter.gameObject.SetActiveRecursively(true);			
			myRightCharacter.PlayStart();			
			myLeftCharacter.gameObject.SetActiveRecursively(true);			
			myLeftCharacter.PlayStart();				
		}
		else if (lState == CharacterState.CS_ONLY_RIGHT)
		{
			myRightCharacter.gameObject.SetActiveRecursively(true);
			myRightCharacter.PlayStart();
			myLeftCharacter.gameObject.SetActiveRecursively(false);
		}											
	}
	
	private void PlayParticles()
	{
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_FIREWORK_AND_CHEERS);

		for (int i =0; i < myParticleSystem.Count; i++)
		{
			myParticleSystem[i].SetActiveRecursively(true);
			// Play(true) also starts child systems; each entry needs a ParticleSystem component.
			myParticleSystem[i].GetComponent<ParticleSystem>().Play(true);		
		}	
	}
	

	private void ShowMainMenu()
	{
		// If the chest is not pending, level 25 with IsShowHugeHrart false opens the amulet chest
		// and skips the menu, and any other case shows the top bar and the main menu with 1 and
		// clears IsShowHugeHrart. A pending chest opens the chest instead.
		if (!RootSingleton.GetInstance().Player.GetShowAmuletChest())
		{
			if (RootSingleton.GetInstance().CurrentLevelInfo.LevelID == 25)
			{
				if (!MainSingleton.GetInstance().IsShowHugeHrart)
				{
					RootSingleton.GetInstance().Player.ShowAmuletChest();	
					return;
				}
			}
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_TOPBAR_MENU);
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_MAIN_MENU,1);
			MainSingleton.GetInstance().IsShowHugeHrart = false;
		}
		else
		{
			RootSingleton.GetInstance().Player.ShowAmuletChest();	
		}
		
	}
}
