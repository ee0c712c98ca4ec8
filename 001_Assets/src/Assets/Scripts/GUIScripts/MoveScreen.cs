/*
 * A popup screen that slides in vertically instead of growing from the tapped point. Awake puts
 * the start position 3.749999 units below the camera centre, or above it when myMoveFromUp is set.
 * Both Activate overloads tween from that start to the centre with myEaseType. A previous screen
 * handed to Activate shrinks to zero over 0.2 seconds and is then disabled by DeactivateObj, at
 * the same time as this one slides in. Deactivate shrinks this screen to zero in place, and Reset
 * disables it.
 */
using UnityEngine;

public class MoveScreen : ScaleScreen
{
	public EaseType myEaseType = EaseType.EaseOutQuad;
	public bool myMoveFromUp;
	private Vector3 myMoveStart;
	private bool useScale;

	private void Awake()
	{
		myTransform = transform;
		myCenterPos = myCamera.transform.position;
		myCenterPos.z = myTransform.position.z;
		
		myMoveStart = myCenterPos;
		if (!myMoveFromUp)
		{
			myMoveStart.y = -3.749999f;
		}
		else
		{
			myMoveStart.y = 3.749999f;
		}
			
		// The editor scale is remembered here and restored on each Activate, because Deactivate
		// and Reset leave the scale at zero.
		myScale = myTransform.localScale;
	}
	
	public override void Activate(Vector3 aTarget)
    {
		myTransform.localScale = myScale;
		myTargerVec = myMoveStart;
        myTransform.position = myTargerVec;

        TweenConfig config = new TweenConfig();
        config.position(myCenterPos, false);
		config.setEaseType(myEaseType);
        config.setIterations(1, LoopType.None);
        config.propertyUpdateType = UpdateType.LateFrameRateIndependantNoDelay;

        myTween = Go.to(myTransform, myMaxTimer, config);
    }
	
	public override void Activate(Vector3 aTarget,GameObject aGameObject)
    {
		myTransform.localScale = myScale;
		myTargerVec = myMoveStart;
        myTransform.position = myTargerVec;

        TweenConfig config = new TweenConfig();
        config.position(myCenterPos, false);
		config.setEaseType(myEaseType);
        config.setIterations(1, LoopType.None);
        config.propertyUpdateType = UpdateType.LateFrameRateIndependantNoDelay;
		
		if (aGameObject)
		{
			myTargerVec.x = 0;
			myDeactivateObj = aGameObject;
			// Only the previous screen's shrink tween carries the onComplete, so DeactivateObj
			// runs when the old popup finishes shrinking, whatever this screen's slide is doing.
			TweenConfig config2 = new TweenConfig();
			config2.scale(new Vector3(0,0,0), false);
			config2.setEaseType(EaseType.linear);
        	config2.setIterations(1, LoopType.None);
        	config2.propertyUpdateType = UpdateType.LateFrameRateIndependantNoDelay;
			config2.onComplete(DeactivateObj);
			Go.to(aGameObject.transform, 0.2f, config2);
		}
        myTween = Go.to(myTransform, myMaxTimer, config);
    }

    public override void Deactivate()
    {
        myTransform.position = myCenterPos;
        TweenConfig config = new TweenConfig();
        
		config.scale(Vector3.zero, false);
        config.setIterations(1, LoopType.None);
        config.propertyUpdateType = UpdateType.LateFrameRateIndependantNoDelay;
        config.onComplete(Reset);
		if (OnDisableCallback != null)
			OnDisableCallback(false);
        myTween = Go.to(myTransform, 0.2f, config);
    }

    private void Reset(AbstractTween aTween)
    {
        myTransform.localScale = Vector3.zero;
        gameObject.SetActiveRecursively(false);
    }
	
	protected void DeactivateObj(AbstractTween aTween)
	{
		if (myDeactivateObj == null)
			return;
		
		myDeactivateObj.transform.localScale = Vector3.zero;
		myDeactivateObj.SetActiveRecursively(false);
		myDeactivateObj = null;
	}
}
