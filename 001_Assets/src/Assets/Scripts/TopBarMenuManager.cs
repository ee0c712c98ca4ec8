/*
 * Keeps the top bar's heart counter. It spends a heart when a heart animation is requested and
 * adds one heart per refill interval while below the cap. It also credits time that passed while
 * the app was paused or closed, by comparing a saved timestamp with the current one. The heart
 * count, the refill timestamp and the seconds left are mirrored to PlayerPrefs after every change,
 * so they survive a restart. One message handler reacts to Postmaster messages for showing and
 * hiding the bar, heart animations, added hearts, purchases and database updates. GoKit tweens
 * carry numeric ids, and the two completion callbacks branch on those ids to chain the next step.
 */
using System.Collections.Generic;
using UnityEngine;

public class TopBarMenuManager : MonoBehaviour
{
    // Public Fields
    public GameObject myMenu;
    public GameObject myHeartSprite;
    public GameObject myHeartPopupMenu;
    public GameObject myInfiniteSprite;
    public List<Transform> myHeartToTransforms;
    public Transform myBaseHeartTansform;
    public UILabel myNrOfHeartsLabel;
    public UILabel myHeartRefillLabel;
    public UILabel myHeartsFullLabel;
    public ParticleSystem myHeartParticle;
    public UISlicedSprite myBG;
    public UILabel Label;
    // Properties
    public int myAddHeartCount { get; set; }
    /// <summary>
    /// Tweened from 0 to 1 only as a timed delay; its value is never read, and the tween's
    /// completion drives OnInvokeTweenComplete.
    /// </summary>
    public float myInvokeTimer { get; set; }
    // Private Fields
    private UIWidget myHeartWidget;

    /// <summary>
    /// Becomes true once UpdateRemoveAnchors has disabled the menu's anchors, which stops Update
    /// from polling.
    /// </summary>
    private bool myHasRemoveAnchors = false;
    private bool myHeartTimerActive = false;
    private float myElapsedTimeToRemoveAnchors = 0;
    /// <summary>
    /// Seconds until the next heart is added; it counts down in UpdateHeartTimer and is reset to
    /// myTimeToRefillHeart whenever the count reaches the cap.
    /// </summary>
    private float myTimeLeftToRefillHeart = 0;
    /// <summary>
    /// This default is overwritten in Start by "Refill_Heart_Timer" minutes times 60, so 30 minutes
    /// gives the same 1800 seconds.
    /// </summary>
    private int myTimeToRefillHeart = 60 * 30; //30 min
    /// <summary>
    /// Cap on the heart count: 5, or 8 after one huge-heart upgrade; every huge-heart message adds
    /// 3 more.
    /// </summary>
    private int myHeartBaseCount = 5;
    private int myCurrentNrOfHearts = 0;
    private bool myHasInfiniteHearts = false;
    /// <summary>
    /// While true, Update writes the animated myAddHeartCount to the label each frame; the id-99
    /// tween completion clears it.
    /// </summary>
    private bool myUpdateHeartsCount = false;
    private Transform myAnimatedHeartTansform;
    private AbstractTween myTween;
    private Transform myTransform;
    private PopUpStruct myHeartTutStruct;
    private Transform myCurrentEndTransform;
    /// <summary>
    /// Real time of the previous timer tick; LoadHeartTimeAndClearPush also resets it so that time
    /// spent paused is not counted twice.
    /// </summary>
    private float myTimeSinceStartup = 0;
    private int hearts;
    // Overridden events

