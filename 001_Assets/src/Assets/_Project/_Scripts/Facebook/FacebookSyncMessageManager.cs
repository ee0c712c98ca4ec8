/*
 * Popup screen that shows sync progress and then the result. SyncStarted, also run on enable,
 * shows the start group and spinner and asks Postmaster to open the popup. FacebookSyncManager
 * later calls OnSyncSuccess or OnSyncFailed, which swap to the completion group with header and
 * info texts and either the OK or the retry button. OnSyncFailed stores the error before checking
 * whether the screen is active, so ShowScreenWithLatestError can show it later.
 */
using UnityEngine;

public class FacebookSyncMessageManager : MonoBehaviour 
{
	
	public GameObject myOkButton;
	
	
	public GameObject myFacebookRetryButton;
	
	public GameObject myActivateOnSyncStart;
	public GameObject myActivateOnSyncComplete;
	
	public GameObject mySyncIcon;
	public GameObject mySyncWorking;
	
	public UILabel mySyncCompleteHeaderLabel;
	public UILabel mySyncCompleteInfoLabel;
	
	public string mySyncSuccessMessage;
	public string mySyncSuccessHeader;
	public string mySyncFailedHeader;
	public string mySyncFailedMessage;
	
	private AbstractTween myRotationTween;
	private PopUpStruct myPopUpStruct;
	
	private string myLatestErrorReported="Error Unknown";
	
	private void Awake()
	{
		myActivateOnSyncStart.SetActiveRecursively(true);
		myActivateOnSyncComplete.SetActiveRecursively(false);
		// The spinner turns -360 degrees every 2 s, repeats without end and ignores the time
		// scale.
		myRotationTween=Go.to(mySyncWorking.transform,2,new TweenConfig().localRotation(new Vector3(0,0,-360),false).setIterations(-1,LoopType.None).startPaused().setUpdateType(UpdateType.TimeScaleIndependentUpdate).setEaseType(EaseType.Linear));
		myRotationTween.autoRemoveOnComplete=false;
	}
	
	private void OnEnable()
	{
		SyncStarted();
		
	}
	private void OnDisable()
	{
	}
	
	public void SyncStarted()
	{
		myOkButton.SetActiveRecursively(false);
		myFacebookRetryButton.SetActiveRecursively(false);
		myActivateOnSyncStart.SetActiveRecursively(true);
		myActivateOnSyncComplete.SetActiveRecursively(false);
		
		mySyncIcon.active=true;
		mySyncWorking.active=true;
		myRotationTween.playForward();
		ShowPopup();
	}
	
	public void OnSyncSuccess()
	{
		// Ignored while the popup is inactive.
		if(!gameObject.active)
		{
			return;
		}
		
		myOkButton.SetActiveRecursively(true);
		myFacebookRetryButton.SetActiveRecursively(false);
		
		
		mySyncCompleteHeaderLabel.text=mySyncSuccessHeader;
		mySyncCompleteInfoLabel.text=mySyncSuccessMessage;
		
		myActivateOnSyncStart.SetActiveRecursively(false);
		myActivateOnSyncComplete.SetActiveRecursively(true);
		
		mySyncIcon.active=false;
		mySyncWorking.active=false;
	}
	
	public void OnSyncFailed(string aErrorMessage)
	{
		// Stored before the active check, so a hidden screen still records the error.
		myLatestErrorReported=aErrorMessage;
		
		if(!gameObject.active)
		{
			return;
		}
		
		myOkButton.SetActiveRecursively(false);
		myFacebookRetryButton.SetActiveRecursively(true);
		
		mySyncCompleteHeaderLabel.text=mySyncFailedHeader;
		// Shows the configured failure text; aErrorMessage only appears through
		// ShowScreenWithLatestError.
		mySyncCompleteInfoLabel.text=mySyncFailedMessage;
		
		myActivateOnSyncStart.SetActiveRecursively(false);
		myActivateOnSyncComplete.SetActiveRecursively(true);
		
		
		
		
		
		mySyncIcon.active=false;
		mySyncWorking.active=false;
		
	}
	/// <summary>
	/// Asks Postmaster for the small sync popup, with its target at the origin.
	/// </summary>
	private void ShowPopup()
	{
		myPopUpStruct.myScreen=PopUpScreens.PUS_FACEBOOK_SYNC_MESSAGE_SCREEN;
		myPopUpStruct.myTarget=Vector3.zero;
		myPopUpStruct.myIsSmal=true;
		
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_POP_UP,myPopUpStruct);
	}
	/// <summary>
	/// Both groups are hidden and the two labels are switched on one by one, so the header, the
	/// stored error text and the retry button are shown.
	/// </summary>
	public void ShowScreenWithLatestError()
	{
		Debug.Log("ShowScreenWithLatestError:"+myLatestErrorReported);
		ShowPopup();
		
		myActivateOnSyncStart.SetActiveRecursively(false);
		myActivateOnSyncComplete.SetActiveRecursively(false);
		
		myOkButton.SetActiveRecursively(false);
		myFacebookRetryButton.SetActiveRecursively(true);
		
		
		mySyncCompleteHeaderLabel.text=mySyncFailedHeader;
		mySyncCompleteInfoLabel.text=myLatestErrorReported;
		mySyncCompleteHeaderLabel.gameObject.active=true;
		mySyncCompleteInfoLabel.gameObject.active=true;
	
		
		
		
		
		mySyncIcon.active=false;
		mySyncWorking.active=false;
	}
			
	private void RecieveMessage(EventMessage aMessage)
	{
	}
	
	
}
