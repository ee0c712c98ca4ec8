/*
 * Runs a shop tutorial that points at a power-up and then at the play button. OnEnable, skipped on
 * the first enable, reads ChainTutorial_To_Show, hides everything, subscribes to Postmaster, and
 * for any index but -1 shows the colliders and finger, restarts a 0.3-second delay tween and
 * offsets the finger and marker by the index. Postmaster messages advance the steps, and the done
 * message reverses the second panel. OnTweenComplete tells the two tweens apart by id.
 */
using UnityEngine;

public class ShopTutorial : MonoBehaviour 
{
    public GameObject myTutorial2;

    public GameObject myTopBarCollider;
    public GameObject myTutorial1Collider;
    public GameObject myTutorial2Collider;

    public TutorialFinger myTutorialFinger;

    public GameObject myMarker;
    public GameObject myPlayMarker;

    public UILabel myTitle;
    public GameObject myTitle_dc;

    GameObject myFingerRoot;

    /// <summary>
    /// Spacing between power-up slots, multiplied by index minus 1 in OnEnable.
    /// </summary>
    private Vector3 myOffset = new Vector3(175, 0, 0);

    /// <summary>
    /// Tweened only so myInvokeTween has something to animate; its value is not read here.
    /// </summary>
    public float myInvokeTimer { get; set; }

    Transform myMarkerTransfrom;
    Vector3 myMarkerStartPos;

    Vector3 myParticlePlayPosition = new Vector3(157.9507f, -538.6586f, -0.5f);

    Tween myTweenTutorial2;
    Tween myInvokeTween;

    bool myOnce;

    void Awake()
    {
        myFingerRoot = myTutorialFinger.gameObject;

        myMarkerTransfrom = myMarker.transform;
        myMarkerStartPos = myMarkerTransfrom.localPosition;

        Transform tutorialTransform = myTutorial2.transform;
        tutorialTransform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        
		// Paused scale-in for the second panel with id 1; OnTweenComplete reacts only when it
		// finishes reversed.
		myTweenTutorial2 = Go.to(tutorialTransform, 0.2f, new TweenConfig()
		                         .scale(new Vector3(1f,1f,1f), false)
                                 .setIterations(1, LoopType.None)
                                 .startPaused()
                                 .onComplete(OnTweenComplete)
                                 .setId(1)
                                 .setUpdateType(UpdateType.TimeScaleIndependentUpdate)
                                );
		
		// Kept after completion so it can be played forward and backward again.
		myTweenTutorial2.autoRemoveOnComplete = false;
        
		// Serves as a 0.3-second delay: its completion, id 2, reveals the marker and finger.
		myInvokeTween = Go.to(this, 0.3f, new TweenConfig()
		                      .floatProp("myInvokeTimer", 0.3f, false)
                              .setIterations(1, LoopType.None)
                              .startPaused()
                              .onComplete(OnTweenComplete)
                              .setId(2)
                              .setUpdateType(UpdateType.TimeScaleIndependentUpdate)
                             );
		myInvokeTween.autoRemoveOnComplete = false;
    }
    
