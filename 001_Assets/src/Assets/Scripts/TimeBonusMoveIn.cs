/*
 * Animates a sprite: Activate schedules StartTween 1.5 seconds later, which shows the sprite at
 * the world origin, grows it, and after a further second shrinks it onto myPieTransform's
 * position; MoveOut slides it sideways.
 */
using UnityEngine;

public class TimeBonusMoveIn : MonoBehaviour
{
    public Transform myPieTransform;

    private UISprite mySprite;

    Transform myTransform;

    void Awake()
    {
        myTransform = transform;
        mySprite = GetComponent<UISprite>();
    }

    void OnEnable()
    {
        // Hidden on enable so nothing shows during the 1.5-second wait.
        mySprite.enabled = false;
    }

    public void Activate()
    {
        Invoke("StartTween", 1.5f);
    }

    void StartTween()
    {
        mySprite.enabled = true;
        myTransform.position = Vector3.zero;
        myTransform.localScale = new Vector3(0.001f,0.001f,1);

        Go.to(myTransform, 0.3f, new TweenConfig().
            setUpdateType(UpdateType.Normal).
            setEaseType(EaseType.ExpoOut).
            scale(new Vector3(70f, 103f, 1.0f), false));

        // Starts together with the grow tween but waits 1 second, so the 0.3-second grow has
        // finished before this move and shrink begin.
        Go.to(myTransform, 0.5f, new TweenConfig().
            setUpdateType(UpdateType.Normal).
            setDelay(1f).
            setEaseType(EaseType.ExpoOut).
            position(myPieTransform.position, false).
            scale(new Vector3(23f, 34f, 1.0f), false));
    }

    public void MoveOut()
    {
        // The true flag makes this relative, so the sprite moves 260 units along x from wherever
        // it is.
        Go.to(myTransform, 0.3f, new TweenConfig().
            setUpdateType(UpdateType.Normal).
            setEaseType(EaseType.ExpoOut).
            localPosition(new Vector3(260f, 0.0f, 0.0f),true));
    }
}
