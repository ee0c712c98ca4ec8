/*
 * Detonates at the power-up's position and plays particle system 16 at z -0.35. It queues for
 * removal every active shape whose centre lies within myExplosionRadius plus 0.3 of the bomb. It
 * then calls StartCollectDestroyedShapes with 0.2 and the bomb position, and plays a sound.
 */
using UnityEngine;
using System.Collections.Generic;


public class ExplosivePowerUp : PowerUp
{
	public float myExplosionRadius = 1.0f;
	
	#region Overiden
	public override void Execute()
	{
		Vector3 lPosition = transform.position;
		lPosition.z = -0.35f;
		MainSingleton.GetInstance().ParticleSystemFactory.ExecuteSystemAt(lPosition, 16);

		List<GameObject> shapesToCheck = MainSingleton.GetInstance().ShapeContainer.GetActiveShapes;

		for(int x = shapesToCheck.Count - 1; x>= 0; x--)
		{
			if(shapesToCheck[x] == null)
			{
				continue;
			}

			Vector3 posShape = shapesToCheck[x].transform.position;
			Vector3 posBomb = transform.position;
			bool shouldExplode = bSphereTest(posShape, posBomb);
			if(shouldExplode == true)
			{
				GameShape gameShape = shapesToCheck[x].GetComponent<GameShape>();
				gameShape.RemovedByPowerUp = true;
				gameShape.AddToRemoveQueue();
			}
		}
		
		MainSingleton.GetInstance().ShapeContainer.StartCollectDestroyedShapes(0.2f, this.transform.position);
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_CHAIN_POWER_UP_1);
	}
	#endregion

	private void OnDrawGizmos()
	{
		Gizmos.DrawSphere(this.transform.position, myExplosionRadius);
	}

	/// <summary>
	/// Compares squared distance with squared radius, so no square root is needed, and z counts
	/// too; radius 1.0 gives r 1.3, so shapes within 1.69 squared units, that is 1.3 units,
	/// explode.
	/// </summary>
	bool bSphereTest(Vector3 pos1, Vector3 pos2)
	{
		Vector3 diff = pos1 - pos2;
		float dist = ((diff.x*diff.x + diff.y*diff.y + diff.z*diff.z));
		float r = myExplosionRadius + 0.3f;
		bool return_val = false;
		if(dist <= r*r)
		{
			return_val = true;
		}
		return return_val;
	}
}
