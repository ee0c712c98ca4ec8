// Stand-in for NGUI 2.x (UITweener): the base of NGUI's tweens; linear, played once, forward or back.
using UnityEngine;

public abstract class UITweener : IgnoreTimeScale
{
	public float delay = 0f;
	public float duration = 1f;

	bool mStarted = false;
	float mStartTime = 0f;
	float mDuration = 0f;
	float mAmountPerDelta = 1f;
	float mFactor = 0f;

	float amountPerDelta
	{
		get
		{
			if (mDuration != duration)
			{
				mDuration = duration;
				float amount = duration > 0f ? 1f / duration : 1000f;
				mAmountPerDelta = mAmountPerDelta < 0f ? -amount : amount;
			}
			return mAmountPerDelta;
		}
	}

	void Update()
	{
		float delta = UpdateRealTimeDelta();
		float time = realTime;

		if (!mStarted)
		{
			mStarted = true;
			mStartTime = time + delay;
		}
		if (time < mStartTime) return;

		mFactor += amountPerDelta * delta;

		if (mFactor > 1f || mFactor < 0f)
		{
			mFactor = mFactor > 1f ? 1f : 0f;
			Sample(mFactor, true);
			if ((mFactor == 1f && mAmountPerDelta > 0f) || (mFactor == 0f && mAmountPerDelta < 0f)) enabled = false;
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	public void Sample(float factor, bool isFinished)
	{
		OnUpdate(factor, isFinished);
	}

	// Plays towards `to` (forward) or back towards `from` from where the tween is now.
	public void Play(bool forward)
	{
		float amount = amountPerDelta;
		mAmountPerDelta = amount < 0f ? -amount : amount;
		if (!forward) mAmountPerDelta = -mAmountPerDelta;
		enabled = true;
	}

	// The project's own NGUI addition: Play after waiting `delay` seconds.
	public void Play(bool forward, float delay)
	{
		this.delay = delay;
		mStarted = false;
		Play(forward);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		float amount = comp.amountPerDelta;
		comp.mAmountPerDelta = amount < 0f ? -amount : amount;
		comp.enabled = true;
		return comp;
	}
}
