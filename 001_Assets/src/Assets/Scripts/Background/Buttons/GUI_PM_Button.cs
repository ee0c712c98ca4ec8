using UnityEngine;

/*
 * Note: Add this script to the button that wants to send a Eventmessage to Postmaster
*/
public class GUI_PM_Button : MonoBehaviour {
	public PMMessageType	myEventMessage;								//The Message that want to be send
	public bool				myIsPlayButton;								//UGLY - But i need it
	
	private bool			myHasClicked = false;


	//is called when the object is enabled.
	private void OnEnable() {
		myHasClicked = false;
	}

	//is called when the button is clicked.
	private void OnClick() 
	{
		// Clicks do nothing until the stored tutorial state is above 2; a missing key reads as 0.
		if(PlayerPrefs.GetInt("Navigation_Tutorial_State") > 2)
		{
			if(myHasClicked)
			{
				return;
			}
			
			myHasClicked = true;
			
			//UGLY - But i need it, cause button is disabled otherwise
			if(myIsPlayButton && PlayerPrefs.GetInt("Current_Number_Hearts") == 0)
			{
				// With zero hearts, the play button stays clickable because the flag is cleared
				// before sending.
				myHasClicked = false;
			}
			Postmaster.GetInstance().SendMessage(myEventMessage);
		}
	}
} // End of Class GUI_PM_Button
