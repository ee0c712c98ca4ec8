/*
 * Drives a sync status panel through a state machine fed by Postmaster messages. Each kind of sync
 * start calls StartSync, which shows a spinner and sets a 30-second failure timer. It then records
 * which message will count as success, subscribes to that message and slides the panel in with a
 * tween. The tween's id holds the state, so OnTweenComplete knows which FacebookOrganizer fetch to
 * start. Success leads to StartSyncSuccess after 2 s, and failure messages lead to StartSyncFailed
 * after 2 s. Both stop the spinner and tell FacebookSyncMessageManager; success always slides the
 * panel back out, failure only while in the world. Resuming the app starts a full sync one second
 * later.
 */
using UnityEngine;
using System.Collections;

public class FacebookSyncManager : MonoBehaviour 
{
	public GameObject myPanel;
	public GameObject mySyncBaseObject;
	
	public GameObject mySyncFailed;
	public GameObject mySyncSuccess;
	public GameObject mySyncIcon;
	public GameObject mySyncWorking;
	
	public FacebookSyncMessageManager myStatusManager;
	/// <summary>
	/// Panel slide tween, kept after it completes so it can be replayed forward or backward; its id
	/// is reused to tag the state that started it.
	/// </summary>
	private AbstractTween myTween;
	private AbstractTween myRotationTween;
	/// <summary>
	/// The UIAnchor on the base object runs for just over 0.1 s, roughly seven frames at 60 fps,
	/// and is then disabled for good.
	/// </summary>
	private bool myHasRemoveAnchors=false;
	private float myElapsedTimeToRemoveAnchors=0;
	
	private SyncState myCurrentState;
	private SyncState myPrevState;

	/// <summary>
	/// The message type that ends the current sync as a success; every incoming message is compared
	/// with it.
	/// </summary>
	private PMMessageType mySyncSucessMessage;
	private bool mySyncSucessStatus = false;
	
	/// <summary>
	/// Guards StartSync against re-entry; cleared only by StartSyncSuccess and StartSyncFailed.
	/// </summary>
	private bool myIsInSyncProcess = false;
	
	/// <summary>
	/// Exposed through ErrorDescription. StartSync presets a timeout text, which is what gets
	/// reported if the 30-second timer fires first.
	/// </summary>
	private string myLatestErrorDescription="No Error";
	
