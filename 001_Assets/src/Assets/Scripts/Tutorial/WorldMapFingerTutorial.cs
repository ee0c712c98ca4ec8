/*
 * Shows a finger hint when Navigation_Tutorial_State is 1, advancing the state to 2 on that
 * enable, and hides it on the first click; in any other state the hint is hidden and clicks are
 * ignored.
 */
using UnityEngine;

public class WorldMapFingerTutorial : MonoBehaviour 
{
    public GameObject myFingerRoot;

    bool myHasClicked;

    void OnEnable()
    {
        if (PlayerPrefs.GetInt("Navigation_Tutorial_State") == 1)
        {
            PlayerPrefs.SetInt("Navigation_Tutorial_State",2);
            myHasClicked = false;
        }
        else
        {
            myFingerRoot.SetActiveRecursively(false);
            myHasClicked = true;
        }
    }

    void OnClick()
    {
        if (myHasClicked)
        {
            return;
        }

        myFingerRoot.SetActiveRecursively(false);

        myHasClicked = true;
    }
}
