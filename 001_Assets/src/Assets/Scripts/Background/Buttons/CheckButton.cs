using UnityEngine;

/*
 * Note: Add this script to the button that wants to toggle a saved setting
*/
public class CheckButton : MonoBehaviour
{ 
	public GameObject		myActive;				//The object that turns on / off
	public GameObject		myDeactive;				//The object that turns on / off
	public string			myPlayerPrefKey;		//The key to save / load
	
	void Awake()
	{
		// A missing key defaults to 1 here, so the setting starts switched on.
		if(!PlayerPrefs.HasKey(myPlayerPrefKey))
		{
			PlayerPrefs.SetInt(myPlayerPrefKey, 1);
			PlayerPrefs.Save();
		}
	}
	//is called when the object is enabled.
	private void OnEnable() {
		// myActive and myDeactive always show opposite states; a stored 0 shows only myDeactive.
		if(PlayerPrefs.GetInt(myPlayerPrefKey)==0)
		{
			myActive.active = false;
			myDeactive.active = true;
		}else{
			myActive.active = true;
			myDeactive.active = false;
		}
	}
	
	//is called when the button is clicked.
	private void OnClick() {
		if(PlayerPrefs.GetInt(myPlayerPrefKey)==0)
		{
			PlayerPrefs.SetInt(myPlayerPrefKey, 1);
			myActive.active = true;
			myDeactive.active = false;
		}else{
			PlayerPrefs.SetInt(myPlayerPrefKey, 0);
			myActive.active = false;
			myDeactive.active = true;
		}
		
		PlayerPrefs.Save();
	}
} // End of Class CheckButton
