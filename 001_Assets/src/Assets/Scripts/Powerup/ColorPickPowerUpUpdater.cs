/*
 * Explodes a list of shapes one at a time, every 0.05 seconds of frame time, starting from index
 * 0. SetShapesToExplode must run before the first Update. When the list is empty it sends
 * PM_GAME_CHAIN_EXPLODED and destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;


public class ColorPickPowerUpUpdater : MonoBehaviour
{
	float myElapsedTimeToExplodeNext = 0.0f;

	List<GameObject> myShapesToExplode;

	void Awake ()
	{
		
	}
	
	public void SetShapesToExplode(List<GameObject> someShapes)
	{
		myShapesToExplode = someShapes;
	}

	// Update is called once per frame
	void Update ()
	{
		myElapsedTimeToExplodeNext += Time.deltaTime;
		if(myElapsedTimeToExplodeNext >= 0.05f)
		{
			myElapsedTimeToExplodeNext = 0.0f;
			
			if(myShapesToExplode.Count >0)
			{
				// A shape that was already destroyed is dropped without a sound and uses up that
				// tick.
				if(myShapesToExplode[0] == null)
				{
					myShapesToExplode.RemoveAt(0);
					return;
				}

				GameShape shape = myShapesToExplode[0].GetComponent<GameShape>();
				shape.RemovedByPowerUp = true;
				shape.AddToRemoveQueue();
	
				Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_COLOR_PICK_SHAPE_EXPLOSION);
				myShapesToExplode.RemoveAt(0);
			}
			else
			{
				Postmaster.GetInstance().SendMessage(PMMessageType.PM_GAME_CHAIN_EXPLODED);
				Destroy(this.gameObject);
			}	
		}
	}
}
