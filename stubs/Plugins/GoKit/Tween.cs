// Stand-in for the GoKit tween library (old API): Tween, which moves properties of one target over time.
using System;
using System.Collections.Generic;

public class Tween : AbstractTween
{
	private readonly List<TweenProperty> myProperties = new List<TweenProperty>();
	private readonly float myDuration;
	private readonly float myDelay;
	private readonly int myIterations;
	private readonly LoopType myLoopType;
	private readonly EaseType myEaseType;
	private float myDelayElapsed;
	private bool myDelayDone;
	private bool myDidInit;

	public object target { get; private set; }

	// As in GoKit, a Tween made with `new` is not run by Go until it is added (Go.to does that) or appended to a chain.
	public Tween(object target, float duration, TweenConfig config, Action<AbstractTween> onComplete = null)
	{
		this.target = target;
		myDuration = duration;
		myDelay = config.myDelay;
		myIterations = config.myIterations;
		myLoopType = config.myLoopType;
		myEaseType = config.myEaseType;
		myUpdateType = config.propertyUpdateType;
		id = config.myId;
		myOnStart = config.myOnStart;
		myOnComplete = onComplete != null ? onComplete : config.myOnComplete;
		if (config.myIsPaused)
		{
			myState = TweenState.Paused;
		}
		foreach (TweenProperty lProperty in config.myProperties)
		{
			myProperties.Add(lProperty.Clone());
		}
	}

	internal float delay
	{
		get { return myDelay; }
	}

	internal override float totalDuration
	{
		get { return myIterations < 0 ? float.PositiveInfinity : myIterations * myDuration; }
	}

	internal override bool isTargetDestroyed
	{
		get { return IsDestroyed(target); }
	}

	internal static bool IsDestroyed(object aTarget)
	{
		UnityEngine.Object lObject = aTarget as UnityEngine.Object;
		return !ReferenceEquals(lObject, null) && lObject == null;
	}

	internal override bool update(float aDeltaTime)
	{
		if (!myDelayDone)
		{
			myDelayElapsed += aDeltaTime;
			if (myDelayElapsed < myDelay)
			{
				return false;
			}
			aDeltaTime = myDelayElapsed - myDelay;
			myDelayDone = true;
		}
		if (!myDidBegin)
		{
			Begin();
			if (myState != TweenState.Running)
			{
				return false;
			}
		}
		Advance(aDeltaTime);
		ApplyAt(myElapsed);
		return IsAtEnd ? Complete() : false;
	}

	public override void rewind(bool skipDelay = true)
	{
		base.rewind(skipDelay);
		myDelayDone = skipDelay;
		myDelayElapsed = skipDelay ? myDelay : 0f;
		if (myDidInit)
		{
			ApplyAt(0f);
		}
	}

	// The start values are read once, the first time the tween starts (after its delay), as GoKit does.
	internal void Init()
	{
		if (myDidInit)
		{
			return;
		}
		myDidInit = true;
		foreach (TweenProperty lProperty in myProperties)
		{
			lProperty.Prepare(target);
		}
	}

	internal bool didInit
	{
		get { return myDidInit; }
	}

	internal void Begin()
	{
		Init();
		myDidBegin = true;
		if (myOnStart != null)
		{
			myOnStart(this);
		}
	}

	internal void FireComplete()
	{
		if (myOnComplete != null)
		{
			myOnComplete(this);
		}
	}

	// Sets every property to its value at aElapsed seconds into the tween (iterations and loop type included).
	internal void ApplyAt(float aElapsed)
	{
		if (isTargetDestroyed)
		{
			return;
		}
		Init();
		float lFraction = 1f;
		if (myDuration > 0f)
		{
			int lIteration = (int)Math.Floor(aElapsed / myDuration);
			float lLocal = aElapsed - lIteration * myDuration;
			if (myIterations >= 0 && lIteration >= myIterations)
			{
				lIteration = myIterations - 1;
				lLocal = myDuration;
			}
			if (myLoopType == LoopType.PingPong && lIteration % 2 == 1)
			{
				lLocal = myDuration - lLocal;
			}
			lFraction = lLocal / myDuration;
		}
		else if (myLoopType == LoopType.PingPong && myIterations % 2 == 0)
		{
			lFraction = 0f;
		}
		float lEased = Easing.Ease(myEaseType, lFraction);
		foreach (TweenProperty lProperty in myProperties)
		{
			lProperty.Apply(target, lEased);
		}
	}
}
