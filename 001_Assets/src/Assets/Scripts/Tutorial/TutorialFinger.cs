/*
 * Animates a tutorial finger hint. Update counts myTimer up while myStartTimer is set; when it
 * reaches myMaxTimer, the chain of fade in, three press pulses and fade out is rewound and played,
 * and Update copies myAlpha to the sprite while fading. When the chain ends, ResetFingerTimer
 * rewinds and pauses it and restarts the count, so the hint repeats every myMaxTimer seconds plus
 * the chain length.
 */
using UnityEngine;

public class TutorialFinger : MonoBehaviour 
{
    public Transform myFinger;
    public UISprite myFingerSprite;

    public float myMaxTimer = 5;
    public float myStartDelay = 0.5f;
    public bool myDirectStart;

    private TweenChain myTweenChain;

    Vector3 myStartScale = new Vector3(1,1,1);

    float myTimer;
    private bool myIsFadeing;

    Vector3 myStartPosition;

    Vector3 myPlayPosition = new Vector3(257.219f, -624.3066f, 0);

    public float myAlpha { get; set; }

    public bool myStartTimer { get; set; }

    void Awake()
    {
        myStartPosition = myFinger.localPosition;

        myAlpha = 0.0f;

        myFinger.localScale = myStartScale;
        // Id 0: when the fade-in ends, OnTweenComplete writes the final alpha and stops per-frame
        // copying.
        Tween fadeIn = new Tween(this, 0.2f, new TweenConfig()
                                                 .floatProp("myAlpha", 1f, false)
                                                 .onComplete(OnTweenComplete),null);
        fadeIn.id = 0;

        Tween scaleDown = new Tween(myFinger, 0.1f, new TweenConfig()
                                                 .scale(new Vector3(0.85f,0.85f,0.85f), false),null);

        Tween scaleUp = new Tween(myFinger, 0.1f, new TweenConfig()
                                                 .scale(myStartScale , false),null);

        // Its handler is hooked to onStart with id 1, so per-frame copying resumes as the fade-out
        // begins.
        Tween fadeOut = new Tween(this, 0.2f, new TweenConfig()
                                 .floatProp("myAlpha", 0f, false)
                                 .onStart(OnTweenComplete),null);
        fadeOut.id = 1;

        myTweenChain = new TweenChain();
        myTweenChain.setUpdateType(UpdateType.Normal);
        // Chain length: 0.2 + 0.1 + 0.2 + 0.5 + 0.2 + 0.5 + 0.2 + 0.1 + 0.2 = 2.2 seconds.
        myTweenChain.append(fadeIn).appendDelay(0.1f);
        myTweenChain.append(scaleDown).append(scaleUp).appendDelay(0.5f);
        myTweenChain.append(scaleDown).append(scaleUp).appendDelay(0.5f);
        myTweenChain.append(scaleDown).append(scaleUp);
        myTweenChain.appendDelay(0.1f).append(fadeOut);

        myTweenChain.autoRemoveOnComplete = false;

        myTweenChain.setOnCompleteHandler( OnTweenComplete);

        myTweenChain.id = 2;
    }

    void OnTweenComplete(AbstractTween aTween)
    {
        switch (aTween.id)
        {
                case 0:
                myIsFadeing = false;
                myFingerSprite.alpha = myAlpha;
                break;
            case 1:
                myIsFadeing = true;
                break;
            case 2:
                
                ResetFingerTimer();
                break;
        }
    }

    void OnEnable()
    {
        ResetFingerTimer();
        // Example: with myMaxTimer 5 and myStartDelay 0.5 the count starts at 4.5, so the first
        // play comes 0.5 seconds after enable; myDirectStart starts at the max, so it plays on the
        // next Update.
        myTimer = myMaxTimer - myStartDelay;

        if (myDirectStart != false)
        {
            myTimer = myMaxTimer;
        }
    }


    /// <summary>
    /// aOffset is only read and is added to the position recorded in Awake, so offsets never
    /// accumulate.
    /// </summary>
    public void SetPosBuyIndex(ref Vector3 aOffset)
    {
        myFinger.localPosition = myStartPosition + aOffset;
    }

    /// <summary>
    /// Puts the finger on the play button and sets the timer to the max, so the chain starts on the
    /// next Update.
    /// </summary>
    public void SetPlayPosition()
    {
        ResetFingerTimer();
        myFinger.localPosition = myPlayPosition;
        myTweenChain.pause();

        myTimer = myMaxTimer;
    }

    /// <summary>
    /// Returns the hint to a hidden, unscaled idle state and restarts the count from 0; it is
    /// called on enable, when the chain completes and from SetPlayPosition.
    /// </summary>
    public void ResetFingerTimer()
    {
        myIsFadeing = false;
        myTimer = 0;
        myStartTimer = true;
        myAlpha = 0.0f;
        myFingerSprite.alpha = myAlpha;
        myFinger.localScale = myStartScale;
        myTweenChain.rewind();
        myTweenChain.pause();
    }

    void Update()
    {
        if (myStartTimer)
        {
            myTimer += Time.deltaTime;

            // myStartTimer is cleared so the chain starts only once per count, until a reset sets
            // it again.
            if (myTimer >= myMaxTimer)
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
