/*
 * Shows a finger hint on the level-select step of the navigation tutorial, driven by the
 * Navigation_Tutorial_State pref. The first enable only hides the hint and removes it if the state
 * is past 2. On later enables, state 2 advances to 3, turns the level collider off and arms the
 * click, and any higher state removes the hint for good. A click then hides the hint and turns the
 * collider back on.
 */
using UnityEngine;

public class LevelSelectFingerTutorial : MonoBehaviour {

    public GameObject myFingerRoot;
    public GameObject myTutorialRoot;
    public SphereCollider myLevelCollider;
    bool myHasClicked;
    
    bool myOnce;

    void OnEnable()
    {
        if (myOnce == false)
        {
            myFingerRoot.SetActiveRecursively(false);
            myTutorialRoot.SetActiveRecursively(false);
            myHasClicked = true;
            myOnce = true;

            if (PlayerPrefs.GetInt("Navigation_Tutorial_State") > 2)
            {
                Destroy(myTutorialRoot);
                Destroy(myFingerRoot);
                enabled = false;
                myLevelCollider.enabled = true;
            }
            return;
        }

        if (PlayerPrefs.GetInt("Navigation_Tutorial_State") == 2)
        {
            PlayerPrefs.SetInt("Navigation_Tutorial_State", 3);
            // The level collider stays off until OnClick runs.
            myLevelCollider.enabled = false;
            myHasClicked = false;
        }
        else if (PlayerPrefs.GetInt("Navigation_Tutorial_State") > 2)
        {
            Destroy(myTutorialRoot);
            Destroy(myFingerRoot);
            enabled = false;
            myLevelCollider.enabled = true;
        }
        else
        {
            myFingerRoot.SetActiveRecursively(false);
            myTutorialRoot.SetActiveRecursively(false);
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
        myTutorialRoot.SetActiveRecursively(false);

        myLevelCollider.enabled = true;

        myHasClicked = true;

    }
}
