/*
 * Closes the popup on the first click after each enable: it clears the shared ShowPopUp.HasClicked
 * flag, runs ScaleScreen.Deactivate and sends PM_HIDE_POP_UP.
 */
using UnityEngine;


public class AwallColseButton : MonoBehaviour {

    public ScaleScreen myScaleScreen;

    bool myHasClicked;

    void OnEnable()
    {
        myHasClicked = false;
    }

    void OnClick()
    {
        if (myHasClicked)
        {
            return;
        }

        myHasClicked = true;

        ShowPopUp.HasClicked = false;

        myScaleScreen.Deactivate();
        Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_POP_UP);
    }
}
