/*
 * Fades a popup panel in and out instead of moving or scaling it. Awake pins the screen to the
 * camera's x and y. Both Activate overloads tween the myAlpha property from 0 to 1 with Go.to, and
 * Update copies myAlpha onto every widget of myPanel each frame, so the tween drives the visible
 * fade. Deactivate tweens myAlpha back to 0 over 0.2 seconds, and Reset then applies the final
 * alpha and disables the whole object.
 */
using UnityEngine;

public class FadeScreen : ScaleScreen
{
	public UIPanel myPanel;
    /// <summary>
    /// Go.to's floatProp finds this property by the string "myAlpha", so renaming it silently
    /// breaks the fade.
    /// </summary>
    public float myAlpha { get; set; }

    private void Awake()
    {
        myTransform = transform;
        myCenterPos = myCamera.transform.position;
        myCenterPos.z = myTransform.position.z;
    }

    private void Start()
    {
        // Every widget starts transparent, so nothing is visible before the first fade-in.
        for (int i = 0; i < myPanel.widgets.Count; ++i )
        {
            myPanel.widgets[i].alpha = 0;
        }
    }

	private void Update ()
    {
        for (int i = 0; i < myPanel.widgets.Count; ++i)
        {
            myPanel.widgets[i].alpha = myAlpha;
        }
	}

    public override void Activate(Vector3 aTarget)
    {
        myTransform.position = myCenterPos;

        TweenConfig config = new TweenConfig();
        // Resetting to 0 first makes each fade-in start from invisible, even if an earlier tween
        // stopped midway.
        myAlpha = 0;

        config.floatProp("myAlpha", 1, false);
        config.setEaseType(EaseType.EaseOutQuad);
        config.setIterations(1, LoopType.None);
        config.propertyUpdateType = UpdateType.LateFrameRateIndependantNoDelay;

        myTween = Go.to(this, myMaxTimer, config);
    }

    public override void Activate(Vector3 aTarget, GameObject aGameObject)
    {
        myTransform.position = myCenterPos;
        myAlpha = 0;
        TweenConfig config = new TweenConfig();

        config.floatProp("myAlpha", 1, false);
        config.setEaseType(EaseType.EaseOutQuad);
        config.setIterations(1, LoopType.None);
        config.propertyUpdateType = UpdateType.LateFrameRateIndependantNoDelay;

        // A previous screen is stored and hidden only when one is passed, and only after this
        // fade-in completes, so the old popup stays underneath until this one is opaque.
        if (aGameObject)
        {
            myDeactivateObj = aGameObject;
            config.onComplete(DeactivateObj);
        }

        myTween = Go.to(this, myMaxTimer, config);
    }

    public override void Deactivate()
    {
        myTransform.position = myCenterPos;
        TweenConfig config = new TweenConfig();

        config.floatProp("myAlpha", 0, false);
        config.setIterations(1, LoopType.None);
        config.propertyUpdateType = UpdateType.LateFrameRateIndependantNoDelay;
        config.onComplete(Reset);

        // Listeners are told right away, before the 0.2 second fade-out has run.
        if (OnDisableCallback != null)
            OnDisableCallback(false);

        myTween = Go.to(this, 0.2f, config);
    }

    private void Reset(AbstractTween aTween)
    {
        for (int i = 0; i < myPanel.widgets.Count; ++i)
        {
            // The final alpha is applied directly because Update stops running once the next line
            // deactivates the object.
            myPanel.widgets[i].alpha = myAlpha;
        }
        gameObject.SetActiveRecursively(false);
    }
}
