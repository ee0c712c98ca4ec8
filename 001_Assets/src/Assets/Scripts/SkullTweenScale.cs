/*
 * Pulses the alpha of the shared material's _Color between 0 and 1: a paused 0.25-second tween
 * drives myColor, Update copies it to the material every frame, and the completion handler flips
 * the direction, so the tween ping-pongs while the object is enabled.
 */
using UnityEngine;

public class SkullTweenScale : MonoBehaviour 
{
    private Tween mySkullTween;
    private Renderer myRenderer;

    public Vector4 myColor { get; set; }

    void Awake()
    {
        myColor = new Vector4(1,1,1, 0);
        myRenderer = renderer;
        // Writing to sharedMaterial changes every renderer that uses this material, not just this
        // one.
        myRenderer.sharedMaterial.SetVector("_Color", myColor);
        
        mySkullTween = Go.to(this, 0.25f, new TweenConfig().
            setUpdateType(UpdateType.Normal).
            vector4Prop("myColor", Vector4.one, false).
            onComplete(OnTweenComplete).
            startPaused());

        // The tween is kept after it completes so OnTweenComplete can replay it.
        mySkullTween.autoRemoveOnComplete = false;
    }

    void OnEnable()
    {
        mySkullTween.play();
    }

    void OnDisable()
    {
        mySkullTween.pause();
    }

    void Update()
    {
        myRenderer.sharedMaterial.SetVector("_Color", myColor);
    }

    void OnDestroy()
    {
        mySkullTween.destroy();
    }

    void OnTweenComplete(AbstractTween aTween)
    {
        if (aTween.isReversed == false)
        {
            mySkullTween.playBackwards();
        }
        else
        {
            mySkullTween.playForward();
        }
    }
}
