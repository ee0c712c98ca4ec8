/*
 * Deactivates myAwall and its children on the first click after each enable. Later clicks are
 * ignored until the object is enabled again.
 */
using UnityEngine;

public class GUI_PM_Hide_Heart : MonoBehaviour 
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
		Debug.Log( "GUI_PM_................." );
	}
}
