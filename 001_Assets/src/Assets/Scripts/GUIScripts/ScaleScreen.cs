/*
 * The base popup screen, which grows out of a tap point. Activate places it at the target and
 * tweens it to the camera's x and y centre while scaling it from almost nothing to its editor
 * scale. Deactivate tweens it back to the saved target while shrinking to zero. Subclasses
 * override the virtual Activate and Deactivate. A previous screen passed to Activate is shrunk to
 * zero and disabled once this screen's tween completes. OnDisableCallback fires when hiding
 * starts, and OnHasHidedCallback fires after Reset has disabled the object.
 */
using UnityEngine;

public class ScaleScreen : MonoBehaviour
{
    public Camera myCamera;

    protected Transform myTransform;
    /// <summary>
    /// Holds the start point of the last Activate; Deactivate tweens back to it, so the popup
    /// shrinks toward where it came from.
    /// </summary>
    protected Vector3 myTargerVec;
    protected Vector3 myScale;
    protected Vector3 myCenterPos;
    public float myMaxTimer = 0.2f;
    protected AbstractTween myTween;

    protected GameObject myDeactivateObj;

    protected System.Action<bool> myOnDeactivateCallback;
    protected System.Action<bool> myOnHasHidedCallback;

    private void Awake()
    {
        myTransform = transform;
        myCenterPos = myCamera.transform.position;
        myCenterPos.z = myTransform.position.z;
        myScale = myTransform.localScale;
        // The screen starts almost invisible, so the first Activate grows it from a point up to
        // myScale.
        myTransform.localScale = new Vector3(0.001f, 0.001f, 0.001f);

    }

    private void OnEnable()
    {
    }


    private void Reset(AbstractTween aTween)
    {
        myTransform.localScale = Vector3.zero;
        gameObject.SetActiveRecursively(false);
		
        if (OnHasHidedCallback != null)
            OnHasHidedCallback(false);
    }

    protected void DeactivateObj(AbstractTween aTween)
    {
        if (myDeactivateObj == null)
            return;

        myDeactivateObj.transform.localScale = Vector3.zero;
        myDeactivateObj.SetActiveRecursively(false);
        myDeactivateObj = null;
    }

    public virtual void Activate(Vector3 aTarget)
    {
        myTargerVec = aTarget;
        // Only x and y come from the target; z stays on the screen's own depth plane.
        myTargerVec.z = myCenterPos.z;
        myTransform.position = myTargerVec;

        TweenConfig config = new TweenConfig();
        config.position(myCenterPos, false);
        config.scale(myScale, false);
        
        config.setIterations(1, LoopType.None);
        config.propertyUpdateType = UpdateType.LateFrameRateIndependantNoDelay;

        myTween = Go.to(myTransform, myMaxTimer, config);
    }
	
	public virtual void Activate2(Vector3 aTarget)
    {
        myTargerVec = aTarget;
        myTargerVec.z = myCenterPos.z;
        myTransform.position = myTargerVec;
		// Activate2 sets myCenterPos.z to -1 for good, so later Activate and Deactivate calls also
		// use that depth.
		myCenterPos.z = -1f;
        TweenConfig config = new TweenConfig();
        config.position(myCenterPos, false);
        config.scale(myScale, false);
        
        config.setIterations(1, LoopType.None);
        config.propertyUpdateType = UpdateType.LateFrameRateIndependantNoDelay;

        myTween = Go.to(myTransform, myMaxTimer, config);
    }

    public virtual void Activate(Vector3 aTarget,GameObject aGameObject)
    {
        myTargerVec = aTarget;
        // The start z is 0.1 below the centre plane. After the start position is applied, x and y
        // are zeroed, so a later Deactivate shrinks toward x 0, y 0 at that z.
        myTargerVec.z = myCenterPos.z - 0.1f;
        myTransform.position = myTargerVec;

        TweenConfig config = new TweenConfig();
        config.position(myCenterPos, false);
        config.scale(myScale, false);
        config.setIterations(1, LoopType.None);
        config.propertyUpdateType = UpdateType.LateFrameRateIndependantNoDelay;

        if (aGameObject)
        {
            myTargerVec.x = 0;
            myTargerVec.y = 0;
            myDeactivateObj = aGameObject;
            config.onComplete(DeactivateObj);
        }


        myTween = Go.to(myTransform, myMaxTimer, config);
    }

    public virtual void Deactivate()
    {
        myTransform.position = myCenterPos;
        TweenConfig config = new TweenConfig();
        
        config.position(myTargerVec, false);
        config.scale(Vector3.zero, false);
        config.setIterations(1, LoopType.None);
        config.propertyUpdateType = UpdateType.LateFrameRateIndependantNoDelay;
        config.onComplete(Reset);
        // Called with false before the hide tween starts.
        if (OnDisableCallback != null)
            OnDisableCallback(false);

        myTween = Go.to(myTransform, myMaxTimer, config);
    }

    public System.Action<bool> OnDisableCallback
    {
        get { return myOnDeactivateCallback; }
        set
        {
            myOnDeactivateCallback = value;
        }
    }

    public System.Action<bool> OnHasHidedCallback
    {
        get { return myOnHasHidedCallback; }
        set
        {
            myOnHasHidedCallback = value;
        }
    }
}
