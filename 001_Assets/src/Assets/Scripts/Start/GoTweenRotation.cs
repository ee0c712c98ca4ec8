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
		myTween = Go.to(transform, myDuration, new TweenConfig()
		.localEulerAngles(myRotation)
		.setUpdateType(myUpdateType)
		.setEaseType(myEaseType)
		.setIterations(-1));
		((AbstractTween)myTween).autoRemoveOnComplete = false;
	}

	void OnEnable()
	{
		((AbstractTween)myTween).play();
	}

	void OnDisable()
	{
		((AbstractTween)myTween).pause();
	}

	void OnDestroy()
	{
		((AbstractTween)myTween).destroy();
	}
}
