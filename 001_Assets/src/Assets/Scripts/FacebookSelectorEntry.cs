/*
 * Holds one friend row's user, name label and checkbox. OnActivate records a checkbox change,
 * while OnActivateCheckBox also updates the box itself.
 */
using UnityEngine;

public class FacebookSelectorEntry : MonoBehaviour 
{
	public Facebook_User myFacebookUser;
	public bool myIsChecked;
	public UICheckbox myCheckBox;
	public UILabel myNameLabel;

	public void OnActivate(bool activeState)
	{
		myIsChecked = activeState;
	}

	public void OnActivateCheckBox(bool activeState)
	{
		myIsChecked = activeState;
		myCheckBox.isChecked = activeState;
	}
}
