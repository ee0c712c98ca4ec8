/*
 * On click, has the linked sync message screen show the most recently reported sync error.
 */
using UnityEngine;

public class FacebookShowSyncMessageScreen : MonoBehaviour 
{
	public FacebookSyncMessageManager mySyncScreen;
	void Start () 
	{
	
	}
	
	void OnClick()
	{
		Debug.Log("Activating FacebookShowSyncMessageScreen");
		mySyncScreen.ShowScreenWithLatestError();
	}
}
