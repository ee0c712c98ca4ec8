using UnityEngine;

/*
 * Note: Add this script to the AudioButton that wants to send a Eventmessage to Postmaster and change the overlay
*/
public class AudioButton : MonoBehaviour
{ 
	public GameObject	myOverlay;														//The object that turns on / off
	public string		myPlayerPrefKey;												//The key to save / load
	public bool			myIsMusic = true;												//Control if the audio button is for Music or Sound
	
	private PMMessageType	myMessageType = PMMessageType.PM_MUTE_MUSIC;				//the messages to send
	
	private void Awake()
	{
		// A missing key is stored as 0, so the first OnEnable reads a defined state and sends the
		// unmuted message.
		if(!PlayerPrefs.HasKey(myPlayerPrefKey))
		{
			PlayerPrefs.SetInt(myPlayerPrefKey, 0);
			PlayerPrefs.Save();
		}
		
		// Awake runs before OnEnable, so the message type is settled before the first send.
		if(!myIsMusic)
		{
			myMessageType = PMMessageType.PM_MUTE_SOUND;
		}
	}
	//is called when the object is enabled.
	private void OnEnable() {
		// A stored 0 means unmuted: overlay hidden and false sent; any other value shows the
		// overlay and sends true.
		if(PlayerPrefs.GetInt(myPlayerPrefKey)==0)
		{
			myOverlay.active = false;
			
			Postmaster.GetInstance().SendMessage(myMessageType, false);
		}else{
			myOverlay.active = true;
			
			Postmaster.GetInstance().SendMessage(myMessageType, true);
		}
	}
	
	//is called when the button is clicked.
	private void OnClick() {
		if(PlayerPrefs.GetInt(myPlayerPrefKey)==0)
		{
			PlayerPrefs.SetInt(myPlayerPrefKey, 1);
			myOverlay.active = true;
			
			Postmaster.GetInstance().SendMessage(myMessageType, true);
		}else{
			PlayerPrefs.SetInt(myPlayerPrefKey, 0);
			myOverlay.active = false;
			
			Postmaster.GetInstance().SendMessage(myMessageType, false);
		}
		
		PlayerPrefs.Save();
	}
} // End of Class AudioButton
