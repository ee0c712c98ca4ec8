/*
 * Plays a pointing-finger hint after the player has been idle. Once a timer passes 5 seconds the
 * finger fades in, makes three shrink-and-slide claps, then fades out, and the chain's completion
 * resets the timer so the hint repeats after every idle stretch. Update copies the tweened myAlpha
 * onto the sprite only while myIsFadeing is set, and the three tween ids in OnTweenComplete switch
 * that copying on and off. Other code can call ResetFingerTimer to postpone the hint.
 */
using UnityEngine;

public class ChestFinger : MonoBehaviour {
	
	public Transform myFinger;
	
	public UISprite myFingerSprite;
	
	Vector3 myStartPosition = new Vector3(-460.377f,  -1690.017f, -1385.157f);
	Vector3 myStartScale = new Vector3(832.2702f, 785.4556f, 1f);
	
	TweenChain myTweenChain;
	
	
	float myTimer;
	
	bool myIsFadeing;
	
	float myMaxTimer;
	
	public float myAlpha { set; get; }
	
	public bool myStartTimer { set; get; }
	
	
	void Awake()
	{
		myAlpha= 0f;
		
		
		myFinger.localPosition = myStartPosition;
		myFinger.localScale = myStartScale;
		
		Tween scaleEndTween = new Tween(myFinger, 0.1f, new TweenConfig().scale( new Vector3(535.9952f, 505.8457f, 1f)), null);
		
		Tween scaleStartTween = new Tween(myFinger, 0.1f, new TweenConfig().scale( myStartScale), null);
		
		Tween posTweenEnd = new Tween(myFinger, 0.8f, new TweenConfig().localPosition( new Vector3(250.5669f, -1690.017f, -1385.157f)), null);
		
		Tween posTweenStart = new Tween(myFinger, 0.5f, new TweenConfig().localPosition( myStartPosition), null);
		
		// Id 0: when the fade-in ends, copying stops and the sprite keeps full alpha.
		Tween fadeInTween = new Tween(this, 0.2f, new TweenConfig().floatProp("myAlpha", 1f).onComplete(OnTweenComplete), null);
		fadeInTween.id = 0;
		
		// Id 1 is tied to onStart, so alpha copying resumes as the fade-out begins.
		Tween fadeOutTween = new Tween(this, 0.2f, new TweenConfig().floatProp("myAlpha", 0f).onStart(OnTweenComplete), null);
		fadeOutTween.id = 1;
		
		
		myTweenChain = new TweenChain();
		
		myTweenChain.setUpdateType(UpdateType.Update);
		
		myTweenChain.append(fadeInTween).appendDelay(0.1f);
		
		//first clap
		myTweenChain.append(scaleEndTween).append(posTweenEnd)
					.appendDelay(0.1f)
					.append(scaleStartTween).append(posTweenStart);
		
		//second clap
		myTweenChain.append(scaleEndTween).append(posTweenEnd)
					.appendDelay(0.1f)
					.append(scaleStartTween).append(posTweenStart);
		
		//third clap
		myTweenChain.append(scaleEndTween).append(posTweenEnd)
					.appendDelay(0.1f)
					.append(scaleStartTween);
			
		// The third clap does not slide back, and ResetFingerTimer returns the finger to its start
		// pose after the chain ends.
		myTweenChain.appendDelay(0.1f).append(fadeOutTween);
		
		myTweenChain.autoRemoveOnComplete = false;
		myTweenChain.setOnCompleteHandler(OnTweenComplete);
		myTweenChain.id = 2;
		
		myMaxTimer = 5f;
	}
	
	void OnTweenComplete(AbstractTween aTween)
	{
		if (aTween.id == 0)
		{
			myIsFadeing = false;
			myFingerSprite.alpha = myAlpha;
		}
		else if (aTween.id == 1)
		{
			myIsFadeing = true;	
		}
		else if (aTween.id == 2)
		{
			ResetFingerTimer();
		}

	}
	
	void OnEnable()
	{
		ResetFingerTimer();
		// Set after the reset so the first hint plays about 0.5 seconds after enabling instead of
		// 5.
		myTimer = 4.5f;
	}
	
	public void ResetFingerTimer()
	{
		myIsFadeing = false;
		myTimer = 0f;
		myStartTimer = true;
		myAlpha= 0f;
		myFingerSprite.alpha = myAlpha;
		myFinger.localPosition = myStartPosition;
		myFinger.localScale = myStartScale;
		myTweenChain.rewind();
		
		myTweenChain.pause();
	}
	
	void Update()
	{
		if (myStartTimer)
		{
			myTimer += Time.deltaTime;
			
			if (myTimer > myMaxTimer)
			{
				myStartTimer = false;
				myIsFadeing = true;
				myTweenChain.rewind();
				myTweenChain.playForward();
			}
		}
		
		if (myIsFadeing)
		{
			myFingerSprite.alpha = myAlpha;
		}
	}
}
