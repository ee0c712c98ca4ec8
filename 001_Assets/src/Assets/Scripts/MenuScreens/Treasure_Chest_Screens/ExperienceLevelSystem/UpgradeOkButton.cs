/*
 * Hides the manager's upgrade frame on the first click after each enable and ignores later clicks.
 */
using UnityEngine;

public class UpgradeOkButton : MonoBehaviour {
	public ExpLevelUpMenuManager myExpLevelManager;
	private bool myHasClicked;
	
	void OnEnable()
	{
		myHasClicked = false;
	}
	
	void OnClick()
	{
		if (myHasClicked) {
			return;
		}
		myHasClicked = true;
		myExpLevelManager.HideUpgradeFrame();
	}
}
