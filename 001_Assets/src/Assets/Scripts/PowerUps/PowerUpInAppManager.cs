using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the in-app offers for power-ups. It registers itself in RootSingleton and starts hidden.
/// ShowPowerUp hands the clicked button to the matching offer and hides the other offers.
/// </summary>
public class PowerUpInAppManager : MonoBehaviour
{
    public GameObject myExitButton;
    public List<PowerUpInApp> myPowerUps;
    public GameObject myTutorialObj;

    private PowerUpButton myCurrentButton;

    void Awake()
    {
        RootSingleton.GetInstance().PowerUpInAppManager = this;
        gameObject.SetActiveRecursively(false);
    }


    /// <summary>
    /// Tutorial mode hides the exit button, and normal mode hides the tutorial object.
    /// </summary>
    public void ShowPowerUp(PowerUpButton aButton, bool isTutorial)
    {
        myCurrentButton = aButton;

		if(isTutorial)
		{
			myExitButton.SetActiveRecursively(false);
		}
		else
		{
			myTutorialObj.SetActiveRecursively(false);
		}
		
		// Enum values are shifted down by one, so a power-up whose enum value is 1 maps to offer
		// index 0 and value 2 to index 1.
		int aID = (int)aButton.myID-1;

		for (int i = 0; i < myPowerUps.Count; i++)
        {
            if (aID == i)
			{
				if (isTutorial)
				{
					myPowerUps[i].StartTutorial();
				}

                myPowerUps[i].SetButton(aButton);
			}
            else
			{
                myPowerUps[i].gameObject.SetActiveRecursively(false);
			}
        }
    }
}