    void OnEnable()
    {
        // The first enable only sets myOnce and returns, so setup and subscription begin with the
        // second enable.
        if (myOnce == false)
        {
            myOnce = true;
            return;
        }

        myTitle.text = Localization.instance.Get("TapToActivatePowers");

        int powerUpIndex = PlayerPrefs.GetInt("ChainTutorial_To_Show");

        myTutorial2.SetActiveRecursively(false);

        myTopBarCollider.active = false;
        myTutorial1Collider.active = false;
        myTutorial2Collider.SetActiveRecursively(false);
        myFingerRoot.SetActiveRecursively(false);
        myMarker.active = false;
        myPlayMarker.active = false;

        // Removed in OnDisable, so messages arrive only while enabled; the -1 return below still
        // leaves these subscriptions active.
        Postmaster.GetInstance().AddSubsriber(ReciveMessage, PMMessageType.PM_NEXT_STEP_IN_TUTORIAL);
        Postmaster.GetInstance().AddSubsriber(ReciveMessage, PMMessageType.PM_SHOP_TUTORIAL_DONE);

        Player player = RootSingleton.GetInstance().Player;
        int tutorialIndex = PlayerPrefs.GetInt("ChainTutorial_To_Show");

        if(tutorialIndex == -1)
        {
            return;
        }

        // tutorialIndex must be a valid index into player.PowerUps, or this lookup throws.
        PowerUpData data = player.PowerUps[tutorialIndex];

        myTopBarCollider.active = true;
        myTutorial1Collider.active = true;
        myFingerRoot.SetActiveRecursively(true);

        // The marker appears only once this delay tween completes.
        myInvokeTween.restart(true);
        RootSingleton.GetInstance().IsTutorialShopOn = true;

        // Example: index 1 gives offset 0 and index 3 gives (350,0,0); the finger and marker move
        // by the same amount.
        Vector3 aOffset = myOffset * (tutorialIndex - 1);
        myTutorialFinger.SetPosBuyIndex(ref aOffset);

        myMarkerTransfrom.localPosition = myMarkerStartPos + aOffset;
    }

    void OnDisable()
    {
        Postmaster.GetInstance().RemoveSubscriber(ReciveMessage, PMMessageType.PM_NEXT_STEP_IN_TUTORIAL);
        Postmaster.GetInstance().RemoveSubscriber(ReciveMessage, PMMessageType.PM_SHOP_TUTORIAL_DONE);
    }

    void ReciveMessage(EventMessage aMessage)
    {
        if (aMessage.PMMessageType == PMMessageType.PM_NEXT_STEP_IN_TUTORIAL)
        {             
            // GetType needs non-null UserData, so every PM_NEXT_STEP_IN_TUTORIAL message must
            // carry data.
            if (aMessage.UserData.GetType() == typeof(PowerUpButton))
            {
                PowerUpButton tempPowerUp = (PowerUpButton)aMessage.UserData;
                    myTitle.text = Localization.instance.Get("YouHaveUnlocked");
            }
            else if(aMessage.UserData.GetType() == typeof(int) && (int)aMessage.UserData == 1)
            {
                //Play Button Show
                myTutorial1Collider.active = false;
                myFingerRoot.SetActiveRecursively(false);
                myMarker.active = false;
            }
            else
            {
                // Shows and scales in the second panel and moves the finger to the play button.
                myTutorial2.SetActiveRecursively(true);
                myTitle_dc.SetActiveRecursively(false);

                myTweenTutorial2.playForward();
                myTutorial2Collider.SetActiveRecursively(true);

                myPlayMarker.active = true;
                myFingerRoot.SetActiveRecursively(true);

                // SetPlayPosition pauses the finger's chain and sets its timer to the max, so the
                // hint plays on the finger's next Update.
                myTutorialFinger.SetPlayPosition();
            }
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_SHOP_TUTORIAL_DONE)
        {           
            myFingerRoot.SetActiveRecursively(false);
            RootSingleton.GetInstance().IsTutorialShopOn = false;
            // Reverses the scale-in; the panel is hidden only when OnTweenComplete sees the
            // reversed run finish.
            myTweenTutorial2.playBackwards();
            myPlayMarker.active = false;
            myTitle_dc.SetActiveRecursively(true);
            myTutorial2Collider.SetActiveRecursively(false);
        }
    }

    void OnTweenComplete(AbstractTween aTween)
    {
        switch (aTween.id)
        {
            case 1:
                // A forward completion does nothing; only the reversed run from the done message
                // hides the panel.
                if (aTween.isReversed == true)
                {
                    myTutorial2.SetActiveRecursively(false);
                    myTitle_dc.SetActiveRecursively(true);
                }
                break;
            case 2:
                myMarker.active = true;
                myFingerRoot.SetActiveRecursively(true);
                break;
        }
    }
}
