/*
 * On enable, hides every info object, then shows the one at the stored tutorial index unless that
 * index is negative.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChainPowerUpPresentation : MonoBehaviour 
{
	public List<GameObject> myInfos;
			
	void OnEnable()
	{
		for (int i = 0; i < myInfos.Count; i++)
		{
			myInfos[i].SetActiveRecursively(false);	
		}
		
		int type = PlayerPrefs.GetInt("ChainTutorial_To_Show");
		
		if (type > -1)
		{
			// A missing key reads as 0 and shows the first entry.
			myInfos[type].SetActiveRecursively(true);			
		}		
	}
}