    private void Start()
    {
        myHeartTutStruct = new PopUpStruct();
        myHeartTutStruct.myIsSmal = true;
        myHeartTutStruct.myTarget = Vector3.zero;
        myTransform = transform;

        // The infinite-heart sprite starts hidden and is shown only by the stored flag or by an
        // infinite-heart purchase.
        myInfiniteSprite.active = false;

        // Infinite hearts take precedence: with both flags set, the cap is not raised by the
        // huge-heart bonus.
        if (PlayerPrefs.GetInt("AT_INFINITE_HEART") == 1)
        {
            myInfiniteSprite.active = true;
            myHasInfiniteHearts = true;
            myNrOfHeartsLabel.gameObject.active = false;
        }
        else if (PlayerPrefs.GetInt("AT_HUGE_HEART") == 1)
        {
            myHeartBaseCount += 3;
        }

        myHeartRefillLabel.gameObject.active = false;

        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_SHOW_TOPBAR_MENU);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_HIDE_TOPBAR_MENU);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PLAY_HEART_ANIM);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_HIDE_PUP_MENU);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_ADD_HEARTS);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_BOUGHT_AMULET);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_DATABASE_UPDATED);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GO_TO_MAP);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.VALDEDOR_HUGE_HEART);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.VALDEDOR_ADD_HEARTS);

        myCurrentNrOfHearts = PlayerPrefs.GetInt("Current_Number_Hearts");
        // The stored value is in minutes; for example, 30 becomes 1800 seconds, which also becomes
        // the starting countdown.
        myTimeToRefillHeart = PlayerPrefs.GetInt("Refill_Heart_Timer") * 60;
        myTimeLeftToRefillHeart = myTimeToRefillHeart;

        // Below the cap, hearts earned while the app was closed are credited from the saved
        // timestamp before the label is first set.
        if (myCurrentNrOfHearts < myHeartBaseCount)
        {
            LoadHeartTimeAndClearPush();
        }

        myNrOfHeartsLabel.gameObject.GetComponent<UILabel>().text = myCurrentNrOfHearts.ToString();

        // Slides the bar to local y 375.2 over 0.3 s. It starts paused and is kept after
        // completion, so the show and hide messages can replay it forwards and backwards. Its id
        // picks the branch that OnTweenComplete runs.
        myTween = Go.to(myMenu.transform, 0.3f, new TweenConfig().localPosition(new Vector3(0.0f, 375.2f, 0), false).
			setIterations(1, LoopType.None).
			startPaused().
			onComplete(OnTweenComplete).
			setUpdateType(UpdateType.TimeScaleIndependentUpdate).
			setEaseType(EaseType.EaseInCubic));

        myTween.autoRemoveOnComplete = false;

        myAnimatedHeartTansform = myHeartSprite.transform;
        myHeartWidget = myHeartSprite.GetComponent<UIWidget>();

        Postmaster.GetInstance().SendMessage(PMMessageType.PM_SETUP_LEVEL_ICON_DATA, 1);

        // The timer coroutine runs for as long as this GameObject stays active.
        StartCoroutine(UpdateHeartTimer());
    }

    IEnumerator<object> UpdateHeartTimer()
    {
        // Real time is used instead of deltaTime so the countdown keeps running while
        // Time.timeScale is 0, such as in a paused level.
        myTimeSinceStartup = Time.realtimeSinceStartup;

        while (true)
        {
            float elapsed = Time.realtimeSinceStartup - myTimeSinceStartup;

            myTimeSinceStartup = Time.realtimeSinceStartup;

            if (myCurrentNrOfHearts < myHeartBaseCount)
            {
                // The countdown can go slightly negative and is caught on the next frame. For
                // example, with 0.02 s left and a 0.03 s frame, it drops to -0.01, and the
                // following frame resets it to the full interval and adds one heart, dropping the
                // leftover fraction.
                if (myTimeLeftToRefillHeart > 0)
                {
                    myTimeLeftToRefillHeart -= elapsed;
                    // Shows whole seconds, truncated toward zero, through secondstominutes.
                    myHeartRefillLabel.text = secondstominutes((int)myTimeLeftToRefillHeart);
                }
                else
                {
                    myTimeLeftToRefillHeart = myTimeToRefillHeart;
                    RefillHearts(1);

                    Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_HEART_REFILL);
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Formats seconds as zero-padded minutes and seconds without wrapping into hours; for example,
    /// 125 gives "02:05" and 3600 gives "60:00".
    /// </summary>
    string secondstominutes(int secs)
    {
        int lSeconds = secs % 60;
        float lMinutes = Mathf.Floor(secs / 60f);

        string Mins = string.Empty;
        string Secs = string.Empty;

        if (lSeconds < 10)
        {
            Secs = ":0" + lSeconds;
        }
        else
        {
            Secs = ":" + lSeconds;
        }

        if (lMinutes < 10f)
        {
            Mins = "0" + lMinutes;
        }
        else
        {
            Mins = lMinutes.ToString();
        }

        return Mins + "" + Secs;
    }

    private void OnDestroy()
    {
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_SHOW_TOPBAR_MENU);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_HIDE_TOPBAR_MENU);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_PLAY_HEART_ANIM);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_HIDE_PUP_MENU);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_ADD_HEARTS);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_BOUGHT_AMULET);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_DATABASE_UPDATED);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GO_TO_MAP);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.VALDEDOR_HUGE_HEART);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.VALDEDOR_ADD_HEARTS);
    }

    private void Update()
    {
        // Polls every frame until the anchors have been disabled once.
        if (!myHasRemoveAnchors)
        {
            UpdateRemoveAnchors();
        }

        if (myUpdateHeartsCount)
        {
            myNrOfHeartsLabel.text = myAddHeartCount.ToString();
        }

        // The fade starts in the id-10 completion branch when the level is paused; Update applies
        // the tweened alpha and hides the sprite once it reaches 0.
        if (myHeartAlphaOn)
        {
            myHeartWidget.alpha = myHeartAlpha;

            if (myHeartAlpha <= 0)
            {
                myHeartAlphaOn = false;
                myHeartSprite.active = false;
            }
        }
    }

    private void UpdateRemoveAnchors()
    {
        // Uses scaled deltaTime, so this wait does not advance while Time.timeScale is 0.
        myElapsedTimeToRemoveAnchors += Time.deltaTime;

        if (myElapsedTimeToRemoveAnchors > 0.1f)
        {
            myHasRemoveAnchors = true;

            // After about 0.1 s, the anchors have had frames to place the menu; once they are
            // disabled, they no longer reposition the children the bar tween moves.
            UIAnchor[] anchors = myMenu.GetComponentsInChildren<UIAnchor>();

            for (int i = 0; i < anchors.Length; i++)
            {
                anchors[i].enabled = false;
            }

            // With "Show_Intro" set to anything but 0, the bar stays hidden until a
            // PM_SHOW_TOPBAR_MENU message plays it.
            if (PlayerPrefs.GetInt("Show_Intro") == 0)
            {
                myTween.playForward();
            }
        }
    }

    public float myHeartAlpha { get; set; }
    private bool myHeartAlphaOn = false;

    private void PlayHeartTween(int aIndex, float aDelay)
    {
        Postmaster.GetInstance().SendMessage(PMMessageType.PM_CLICK_COLLISON_ACTIVATER, true);

        // aIndex must be a valid index into myHeartToTransforms; the heart flies from the base
        // transform to that target.
        myCurrentEndTransform = myHeartToTransforms[aIndex];
        Vector3 endPos = myCurrentEndTransform.position;

        myAnimatedHeartTansform.position = myBaseHeartTansform.position;
        myCurrentHeartIndex = aIndex;

        Debug.Log("Play Heart Index: " + aIndex);
        // Index 3 is the try-again heart. It sends the collision activator false instead of true
        // and pins both ends to a fixed z. On completion it starts the level-restart chain in
        // OnTweenComplete.
        if (aIndex == 3)
        {
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_CLICK_COLLISON_ACTIVATER, false);

			myAnimatedHeartTansform.position = new Vector3(myAnimatedHeartTansform.position.x, myAnimatedHeartTansform.position.y, -0.3124999f);
			endPos.z = -0.3124999f;
        }

        myHeartWidget.alpha = 1;

        // Id 10 routes the completion to the heart branch of OnTweenComplete; the reference is
        // kept so PM_GO_TO_MAP can stop it early.
        myMoveHeartTween = Go.to(myAnimatedHeartTansform, 0.8f,
            new TweenConfig().
            position(endPos, false).
            setDelay(aDelay).
            setIterations(1, LoopType.None).
            setId(10).
            onComplete(OnTweenComplete).
            setUpdateType(UpdateType.TimeScaleIndependentUpdate).
            setEaseType(EaseType.EaseInCubic));
    }

    /// <summary>
    /// Stored as a float and compared with 3.0f in OnTweenComplete to detect the try-again heart.
    /// </summary>
    private float myCurrentHeartIndex = 0;
    private Tween myMoveHeartTween = null;

    private void RecieveMessage(EventMessage aMessage)
    {
        if (aMessage.PMMessageType == PMMessageType.PM_SHOW_TOPBAR_MENU)
        {
            // Id 0 matches no branch in OnTweenComplete, so showing the bar triggers no follow-up.
            myTween.id = 0;
            myTween.playForward();
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_HIDE_TOPBAR_MENU)
        {
            // The payload becomes the id OnTweenComplete sees for this tween. For example, 6
            // leaves the level for the world map, while the 100 sent by the try-again path matches
            // no branch.
            myTween.id = (int)aMessage.UserData;
            myTween.playBackwards();
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_PLAY_HEART_ANIM)
        {
            int index = 0;

            // A null payload means target index 0.
            if (aMessage.UserData != null)
            {
                index = (int)aMessage.UserData;
            }

            // With infinite hearts, the animation plays but no heart is deducted or saved.
            if (myHasInfiniteHearts)
            {
                myHeartSprite.active = true;
                
                // When the shop is shown after a completed level, power-up buttons are refreshed
                // and the flight waits 0.3 s.
                if (PlayerPrefs.GetInt("Completed_Level_Show_Shop") == 1)
                {
                    RootSingleton.GetInstance().PowerUpButtonManager.CheckActivePowerUps();
                    PlayHeartTween(index, 0.3f);
                }
                else
                {
                    PlayHeartTween(index, 0);
                }

                Postmaster.GetInstance().SendMessage(PMMessageType.PM_END_ANIMATION_FUNK);
            }
            else
            {
                // The count is reloaded from PlayerPrefs so a spend made through another path is
                // respected.
                myCurrentNrOfHearts = PlayerPrefs.GetInt("Current_Number_Hearts");

                // With no hearts left, the popup opens instead of the animation; it gets true only
                // for the try-again index 3.
                if (myCurrentNrOfHearts == 0)
                {
                    if (index == 3)
                    {
                        myHeartPopupMenu.GetComponent<HeartPopUp>().Activate(true);
                    }
                    else
                    {
                        myHeartPopupMenu.GetComponent<HeartPopUp>().Activate(false);
                    }

                    return;
                }

                Debug.Log("ToBarMenuManager..............");
                // Spending one heart below the cap switches the labels from "full" to the refill
                // countdown. For example, going from 5 to 4 with a cap of 5 starts the countdown.
                myCurrentNrOfHearts--;

                if (myCurrentNrOfHearts < myHeartBaseCount)
                {
                    myHeartTimerActive = true;
                    myHeartRefillLabel.gameObject.active = true;
                    myHeartsFullLabel.gameObject.active = false;
                }

                myNrOfHeartsLabel.text = myCurrentNrOfHearts.ToString();
                PlayerPrefs.SetInt("Current_Number_Hearts", myCurrentNrOfHearts);

                // The timestamp and remaining time are saved with the new count so a later load
                // can credit time away correctly.
                SaveTimeStamp();

                PlayerPrefs.Save();

                myHeartSprite.active = true;

                if (PlayerPrefs.GetInt("Completed_Level_Show_Shop") == 1)
                {
                    RootSingleton.GetInstance().PowerUpButtonManager.CheckActivePowerUps();
                    PlayHeartTween(index, 0.3f);
                }
                else
                {
                    PlayHeartTween(index, 0);
                }

                Postmaster.GetInstance().SendMessage(PMMessageType.PM_END_ANIMATION_FUNK);
            }
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_HIDE_PUP_MENU)
        {
            myHeartSprite.active = false;
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_ADD_HEARTS)
        {
            // myIndex picks the mode. 0 adds hearts at once through RefillHearts. 1 updates the
            // stored count silently, capped, and keeps the old count as the counter's start. 2
            // animates the label from that old count to the new one. Mode 1 must come before mode
            // 2, or the counter starts from a stale value.
            HeartDataStruct heartInfo = (HeartDataStruct)aMessage.UserData;

            if (heartInfo.myIndex == 0)
            {
                RefillHearts(heartInfo.myCount);
            }
            else if (heartInfo.myIndex == 1)
            {
                // For example, with 2 hearts, adding 3 under a cap of 5 leaves myAddHeartCount at
                // 2 and the count at 5; mode 2 then counts the label from 2 to 5 over 0.4 s.
                myAddHeartCount = myCurrentNrOfHearts;
                myCurrentNrOfHearts += heartInfo.myCount;

                if (myCurrentNrOfHearts > myHeartBaseCount)
                {
                    myCurrentNrOfHearts = myHeartBaseCount;
                }

                PlayerPrefs.SetInt("Current_Number_Hearts", myCurrentNrOfHearts);
                SaveTimeStamp();

                PlayerPrefs.Save();
            }
            else if (heartInfo.myIndex == 2)
            {
                myUpdateHeartsCount = true;

                Tween tween = Go.to(this, 0.4f,
                new TweenConfig().
                intProp("myAddHeartCount", myCurrentNrOfHearts, false).
                setUpdateType(UpdateType.TimeScaleIndependentUpdate).
                onComplete(OnTweenComplete));

                // Id 99 lets OnTweenComplete finish the count-up and play the refill sound.
                tween.id = 99;
            }
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_BOUGHT_AMULET)
        {
            // Payload 1 is the huge-heart upgrade, 2 is infinite hearts, and 3 sets the secret-box
            // passive to level 5; other values do nothing.
            if ((int)aMessage.UserData == 1)
            {
                // The cap grows by 3 on each such message, and the count is filled to the new cap
                // at once.
                myHeartBaseCount += 3;

                myTimeLeftToRefillHeart = myTimeToRefillHeart;
                myCurrentNrOfHearts = myHeartBaseCount;

                myNrOfHeartsLabel.text = myCurrentNrOfHearts.ToString();

                PlayerPrefs.SetInt("Current_Number_Hearts", myCurrentNrOfHearts);

                SaveTimeStamp();

                PlayerPrefs.Save();

                myHeartTimerActive = false;
                myHeartRefillLabel.gameObject.active = false;
                myHeartsFullLabel.gameObject.active = true;
            }
            else if ((int)aMessage.UserData == 2)
            {
                myInfiniteSprite.active = true;
                myHasInfiniteHearts = true;
                myNrOfHeartsLabel.gameObject.active = false;

                myTimeLeftToRefillHeart = myTimeToRefillHeart;
                myCurrentNrOfHearts = myHeartBaseCount;

                myNrOfHeartsLabel.text = myCurrentNrOfHearts.ToString();

                PlayerPrefs.SetInt("Current_Number_Hearts", myCurrentNrOfHearts);

                SaveTimeStamp();

                PlayerPrefs.Save();

                myHeartTimerActive = false;
                myHeartRefillLabel.gameObject.active = false;
                myHeartsFullLabel.gameObject.active = true;
            }
            else if ((int)aMessage.UserData == 3)
            {
                int level = 5;
                E_ShopItems item = E_ShopItems.SI_PASSIVE_SECRET_BOX;
                RootSingleton.GetInstance().Player.SetPassiveLevelValue(ref item, ref level);

                PlayerPrefs.Save();
            }
        }
        else if (aMessage.PMMessageType == PMMessageType.VALDEDOR_HUGE_HEART)
        {
            // Same as the payload-1 purchase: the cap grows by 3 and the count is filled to it.
            myHeartBaseCount += 3;

            myTimeLeftToRefillHeart = myTimeToRefillHeart;
            myCurrentNrOfHearts = myHeartBaseCount;

            myNrOfHeartsLabel.text = myCurrentNrOfHearts.ToString();

            PlayerPrefs.SetInt("Current_Number_Hearts", myCurrentNrOfHearts);

            SaveTimeStamp();

            PlayerPrefs.Save();

            myHeartTimerActive = false;
            myHeartRefillLabel.gameObject.active = false;
            myHeartsFullLabel.gameObject.active = true;
        }
        else if (aMessage.PMMessageType == PMMessageType.VALDEDOR_ADD_HEARTS)
        {
            // Fills to a fixed 8 with the huge-heart flag, or 5 otherwise, instead of using
            // myHeartBaseCount.
            if (PlayerPrefs.GetInt("AT_HUGE_HEART") == 1)
            {
                PlayerPrefs.SetInt("Current_Number_Hearts", 8);
                myCurrentNrOfHearts = PlayerPrefs.GetInt("Current_Number_Hearts");
                myNrOfHeartsLabel.text = myCurrentNrOfHearts.ToString();
            }
            else
            {
                PlayerPrefs.SetInt("Current_Number_Hearts", 5);
                myCurrentNrOfHearts = PlayerPrefs.GetInt("Current_Number_Hearts");
                myNrOfHeartsLabel.text = myCurrentNrOfHearts.ToString();
            }

            myTimeLeftToRefillHeart = myTimeToRefillHeart;
            SaveTimeStamp();

            PlayerPrefs.Save();

            myHeartTimerActive = false;
            myHeartRefillLabel.gameObject.active = false;
            myHeartsFullLabel.gameObject.active = true;

            hearts = PlayerPrefs.GetInt("Current_Number_Hearts");

            // Greys the label, swaps the button sprite and deactivates this GameObject, which
            // stops Update and the refill coroutine until it is active again.
            Label.color = new Color(0.7f,0.7f,0.7f,1);
            myBG.spriteName = "BUTTON_Purchase_Clicked";
            gameObject.active = false;

            PlayerPrefs.Save();
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_DATABASE_UPDATED)
        {
            // Only the interval is refreshed; the countdown in progress keeps its current
            // remaining time.
            myTimeToRefillHeart = PlayerPrefs.GetInt("Refill_Heart_Timer") * 60;
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_GO_TO_MAP)
        {
            myHeartSprite.active = false;
            myHeartAlphaOn = false;

            // Stops an in-flight heart flight when leaving for the map; the fade flag was cleared
            // just above so Update no longer touches the alpha.
            if (myMoveHeartTween != null)
            {
                myMoveHeartTween.pause();
                myMoveHeartTween.destroy();
            }
        }
    }

    private void OnApplicationPause(bool aState)
    {
        // Going to the background saves the timestamp; returning credits the time away.
        if (aState)
        {
            SaveHeartTimeAndSchedulePush();
        }
        else if (!aState)
        {
            LoadHeartTimeAndClearPush();
        }
    }

    private void SaveTimeStamp()
    {
        int timestamp = CustomUtility.GetTimeStamp();

        PlayerPrefs.SetInt("Current_Heart_Refill_TimeStamp", timestamp); //Save timestam in seconds to player prefs
        // Saves the remaining seconds, truncated, together with the timestamp;
        // LoadHeartTimeAndClearPush reads both as one pair.
        PlayerPrefs.SetInt("Current_Heart_Refill_Time", (int)myTimeLeftToRefillHeart);

        PlayerPrefs.Save();
    }

    private void SaveHeartTimeAndSchedulePush()
    {
        SaveTimeStamp();

        int neededHearts = myHeartBaseCount - myCurrentNrOfHearts - 1;
        int time = neededHearts * myTimeToRefillHeart + Mathf.FloorToInt(myTimeLeftToRefillHeart);
    }

    private void LoadHeartTimeAndClearPush()
    {
        // At or above the cap, nothing is credited: the count is clamped and the bar shows "full".
        if (myCurrentNrOfHearts >= myHeartBaseCount)
        {
            myCurrentNrOfHearts = myHeartBaseCount;
            myHeartRefillLabel.gameObject.active = false;
            myHeartsFullLabel.gameObject.active = true;
            myTimeLeftToRefillHeart = myTimeToRefillHeart;
            myHeartTimerActive = false;
            myNrOfHeartsLabel.text = myCurrentNrOfHearts.ToString();
            return;
        }
        int timestamp = CustomUtility.GetTimeStamp();
        int lastTimestamp = PlayerPrefs.GetInt("Current_Heart_Refill_TimeStamp");

        myTimeLeftToRefillHeart = PlayerPrefs.GetInt("Current_Heart_Refill_Time");

        int difference = timestamp - lastTimestamp;

        // Adds the time away to the time already served on the current heart, then divides by the
        // interval using integer division. For example, with an interval of 1800, 600 s left (so
        // 1200 served) and 2500 s away, (2500 + 1200) / 1800 gives 2 hearts.
        int amountToAdd = (difference + (myTimeToRefillHeart - (int)myTimeLeftToRefillHeart)) / myTimeToRefillHeart;

        myCurrentNrOfHearts += amountToAdd;
        
        if (myCurrentNrOfHearts >= myHeartBaseCount)
        {
            myCurrentNrOfHearts = myHeartBaseCount;
            myHeartRefillLabel.gameObject.active = false;
            myHeartsFullLabel.gameObject.active = true;
            myTimeLeftToRefillHeart = myTimeToRefillHeart;
            myHeartTimerActive = false;
        }
        else
        {
            myHeartRefillLabel.gameObject.active = true;
            myHeartsFullLabel.gameObject.active = false;

            // In the same example, 600 - 2500 = -1900, which becomes 1800 - (1900 % 1800) = 1700 s
            // left, because 100 s of the next heart were already served. If the time away is
            // exactly 600, the result is 0, which becomes a full 1800.
            myTimeLeftToRefillHeart -= difference;

            if (myTimeLeftToRefillHeart <= 0)
            {
                myTimeLeftToRefillHeart = myTimeToRefillHeart - Mathf.Abs(myTimeLeftToRefillHeart) % myTimeToRefillHeart;
            }

            myHeartTimerActive = true;
            // Without this reset, the coroutine's next elapsed time would include the whole pause,
            // and that time would be subtracted a second time.
            myTimeSinceStartup = Time.realtimeSinceStartup;
        }

        PlayerPrefs.SetInt("Current_Number_Hearts", myCurrentNrOfHearts);
        SaveTimeStamp();

        PlayerPrefs.Save();

        myNrOfHeartsLabel.text = myCurrentNrOfHearts.ToString();
    }

    private void RefillHearts(int aFillValue)
    {
        // Any amount that pushes past the cap is clamped to it; below the cap, the countdown
        // labels are left as they are.
        myCurrentNrOfHearts += aFillValue;

        if (myCurrentNrOfHearts >= myHeartBaseCount)
        {
            myCurrentNrOfHearts = myHeartBaseCount;

            myTimeLeftToRefillHeart = myTimeToRefillHeart;
            myHeartTimerActive = false;

            myHeartRefillLabel.gameObject.active = false;
            myHeartsFullLabel.gameObject.active = true;
        }

        myNrOfHeartsLabel.text = myCurrentNrOfHearts.ToString();
        PlayerPrefs.SetInt("Current_Number_Hearts", myCurrentNrOfHearts);

        SaveTimeStamp();

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Runs when an invoke-timer tween finishes. Id 0 hides the shop popup or the main menu, id 1
    /// waits another second as id 2, and id 2 starts a level. The try-again path therefore waits 1
    /// s and then 1 s more before the level starts.
    /// </summary>
    private void OnInvokeTweenComplete(AbstractTween aTween)
    {
        if (aTween.id == 0)
        {
            if (PlayerPrefs.GetInt("Completed_Level_Show_Shop") == 1)
            {
                Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_PUP_MENU);
            }
            else
            {
                Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_MAIN_MENU, 1);
            }
        }
        else if (aTween.id == 1)
        {
            myInvokeTimer = 0;

            Go.to(this, 1.0f,
                new TweenConfig().
                floatProp("myInvokeTimer", 1, false).
                setIterations(1, LoopType.None).
                onComplete(OnInvokeTweenComplete).
                setId(2).
                setUpdateType(UpdateType.TimeScaleIndependentUpdate));
        }
        else if (aTween.id == 2)
        {
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_START_A_LEVEL, 1337);
        }
    }

    /// <summary>
    /// Shared by the bar tween, the heart flight and the count-up, so their ids must stay distinct:
    /// 1, 2, 3, 6 and 11 come through the bar tween, 10 is the heart flight and 99 is the count-up.
    /// </summary>
    private void OnTweenComplete(AbstractTween aTween)
    {
        if (aTween.id == 1)
        {
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_START_A_LEVEL);
        }
        else if (aTween.id == 2)
        {
            Debug.Log("FadeUp does not longer exist");

            Postmaster.GetInstance().SendMessage(PMMessageType.PM_GO_TO_MAP);
        }
        else if (aTween.id == 3)
        {
            Time.timeScale = 1.0f;
            RootSingleton.GetInstance().LevelIsPaused = false;
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_PAUSE_MENU_HIDDEN);
        }
        else if (aTween.id == 10)
        {
            myMoveHeartTween = null;

            float invokeTime = 1;
            int invokeId = 0;

            // The try-again heart hides the bar with id 100, which matches no branch, then resets
            // the time scale and switches the delay chain to id 1 so a level starts afterwards.
            if (myCurrentHeartIndex == 3.0f)
            {
                Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_TOPBAR_MENU, 100);
                Postmaster.GetInstance().SendMessage(PMMessageType.PM_TRY_AGAIN_BUTTON_PRESSED);
                Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_POP_UP);
                Time.timeScale = 1;
                invokeId = 1;
                invokeTime = 1;
            }

            int state = PlayerPrefs.GetInt("Heart_Tutorial_State");

            // Outside a pause, the sprite is hidden at once; during a pause, it fades out over 0.5
            // s through myHeartAlpha and Update.
            if (!RootSingleton.GetInstance().LevelIsPaused)
            {
                myHeartSprite.active = false;
            }
            else
            {
                myHeartAlpha = 1.0f;

                Go.to(this, 0.5f,
                new TweenConfig().
                floatProp("myHeartAlpha", 0, false).
                setIterations(1, LoopType.None).
                setUpdateType(UpdateType.TimeScaleIndependentUpdate));

                myHeartAlphaOn = true;
            }

            if (state > -1)
            {
                // State 0 shows the first heart tutorial once and returns early, which skips the
                // particle and the delay chain for this completion.
                if (state == 0)
                {
                    PlayerPrefs.SetInt("Heart_Tutorial_State", 1);
                    myHeartTutStruct.myScreen = PopUpScreens.PUS_HEART_TUTORIAL_GAME_SCREEN;
                    Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_POP_UP, myHeartTutStruct);
                    return;
                }
                else if (state == 2 && myCurrentNrOfHearts == 2 && myCurrentHeartIndex != 3.0f)
                {
                    PlayerPrefs.SetInt("Heart_Tutorial_State", -1);
                    myHeartTutStruct.myScreen = PopUpScreens.PUS_HEART_TUTORIAL_LOW_SCREEN;
                    Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_POP_UP, myHeartTutStruct);
                    return;
                }
            }

            // The particle plays at the flight's end point only when the level is not paused.
            if (!RootSingleton.GetInstance().LevelIsPaused)
            {
                myHeartParticle.transform.position = myCurrentEndTransform.position;
                myHeartParticle.Clear();
                myHeartParticle.Play();
            }

            myInvokeTimer = 0;

            // With the default id 0, this 1 s delay ends by hiding the shop popup or main menu;
            // with id 1, it leads on to starting a level.
            Go.to(this, invokeTime,
            new TweenConfig().
            floatProp("myInvokeTimer", 1, false).
            setIterations(1, LoopType.None).
            onComplete(OnInvokeTweenComplete).
            setId(invokeId).
            setUpdateType(UpdateType.TimeScaleIndependentUpdate));
        }
        else if (aTween.id == 6)
        {
            // Leaving a level: clear any pause, load the world map, and replay the bar with id 11
            // so its completion sets up the level icons.
            if (RootSingleton.GetInstance().LevelIsPaused)
            {
                Time.timeScale = 1.0f;
                RootSingleton.GetInstance().LevelIsPaused = false;
                Postmaster.GetInstance().SendMessage(PMMessageType.PM_PAUSE_MENU_HIDDEN);
            }

            RootSingleton.GetInstance().IsInLevel = false;
            Application.LoadLevel("WorldMap");
            myTween.id = 11;
            myTween.playForward();
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_SETTINGS);
        }
        else if (aTween.id == 11)
        {
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_SETUP_LEVEL_ICON_DATA, 0);

            Debug.Log("FadeDown does no longer exist");
        }
        else if (aTween.id == 99)
        {
            // Ends the live count-up, shows the final count, plays the refill sound and, at the
            // cap, switches the bar to "full".
            myUpdateHeartsCount = false;
            myNrOfHeartsLabel.text = myCurrentNrOfHearts.ToString();

            Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_HEART_REFILL);

            if (myCurrentNrOfHearts >= myHeartBaseCount)
            {
                myTimeLeftToRefillHeart = myTimeToRefillHeart;
                myHeartTimerActive = false;
                myHeartRefillLabel.gameObject.active = false;
                myHeartsFullLabel.gameObject.active = true;
            }
        }
    }

    private void TemP()
    {
        myHeartParticle.Clear();
        myHeartParticle.Play();
    }
}