	private void Awake()
	{
		Postmaster.GetInstance().AddSubsriber(RecieveMessage,PMMessageType.PM_FACEBOOK_TRYING_TO_LOGIN);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage,PMMessageType.PM_FACEBOOK_SYNC_USER_PROGRESS_AND_REQUESTS);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage,PMMessageType.PM_DATABASE_UPDATE_FAILED);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage,PMMessageType.PM_FACEBOOK_LOGIN_DID_FAIL);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage,PMMessageType.PM_FACEBOOK_GOT_FRIENDS_PROGRESS_ERROR);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage,PMMessageType.PM_GO_TO_WORLD);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage,PMMessageType.PM_FACEBOOK_GRAPH_REQUEST_FAILED);
		
		Postmaster.GetInstance().AddSubsriber(RecieveMessage,PMMessageType.PM_FACEBOOK_SYNC_REQUESTS);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage,PMMessageType.PM_FACEBOOK_FULL_SYNC_WITH_SERVERS);
		// Slides to local y 2109.251 over 1 s with a bounce ease. It ignores the time scale, so it
		// also runs while the game is paused. The spinner below turns -360 degrees every 2 s and
		// repeats without end.
		myTween = Go.to(myPanel.transform, 1, new TweenConfig().localPosition(new Vector3(0,2109.251f,0),false).setIterations(1,LoopType.None).startPaused().onComplete(OnTweenComplete).setUpdateType(UpdateType.TimeScaleIndependentUpdate).setEaseType(EaseType.EaseOutBounce));	
		myTween.autoRemoveOnComplete=false;
		
		myRotationTween=Go.to(mySyncWorking.transform,2,new TweenConfig().localRotation(new Vector3(0,0,-360),false).setIterations(-1,LoopType.None).startPaused().setUpdateType(UpdateType.TimeScaleIndependentUpdate).setEaseType(EaseType.Linear));
		myRotationTween.autoRemoveOnComplete=false;
		
		myCurrentState=SyncState.SS_PASSIVE;
		myPrevState=myCurrentState;
	}


	private void Update()
	{
		if(!myHasRemoveAnchors)
		{
			UpdateRemoveAnchors();
		}
		
		
	}
	private void UpdateRemoveAnchors()
	{
		myElapsedTimeToRemoveAnchors+=Time.deltaTime;
		if(myElapsedTimeToRemoveAnchors>0.1f)
		{
			myHasRemoveAnchors=true;
			mySyncBaseObject.GetComponent<UIAnchor>().enabled=false;
		}
	}
	
	private void RecieveMessage(EventMessage aMessage)
	{
		if(aMessage.PMMessageType==PMMessageType.PM_FACEBOOK_TRYING_TO_LOGIN)
		{
			SwitchState(SyncState.SS_LOGGING_IN_TO_FB);
		}
		else if(aMessage.PMMessageType==mySyncSucessMessage)
		{
			Postmaster.GetInstance().RemoveSubscriber(RecieveMessage,mySyncSucessMessage);
			SwitchState(SyncState.SS_SYNC_SUCESS);
		}
		else if(aMessage.PMMessageType==PMMessageType.PM_FACEBOOK_SYNC_USER_PROGRESS_AND_REQUESTS)
		{
			// Ignored unless FacebookOrganizer reports a valid session; the same holds for the
			// requests-only sync below.
			if(FacebookOrganizer.instance.IsSessionValid())
			{
				SwitchState(SyncState.SS_START_FB_PROGRESS_REQUEST_SYNC);
			}
			
			
		}
		else if(aMessage.PMMessageType==PMMessageType.PM_DATABASE_UPDATE_FAILED)
		{
			myLatestErrorDescription="We could not connect you to our servers. Please make sure you have a internet connection.";
			SwitchState(SyncState.SS_SYNC_FAILED);
		}
		else if(aMessage.PMMessageType==PMMessageType.PM_FACEBOOK_LOGIN_DID_FAIL)
		{
			myLatestErrorDescription="Something went wrong when logging in to Facebook. Please make sure you have a internet connection.";
			SwitchState(SyncState.SS_SYNC_FAILED);
		}
		else if(aMessage.PMMessageType==PMMessageType.PM_FACEBOOK_GOT_FRIENDS_PROGRESS_ERROR)
		{
			myLatestErrorDescription="Facebook failed to update. Please make sure you have a internet connection.";
			SwitchState(SyncState.SS_SYNC_FAILED);
		}
		else if(aMessage.PMMessageType==PMMessageType.PM_GO_TO_WORLD)
		{
			SwitchState(SyncState.SS_HIDE);
		}
		else if(aMessage.PMMessageType==PMMessageType.PM_FACEBOOK_GRAPH_REQUEST_FAILED)
		{
			// Graph failures keep whatever error text is already set, for example the timeout text
			// from StartSync.
			SwitchState(SyncState.SS_SYNC_FAILED);
		}
		else if(aMessage.PMMessageType==PMMessageType.PM_FACEBOOK_SYNC_REQUESTS)
		{
			if(FacebookOrganizer.instance.IsSessionValid())
			{
				SwitchState(SyncState.SS_START_FB_REQUEST_SYNC);
			}
		}
		else if(aMessage.PMMessageType==PMMessageType.PM_FACEBOOK_FULL_SYNC_WITH_SERVERS)
		{
			SwitchState(SyncState.SS_START_FULL_SYNC);
		}
	}	
	
	/// <summary>
	/// Runs once the panel has slid in; the tween id set in SwitchState picks the fetch to start.
	/// The ids of the success and failure states match no branch.
	/// </summary>
	private void OnTweenComplete(AbstractTween aTween)
	{
		if(aTween.id==(int)SyncState.SS_LOGGING_IN_TO_FB)
		{
			Debug.Log("Doing full update on Facebook data from SyncManager");
			//Do full update on Facebook
			FacebookOrganizer.instance.UpdateFacebookSession();
		}
		else if(aTween.id==(int)SyncState.SS_START_FB_PROGRESS_REQUEST_SYNC)
		{
			Debug.Log("Doing Userprogress and Request sync from Syncmanager");
			
			FacebookOrganizer.instance.GetUserProgressFromDB();
			FacebookOrganizer.instance.GetRequestsFromDB();
		}
		else if(aTween.id==(int)SyncState.SS_START_FULL_SYNC)
		{
			Debug.Log("Doing full update on Facebook and Server data from SyncManager");
			StartCoroutine("LogOnToServers");
			
		}
		else if(aTween.id==(int)SyncState.SS_START_FB_REQUEST_SYNC)
		{
			
			FacebookOrganizer.instance.GetRequestsFromDB();
		}
	}
	private void SwitchState(SyncState aState)
	{
		
		// The previous state lets the success case check whether it followed a login.
		myPrevState=myCurrentState;
		myCurrentState=aState;
		
		Debug.Log("Switching State: "+aState.ToString());
		
		switch(myCurrentState)
		{
		case SyncState.SS_LOGGING_IN_TO_FB:
			
			// StartSync returns early if a sync is already active, but the steps after it in this
			// case still run.
			StartSync();
			FacebookOrganizer.instance.IsInFacebookSyncProgress=true;
			mySyncSucessMessage=PMMessageType.PM_FACEBOOK_GOT_FRIENDS;
			RegisterSucessMessage();
			myTween.id=(int)myCurrentState;
			
			PlayForward();	
			break;
		case SyncState.SS_START_FB_PROGRESS_REQUEST_SYNC:
			
			StartSync();
			mySyncSucessMessage=PMMessageType.PM_FACEBOOK_GOT_FRIENDS_PROGRESS;
			RegisterSucessMessage();
			myTween.id=(int)myCurrentState;
			PlayForward();	
			break;
		case SyncState.SS_START_FB_REQUEST_SYNC:
			StartSync();
			mySyncSucessMessage=PMMessageType.PM_FACEBOOK_RECIEVED_REQUESTS;
			RegisterSucessMessage();
			myTween.id=(int)myCurrentState;
			PlayForward();	
			break;	
		case SyncState.SS_SYNC_SUCESS:
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_SYNC_SUCCESS);	
			
			myLatestErrorDescription="No Error";
			
			
			myTween.id=(int)myCurrentState;
			// The 30-second timeout stays pending until StartSyncSuccess cancels it.
			Invoke("StartSyncSuccess",2);
			if(myPrevState==SyncState.SS_LOGGING_IN_TO_FB)
			{
				CheckForFacebookRequestURL();
				
			}
			break;
		case SyncState.SS_SYNC_FAILED:
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_SYNC_FAILED);	
			
			// Every failure resets the Facebook session.
			FacebookOrganizer.instance.ResetSession();
			
			myTween.id=(int)myCurrentState;
			// Cancelling by name also removes the pending 30-second timeout, so StartSyncFailed
			// runs once, 2 s from now.
			CancelInvoke("StartSyncFailed");
			Invoke("StartSyncFailed",2);
			break;
		
		
		
		// With a valid session, this waits for the friends message and slides the panel in after 1
		// s; its tween completion then starts LogOnToServers. Without a valid session, it waits
		// for the database-updated message and starts LogOnToServers at once, with no slide.
		case SyncState.SS_START_FULL_SYNC:
			
			
			if(FacebookOrganizer.instance.IsSessionValid())
			{
			
				mySyncSucessMessage=PMMessageType.PM_FACEBOOK_GOT_FRIENDS;
				RegisterSucessMessage();
				
				StartSync();
				myTween.id=(int)myCurrentState;
				Invoke("PlayForward",1);
				
			
			}
			else
			{
				mySyncSucessMessage=PMMessageType.PM_DATABASE_UPDATED;
				RegisterSucessMessage();
				StartSync();
				StartCoroutine("LogOnToServers");
			}
			break;
		case SyncState.SS_HIDE:
			
			
			
			// Hiding leaves the tween id unchanged.
			PlayBackward();
			break;
		
		default:
		break;
		}
		
	}
	
	private void PlayForward()
	{
		myTween.playForward();
	}
	private void PlayBackward()
	{
		myTween.playBackwards();
	}
	/// <summary>
	/// Clears the success flag so a later StartSyncFailed reports the error, and hides the result
	/// icons. If no success arrives within 30 s, StartSyncFailed runs with the timeout text.
	/// </summary>
	private void StartSync()
	{
		if(myIsInSyncProcess)
		{
			Debug.Log("Sync process already active, Current state: "+myCurrentState.ToString());
			return;
		}	
		myIsInSyncProcess=true;
		
		myLatestErrorDescription=" Synchronization timed out. Please check your internet connection.";
		
		
		mySyncSucessStatus=false;
			
		mySyncFailed.active=false;
		mySyncSuccess.active=false;
		
		mySyncWorking.active=true;
		mySyncIcon.active=true;
		myRotationTween.playForward();
		Invoke("StartSyncFailed",30);
	}
	
	/// <summary>
	/// Setting the success flag stops any failure call that still runs from reporting an error; the
	/// pending timeout is also cancelled. The panel slides out 2 s later.
	/// </summary>
	private void StartSyncSuccess()
	{
		
		myIsInSyncProcess=false;
		FacebookOrganizer.instance.IsInFacebookSyncProgress=false;
		myStatusManager.OnSyncSuccess();
		mySyncSucessStatus=true;
			
		mySyncFailed.active=false;
		mySyncSuccess.active=true;
		
		
		mySyncWorking.active=false;
		mySyncIcon.active=false;
		
		myRotationTween.pause();
		
		
		
		Invoke("PlayBackward",2);
		CancelInvoke("StartSyncFailed");
	}
	
	/// <summary>
	/// Reached both by the 30-second timeout and by explicit failures. Outside the world the panel
	/// stays in, showing the failed icon.
	/// </summary>
	private void StartSyncFailed()
	{
		FacebookOrganizer.instance.IsInFacebookSyncProgress=false;
		myIsInSyncProcess=false;
		
		mySyncFailed.active=true;
		mySyncSuccess.active=false;
		mySyncWorking.active=false;
		mySyncIcon.active=false;
		
		myRotationTween.pause();
		
		if(!mySyncSucessStatus)
		{
			//invoke some error message
			myStatusManager.OnSyncFailed(myLatestErrorDescription);
		}
		
		if(RootSingleton.GetInstance().IsInWorld)
		{
			Invoke("PlayBackward",2);
		}
	}
	private IEnumerator LogOnToServers()
	{
		yield break;	
	}
	
	void OnApplicationPause(bool aState)
	{
		// A false aState means the app is resuming.
		if(!aState)
		{
			Invoke("DoFullSyncAfterPause",1);
		}
	}
	
	private void DoFullSyncAfterPause()
	{
		FacebookOrganizer.instance.IsInFacebookSyncProgress=true;
		SwitchState(SyncState.SS_START_FULL_SYNC);
	}
	
	/// <summary>
	/// Adds the success subscription; it is removed only when that message arrives.
	/// </summary>
	private void RegisterSucessMessage()
	{
		Postmaster.GetInstance().AddSubsriber(RecieveMessage,mySyncSucessMessage);
	}
	
	private void CheckForFacebookRequestURL()
	{
		
	}
	
	public string ErrorDescription
	{
		get {return myLatestErrorDescription;}
	}
}
