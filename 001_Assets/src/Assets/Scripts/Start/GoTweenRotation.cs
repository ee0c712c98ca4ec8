/*
 * Creates one endlessly repeating local rotation tween in Awake and reuses it. The tween plays
 * while the object is enabled, pauses while it is disabled, and is destroyed together with the
 * object.
 */
using UnityEngine;

public class GoTweenRotation : MonoBehaviour
{
	public Vector3 myRotation;
	public float myDuration = 0.3f; 
	public UpdateType myUpdateType;
	public EaseType myEaseType;
	
	private Tween myTween;

	void Awake()
	{
		// setIterations(-1) repeats the tween without end. Turning off autoRemoveOnComplete keeps
		// the tween object so OnEnable can play it again later.
		myTween = Go.to(transform, myDuration, new TweenConfig()
		.localEulerAngles(myRotation)
		.setUpdateType(myUpdateType)
		.setEaseType(myEaseType)
		.setIterations(-1));
		myTween.autoRemoveOnComplete = false;
	}

	void OnEnable()
	{
		myTween.play();
	}

	void OnDisable()
	{
		myTween.pause();
	}

	void OnDestroy()
	{
		myTween.destroy();
	}
}
