/*
 * Adds frame time until myDelayTime seconds have passed, then plays the state named
 * myAnimationState once and disables its own Update.
 */
using UnityEngine;

public class DelayAnimationScript : MonoBehaviour 
{
	public float myDelayTime = 0.3f;

	private float myDelayTimer = 0.0f;

	public string myAnimationState;

	private Animation myAnimation;

	void Awake()
	{
		myAnimation = animation;
	}

	void Update()
	{
		myDelayTimer += Time.deltaTime;

		if (myDelayTimer >= myDelayTime)
		{
			myAnimation.Play(myAnimationState);
			enabled = false;
		}
	}
}
