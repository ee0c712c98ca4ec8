/*
 * Tracks the game shapes that report themselves each frame, removes the ones flagged for removal,
 * and drives the end-of-level sequence. While the container is active, shapes are listed through
 * AddGameShape. Update then runs ClearQueue, which destroys flagged shapes through the shape
 * manager, plays key or stone sounds, reports the chain size and moves the list into a snapshot
 * read through GetActiveShapes. Postmaster messages switch the container between active,
 * transition and game-over modes. A win message slows time with a tween and then starts
 * WinStateChecker, a frame-by-frame state machine that explodes the power-ups queued by
 * CalulatePowerUpBodies, plays the stage transition and reports the result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShapeContainer : MonoBehaviour 
{
	public GameObject myTransitionCube;
	public GameObject myStartGameAnimation;
	
	/// <summary>
	/// Shapes added since the last ClearQueue. Each active frame they are moved into
	/// myPrevShapesInScene and this list is emptied, so a shape stays listed only while
	/// AddGameShape keeps being called for it.
	/// </summary>
	private List<GameObject> myShapesInScene = null;
	/// <summary>
	/// Snapshot of the shapes listed before the last clear, returned by GetActiveShapes. The same
	/// list instance is refilled every active frame, so holders of the reference see it change.
	/// </summary>
	private List<GameObject> myPrevShapesInScene = null;
	
	/// <summary>
	/// False after game over or during a stage transition. While false, Update skips ClearQueue and
	/// AddGameShape no longer lists shapes.
	/// </summary>
	private bool myActiveState = true;
	private bool myIsInTransition = false;
	
	/// <summary>
	/// Hysteresis pair for CheckIfToSwitchMusic: exactly one of the two is armed at a time, so each
	/// crossfade message goes out once per threshold crossing.
	/// </summary>
	private bool mySendHighCountMessage = true; 
	private bool mySendLowCountMessage = false;

	private bool myIsGameOver = false;
	
	private bool myIsTimeScaleFadeOn = false;
	/// <summary>
	/// Step of the end-of-level sequence in WinStateChecker: 0 idle, 1 set when the slow-motion
	/// tween ends, 2 to 9 the timed steps, 10 finished. States 0 and 10 do nothing.
	/// </summary>
	private int myWinState = 0;
	
	public bool myDontShowLevelName = false;
	public bool myDontRemoveTransition = false;
	
	/// <summary>
	/// Set by PM_ABORT_TRANSITION_TO_NEXT_STAGE; the next transition-done message then returns
	/// shapes to the pool instead of reactivating the container.
	/// </summary>
	private bool myTransitionToNextStageAborted = false;
	
	/// <summary>
	/// Makes the win-condition check in Update act only once per container.
	/// </summary>
	private bool hasCompleted = false;
	
	private int myLowCount = 50;
	
	private int myHighCount = 60;
	
	/// <summary>
	/// Power-ups queued by CalulatePowerUpBodies; state 3 of WinStateChecker pops one every 0.15
	/// seconds.
	/// </summary>
	private List<GameShape> myShapesToExplode = null;
	
	/// <summary>
	/// Timer shared by DelayState and state 3. DelayState only adds to it, so states that need a
	/// fresh wait reset it themselves.
	/// </summary>
	private float myElapsedTimeToExplodeNext = 0.0f; 
	
	/// <summary>
	/// Written by name by the Go tweens through floatProp, and copied into Time.timeScale by Update
	/// while myIsTimeScaleFadeOn is set.
	/// </summary>
	public float myTimeScale { get; set; }
	public int myPowerUpBonus {get;set;}
	
	private int scoreDelta = 0;
	/// <summary>
	/// Wait used in state 8. State 7 sets it to 4.3 seconds when the time bonus is shown, otherwise
	/// 0.9.
	/// </summary>
	private float myTimeBonusDelay = 0.0f;
	
	public bool myLosedOnComplete {get;set;}
	
	void Awake()
	{
		myShapesInScene = new List<GameObject>(50);
		myPrevShapesInScene = new List<GameObject>(50);
		// The same seven message types must be removed in OnDestroy, or the Postmaster keeps
		// calling a destroyed container.
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_LEVEL_FAILED);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_SHOW_LEVEL_NAME);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_TRY_AGAIN_BUTTON_PRESSED);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_ABORT_TRANSITION_TO_NEXT_STAGE);
		this.myLosedOnComplete = false;
		myActiveState = true;
		
		// With myDontRemoveTransition set, both fields keep the assigned objects without cloning.
		// The try-again handler clones the cube later.
		if(!myDontRemoveTransition)
		{
			myTransitionCube = Instantiate(myTransitionCube) as GameObject;
			myTransitionCube.SetActiveRecursively(false);
			
			myStartGameAnimation = Instantiate(myStartGameAnimation) as GameObject;
			// The label reads the localized word for level followed directly by the current level
			// ID.
			myStartGameAnimation.GetComponent<AnimationPMEvent>().myLabel.text = Localization.instance.Get("Level") + RootSingleton.GetInstance().CurrentLevelInfo.LevelID;
			
			if(!myDontShowLevelName)
			{
				myStartGameAnimation.animation.Play();
			}
		}
		
	}
	
	private void OnDestroy() 
	{
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_LEVEL_FAILED);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_SHOW_LEVEL_NAME);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_TRY_AGAIN_BUTTON_PRESSED);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_ABORT_TRANSITION_TO_NEXT_STAGE);
	}

	void Update()
	{
		// The tween updates myTimeScale but not Time.timeScale, so the value is pushed into Unity
		// every frame while the fade runs.
		if(this.myIsTimeScaleFadeOn)
		{
			Time.timeScale = this.myTimeScale;
		}
		// When myHasBoughtAbomb is set, LevelComplete is skipped, but hasCompleted is still set so
		// the check does not repeat.
		if(!hasCompleted && MainSingleton.GetInstance().WinCondition.WinConditionComplete)
		{
			if(!MainSingleton.GetInstance().myHasBoughtAbomb)
			{
				MainSingleton.GetInstance().WinCondition.LevelComplete(false);
			}
			hasCompleted = true;
		}
		// Runs every frame, including after game over.
		WinStateChecker();
		
		// Game over is applied once. The container goes inactive before GameOver, so ClearQueue
		// stops running and the list keeps the shapes GameOver pushes.
		if(myIsGameOver)
		{
			myActiveState = false;
			GameOver();
			myIsGameOver = false;
		}
		
		if(myActiveState)
		{
			ClearQueue();
		}
	}
	
	/// <summary>
	/// Crossfades music layers with hysteresis. With the defaults 60 and 50, a count of 61 sends 1
	/// layer once, counts from 50 to 60 send nothing, and 49 sends 0 layers once and rearms the
	/// high message.
	/// </summary>
	private void CheckIfToSwitchMusic()
	{
		int lCount = myShapesInScene.Count;
		if(lCount > myHighCount && mySendHighCountMessage)
		{
			mySendHighCountMessage = false;
			mySendLowCountMessage = true;
			int lNumLayers = 1;
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_CROSSFADE_HIGH_SHAPE_COUNT, lNumLayers);
			
		}
		if(lCount < myLowCount && mySendLowCountMessage)
		{
			mySendLowCountMessage = false;
			mySendHighCountMessage = true;
			int lNumLayers = 0;
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_CROSSFADE_HIGH_SHAPE_COUNT, lNumLayers);
		}
	}
	
	/// <summary>
	/// Lists the shape only while active and not in transition. After game over, a shape that
	/// reports in is destroyed once, and RemovedOnGameOver keeps a second report from destroying it
	/// again. Shapes already marked by GameOver are left alone. During a transition the call is
	/// ignored.
	/// </summary>
	public void AddGameShape(GameObject aShape)
	{
		if( myActiveState && !myIsInTransition )
		{
			myShapesInScene.Add(aShape);
		}
		else
		{
			if(!myIsInTransition)
			{
				GameShape component = aShape.GetComponent<GameShape>();
				if(!component.RemovedOnGameOver)
				{
					component.RemovedOnGameOver = true;
					MainSingleton.GetInstance().ShapeManager.DestroyShape(aShape);		
				}
			}
		}
	}
	
	/// <summary>
	/// Hands the object to ShapeManager.DestroyShape, which pools or destroys it. The list entry is
	/// not removed here; the per-frame clear in ClearQueue drops it.
	/// </summary>
	public void RemoveGameShape(GameObject aShape)
	{
		if( aShape != null )
		{
			MainSingleton.GetInstance().ShapeManager.DestroyShape(aShape);
		}
	}
	
	/// <summary>
	/// Only sets RemoveMe. The shape is removed, counted and its power-up fired by the next
	/// ClearQueue.
	/// </summary>
	public void AddToRemoveQueue(GameObject aGameObject)
	{
		if( aGameObject != null)
		{
			GameShape lGameShape = aGameObject.GetComponent<GameShape>();
			lGameShape.RemoveMe = true;
		}
	}
	
	public void ClearQueue()
	{
		int lShapesDestroyed = 0;
		int lKeysDestroyed = 0;
		bool lPlayLockDestroyed = false;
		bool lPlayStoneDestroyed = false;
		// Walks backwards so that RemoveAt on null entries does not skip the following element.
		for(int i = myShapesInScene.Count - 1; i >= 0; --i)
		{
			if(myShapesInScene[i] == null)
			{
				myShapesInScene.RemoveAt(i);
				continue;
			}
			GameShape lShape = myShapesInScene[i].GetComponent<GameShape>();
			if(lShape.RemoveMe)
			{
				// Converted shapes are still removed but are not counted toward the chain or the
				// achievements.
				if(!lShape.WasConverted)
				{
					lShapesDestroyed++;
				}
				if(lShape.myIsKey)
				{
					lPlayLockDestroyed = true;
					lKeysDestroyed++;
				}
				else if(lShape.myShapeType == GameShape.SHAPE_TYPE.ST_ROCK)
				{
					lPlayStoneDestroyed = true;
				}
				
				// The power-up effect runs before Die and before the shape goes back to the pool.
				lShape.ExecutePowerUp();
				
				lShape.Die();
				RemoveGameShape(myShapesInScene[i]);
			}
			
		}
		
		// Moves the remaining entries into the snapshot and empties the working list for the next
		// frame's AddGameShape calls.
		if(myActiveState)
		{
			myPrevShapesInScene.Clear();
			
			for(int i = 0; i < myShapesInScene.Count; ++i)
			{
				myPrevShapesInScene.Add(myShapesInScene[i]);
			}
			myShapesInScene.Clear();
		}
		
		// When a key and a rock go in the same pass, only the key sound plays.
		if(lPlayLockDestroyed)
		{
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_KEY_REMOVED);
			RootSingleton.GetInstance().AchiementsManager.DestroyLocksCount(lKeysDestroyed);
		}
		else if(lPlayStoneDestroyed)
		{
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_STONE_DESTROYED);
		}
		
		if(lShapesDestroyed > 0)
		{
			
			{
				AchiementsManager lAchiementsManager = RootSingleton.GetInstance().AchiementsManager;
				if(lAchiementsManager != null)
				{
					lAchiementsManager.DestroyShapesCount(lShapesDestroyed);
				}
			}
		
			// Reports the number of non-converted shapes removed in this pass. For example, three
			// removed shapes with one converted report 2.
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_GAME_CHAIN_REPORTED, lShapesDestroyed);
		}
	}
	
	/// <summary>
	/// Returns the snapshot from the last clear, not the list being filled this frame.
	/// </summary>
	public List<GameObject> GetActiveShapes
	{
		get
		{
			return myPrevShapesInScene;
		}
	}
	
	/// <summary>
	/// Orders by descending Y. A shape at y 3 sorts before one at y 1, because 1.CompareTo(3) is
	/// negative.
	/// </summary>
	private static int YPositionComparer( GameObject gameObjectA, GameObject gameObjectB )
	{
		float lYPositionA = gameObjectA.transform.position.y;
		float lYPositionB = gameObjectB.transform.position.y;
		return lYPositionB.CompareTo(lYPositionA);
	}
	
	private void OnTweenComplete( AbstractTween aTween ) 
	{
		// Id 0 ends the slow-down from 1 to 0.3, and ScaleUpTimeScale follows 0.15 seconds later.
		// Id 1 ends that ramp: the fade stops, time scale is set to exactly 1, and WinStateChecker
		// starts at state 1.
		if (aTween.id == 0) 
		{
			// trigger another tween
			base.Invoke("ScaleUpTimeScale", 0.15f);
		}
		else if 
		(aTween.id == 1)
		{
			this.myIsTimeScaleFadeOn = false;
			Time.timeScale = 1.0f;
			
			myWinState = 1;
		}
	}
	
	private void ScaleUpTimeScale()
	{
			// Ramps myTimeScale back to 1 over 0.3 seconds. The tween updates independently of the
			// time scale, because Time.timeScale is still slowed.
			Go.to( this, 0.3f, new TweenConfig().setUpdateType(UpdateType.TimeScaleIndependentUpdate).floatProp( "myTimeScale", 1.0f, false ) .onComplete( OnTweenComplete ).setId(1).setEaseType(EaseType.SineInOut));
	}
	
	/// <summary>
	/// Adds this frame's scaled delta to the shared timer and switches to aState once it reaches
	/// aDelay. It never resets the timer, so the next state starts with the accumulated value.
	/// </summary>
	private void DelayState(float aDelay,int aState)
	{
		myElapsedTimeToExplodeNext += Time.deltaTime;
		if( myElapsedTimeToExplodeNext >= aDelay)
		{
			myWinState = aState;
		}
	}
	
	private void WinStateChecker()
	{
		if(myWinState == 1)
		{
			myWinState = 2;
			// With shapes listed, the sequence goes through the explosion steps. With none, it
			// sends the final pie update and jumps straight to step 9.
			if(myShapesInScene.Count > 0 )
			{
				scoreDelta = 0;
			}
			else
			{
				if(!MainSingleton.GetInstance().myHasBoughtAbomb)
				{
					GoalMessage lMessage;
					lMessage.myBarPercentage = 0.0f;
					lMessage.myLevelGoalCurrentScore = this.scoreDelta;
					lMessage.myIsEnd = 1;
					Postmaster.GetInstance().SendMessage(PMMessageType.PM_GAME_UPDATE_PIE, lMessage);
				}
				myWinState = 9;
			}
		}
		else if(myWinState == 2)
		{
			// The timer starts at 0 on first entry, so this waits 2.5 seconds before the power-ups
			// explode.
			DelayState(2.5f, 3);
		}
		else if(myWinState == 3)
		{
			// The timer carries over from state 2 at 2.5 or more, so the first power-up goes off
			// at once. Later ones follow every 0.15 seconds after each reset.
			myElapsedTimeToExplodeNext += Time.deltaTime;
			if( myElapsedTimeToExplodeNext >= 0.15f)
			{
				myElapsedTimeToExplodeNext = 0.0f;
				if(myShapesToExplode.Count > 0)
				{
					
					// Drops front entries that are gone or already dying. If that empties the
					// queue, this tick sends nothing, and the next tick sends the end message.
					if(myShapesToExplode[0] == null || myShapesToExplode[0].IsDying)
					{
						myShapesToExplode.RemoveAt(0);
						for(int i = 0; i < myShapesToExplode.Count; ++i)
						{
							if(myShapesToExplode[0] == null || myShapesToExplode[0].IsDying)
							{
								myShapesToExplode.RemoveAt(0);
								--i;
							}
							else
							{
								break;
							}
						}
						
						if(myShapesToExplode.Count == 0)
						{
							return;
						}
					}
					
					// myIsEnd is 1 for each explosion, and 2 once the queue is empty.
					GoalMessage lMessage;
					lMessage.myBarPercentage = 0.0f;
					lMessage.myLevelGoalCurrentScore = 0;
					lMessage.myIsEnd = 1;
					Postmaster.GetInstance().SendMessage(PMMessageType.PM_GAME_UPDATE_PIE, lMessage);
					myShapesToExplode[0].AddToRemoveQueue();
					myShapesToExplode.RemoveAt(0);
					
				}
				else
				{
					GoalMessage lMessage;
					lMessage.myBarPercentage = 0.0f;
					lMessage.myLevelGoalCurrentScore = 0;
					lMessage.myIsEnd = 2;
					Postmaster.GetInstance().SendMessage(PMMessageType.PM_GAME_UPDATE_PIE, lMessage);
					myWinState = 4;
				}
			}
		}
		else if(myWinState == 4)
		{
			DelayState(0.6f, 5);
		}
		else if(myWinState == 5)
		{
			// Resetting here makes the 1-second wait in state 6 count from the start of the
			// transition animation.
			myElapsedTimeToExplodeNext = 0.0f;
			myTransitionCube.SetActiveRecursively(true);
			myTransitionCube.GetComponent<AnimationPMEvent>().myLabel.text = string.Empty;
			myTransitionCube.animation.Play("Anim_StageTransition 1");
			myWinState = 6;
		}
		else if(myWinState == 6)
		{
			DelayState(1.0f, 7);
		}
		else if(myWinState == 7)
		{
			myElapsedTimeToExplodeNext = 0.0f;
			myWinState = 8;
			MainSingleton.GetInstance().WinCondition.LevelWon(false);
			// The time-bonus presentation needs at least a full second left. For example, a total
			// of 60 with 58.5 elapsed leaves 1.5, so the longer 4.3-second wait is used.
			float lTimeLeft = MainSingleton.GetInstance().WinCondition.myTotalTime - MainSingleton.GetInstance().WinCondition.ElapsedTime;
			if(lTimeLeft >= 1.0f)
			{
				Postmaster.GetInstance().SendMessage(PMMessageType.PM_PRESENTATION_END_STATES, (int)PresentationEndStates.PES_FADE_SCORE_AND_TIME);
				this.myTimeBonusDelay = 4.3f;	
			}
			else
			{
				this.myTimeBonusDelay = 0.9f;
			}
			
		}
		else if(myWinState == 8)
		{
			DelayState(this.myTimeBonusDelay, 9);
		}
		else if(myWinState == 9)
		{
			// A win with zero stars is turned into a loss: DidWin is cleared, myLosedOnComplete is
			// set, and the lose popup replaces end state 1. Both branches end in state 10.
			if(RootSingleton.GetInstance().CurrentLevelInfo.DidWin == true && RootSingleton.GetInstance().CurrentLevelInfo.CurrentStars == 0)
			{
				RootSingleton.GetInstance().CurrentLevelInfo.DidWin = false;
				myWinState = 10;
				this.myLosedOnComplete = true;
				PopUpStruct lPopUp = new PopUpStruct();
				lPopUp.myIsSmal = true;
				lPopUp.myTarget = Vector3.zero;
				lPopUp.myScreen = PopUpScreens.PUS_LOOSE_INAPP;
				Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_POP_UP, lPopUp);
			}
			else
			{
				myTransitionCube.SetActiveRecursively(false);
				Postmaster.GetInstance().SendMessage(PMMessageType.PM_PRESENTATION_END_STATES, 1);
				myWinState = 10;
			}
		}
	}
	
	/// <summary>
	/// Builds the explosion queue that WinStateChecker reads in state 3, so it must be called
	/// before the sequence reaches that state. The queue holds the listed power-ups in reverse list
	/// order and skips null entries.
	/// </summary>
	public void CalulatePowerUpBodies()
	{
		int lExplosionScore = 0;
		
		myShapesToExplode = new List<GameShape>(10);
		
		for(int i = myShapesInScene.Count - 1; i >= 0; --i)
		{
			if(myShapesInScene[i] == null)
			{
				continue;
			}
			GameShape lGameShape = myShapesInScene[i].GetComponent<GameShape>();
			if(lGameShape.IsPowerUp)
			{
				if(lGameShape.PowerUpType() == 0)
				{
					lExplosionScore += 500;
				}
				else if(lGameShape.PowerUpType() == 1)
				{
					lExplosionScore += 2000;
				}
				else if(lGameShape.PowerUpType() == 2)
				{
					lExplosionScore += 2500;
				}
				else if(lGameShape.PowerUpType() == 3)
				{
					lExplosionScore += 3000;
				}
				else
				{
					lExplosionScore += 1500;
				}
				
				// Type 2 shapes and packages stop counting as power-ups, so DestroyShape later
				// sends them to the plain shape pools instead of a power-up pool. Packages are
				// also unpacked.
				if(lGameShape.PowerUpType() == 2 || lGameShape.IsPackage)
				{
					lGameShape.IsPowerUp = false;
				}
				if(lGameShape.IsPackage)
				{
					lGameShape.NoPackage();
				}
				myShapesToExplode.Add(lGameShape);
			}
		}
		
		myPowerUpBonus = 0;

	}
	
	
	private void RecieveMessage( EventMessage aMessage )
	{
		if(aMessage.PMMessageType == PMMessageType.PM_GAME_WINCONDITION_COMPLETE )
		{
			myStartGameAnimation.SetActiveRecursively(false);
			
			// Slow motion starts here. myTimeScale goes from 1 to 0.3 over 0.5 seconds, Update
			// copies it into Time.timeScale, and OnTweenComplete with id 0 continues the sequence.
			myIsTimeScaleFadeOn = true;
			myTimeScale = 1.0f;
			
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_SLOW_TO_LEVELCOMPLETE);
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_PRESENTATION_END_STATES, 0);
			Go.to( this, 0.5f, new TweenConfig().setUpdateType(UpdateType.TimeScaleIndependentUpdate).floatProp( "myTimeScale", 0.3f, false ) .onComplete( OnTweenComplete ).setId(0).setEaseType(EaseType.SineInOut));
		}
		else if(aMessage.PMMessageType == PMMessageType.PM_GAME_LEVEL_FAILED)
		{
			myStartGameAnimation.SetActiveRecursively(false);
			myIsGameOver =  true;
		}
		else if(aMessage.PMMessageType == PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE)
		{
			// After an abort, the container stays inactive and in transition, and every moving
			// shape goes back to its pool.
			if(myTransitionToNextStageAborted)
			{
				myTransitionToNextStageAborted = false;
				MainSingleton.GetInstance().ShapeManager.ReturnAllActiveShapesToPool();
				return;
			}
			
			myActiveState = true;
			myIsInTransition = false;
		}
		else if(aMessage.PMMessageType == PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED)
		{
			// Stops listing and clearing shapes until the transition-done message arrives.
			myActiveState = false;
			myIsInTransition = true;
		}
		else if(aMessage.PMMessageType == PMMessageType.PM_GAME_TRANSITION_SHOW_LEVEL_NAME)
		{
			if(myTransitionCube != null)
			{
				myStartGameAnimation.animation.Play();
			}
		}
		else if(aMessage.PMMessageType == PMMessageType.PM_TRY_AGAIN_BUTTON_PRESSED)
		{
			// With myDontRemoveTransition set, Awake did not clone the cube, so a clone is made
			// here before it is shown.
			if(myDontRemoveTransition)
			{
				myTransitionCube = Instantiate(myTransitionCube) as GameObject;
			}
			myTransitionCube.SetActiveRecursively(true);
			myTransitionCube.GetComponent<AnimationPMEvent>().myLabel.text = string.Empty;
			myTransitionCube.animation.Play("Anim_StageTransition 1");
			if(myStartGameAnimation.animation.isPlaying)
			{
				myStartGameAnimation.animation.Stop();
				myStartGameAnimation.SetActiveRecursively(false);
			}
		}
		else if( aMessage.PMMessageType == PMMessageType.PM_ABORT_TRANSITION_TO_NEXT_STAGE )
		{
			myTransitionToNextStageAborted = true;
		}
	}
	
	/// <summary>
	/// Lets every listed shape fall. Physics is turned on, the second constraints assignment leaves
	/// only rotation frozen, and an explosion force of 1 from (0, -2, 2) with radius 20 pushes
	/// them. RemovedOnGameOver keeps AddGameShape from destroying them.
	/// </summary>
	private void GameOver()
	{
		for(int i = myShapesInScene.Count - 1; i >=  0 ; --i)
		{
			GameShape lGameShape = myShapesInScene[i].GetComponent<GameShape>();
			lGameShape.RemovedOnGameOver = true;
			myShapesInScene[i].rigidbody.isKinematic = false;
			myShapesInScene[i].rigidbody.constraints = RigidbodyConstraints.None;
			myShapesInScene[i].rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
			myShapesInScene[i].rigidbody.AddExplosionForce(1.0f, new Vector3(0.0f, -2.0f, 2.0f), 20.0f );
		}
	}
	
	/// <summary>
	/// Shows the transition cube with the given stage text. IsInTransitionToNextStage reports true
	/// while this clip plays; the win and try-again paths use the clip ending in " 1" instead.
	/// </summary>
	public void TransitionToNextStage(string aNextStageText)
	{
		if(myTransitionCube != null)
		{
			myTransitionCube.SetActiveRecursively(true);
			myTransitionCube.GetComponent<AnimationPMEvent>().myLabel.text = aNextStageText;
			myTransitionCube.animation.Play("Anim_StageTransition");
		}
	}
	
	public bool IsInTransitionToNextStage()
	{
		if(myTransitionCube != null)
		{
			return myTransitionCube.animation.IsPlaying("Anim_StageTransition");
		}
		return false;
	}
	
	public void StartCollectDestroyedShapes(float aTimeToCollect,Vector3 aPosition)
	{
		
	}
	
	/// <summary>
	/// Destroys every listed shape through the shape manager and empties the list at once.
	/// RemoveShapesInScene, by contrast, only flags shapes for the next ClearQueue.
	/// </summary>
	public void ClearShapesInScene()
	{
		
		for(int i = myShapesInScene.Count - 1; i >= 0; --i)
		{
			MainSingleton.GetInstance().ShapeManager.DestroyShape(myShapesInScene[i]);
			myShapesInScene.RemoveAt(i);
		}
		
	}
	
	/// <summary>
	/// Replaces the default thresholds of 60 and 50 used by CheckIfToSwitchMusic.
	/// </summary>
	public void SetHighAndLowCount(int aHighCount, int aLowCount)
	{
		myHighCount = aHighCount;
		myLowCount = aLowCount;
	}
	
	/// <summary>
	/// Sums the list being filled and the last snapshot.
	/// </summary>
	public int GetCount()
	{
		return myShapesInScene.Count + myPrevShapesInScene.Count; 
	}
	
	/// <summary>
	/// Flags every listed shape, so the next ClearQueue removes them as one chain and fires their
	/// power-ups.
	/// </summary>
	public void RemoveShapesInScene()
	{
		for(int i = myShapesInScene.Count - 1; i >= 0; --i)
		{
			AddToRemoveQueue(myShapesInScene[i]);
		}
	}
	
	public void IntroDonePlayName()
	{
		myStartGameAnimation.animation.Play("GUI_StartScreenLabel2");
	}
}
