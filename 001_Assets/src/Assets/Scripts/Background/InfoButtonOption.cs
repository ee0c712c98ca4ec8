/*
 * On click, opens the settings popup at this button's world position with its description text.
 */
using UnityEngine;

public class InfoButtonOption : MonoBehaviour {
	public string myDescription;

	public SettingsPopup mySettingsPopup;
	private Transform myTransform;

	private void Awake()
	{
		myTransform = transform;
	}

	private void OnClick(){
		mySettingsPopup.ShowPopUp(myTransform.position, myDescription);
	}
}
