/*
 * Deactivates myAwall recursively on the first click after each enable. OnEnable resets this
 * one-shot guard.
 */
using UnityEngine;

public class GUI_PM_Show_Heart : MonoBehaviour 
{
	bool myHasClicked = false;
	public GameObject myAwall;
	void OnEnable()
	{
		myHasClicked = false;
	}
	void OnClick()
	{
		if ( myHasClicked )
		{
			return;
		}
		myHasClicked = true;
		myAwall.SetActiveRecursively( false );
	}
}
