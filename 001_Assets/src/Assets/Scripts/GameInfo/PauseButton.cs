/*
 * Shows the in-game pause button and keeps it in step with the pause menu, end-of-level states and
 * retries through Postmaster messages. Awake builds two reusable GoKit tweens: one slides the
 * button up into view and another fades its sprite alpha. Message handlers and clicks play these
 * tweens forward or backward. Update copies the tweened alpha onto the sprite and pauses or
 * resumes the in-game music to match RootSingleton's paused flag. The myHasClicked flag blocks
 * repeat clicks while the menu is open or the level has ended, and hasRetry makes the button
 * ignore all later messages.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour
{
	private Transform myTransform;
    private bool myShowButton;
    private bool hasRetry;	
	
	public bool myHasClicked;
	private bool myIsInWinCondition;

    private MusicManager myMusicManager;
    private AudioSource myAudio;
    public float myAlpha { get; set; }
    public UISprite mySprite;

    /// <summary>
    /// True only while the alpha tween runs, so Update copies myAlpha onto the sprite only during a
    /// fade.
    /// </summary>
    private bool myIsAlphaTweenOn;
    private Tween myAlphaTween;
    private Tween myTween;

    void Awake()
    {
        // The button starts below its resting spot (y -199) and slides to y 17.12 over one second.
        myAudio = audio;
        myTransform = transform;
        myTransform.localPosition = new Vector3(-20.84227f, -199f, 0f);
        myTween = Go.to(myTransform, 1f, new TweenConfig()
            .setUpdateType(UpdateType.Update)
            .localPosition(new Vector3(-20.84227f, 17.12335f, 0), false)
            );

        // Keeping the tweens after completion lets later messages call playBackwards, playForward
        // and restart on them.
        myTween.autoRemoveOnComplete = false;

        myIsAlphaTweenOn = false;
        myAlpha = 1f;

        // GoKit sets myAlpha by name through floatProp, so the public property must keep that
        // name. The fade runs from 1 to 0 in 0.3 s and stays paused until a click or menu message
        // plays it.
        myAlphaTween = Go.to(this, 0.3f, new TweenConfig()
            .floatProp("myAlpha", 0f, false)
            .setUpdateType(UpdateType.DelayedCallUpdate)
            .onComplete(OnTweenComplete)
            .startPaused()
            );

        myAlphaTween.autoRemoveOnComplete = false;
        // These two subscriptions are made in Awake and removed only in OnDestroy, so they still
        // work while the object is inactive. PM_SHOW_PAUSE_BUTTON depends on this to switch a
        // hidden button back on.
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_SHOW_PAUSE_BUTTON);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_SHOW_POP_UP);

    }

    void OnEnable()
    {
        // On "Level1" the button hides itself until PM_SHOW_PAUSE_BUTTON sets myShowButton. The
        // early return also skips the per-enable subscriptions below.
        if (!myShowButton && RootSingleton.GetInstance().CurrentLevelInfo.LevelName == "Level1")
        {
            gameObject.SetActiveRecursively(false);
            return;

        }
        myMusicManager = RootSingleton.GetInstance().MusicManager;
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PAUSE_MENU_HIDDEN);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_SHOW_PAUSE_MENU);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_TRY_AGAIN_BUTTON_PRESSED);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_EXTRA_TIME);

    }

    void OnDisable()
    {
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_PAUSE_MENU_HIDDEN);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_SHOW_PAUSE_MENU);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_TRY_AGAIN_BUTTON_PRESSED);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_EXTRA_TIME);


    }

    void OnDestroy()
    {
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_SHOW_POP_UP);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_SHOW_PAUSE_BUTTON);
        myAlphaTween.destroy();
        myTween.destroy();

    }

    private void OnTweenComplete(AbstractTween aTween)
    {
        // Writes the final value once, because Update stops copying alpha after the flag is
        // cleared.
        myIsAlphaTweenOn = false;
        mySprite.alpha = myAlpha;
    }

    void Update()
    {
        if (myIsAlphaTweenOn)
        {
            mySprite.alpha = myAlpha;
        }

        // PlayerPrefs.GetInt returns 0 for a missing key, so the music is managed unless
        // "Mute_Music" holds a nonzero value.
        if (PlayerPrefs.GetInt("Mute_Music") == 0)
        {
            if (RootSingleton.GetInstance().LevelIsPaused)
            {
                if (myMusicManager.myInGameMusic.isPlaying)
                    myMusicManager.myInGameMusic.Pause();
            }
            else
            {
                if (!myMusicManager.myInGameMusic.isPlaying)
                    myMusicManager.myInGameMusic.Play();
            }
        }
    }

	private void OnClick()
	{

		// myHasClicked stays true until PM_PAUSE_MENU_HIDDEN or PM_EXTRA_TIME clears it, so
		// repeated clicks cannot send the menu message twice.
		if(!myHasClicked)
		{
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_PAUSE_MENU);
			myHasClicked = true;
            myIsAlphaTweenOn = true;
            myAlphaTween.playForward();
		}

	}

	private void RecieveMessage(EventMessage aMessage)
	{
        // After PM_TRY_AGAIN_BUTTON_PRESSED sets hasRetry, every message is ignored for the rest
        // of this object's life.
        if (!hasRetry)
        {
            if (aMessage.PMMessageType == PMMessageType.PM_GAME_WINCONDITION_COMPLETE)
            {

                // At a win the button slides back down and clicks stay locked. myIsInWinCondition
                // also stops the resume message in OnApplicationPause.
                myHasClicked = true;
                myTween.playBackwards();
                myIsInWinCondition = true;
            }
            else if (aMessage.PMMessageType == PMMessageType.PM_PAUSE_MENU_HIDDEN)
            {
                myHasClicked = false;
                myIsAlphaTweenOn = true;
                // Reversing the fade brings alpha from 0 back to 1.
                myAlphaTween.playBackwards();

            }
            else if (aMessage.PMMessageType == PMMessageType.PM_SHOW_POP_UP)
            {
                // UserData must be a PopUpStruct here. Only the in-app lose popup ends play the
                // way a win does.
                if (((PopUpStruct)(aMessage.UserData)).myScreen == PopUpScreens.PUS_LOOSE_INAPP)
                {
                    myHasClicked = true;
                    myTween.playBackwards();
                    myIsInWinCondition = true;
                }

            }
            else if (aMessage.PMMessageType == PMMessageType.PM_SHOW_PAUSE_MENU)
            {

                // Fades the button out when the pause menu is opened by something other than this
                // button's own click.
                myHasClicked = true;
                myIsAlphaTweenOn = true;
                myAlphaTween.playForward();
            }
            else if (aMessage.PMMessageType == PMMessageType.PM_SHOW_PAUSE_BUTTON)
            {
                Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE);
                Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PAUSE_MENU_HIDDEN);
                Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_SHOW_PAUSE_MENU);
                Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_TRY_AGAIN_BUTTON_PRESSED);

                // myShowButton is set before activation so that the OnEnable check on "Level1"
                // lets the button stay active.
                myShowButton = true;
                gameObject.SetActiveRecursively(true);
                myTween.restart(true);
            }
            else if (aMessage.PMMessageType == PMMessageType.PM_TRY_AGAIN_BUTTON_PRESSED)
            {
                gameObject.SetActiveRecursively(false);
                hasRetry = true;
            }
            else if (aMessage.PMMessageType == PMMessageType.PM_EXTRA_TIME)
            {
                // Extra time undoes the win or lose lockout: clicks are allowed again and the
                // button slides back up.
                myHasClicked = false;
                myTween.playForward();
                myIsInWinCondition = false;
            }
        }

	}

    private void OnApplicationPause(bool pause)
    {
        // Runs only on resume. The message carries myHasClicked, and it is sent only if the level
        // is neither finished nor already paused.
        if (!pause)
        {
            if (!myIsInWinCondition)
            {
                if (!RootSingleton.GetInstance().LevelIsPaused)
                {
                    Postmaster.GetInstance().SendMessage(PMMessageType.PM_PAUSE_BUTTON_ON_SUSPEND, myHasClicked);
                }
              
            }          
        }
       
    }
}
