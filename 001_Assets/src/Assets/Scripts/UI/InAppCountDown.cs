/*
 * Drives a ten-second countdown pie for an in-app offer. Awake builds a paused, reusable
 * one-second tween that slides myOffset.x from 0 to 0.5, and Update copies myOffset into the pie
 * material's texture offset each frame. Each time the tween completes, the label drops by one and
 * the tween replays, so the pie sweeps once per second. OnEnable and Restart reset the count to 10
 * and start the tween. A hide-popup message pauses it unless myDontPause is set.
 */
using UnityEngine;

public class InAppCountDown : MonoBehaviour
{
    public Renderer myPieRenderer;

    public UILabel myCountdownLabel;

    private int mySeconds = 10;

    public Vector2 myOffset { get; set; }

    public float myDelayTimer { get; set; }

    private Tween myTween = null;

    private bool mySkipHide = false;

    public bool myDontPause { get; set; }

    void Awake()
    {
        // Uses time-scale-independent updates, so the countdown keeps running even when timeScale
        // is 0.
        myTween = Go.to( this, 1f, new TweenConfig()
                                                .setUpdateType( UpdateType.TimeScaleIndependentUpdate )
                                                .setDelay( 0.3f )
                                                .vector2Prop( "myOffset", new Vector2( 0.5f, 0f ), false )
                                                .onComplete( OnTweenComplete )
                                                .startPaused() );
        // Kept alive after completion so it can be rewound and replayed every second.
        myTween.autoRemoveOnComplete = false;
        myDontPause = false;
    }

    void OnEnable()
    {
        myDelayTimer = 0f;
        mySeconds = 10;
        myCountdownLabel.text = mySeconds.ToString();

        myTween.playForward();
        mySkipHide = false;
        Postmaster.GetInstance().AddSubsriber( ReciveMessage, PMMessageType.PM_HIDE_POP_UP );
    }

    public void Stop()
    {
        myTween.pause();
    }

    public void Restart()
    {
        myDelayTimer = 0f;
        mySeconds = 10;
        myCountdownLabel.text = mySeconds.ToString();

        myTween.restart( true );
        mySkipHide = false;
    }

    void OnDisable()
    {
        myTween.rewind( false );
        Postmaster.GetInstance().RemoveSubscriber( ReciveMessage, PMMessageType.PM_HIDE_POP_UP );
    }

    void OnDestroy()
    {
        myTween.destroy();
    }

    void Update()
    {
        myPieRenderer.material.SetTextureOffset( "_MainTex", myOffset );
    }

    void OnTweenComplete( AbstractTween aTween )
    {
        mySeconds--;
        if( mySeconds >= 0 )
        {
            myTween.rewind( true );
            myTween.playForward();
        }

        // After 0 is shown, the next completion gives -1, which wraps back to 10, so the countdown
        // keeps repeating.
        if( mySeconds <= -1 )
        {
            mySeconds = 10;
            myTween.rewind( true );
            myTween.playForward();
        }

        myCountdownLabel.text = mySeconds.ToString();
    }

    void OnDelayComplete( AbstractTween aTween )
    {
        Time.timeScale = 1f;

        Postmaster.GetInstance().SendMessage( PMMessageType.PM_GAME_LEVEL_FAILED );
    }

    void ReciveMessage( EventMessage aMessage )
    {
        if( aMessage.PMMessageType == PMMessageType.PM_HIDE_POP_UP )
        {
            if( mySkipHide )
                return;

            // myDontPause lets exactly one hide message pass without pausing, then clears itself.
            if( !myDontPause )
            {
                myTween.pause();
            }
            else
            {
                myDontPause = false;
            }
        }
    }
}
