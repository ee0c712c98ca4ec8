/*
 * Opens a configured pop-up aimed at the inspector-set myTarget through the Postmaster, and skips
 * clicks while the camera moves. When myOnlyOnPause is on (it is off by default), the pop-up opens
 * only while the level is paused; otherwise myMessageIfNotInPause is sent.
 */
using UnityEngine;

public class GUI_PM_Friend_Select_Button : MonoBehaviour 
{
	private bool myCameraIsBlocking = false;
	public bool myIsSmallPopup = false;
	public PopUpScreens myScreenToShow;
	public bool myOnlyOnPause = false;
	/// <summary>
	/// This is Vector3.zero unless set in the inspector, and it is passed unchanged as the pop-up
	/// target.
	/// </summary>
	public Vector3 myTarget = Vector3.zero;
	public PMMessageType myMessageIfNotInPause = PMMessageType.NR_OF_MESSAGE_TYPES;
	
	// Update is called once per frame
	void Update () 
	{
		myCameraIsBlocking = RootSingleton.GetInstance().GameCameraIsMoving;
	}
	
	void OnClick()
	{
		if ( myCameraIsBlocking )
		{
			myCameraIsBlocking = false;
			return;
		}
	
		if ( myOnlyOnPause == true )
		{
			if ( RootSingleton.GetInstance().LevelIsPaused == true )
			{
				ShowPopup();
			}
			else
			{
				Postmaster.GetInstance().SendMessage( myMessageIfNotInPause );
			}
		}
		else 
		{
			ShowPopup();
		}
	}
	
	private void ShowPopup()
	{
		PopUpStruct popup;
		popup.myIsSmal = myIsSmallPopup;
		popup.myScreen = myScreenToShow;
		popup.myTarget = myTarget;
		Postmaster.GetInstance().SendMessage( PMMessageType.PM_SHOW_POP_UP, popup );
	}
	
}
