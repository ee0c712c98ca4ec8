/*
 * A one-shot button that sends its configured message through the Postmaster when clicked, and
 * ignores repeat clicks until it is re-enabled. A play button is re-armed when no hearts remain.
 */
using UnityEngine;

public class PupBackButton : MonoBehaviour
{
    public PMMessageType myEventMessage;
    public bool myIsPlayButton;

    private bool myHasClicked;

    /// <summary>
    /// Re-arms the click guard each time the button is shown again.
    /// </summary>
    void OnEnable()
    {
        myHasClicked = false;
    }

    void OnClick()
    {
		if (myHasClicked)
			return;
		myHasClicked = true;

        // With zero hearts, the play button stays clickable, so pressing it again resends the
        // message.
        if (myIsPlayButton && PlayerPrefs.GetInt("Current_Number_Hearts") == 0)
        {
			myHasClicked = false;
        }

        Postmaster.GetInstance().SendMessage(myEventMessage);
    }

}
