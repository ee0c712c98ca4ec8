/*
 * Slows game time to a fifth by setting Time.timeScale to 0.2, then announces slow motion and
 * plays its sound.
 */
using UnityEngine;

public class SlowmoPowerUp : PowerUp
{
	void Awake () 
	{
	}

	void OnDestroy()
	{	
	}


	#region Overiden
	public override void Execute()
	{
		Time.timeScale = 0.2f;
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_PUP_SLOWMO_ACTIVATED);
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_SLOW_MOTION);
	}
	#endregion
}
