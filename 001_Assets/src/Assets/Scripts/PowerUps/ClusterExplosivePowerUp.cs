using System;
using System.Collections.Generic;
using UnityEngine;

public class ClusterExplosivePowerUp : PowerUp
	{
	public float myExplosionRadius = 1.0f;
	public int myNrOfProjectiles = 2;
	public bool myIsTutorial;
	
	public override void Execute()
		{
		// Explode immediately
		Vector3 explosionPos = transform.position;
		explosionPos.z = -0.35f;
		MainSingleton.GetInstance().ParticleSystemFactory.ExecuteSystemAt(explosionPos, 4);

		List<GameObject> activeShapesList = MainSingleton.GetInstance().ShapeContainer.GetActiveShapes;
		int sizeToCheck = activeShapesList.Count;
		// Runs backwards over the shared list; null entries are skipped.
		for(int i = sizeToCheck - 1; i >= 0; i--)
			{
			if(activeShapesList[i] == null)
				{
				continue;
				}
			
			Vector3 posA = activeShapesList[i].transform.position;
			Vector3 posB = transform.position;
			Vector3 dist = posA - posB;
	
			// We check if the grenade should explode this shape
				if(dist.magnitude <= myExplosionRadius)
				{
				GameShape shape = activeShapesList[i].GetComponent<GameShape>();

				shape.RemovedByPowerUp = true;
				shape.AddToRemoveQueue();
				}
			}

		//Launch the cluster projectiles
		myNrOfProjectiles = 2;
		// The projectiles are 360/count degrees apart, starting one step round: for 2 the
		// directions are (-1,0) and (1,0).
		float angle = 360f / myNrOfProjectiles;
		angle *= Mathf.Deg2Rad;
		Vector3 position = new Vector3(0.0f, 0.0f, 0.0f);
		float radius = 1.0f;
		for(int i = 0; i < myNrOfProjectiles; i++)
			{
			float pos_i_x = position.x + radius * Mathf.Cos(angle * (i + 1));
			float pos_i_y = position.y + radius * Mathf.Sin(angle * (i + 1));
			Vector3 newPos = new Vector3(pos_i_x, pos_i_y, 0.0f);
			newPos.Normalize();
			GameObject grenade = (GameObject)Instantiate(MainSingleton.GetInstance().PowerUpManager.myClusterProjectile);

			// If it is a tutorial, we need to tweak the collider so it can hit shapes above 
			if(myIsTutorial)
				{
				grenade.GetComponent<BoxCollider>().size = new Vector3(1.0f, 4.0f, 1.0f);
				}

			// Scaled by the sound volume, so muted sound also silences the projectiles; needs the
			// MusicManager to be registered.
			grenade.audio.volume *= RootSingleton.GetInstance().MusicManager.mySoundVolume;
			grenade.transform.position = transform.position;
			if(myNrOfProjectiles == 4)
				grenade.GetComponent<ClusterProjectile>().Launch(newPos, 11);
			else
				grenade.GetComponent<ClusterProjectile>().Launch(newPos, 5);
			}
	
		// We start a coroutine in ShapeContainer to check if the shapes is able to fall or not. We will start it delayed to let particles etc
		MainSingleton.GetInstance().ShapeContainer.StartCollectDestroyedShapes(1.0f, transform.position);

		if (myNrOfProjectiles == 2)
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_CHAIN_POWER_UP_2);
		else if (myNrOfProjectiles == 4)
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_CHAIN_POWER_UP_4);
		}
		
	public int NrOfProjectiles 
		{
		set{myNrOfProjectiles = value;}
		}
	}
