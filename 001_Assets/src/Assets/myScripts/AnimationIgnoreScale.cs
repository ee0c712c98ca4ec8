/*
 * Plays the object's default animation clip on a clock that ignores Time.timeScale, so it keeps
 * running while the game is paused or slowed. A tween drives myTime from 0 to 1 over the clip's
 * length, and Update copies that value into the state's normalizedTime each frame. The completion
 * handler restarts the tween so the clip loops.
 */
using UnityEngine;

public class AnimationIgnoreScale : MonoBehaviour
{
	Animation myAnimation;
	AnimationState myAnimationState;
	
	Tween myAnmationTween;
	
	public float myTime { set; get; }
	
	public float myStartDelay = 0.0f;
	
	void Start()
	{
		myAnimation = animation;
		myAnimationState = myAnimation[myAnimation.clip.name];
		myAnimationState.enabled = true;
		myAnimationState.blendMode = AnimationBlendMode.Blend;
		myAnimationState.wrapMode = WrapMode.ClampForever;
		myAnimationState.normalizedTime = 0;
		myAnimationState.time = 0;
		myAnimationState.weight = 1.0f;
		
		myTime = 0;
		
		myAnmationTween = Go.to(this, myAnimationState.length, new TweenConfig().floatProp("myTime", 1.0f)
										 .setUpdateType(UpdateType.TimeScaleIndependentUpdate)
										 .onComplete(OnTweenComplete)
										 .setDelay(myStartDelay)
										 .setIterations(1, LoopType.RestartFromBeginning));
		// Keeping the finished tween lets OnTweenComplete restart it, and OnDestroy must then
		// destroy it by hand.
		myAnmationTween.autoRemoveOnComplete = false;
	}
	
	void OnDestroy()
	{
		if (myAnmationTween != null)
		{
			myAnmationTween.destroy();	
		}
	}
	
	void Update()
	{
		myAnimationState.normalizedTime = myTime;
	}
	
	void OnTweenComplete(AbstractTween aTween)
	{
		myAnmationTween.restart(true);
	}
}
