/*
 * Closes a scaled popup once per enable: the first click runs ScaleScreen.Deactivate and
 * reactivates the music, restore and login objects, and later clicks are ignored until OnEnable
 * clears the flag.
 */
using UnityEngine;


public class SettingsPopupCloseButton : MonoBehaviour
{
    public ScaleScreen myScaleScreen;

    bool myHasClicked;

    public GameObject myGameObjectMusic;
    public GameObject myGameObjectRestore;
    public GameObject myGameObjectLogIn;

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
        myScaleScreen.Deactivate();

        myGameObjectMusic.SetActiveRecursively(true);
        myGameObjectRestore.SetActiveRecursively(true);
        myGameObjectLogIn.SetActiveRecursively(true);
    }
}
