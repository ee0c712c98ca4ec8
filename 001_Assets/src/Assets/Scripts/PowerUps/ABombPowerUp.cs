/*
 * Clears the board in one go. Execute queues every active, non-package shape for removal and takes
 * packages out of the container directly. It then broadcasts that the A-bomb was activated, plays
 * its sound and destroys itself. The object is also destroyed when the done message arrives.
 */
using System.Collections.Generic;
using UnityEngine;

public class ABombPowerUp : PowerUp
	{
	void Awake()
		{
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PUP_ABOMB_DONE);
		}

	void OnDestroy()
		{
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_PUP_ABOMB_DONE);
		}

    public override void Execute()
    {

     List<GameObject> activeShapesList = MainSingleton.GetInstance().ShapeContainer.GetActiveShapes;
        int sizeToCheck = activeShapesList.Count;
        // The loop walks backwards and skips null entries, so removing list entries during the
        // loop would not shift the entries still to be visited.
        for (int i = sizeToCheck - 1; i >= 0; i--)
        {
            if (activeShapesList[i] == null)
            {
                continue;
            }

          GameShape otherShape = activeShapesList[i].GetComponent<GameShape>();

          if(!otherShape.IsPackage)
            {
            activeShapesList[i].GetComponent<GameShape>().AddToRemoveQueue();
            }
            else
            {
             // Packages are taken out of the container without being queued, so they never go
             // through Die.
             MainSingleton.GetInstance().ShapeContainer.RemoveGameShape( activeShapesList[i]);
            }
        }

     Postmaster.GetInstance().SendMessage(PMMessageType.PM_PUP_ABOMB_ACTIVATED);

     Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_ABOMB);
     Destroy(gameObject);
    }

    public void RecieveMessage(EventMessage aMessage)
		{
		if(aMessage.PMMessageType == PMMessageType.PM_PUP_ABOMB_DONE)
			{
			Destroy(gameObject);
			}
		}
	}
