// Stand-in for the GoKit tween library (old API): TweenChain, tweens and delays played one after another.
// As in GoKit, a chain adds itself to Go paused (play it to run it), and appending a tween takes it
// out of Go: the chain drives it (its onStart/onComplete fire when the chain reaches/leaves it).
using System;
using System.Collections.Generic;

public class TweenChain : AbstractTween
{
	private sealed class Item
	{
		public float Start;
		public float Duration;
		public Tween Tween;      // null for a delay
		public bool Started;
		public bool Completed;
	}

	private readonly List<Item> myItems = new List<Item>();
	private float myTotalDuration;

	public TweenChain()
	{
		myState = TweenState.Paused;
		Go.addTween(this);
	}

	internal override float totalDuration
	{
		get { return myTotalDuration; }
	}

	internal override bool isTargetDestroyed
	{
		get
		{
			bool lAny = false;
			foreach (Item lItem in myItems)
			{
				if (lItem.Tween != null)
				{
					if (!Tween.IsDestroyed(lItem.Tween.target))
					{
						return false;
					}
					lAny = true;
				}
			}
			return lAny;
		}
	}

	public TweenChain append(AbstractTween tween)
	{
		Tween lTween = tween as Tween;
		if (lTween == null)
		{
			throw new NotSupportedException("GoKit stand-in: only Tweens can be appended to a TweenChain");
		}
		Go.removeTween(lTween);
		Item lItem = new Item();
		lItem.Start = myTotalDuration;
		lItem.Duration = lTween.delay + lTween.totalDuration;
		lItem.Tween = lTween;
		myItems.Add(lItem);
		myTotalDuration += lItem.Duration;
		return this;
	}

	public TweenChain appendDelay(float delay)
	{
		Item lItem = new Item();
		lItem.Start = myTotalDuration;
		lItem.Duration = delay;
		myItems.Add(lItem);
		myTotalDuration += delay;
		return this;
	}

	public void setOnCompleteHandler(Action<AbstractTween> onComplete)
	{
		myOnComplete = onComplete;
	}

	public TweenChain setUpdateType(UpdateType updateType)
	{
		myUpdateType = updateType;
		return this;
	}

	internal override bool update(float aDeltaTime)
	{
		if (!myDidBegin)
		{
			myDidBegin = true;
			if (!isReversed && myElapsed <= 0f)
			{
				ResetItems();
			}
		}
		float lPrevious = myElapsed;
		Advance(aDeltaTime);
		if (!isReversed)
		{
			// in order, so a tween used by several items ends up with the latest item's value
			foreach (Item lItem in myItems)
			{
				if (lItem.Tween == null || lItem.Completed || myElapsed < lItem.Start + lItem.Tween.delay)
				{
					continue;
				}
				float lLocal = myElapsed - lItem.Start - lItem.Tween.delay;
				if (!lItem.Started)
				{
					lItem.Started = true;
					lItem.Tween.Begin();
				}
				lItem.Tween.ApplyAt(Math.Min(lLocal, lItem.Tween.totalDuration));
				if (myElapsed >= lItem.Start + lItem.Duration)
				{
					lItem.Completed = true;
					lItem.Tween.FireComplete();
				}
			}
		}
		else
		{
			// backwards: values only, no events of the appended tweens
			for (int i = myItems.Count - 1; i >= 0; i--)
			{
				Item lItem = myItems[i];
				if (lItem.Tween == null || lItem.Start > lPrevious || lItem.Start + lItem.Duration < myElapsed)
				{
					continue;
				}
				float lLocal = myElapsed - lItem.Start - lItem.Tween.delay;
				lItem.Tween.ApplyAt(Math.Max(0f, Math.Min(lLocal, lItem.Tween.totalDuration)));
			}
		}
		return IsAtEnd ? Complete() : false;
	}

	// Back to the start: tweens that already ran are set to their values at the chain's time 0.
	public override void rewind(bool skipDelay = true)
	{
		base.rewind(skipDelay);
		ResetItems();
		for (int i = myItems.Count - 1; i >= 0; i--)
		{
			Tween lTween = myItems[i].Tween;
			if (lTween != null && lTween.didInit)
			{
				lTween.ApplyAt(0f);
			}
		}
	}

	private void ResetItems()
	{
		foreach (Item lItem in myItems)
		{
			lItem.Started = false;
			lItem.Completed = false;
		}
	}
}
