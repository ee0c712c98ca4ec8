/*
 * Moves this object in with a 0.3 second tween, then slides it back out and deactivates it once a
 * score update reaches half the win target. The tween is kept after completion so it can be played
 * backwards.
 */
using UnityEngine;

public class EndAnimWhenHalfTagetScore : MonoBehaviour {

    bool myAnimationIsPlaying = false;
    int myTarget;
    Tween myTween;

    void Awake()
    {
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_UPDATE_SCORE);
        myTween = Go.to(transform, 0.3f, new TweenConfig().setUpdateType(UpdateType.Update).onComplete(OnTweenComplete).localPosition(new Vector3(2.332945f, 0, -3.018147f), false));
        myTween.autoRemoveOnComplete = false;
    }

    void OnDestroy()
    {
        myTween.destroy();
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_UPDATE_SCORE);
    }

    void Start()
    {
        // Integer division, so a target of 1001 gives 500.
        myTarget = MainSingleton.GetInstance().WinCondition.WinConditionTargetScore / 2 ;
    }

    void OnTweenComplete(AbstractTween aTween)
    {
        // Only the reversed run deactivates the object.
        if (aTween.isReversed)
        {
            gameObject.SetActiveRecursively(false);
        }
    }

    void RecieveMessage(EventMessage aMessage)
    {
        if (aMessage.PMMessageType == PMMessageType.PM_GAME_UPDATE_SCORE &&
            (int)aMessage.UserData >= myTarget)
        {
            myTween.playBackwards();
        }

    }
}
