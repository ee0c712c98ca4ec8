using UnityEngine;

/*
 * Note: Add this script to the button that wants to send a Eventmessage to Postmaster
*/
public class MenuButton : MonoBehaviour {
	public PMMessageType myMessageType;

	//is called when the button is clicked.
	private void OnClick() {
		Postmaster.GetInstance().SendMessage(myMessageType);
	}
} // End of Class MenuButton
