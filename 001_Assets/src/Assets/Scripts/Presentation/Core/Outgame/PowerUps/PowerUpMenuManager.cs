/*
 * Shows and hides the booster menu by sliding myMenu with one reusable GoKit tween, which Awake
 * creates paused. Showing plays the tween forward. Every hide first stores an id on the tween and
 * then plays it backwards; OnTweenComplete reads that id to deactivate the menu and send the
 * follow-up message for the player's next screen. The tip text and booster icon come from a
 * per-level PlayerPrefs value. Subscriptions last from Awake to OnDestroy, so messages still
 * arrive while myMenu is hidden.
 */
using UnityEngine;

public class PowerUpMenuManager : MonoBehaviour
{
    public UISprite myBooster;
    public GameObject myMenu;
    public GameObject myBackBtn_Ingame;
    public GameObject myBackBtn_World;
    public UILabel myDescription;

    private AbstractTween myTween;

    public string myDefaultDesc = "Tap to activate boosters";
    /// <summary>
    /// Localization keys looked up in SetTipText; because these are public fields, values set in
    /// the Inspector replace these defaults.
    /// </summary>
    public string myMagicArrowDesc = "MagicArrowInPUP";
    public string mySleepyHourglassDesc = "SleepyHourglassInPUP";
    public string myElectricButterflyDesc = "ElectricButterflyInPUP";


    void Awake()
    {
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_SHOW_PUP_MENU);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_HIDE_PUP_MENU);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GO_TO_MAP);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_START_A_LEVEL);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_HIDE_PUP_MENU_TO_MAIN_MENU);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_HIDE_PUP_MENY_TO_LEVEL_SELECT);

        // Target local position for the slide. The tween starts paused, so nothing moves until a
        // message calls playForward or playBackwards. It uses unscaled time, so it also runs when
        // Time.timeScale is 0.
        myTween = Go.to(myMenu.transform, 0.3f, new TweenConfig()
            .localPosition(new Vector3(0, -112.8001f, 39.0f), false)
            .setIterations(1, LoopType.None)
            .startPaused()

            .onComplete(OnTweenComplete)
            .setUpdateType(UpdateType.TimeScaleIndependentUpdate)
            .setEaseType(EaseType.QuadInOut));
        // Keeps the finished tween so the same instance can be replayed for every later show and
        // hide.
        myTween.autoRemoveOnComplete = false;
    }

    void Start()
    {
        // Runs after Awake, so the menu starts hidden with its tween already built.
        myMenu.SetActiveRecursively(false);
    }

    void OnDestroy()
    {
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_SHOW_PUP_MENU);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_HIDE_PUP_MENU);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GO_TO_MAP);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_START_A_LEVEL);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_HIDE_PUP_MENU_TO_MAIN_MENU);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_HIDE_PUP_MENY_TO_LEVEL_SELECT);
    }

    private void SetTipText(int isInLevel)
    {
        // The key is the current level name plus "_Powerup_Tip". A value that matches none of the
        // four states leaves the text and icon as they were last set.
        int lTipState =
        PlayerPrefs.GetInt(RootSingleton.GetInstance().CurrentLevelInfo.LevelName + "_Powerup_Tip");
     
        if (lTipState == (int)PowerupTipState.PTS_DEFAULT)
        {
            myDescription.text = Localization.instance.Get("Tap_to_activate_booster");
            myBooster.gameObject.active = false;
        }
        else if (lTipState == (int)PowerupTipState.PTS_MAGIC_ARROW)
        {
            myDescription.text = Localization.instance.Get(myMagicArrowDesc);
            myBooster.gameObject.active = true;
            myBooster.spriteName = "POWER_XRay";
            // MakePixelPerfect resets the sprite to its native size, so the 0.7276 factor applies
            // to a fresh scale on each showing instead of shrinking the icon further every time.
            myBooster.MakePixelPerfect();
            myBooster.cachedTransform.localScale *= 0.727600f;
        }
        else if (lTipState == (int)PowerupTipState.PTS_SLEEPY_HOURGLASS)
        {
            myDescription.text = Localization.instance.Get(mySleepyHourglassDesc);
            myBooster.gameObject.active = true;
            myBooster.spriteName = "POWER_SlowMotion";
            myBooster.MakePixelPerfect();
            myBooster.cachedTransform.localScale *= 0.727600f;
        }
        else if (lTipState == (int)PowerupTipState.PTS_ELECTRIC_BUTTERFLY)
        {
            myDescription.text = Localization.instance.Get(myElectricButterflyDesc);
            myBooster.gameObject.active = true;
            myBooster.spriteName = "POWER_ColorBomb";
            myBooster.MakePixelPerfect();
            myBooster.cachedTransform.localScale *= 0.727600f;
        }    

    }

    private void RecieveMessage(EventMessage aMessage)
    {
        if (aMessage.PMMessageType == PMMessageType.PM_SHOW_PUP_MENU)
        {
            // UserData must be a boxed int; it is passed on to SetTipText.
            int isInLevel = (int)aMessage.UserData;
            myMenu.SetActiveRecursively(true);

            SetTipText(isInLevel);
            // The whole menu was just reactivated, so exactly one back button is hidden again: the
            // world one inside a level, the in-game one elsewhere.
            if (RootSingleton.GetInstance().IsInLevel == true)
            {
                myBackBtn_World.SetActiveRecursively(false);
            }
            else
            {
                myBackBtn_Ingame.SetActiveRecursively(false);
            }
            // The id tells OnTweenComplete what to do when this run ends; id 0 has no branch
            // there.
            myTween.id = 0;
            myTween.playForward();
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_HIDE_PUP_MENU)
        {
            myTween.id = 1;
            myTween.playBackwards();
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_START_A_LEVEL)
        {
            myTween.id = 3;
            myTween.playBackwards();
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_GO_TO_MAP)
        {
            myTween.id = 3;
            myTween.playBackwards();
            // Sent at once, without waiting for the slide to finish.
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_END_ANIMATION_FUNK);
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_HIDE_PUP_MENU_TO_MAIN_MENU)
        {
            // Paired with the false that OnTweenComplete sends when the backward slide ends.
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_CLICK_COLLISON_ACTIVATER, true);
            myTween.id = 4;
            myTween.playBackwards();

        }
        else if (aMessage.PMMessageType == PMMessageType.PM_HIDE_PUP_MENY_TO_LEVEL_SELECT)
        {
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_CLICK_COLLISON_ACTIVATER, true);
            myTween.id = 5;
            myTween.playBackwards();
        }
       
    }

    private void OnTweenComplete(AbstractTween aTween)
    {
        // Sent after any backward run, including hides that did not send true first.
        if (aTween.isReversed)
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_CLICK_COLLISON_ACTIVATER, false);

        if (aTween.id == 1)
        {
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_TOPBAR_MENU, 1);
            // The menu is deactivated only after the slide has finished, so it stays visible while
            // it moves out.
            myMenu.SetActiveRecursively(false);
        }
        else if (aTween.id == 2)
        {
            if (RootSingleton.GetInstance().IsInLevel == true)
            {
                Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_TOPBAR_MENU, 2);
            }
            else
            {
                Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_MAIN_MENU, 0);
            }
            myMenu.SetActiveRecursively(false);
        }
        else if (aTween.id == 3)
        {
            myMenu.SetActiveRecursively(false);
        }
        else if (aTween.id == 4)
        {
            myMenu.SetActiveRecursively(false);
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_MAIN_MENU, 0);

        }
        else if (aTween.id == 5)
        {
            myMenu.SetActiveRecursively(false);
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_LEVEL_SELECT, 0);

        }
    }
}
