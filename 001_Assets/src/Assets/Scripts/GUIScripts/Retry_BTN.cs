/*
 * Handles one retry click per enable. When Completed_Level_Show_Shop is 1 it closes the restart
 * menu, shows the zoom button and hides the popup. Otherwise it posts PM_PLAY_HEART_ANIM with 3,
 * first flagging IsShowingTryAgain when no hearts remain.
 */
using UnityEngine;

public class Retry_BTN : MonoBehaviour 
{
    private bool hasClicked;

    private void OnEnable()
    {
        hasClicked = false;
    }

    private void OnClick()
    {
        if (hasClicked)
            return;

        hasClicked = true;
        if (PlayerPrefs.GetInt("Completed_Level_Show_Shop") == 1)
        {
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_MAIN_MENU_RESTART);
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_ZOOM_BUTTON, 1);		
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_POP_UP);
        }
        else
        {
            if (PlayerPrefs.GetInt("Current_Number_Hearts") == 0)
            {
                MainSingleton.GetInstance().IsShowingTryAgain = true;
            }

            Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_HEART_ANIM, 3);
        }
    }
}
