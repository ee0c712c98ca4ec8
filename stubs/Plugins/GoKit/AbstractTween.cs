// Stand-in for the GoKit tween library (old API): AbstractTween, the playback controls shared by
// Tween and TweenChain. Go advances the tweens it holds; a chain advances its own tweens.
using System;

public abstract class AbstractTween
{
	internal TweenState myState = TweenState.Running;
	internal UpdateType myUpdateType = UpdateType.Update;
	protected Action<AbstractTween> myOnStart;
	protected Action<AbstractTween> myOnComplete;
	protected float myElapsed;      // 0..totalDuration (all iterations)
	protected bool myDidBegin;      // onStart fired for the current run

	public int id { get; set; }

	// true (default): Go drops the tween when it completes. false: it stays and can be played again.
	public bool autoRemoveOnComplete { get; set; }

	public bool isReversed { get; protected set; }

	protected AbstractTween()
	{
		autoRemoveOnComplete = true;
	}

	internal abstract float totalDuration { get; }

	// True when the tween has nothing left to act on (its target is a destroyed UnityEngine.Object).
	internal abstract bool isTargetDestroyed { get; }

	// Advances by aDeltaTime seconds while running; true when the tween completed during this call.
	internal abstract bool update(float aDeltaTime);

	public virtual void play()
	{
		if (myState != TweenState.Destroyed)
		{
			myState = TweenState.Running;
		}
	}

	public void pause()
	{
		if (myState != TweenState.Destroyed)
		{
			myState = TweenState.Paused;
		}
	}

	// Back to the beginning (values too, once the tween has started), forward direction, paused.
	public virtual void rewind(bool skipDelay = true)
	{
		if (myState != TweenState.Destroyed)
		{
			myState = TweenState.Paused;
		}
		myElapsed = 0f;
		isReversed = false;
		myDidBegin = false;
	}

	public void restart(bool skipDelay = true)
	{
		rewind(skipDelay);
		play();
	}

	public void playForward()
	{
		isReversed = false;
		play();
	}

	public void playBackwards()
	{
		isReversed = true;
		play();
	}

	public void destroy()
	{
		myState = TweenState.Destroyed;
		Go.removeTween(this);
	}

	// Sets the completed state, then calls the handler (which may play/rewind the tween again).
	protected bool Complete()
	{
		myState = TweenState.Complete;
		myDidBegin = false;
		if (myOnComplete != null)
		{
			myOnComplete(this);
		}
		return true;
	}

	protected bool IsAtEnd
	{
		get { return isReversed ? myElapsed <= 0f : myElapsed >= totalDuration; }
	}

	protected void Advance(float aDeltaTime)
	{
		myElapsed += isReversed ? -aDeltaTime : aDeltaTime;
		if (myElapsed < 0f) myElapsed = 0f;
		if (myElapsed > totalDuration) myElapsed = totalDuration;
	}
}
