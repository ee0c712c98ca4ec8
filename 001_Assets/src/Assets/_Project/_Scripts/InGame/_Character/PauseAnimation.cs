/*
 * Freezes the named clip by setting its speed to 0 and restores speed 1 when disabled.
 */
using UnityEngine;

public class PauseAnimation : MonoBehaviour 
{

	public string myAnimationName;
	
	void OnDisable()
	{		
		animation[myAnimationName].speed = 1;
	}
		
	public void PauseTheAnimation()
	{
		animation[myAnimationName].speed= 0;	
	}
}
