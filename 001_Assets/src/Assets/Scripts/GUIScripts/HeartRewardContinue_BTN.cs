/*
 * Claims the FB_LOGGIN_HEARTS reward once per enable. It posts PM_ADD_HEARTS with that count and
 * index 2, then PM_MOVE_HEARTS with data for hearts flying out from myFromTransform, then
 * PM_HIDE_POP_UP.
 */
using UnityEngine;

public class HeartRewardContinue_BTN : MonoBehaviour {
	
	private bool myHasClicked;
	public Transform myFromTransform;
	private MovingCoinData myData;
	private HeartDataStruct myHeartDataStruct;
	
	private void Awake()
	{
		myHeartDataStruct = new HeartDataStruct();
		myData = new MovingCoinData();
		myData.myCount = PlayerPrefs.GetInt("FB_LOGGIN_HEARTS");
		myData.myStartScale = new Vector3(124, 118, 1);
		myData.myTargetScale = new Vector3(76, 72, 1);
		myData.myReverse = true;
	}
	
	private void OnEnable()
	{
        // The count is re-read on every enable, so the value currently stored in PlayerPrefs is
        // used rather than the one read in Awake.
        myHeartDataStruct.myCount = PlayerPrefs.GetInt("FB_LOGGIN_HEARTS");
		myData.myCount = myHeartDataStruct.myCount;
		myHasClicked = false;
	}
	
	
	private void OnClick()
	{
		// Blocks repeat clicks from granting the hearts again until the object is enabled anew.
		if (myHasClicked)
			return;
	
		myHasClicked = true;
		myData.myPosition = myFromTransform.position;
		myHeartDataStruct.myIndex = 2;
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_ADD_HEARTS, myHeartDataStruct);
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_MOVE_HEARTS, myData);
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_POP_UP);
	}

}	
