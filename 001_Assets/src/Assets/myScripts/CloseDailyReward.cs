/*
 * Forwards only the first click after each enable to the daily reward controller's CloseScreen.
 */
using UnityEngine;

public class CloseDailyReward : MonoBehaviour {
	
	public DailyRewardController myController;
	
	bool myIsClicked = false;
	
	void OnEnable()
	{
		myIsClicked = false;
	}
	
	void OnClick()
	{
		if (!myIsClicked)
		{
			myController.CloseScreen();
			myIsClicked = true;
		}
	}
}
