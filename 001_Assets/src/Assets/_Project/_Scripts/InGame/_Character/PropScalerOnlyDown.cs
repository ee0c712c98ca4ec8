/*
 * Shrinks its object to zero scale over 0.3 seconds after BeginScaleDown, then destroys it once
 * the tween has disabled itself; DestroyNow skips the shrink.
 */
using UnityEngine;

public class PropScalerOnlyDown : MonoBehaviour 
{
	private TweenScale myTweenScale;
	private bool myScaleDown;
	
	void Awake()
	{
		myTweenScale = TweenScale.Begin(gameObject, 0.3f, new Vector3(0,0,0));
		// Disabled right away so nothing shrinks until BeginScaleDown plays it.
		myTweenScale.enabled = false;
	}
	
	void Update()
	{
		if (myScaleDown)
		{
			if (!myTweenScale.enabled)
			{
				myScaleDown = false;	
				GameObject.Destroy(gameObject);
			}		
		}	
	}
	
	public void BeginScaleDown()
	{
		myTweenScale.Play(true);
		myScaleDown = true;		
	}
	
	public void DestroyNow()
	{
		GameObject.Destroy(gameObject);
	}
}
