/*
 * Lays out the listed amulets' parent objects each time this object is enabled: the first two in a
 * top row and the rest in a second row 400 units lower.
 */
using UnityEngine;
using System.Collections.Generic;

public class AmuletListController : MonoBehaviour 
{
	public List<AmuletInApp> myAmuletInApp;
	
	void OnEnable()
	{
		Vector3 pos = Vector3.zero;
		
		int count = 0;
		
		for (int i = 0; i < myAmuletInApp.Count; i += 1)
		{
			if (count == 0)	//position 1
			{
				pos.y = 0f;
				pos.x = -225;
			}	
			else if (count == 1)	//position 2
			{
				pos.y = 0f;
				pos.x = 75f;
			}
			else if (count == 2)
			{
				pos.y = -400f;
				pos.x = -525f;
			}
			else
			{
				// From the third amulet on, each steps 300 right of -525, so the fourth lands at
				// -225 and the fifth at 75.
				pos.y = -400f;
				pos.x += 300f;
			}
			
			myAmuletInApp[i].transform.parent.localPosition = pos;
			
			count++;
		}
	}
}
