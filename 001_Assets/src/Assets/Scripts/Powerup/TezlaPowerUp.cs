/*
 * Marks its own shape with the Tezla trigger particle system and spawns the manager's
 * myTezlaSpawner prefab at its position and rotation. It then calls StartCollectDestroyedShapes
 * with 1.0 and its position, and plays its sound.
 */
using UnityEngine;

public class TezlaPowerUp : PowerUp
{
	#region Initialization
	void Awake()
	{
		
	}
	
	void OnDestroy()
	{
		
	}
	
	#endregion
	
	#region Overriden

	public override void Execute()
	{
		gameObject.GetComponent<GameShape>().ParticleSystemType = SYSTEM_TYPE.ST_TEZLA_TRIGGER;
		Instantiate(MainSingleton.GetInstance().PowerUpManager.myTezlaSpawner, transform.position, transform.rotation);
		MainSingleton.GetInstance().ShapeContainer.StartCollectDestroyedShapes(1.0f, this.transform.position);
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_CHAIN_POWER_UP_3);
	}

	#endregion
}
