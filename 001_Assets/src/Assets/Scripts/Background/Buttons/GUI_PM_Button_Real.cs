using UnityEngine;

/*
 * Note: Add this script to the button that wants to send a Eventmessage to Postmaster
*/
public class GUI_PM_Button_Real : MonoBehaviour {
	public PMMessageType	myEventMessage;								//The Message that want to be send
	/// <summary>
	/// Sent as the message data; stays -1 unless set in the inspector.
	/// </summary>
	public int				myData = -1;
	public bool 			myUseCameraController = false;

	private bool 			myCameraIsBlocking;
	private CameraController myCameraController;
	
	public GameObject		gui_main;

	public bool				IsMenu;

	void Start()
	{
		if (myUseCameraController)
		{
			GameObject tempCamera = GameObject.Find("WorldMap_Camera");
			if (tempCamera == null)
			{
				Debug.LogError("WorldMap_Camera not found in GUI_PM_Button_Real");
				return;
			}
			myCameraController = tempCamera.GetComponent<CameraController>();
		}

		if(IsMenu){
			RootSingleton.GetInstance().isGoToMainMenu = true;
		}
	}
	
	void Update()
	{
		// Copied every frame, so OnClick sees the camera movement flag from the latest Update.
		myCameraIsBlocking = RootSingleton.GetInstance().GameCameraIsMoving;
	}
	
	//is called when the button is clicked.
	private void OnClick()
	{
		// A click while the camera moves is swallowed, and the flag is cleared so a second click
		// before the next Update goes through.
		if (myCameraIsBlocking)
		{
			myCameraIsBlocking = false;
			return;
		}
		Postmaster.GetInstance().SendMessage(myEventMessage, myData);
		if(IsMenu){
			gui_main.transform.localPosition =new Vector3(7.634305f,0.0f,-542.6022f);
		}
		ShowPopUp.HasClicked = false;
	}
	
	void OnPress(bool isPressed)
	{
		if (myCameraController != null)
		{
			myCameraController.OnPress(isPressed);
		}
	}
	
	void OnDrag (Vector2 delta)
	{
		if (myCameraController != null)
		{
			myCameraController.OnDrag(delta);
		}
	}
} // End of Class GUI_PM_Button_Real
