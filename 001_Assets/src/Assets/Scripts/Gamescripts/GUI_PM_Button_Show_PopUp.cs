/*
 * Button that opens a configured pop-up at its own position by sending it through the Postmaster.
 * Update copies the camera-moving flag each frame, and OnClick drops any click made while that
 * flag was set. With myOnlyOnPause on, the pop-up opens only while the level is paused; otherwise
 * myMessageIfNotInPause is sent instead.
 */
using UnityEngine;

public class GUI_PM_Button_Show_PopUp : MonoBehaviour 
{
	private bool myCameraIsBlocking = false;
	public bool myOnInviteScreen = false;
	public bool myIsSmallPopup = false;
	public PopUpScreens myScreenToShow;
	public bool myOnlyOnFacebookIsLoggedIn = false;
	public bool myOnlyOnPause = true;
	/// <summary>
	/// The default NR_OF_MESSAGE_TYPES is what gets sent when the level isn't paused and no message
	/// was assigned in the inspector.
	/// </summary>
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
			// Clearing the flag lets the next click through even before Update refreshes it.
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
			Debug.Log( "...myOnlyOnFacebookIsLoggedIn......." + myOnlyOnFacebookIsLoggedIn );
			if ( myOnlyOnFacebookIsLoggedIn == false )
			{
                ShowPopup();
			}
			else
			{
				ShowPopup();
			}
		}
	}
	
	private void ShowPopup()
	{
		PopUpStruct popup;
		popup.myIsSmal = myIsSmallPopup;
		popup.myScreen = myScreenToShow;
		popup.myTarget = this.transform.position;
		Postmaster.GetInstance().SendMessage( PMMessageType.PM_SHOW_POP_UP, popup );
	}
	
	private void ShowFacebookLoginPopup()
	{
		PopUpStruct popup;
		popup.myIsSmal = true;
		popup.myScreen = PopUpScreens.PUS_LOGIN_FACEBOOK_SCREEN;
		popup.myTarget = this.transform.position;
		Postmaster.GetInstance().SendMessage( PMMessageType.PM_SHOW_POP_UP, popup );	
	}
	
	private void ShowInviteLogin()
	{
		PopUpStruct popup;
		popup.myIsSmal = true;
		popup.myScreen = PopUpScreens.PUS_INVITE_LOGIN;
		popup.myTarget = this.transform.position;
		Postmaster.GetInstance().SendMessage( PMMessageType.PM_SHOW_POP_UP, popup );			
	}
}
