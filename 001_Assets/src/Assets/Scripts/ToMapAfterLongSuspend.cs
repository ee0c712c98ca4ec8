/*
 * Watches app pause and resume: a pause stores a timestamp, and a resume compares the elapsed
 * difference with mySeconds. After a longer gap it hides popups unless a heart tutorial case
 * holds, requests the sale presentation and, when in the world, pauses a running level and sends
 * PM_GO_TO_MAP. RecieveMessage applies the same gap check to the pause-button suspend message and
 * asks for the pause menu only when the gap is short.
 */
using UnityEngine;

public class ToMapAfterLongSuspend : MonoBehaviour
{


    int myTimeStamp;
    /// <summary>
    /// Threshold in the units returned by CustomUtility.GetTimeStamp; a gap must exceed it, not
    /// just equal it.
    /// </summary>
    int mySeconds = 259200;

    void Awake()
    {
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PAUSE_BUTTON_ON_SUSPEND);
    }

    void OnDestroy()
    {
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_PAUSE_BUTTON_ON_SUSPEND);
    }

    void RecieveMessage(EventMessage aMessage)
    {
        if (aMessage.PMMessageType == PMMessageType.PM_PAUSE_BUTTON_ON_SUSPEND)
        {
            if (PlayerPrefs.GetInt("Show_Intro") == 1)
            {
                return;
            }

            int timeStampNow = CustomUtility.GetTimeStamp();
            // Uses the timestamp from the last pause; before any pause it is 0, so diff is the
            // whole current timestamp.
            int diff = timeStampNow - myTimeStamp;

            // On a long gap this handler sends nothing; only a gap at or below mySeconds shows the
            // pause menu.
            if (diff > mySeconds)
            {
                if (RootSingleton.GetInstance().IsInWorld)
                {
                    return;
                }
            }
            else
            {
                Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_PAUSE_MENU);
                return;
            }
        }
    }


    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            myTimeStamp = CustomUtility.GetTimeStamp();
        }
        else
        {
            // Skipped while the intro is flagged, the navigation tutorial state is -1, or an
            // update is found, so none of these are interrupted.
            if (PlayerPrefs.GetInt("Show_Intro") == 1 || PlayerPrefs.GetInt("Navigation_Tutorial_State") == -1 ||
                CustomUtility.CheckIfThereIsAUpdate())
            {
                return;
            }

            int timeStampNow = CustomUtility.GetTimeStamp();
            int diff = timeStampNow - myTimeStamp;

            if (diff > mySeconds)
            {
                // PM_HIDE_POP_UP is skipped while the heart tutorial is on, or its state is 1 with
                // zero hearts, so open popups are left in place.
                if (RootSingleton.GetInstance().IsTutorialHeartOn == true
                    || (PlayerPrefs.GetInt("Heart_Tutorial_State") == 1 &&
                        PlayerPrefs.GetInt("Current_Number_Hearts") == 0))
                {
                    //Do nothing..
                }
                else
                {
                    Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_POP_UP);
                }

                Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_SALE_PRESENTATION);

                if (RootSingleton.GetInstance().IsInWorld)
                {
                    // Only a running level is paused; checking the flag keeps an already paused
                    // level from being paused again.
                    if (RootSingleton.GetInstance().IsInLevel && RootSingleton.GetInstance().LevelIsPaused == false)
                    {
                        RootSingleton.GetInstance().LevelIsPaused = true;
                        Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_TOPBAR_MENU);
                    }
                    Debug.Log("Sending GO_TO_MAP Message from ToMapAfterLongSuspend");
                    Postmaster.GetInstance().SendMessage(PMMessageType.PM_GO_TO_MAP);
                }
            }
        }
    }
}
