/*
 * Controls this object on the press-play step of the navigation tutorial: the first enable hides
 * it, and later enables advance state 3 to 4 and leave it shown, destroy it past 3, or hide it
 * otherwise.
 */
using UnityEngine;

public class PressPlayFingerTutorial : MonoBehaviour 
{
    bool myOnce;

	void OnEnable()
	{
	    if (myOnce == false)
	    {
	        gameObject.SetActiveRecursively(false);
	        myOnce = true;

	        if (PlayerPrefs.GetInt("Navigation_Tutorial_State") > 3)
	        {
	            Destroy(gameObject);
	        }
	        return;
	    }

        if (PlayerPrefs.GetInt("Navigation_Tutorial_State") == 3)
        {
            PlayerPrefs.SetInt("Navigation_Tutorial_State", 4);
        }
        else if (PlayerPrefs.GetInt("Navigation_Tutorial_State") > 3)
        {
            Destroy(gameObject);
        }
        else
        {
            gameObject.SetActiveRecursively(false);
        }
	}
}
