/*
 * Shows and hides a menu panel by tweening it to its local origin in answer to Postmaster
 * messages. Awake builds one paused tween and subscribes to five message types, and OnDestroy
 * removes the same five. Playing forward with id 0 shows the panel. Playing backwards with id 1
 * hides it, and OnTweenComplete deactivates the object only after a hide. About 0.1 s after start,
 * the UIAnchor is disabled and the object stays hidden until a message shows it.
 */
using UnityEngine;

/*
 * Note: Add this script to the object that wants this behaviour
*/
public class BackToMapManager : MonoBehaviour
{
	public Transform				myMenu;

	public GameObject				myFingerTutorial;
	public ColliderAfterLevel1		myCollider;
	private bool					myShowTutorialFinger = false;
	
	private bool					myHasRemoveAnchors;
	private float					myElapsedTimeToRemoveAnchors;

	public GameObject				myAwall;
	
	private AbstractTween			myTween;
	private bool					mySkipShowing = false;
	void Awake()
	{
		myAwall.SetActiveRecursively(false);
		// The tween starts paused with a 0.6 s delay and runs even when Time.timeScale is zero.
		// autoRemoveOnComplete is cleared so the same tween can be replayed in either direction.
		myTween = Go.to(myMenu,  0.3f, new TweenConfig().localPosition(new Vector3(0,0,0), false).setIterations(1, LoopType.RestartFromBeginning).startPaused().setDelay(0.6f).onComplete(OnTweenComplete).setUpdateType(UpdateType.TimeScaleIndependentUpdate).setEaseType(EaseType.QuadInOut));
		myTween.autoRemoveOnComplete = false;

		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_HIDE_TOPBAR_MENU);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_SHOW_ZOOM_BUTTON);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GO_TO_MAP);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_SHOW_MAIN_MENU);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PRESENTATION_END_STATES);
	}
	
	//is called when the object is enabled.
	private void OnEnable() {
		myAwall.SetActiveRecursively(false);
	}
	private void OnDestroy()
	{
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_HIDE_TOPBAR_MENU);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_SHOW_ZOOM_BUTTON);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GO_TO_MAP);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_SHOW_MAIN_MENU);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_PRESENTATION_END_STATES);
	}
	
	private void Update(){
		
		if(!myHasRemoveAnchors)
		{
			UpdateRemoveAnchors();
		}
		
		// The wall object is forced inactive on every frame, not only on enable.
		myAwall.SetActiveRecursively(false);
	}

	private void UpdateRemoveAnchors()
	{
		myElapsedTimeToRemoveAnchors += Time.deltaTime;
		// Runs once: after more than 0.1 s it turns off the anchor and hides the object, and
		// myHasRemoveAnchors stops further calls.
		if(myElapsedTimeToRemoveAnchors > 0.1f)
		{
			myHasRemoveAnchors = true;

			GetComponent<UIAnchor>().enabled = false;
			gameObject.SetActiveRecursively(false);
		}
	}
	
	private void ShowZoom(){
		gameObject.SetActiveRecursively(true);
		CheckTutorialFinger();
		// The id tells OnTweenComplete which direction just finished.
		myTween.id = 0;
		myTween.playForward();
	}

	private void RecieveMessage(EventMessage aMessage)
	{
		Debug.Log("---------------------------PMMessageType:::"+aMessage.PMMessageType);
		
		if(aMessage.PMMessageType ==  PMMessageType.PM_SHOW_ZOOM_BUTTON)
		{
			if (aMessage.UserData == null)
			{
				// Without user data the show is delayed by one second. Invoke finds the method by
				// its name string, so renaming ShowZoom breaks this call.
				Invoke("ShowZoom",1.0f);
			}else {
				ShowZoom();
			}
		}else if(aMessage.PMMessageType == PMMessageType.PM_SHOW_MAIN_MENU)
		{
			// mySkipShowing is set by end state 1 or PES_LEVEL_FAILED and is cleared only when a
			// hide tween completes.
			if(!mySkipShowing){
				gameObject.SetActiveRecursively(true);
				CheckTutorialFinger();
				myTween.id = 0;
				myTween.playForward();
			}
			myAwall.SetActiveRecursively(false);
		}else if(aMessage.PMMessageType == PMMessageType.PM_GO_TO_MAP)
		{
			gameObject.SetActiveRecursively(true);
			CheckTutorialFinger();
			myTween.id = 1;
			myTween.playBackwards();
		}else if(aMessage.PMMessageType == PMMessageType.PM_PRESENTATION_END_STATES){
			// UserData must hold a boxed int here.
			int messageInt = (int)aMessage.UserData;
			if(messageInt == 1 ||  messageInt == (int)PresentationEndStates.PES_LEVEL_FAILED)
			{
				mySkipShowing = true;
			}else if(messageInt == (int)PresentationEndStates.PES_DEACTIVATE_LIGHTS)
			{
				gameObject.SetActiveRecursively(true);
				CheckTutorialFinger();
				myTween.id = 0;
				myTween.playForward();
			}
		}
		
		
		if(aMessage.PMMessageType == PMMessageType.PM_HIDE_TOPBAR_MENU)
		{
			gameObject.SetActiveRecursively(true);
			CheckTutorialFinger();
			myTween.id = 1;
			myTween.playBackwards();
			
		}
	}
	
	private void OnTweenComplete(AbstractTween aTween)
	{
		// Only a completed hide deactivates the panel and the collider and lets the main menu show
		// again.
		if(aTween.id == 1){
			gameObject.SetActiveRecursively(false);
			myCollider.gameObject.active = false;
			mySkipShowing = false;
		}
	}
	
	public void ShowTutorialFinger()
	{
		myShowTutorialFinger = true;
	}
	
	private void CheckTutorialFinger()
	{		
		// A missing key reads as 0, so the first show sets the state to 1 and shows the collider.
		// Later shows hide the finger once the anchors are removed.
		if (PlayerPrefs.GetInt("Navigation_Tutorial_State") == 0)
		{
			PlayerPrefs.SetInt("Navigation_Tutorial_State", 1);
			myCollider.Show();								
		}
		else if (myHasRemoveAnchors)
		{
			myFingerTutorial.SetActiveRecursively(false);
		}
	}
} // End of Class BackToMapManager
