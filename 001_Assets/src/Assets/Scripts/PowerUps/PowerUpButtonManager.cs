/*
 * Registers itself in RootSingleton and, on request, has each listed power-up button consume one
 * charge if it is owned and active.
 */
using System.Collections.Generic;
using UnityEngine;

public class PowerUpButtonManager : MonoBehaviour
{
    public List<PowerUpButton> myList;

	void Awake()
	{
		RootSingleton.GetInstance().PowerUpButtonManager = this;
	}

	public void CheckActivePowerUps()
	{
		for (int i = 0; i < myList.Count; i++)
		{
			myList[i].CheckIfUsingPowerUp();
		}
	}
}
