/*
 * Restart-hide button. If the camera wasn't moving at the last Update, it hides the pop-up unless
 * the player has zero hearts and the shop flag is zero. It then sends the restart-menu hide
 * message.
 */
using UnityEngine;

public class GUI_PM_Button_RestartHide : MonoBehaviour {
	
	bool myCameraIsBlocking = false;
	
	// Update is called once per frame
	void Update () {
		myCameraIsBlocking = RootSingleton.GetInstance().GameCameraIsMoving;
	}
	
	void OnClick()
	{
		if ( myCameraIsBlocking )
		{
			myCameraIsBlocking = false;
			return;
		}
        if ( !( PlayerPrefs.GetInt("Current_Number_Hearts") == 0 && PlayerPrefs.GetInt("Completed_Level_Show_Shop") == 0 ) )
        {
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_POP_UP);
        }
		Postmaster.GetInstance().SendMessage( PMMessageType.PM_HIDE_MAIN_MENU_RESTART );
	}
}
