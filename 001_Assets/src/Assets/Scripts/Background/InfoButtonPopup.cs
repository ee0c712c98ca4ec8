/*
 * On click, opens the popup at this button's x and y, with z fixed at -22.
 */
using UnityEngine;

public class InfoButtonPopup : MonoBehaviour {
	public SettingPopup1 mySettingsPopup1;
	
	private Transform myTransform;
	
	private void Awake()
	{
		myTransform = transform;
	}
	
	private void OnClick(){
		
		mySettingsPopup1.ShowPopUp(new Vector3(myTransform.position.x,myTransform.position.y,-22.0f));
	}
}
