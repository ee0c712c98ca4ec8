/*
 * Dims the background behind popups. On each enable, a reusable timer tween waits 0.2 seconds,
 * then myAlphaTween plays forward and raises myAlpha from 0 to 0.5 over 0.1 seconds while Update
 * copies it onto myBGSprite. PM_HIDE_POP_UP plays the same tween backwards, and once myAlpha
 * reaches 0 Update resets the position and disables the object. PM_SKIP_POPUP_FADE pauses the wait
 * and disables the object at once. myStopHide lets one hide request pass without fading.
 */
using UnityEngine;

public class PopUpFade : MonoBehaviour 
{
	public UISprite myBGSprite;
	
	private bool myFadeUp;
	private bool myFadeDown;
    public float myInvokeTimer { get; set; }
    public float myAlpha { get; set; }
	private Tween myInvokeTween;
	private Tween myAlphaTween;

    public bool myStopHide { get; set; }

	private void Awake()
	{
		myStopHide = false;

        myInvokeTimer = 0;
		myInvokeTween = Go.to(this, 0.2f, new TweenConfig().floatProp("myInvokeTimer", 0.2f, false).setIterations(1, LoopType.None).onComplete(OnTweenComplete).setUpdateType(UpdateType.LateFrameRateIndependantNoDelay));
		// Both tweens are kept after completing, so they can be restarted or replayed on every
		// enable and hide.
		myInvokeTween.autoRemoveOnComplete = false;
		
        myAlpha = 0;
		myAlphaTween = Go.to(this, 0.1f, new TweenConfig().floatProp("myAlpha", 0.5f, false).setIterations(1, LoopType.None).setUpdateType(UpdateType.LateFrameRateIndependantNoDelay));
		myAlphaTween.autoRemoveOnComplete = false;
	}
	
	private void OnEnable()
	{
		myBGSprite.alpha = 0;
		myInvokeTween.restart(true);
		Postmaster.GetInstance().AddSubsriber(ReciveMessage, PMMessageType.PM_HIDE_POP_UP);
        Postmaster.GetInstance().AddSubsriber(ReciveMessage, PMMessageType.PM_SKIP_POPUP_FADE);
	}
	
	private void OnDisable()
	{
		Postmaster.GetInstance().RemoveSubscriber(ReciveMessage, PMMessageType.PM_HIDE_POP_UP);
        Postmaster.GetInstance().RemoveSubscriber(ReciveMessage, PMMessageType.PM_SKIP_POPUP_FADE);
	}
	
	private void StartFadeUp()
	{
		myFadeUp = true;
		myAlphaTween.playForward();
	}
		
	
	private void Update()
	{
		if(myFadeUp)
		{
			if (myAlpha == 0.5f)
			{
				myFadeUp = false;
			}
            myBGSprite.alpha = myAlpha;
		}
		else if (myFadeDown)
		{
			if (myAlpha ==0)
			{
				myFadeDown = false;
				transform.localPosition = new Vector3(0,0,-60);
				gameObject.SetActiveRecursively(false);
			}
			
            myBGSprite.alpha = myAlpha;
		}
	}
	
	private void ReciveMessage(EventMessage aMessage)
	{
		if (aMessage.PMMessageType == PMMessageType.PM_HIDE_POP_UP)
		{
			if (myStopHide)
			{
				myStopHide  = false;
				return;
			}
			myFadeUp = false;
			myFadeDown = true;
			myAlphaTween.playBackwards();
		}
        else if (aMessage.PMMessageType == PMMessageType.PM_SKIP_POPUP_FADE)
		{
            myInvokeTween.pause();
			gameObject.SetActiveRecursively(false);
		}
	}
	
	private void OnTweenComplete(AbstractTween aTween)
	{
		StartFadeUp();
	}
}
