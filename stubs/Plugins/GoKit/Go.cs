// Stand-in for the GoKit tween library (old API): Go keeps the live tweens and advances them from the
// engine's loop, through a DontDestroyOnLoad GameObject "GoKit" made on first use.
//   Update:      Update, Normal (Time.deltaTime); DelayedCallUpdate, TimeScaleIndependentUpdate (real time: the game
//                fades Time.timeScale to 0 and fades alphas while paused with DelayedCallUpdate tweens)
//   LateUpdate:  LateUpdate (Time.deltaTime); LateFrameRateIndependantNoDelay (real time)
//   FixedUpdate: FixedUpdate (Time.fixedDeltaTime per call)
// A tween whose target is a destroyed UnityEngine.Object is dropped, as GoKit does.
using System.Collections.Generic;
using UnityEngine;

public class Go : MonoBehaviour
{
	private static readonly List<AbstractTween> ourTweens = new List<AbstractTween>();
	private static Go ourInstance;
	private float myLastUpdateRealtime;
	private float myLastLateUpdateRealtime;

	public static Tween to(object target, float duration, TweenConfig config)
	{
		Tween lTween = new Tween(target, duration, config);
		addTween(lTween);
		return lTween;
	}

	public static void addTween(AbstractTween tween)
	{
		if (ourInstance == null)
		{
			// first use, or the previous "GoKit" object was destroyed: its tweens went with it
			ourTweens.Clear();
			GameObject lObject = new GameObject("GoKit");
			DontDestroyOnLoad(lObject);
			ourInstance = lObject.AddComponent<Go>();
		}
		if (!ourTweens.Contains(tween))
		{
			ourTweens.Add(tween);
		}
	}

	public static bool removeTween(AbstractTween tween)
	{
		return ourTweens.Remove(tween);
	}

	private void Awake()
	{
		myLastUpdateRealtime = Time.realtimeSinceStartup;
		myLastLateUpdateRealtime = Time.realtimeSinceStartup;
	}

	private void Update()
	{
		float lRealDelta = Time.realtimeSinceStartup - myLastUpdateRealtime;
		myLastUpdateRealtime = Time.realtimeSinceStartup;
		Step(UpdateType.Update, Time.deltaTime);
		Step(UpdateType.Normal, Time.deltaTime);
		Step(UpdateType.DelayedCallUpdate, lRealDelta);
		Step(UpdateType.TimeScaleIndependentUpdate, lRealDelta);
	}

	private void LateUpdate()
	{
		float lRealDelta = Time.realtimeSinceStartup - myLastLateUpdateRealtime;
		myLastLateUpdateRealtime = Time.realtimeSinceStartup;
		Step(UpdateType.LateUpdate, Time.deltaTime);
		Step(UpdateType.LateFrameRateIndependantNoDelay, lRealDelta);
	}

	private void FixedUpdate()
	{
		Step(UpdateType.FixedUpdate, Time.fixedDeltaTime);
	}

	private static void Step(UpdateType aUpdateType, float aDeltaTime)
	{
		// a copy: handlers may add, remove or destroy tweens while we go
		AbstractTween[] lTweens = ourTweens.ToArray();
		foreach (AbstractTween lTween in lTweens)
		{
			if (lTween.myUpdateType != aUpdateType || !ourTweens.Contains(lTween))
			{
				continue;
			}
			if (lTween.myState == TweenState.Destroyed || lTween.isTargetDestroyed)
			{
				lTween.destroy();
				continue;
			}
			if (lTween.myState == TweenState.Running && lTween.update(aDeltaTime) && lTween.autoRemoveOnComplete)
			{
				lTween.destroy();
			}
		}
	}
}
