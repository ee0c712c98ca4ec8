/*
 * Slides a tip panel from local y 585 down to y 0, holds it for 7 seconds, then slides it back up
 * and disables it. Activate starts the first tween, OnTweenComplete chains the return tween, and
 * that tween's completion calls Reset. On the first LateUpdate the panel is parked at the start
 * point, its parent's UIAnchor is disabled and the object hides itself, so the anchor no longer
 * sets the positions the tweens apply.
 */
using UnityEngine;

public class KeyTipScreen : MonoBehaviour 
{
	public float myMaxTimer = 0.2f;
    private Transform myTransform;
    private Vector3 myFromVec;
	private Vector3 myCenterPos;
	private AbstractTween myTween;
	private Vector3 myMoveStart;
	private bool useScale;
	private bool myRemoveAchor = true;
    
	
	
	private void Awake()
	{
		myTransform = transform;
		// The editor x and z are kept but y is forced to 0; myFromVec is the same point at y 585.
		myCenterPos = myTransform.localPosition;
		myCenterPos.y = 0;
		myFromVec = myCenterPos;
		myFromVec.y = 585;
	}
	
	private void LateUpdate()
	{
		if (myRemoveAchor)
		{
			myTransform.localPosition = myFromVec;
			myTransform.parent.gameObject.GetComponent<UIAnchor>().enabled = false;
			gameObject.SetActiveRecursively(false);
			myRemoveAchor = false;
		}
		
	}
	
	public void Activate()
    {
		myTransform.localPosition = myFromVec;
        TweenConfig config = new TweenConfig();
        config.localPosition(myCenterPos, false);
        config.setIterations(1, LoopType.None);
        config.propertyUpdateType = UpdateType.LateFrameRateIndependantNoDelay;
		config.onComplete(OnTweenComplete);
		config.setEaseType(EaseType.easingFunction);
	
        Go.to(myTransform, myMaxTimer, config);
    }
	
	private void OnTweenComplete(AbstractTween aTween)
	{
		myTransform.localPosition = myCenterPos;
        TweenConfig config = new TweenConfig();
        config.localPosition(myFromVec, false);
        config.setIterations(1, LoopType.None);
        config.propertyUpdateType = UpdateType.LateFrameRateIndependantNoDelay;
		config.setDelay(7);
		config.setEaseType(EaseType.easingFunctionInBack);
		
		config.onComplete(Reset);
	
        Go.to(myTransform, myMaxTimer, config);
	}
	
    private void Reset(AbstractTween aTween)
    {
        myTransform.localPosition = myFromVec;
        gameObject.SetActiveRecursively(false);
    }
}
