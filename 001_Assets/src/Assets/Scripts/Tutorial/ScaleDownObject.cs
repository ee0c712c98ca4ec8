/*
 * Shrinks this transform to zero in 0.3 seconds when TakenAllShapes is called, first stopping the
 * Animation component if myStopAnimation is set; the tween is created paused in Awake.
 */
using UnityEngine;

public class ScaleDownObject : MonoBehaviour
{
    Tween myTween;

    public bool myStopAnimation = true;

    void Awake()
    {
        myTween = Go.to(transform, 0.3f, new TweenConfig().
            scale(new Vector3(0,0,0),false).
            setIterations(1,LoopType.None).
            startPaused().
            setUpdateType(UpdateType.Normal));
    }

    void TakenAllShapes()
    {
        if (myStopAnimation == true)
        {
            animation.Stop();
        }
        myTween.play();
    }
}
