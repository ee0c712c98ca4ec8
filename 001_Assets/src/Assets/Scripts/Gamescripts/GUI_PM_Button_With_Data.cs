/*
 * Generic button that posts myEventMessage with myUserData and ignores clicks while the camera
 * moves. When myOnlyOnce is set, only the first accepted click is posted.
 */
using UnityEngine;

public class GUI_PM_Button_With_Data : MonoBehaviour 
{
	public PMMessageType myEventMessage;
	bool myCameraIsBlocking = false;
	public System.Object myUserData;
	public bool myOnlyOnce = false;
	private bool myIsClicked = false;
	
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
	
		if ( myOnlyOnce && myIsClicked == true )
		{
			return;
		}
		// This is set even when myOnlyOnce is false.
		myIsClicked = true;
		Postmaster.GetInstance().SendMessage( myEventMessage, myUserData );
	}
}
