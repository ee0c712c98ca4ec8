/*
 * Drives the in-game HUD: the countdown clock, the star progress bar and its three star
 * animations, and the fever bar panel that slides in and out. Start turns WinCondition's
 * cumulative star thresholds into per-star score segments. Each frame a displayed score climbs
 * toward the latest goal score, is mapped onto a bar fill of 0 to 1, and is drawn by shifting the
 * texture offset on the bar's shared material. When time runs out, or on the popup presentation
 * state, it sets the lost flags, tweens Time.timeScale to 0 and posts the lose popup. In the
 * end-of-level presentation it counts the remaining time down and tweens the bar between two score
 * fractions, awarding stars as their fraction is reached.
 */
using System.Collections.Generic;
using UnityEngine;



public class StarManager : MonoBehaviour
{

    /// <summary>
    /// Score needed for each star measured from the previous star. For example, thresholds
    /// 1000/2500/4000 give [1000, 1500, 1500].
    /// </summary>
    private List<int> myScores;
    /// <summary>
    /// Bar fractions at which each star is earned during the presentation: 0.5, 0.75 and the top of
    /// the bar.
    /// </summary>
    private List<float> myScoresProcent;
    public List<StarSuccessTween> myStars;
    private Transform myFeverBar;
    private WinCondition myWinCondition;
    public GameObject myLosingSprite;
    public GameObject myTimeBonus;
    public Transform myScoreTransform;
    public UILabel myTime;
    public Renderer myStarBar;
    public Transform myStarStart;
    public Transform myTimeBonusRoot;
    public UILabel myTimeBonusLabel;

	private float myLowTimeWarningStart;
    private bool mySendTheMessage;
    /// <summary>
    /// Number of stars already awarded, from 0 to 3. Once it reaches 3, UpdateStars stops and the
    /// bar is drawn full.
    /// </summary>
    private int myCurrentIndex;
    private bool myMoveOut;
    private bool myIsLosed;
    private PopUpStruct myPopData;
    private bool myHasTimeBonus;

    private Tween myFeverbarTween;

    private AudioSource myAudio;

    //Time
    public float myTimeScale { get; set; }
    private bool myIsTimeScaleing;
    private bool myIsShowinghChest;
    public float myTimeFade { get; set; }
    public float myScoreFade { get; set; }
    /// <summary>
    /// Displayed score as a float. It rises toward myCurrentScore at myBarSpeed per second and is
    /// never allowed to pass it.
    /// </summary>
    private float myScore;
    private int myCurrentScore;
    private bool myIsTimeFading;
    public GameObject IngameGUI;

    private float myMaxScore;

    private Material myStarBarMaterial;

    void Awake()
    {
        myAudio = audio;
        // This is the shared material, so the offset changes reach every renderer using it. An x
        // offset of 0.5 draws an empty bar and 0 draws a full one.
        myStarBarMaterial = myStarBar.sharedMaterial;
        myStarBarMaterial.SetTextureOffset("_MainTex", new Vector2(0.5f, 0));
        myStarBarMaterial.SetTextureOffset("_DetailTex", new Vector2(0.5f, 0));
        myTimeBonusRoot.gameObject.SetActiveRecursively(false);
        myTime.gameObject.SetActiveRecursively(true);
        myLosingSprite.active = false;
        // Data for the small in-app lose popup, posted when the time-scale slowdown finishes.
        myPopData = new PopUpStruct();
        myPopData.myIsSmal = true;
        myPopData.myTarget = Vector3.zero;
        myPopData.myScreen = PopUpScreens.PUS_LOOSE_INAPP;
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_LEVEL_FAILED);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_CHAIN_TUTORIAL_DONE);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_CROSSFADE_HIGH_SHAPE_COUNT);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PRESENTATION_END_STATES);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_MOVE_IN_LEVELSYSTEM);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_CLOSE_LEVELUP_SCREEN);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_TRY_AGAIN_BUTTON_PRESSED);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_UPDATE_FEVER);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_EXTRA_TIME);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_SHOW_LEVEL_SELECT);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GO_TO_MAP);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_HIDE_MAIN_MENU_RESTART);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_MUTE_SOUND);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.VALDEDOR_GUI_INGAME_HIDE);

        myFeverBar = transform;
        // The fever bar starts far below the screen (y -2729.7) and slides up to y -113.2 in one
        // second.
        myFeverBar.localPosition = new Vector3(859.3546f, -2729.741f, -168.0000f);

        myFeverbarTween = Go.to(myFeverBar, 1, new TweenConfig().setUpdateType(UpdateType.Update)
            .localPosition(new Vector3(859.3546f, -113.2f, -168.0000f), false)
            .onComplete(OnTweenComplete));

        myFeverbarTween.autoRemoveOnComplete = false;

        // When the in-game GUI must stay hidden at start on any level but "Level1", the slide-in
        // waits until PM_CHAIN_TUTORIAL_DONE plays it.
        if (RootSingleton.GetInstance().DontShowInGameGuiStartUp && RootSingleton.GetInstance().CurrentLevelToLoad != "Level1")
        {
            myFeverbarTween.pause();
        }

    }

    void OnDestroy()
    {
        myFeverbarTween.destroy();
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_LEVEL_FAILED);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_CHAIN_TUTORIAL_DONE);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_CROSSFADE_HIGH_SHAPE_COUNT);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_PRESENTATION_END_STATES);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_MOVE_IN_LEVELSYSTEM);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_CLOSE_LEVELUP_SCREEN);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_TRY_AGAIN_BUTTON_PRESSED);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_UPDATE_FEVER);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_EXTRA_TIME);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_SHOW_LEVEL_SELECT);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GO_TO_MAP);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_HIDE_MAIN_MENU_RESTART);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_MUTE_SOUND);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.VALDEDOR_GUI_INGAME_HIDE);


    }



    // Use this for initialization
    void Start()
    {
        myWinCondition = MainSingleton.GetInstance().WinCondition;
        myScores = new List<int>(3);
        myScores.Add(myWinCondition.myStarOneScore);
        // The second and third entries are differences between cumulative thresholds, so StarCheck
        // can work with the remainder inside one segment.
        myScores.Add(myWinCondition.myStarTwoScore - myWinCondition.myStarOneScore);
        myScores.Add(myWinCondition.myStarThreeScore - myWinCondition.myStarTwoScore);
        myScoresProcent = new List<float>(3);
        myScoresProcent.Add(.5f);
        myScoresProcent.Add(.75f);
        // This divides the third threshold by itself, which is 1 whenever that threshold is
        // nonzero.
        myScoresProcent.Add((float)myWinCondition.myStarThreeScore / (float)myWinCondition.myStarThreeScore);
        myMaxScore = myWinCondition.myStarThreeScore;
        // The displayed score rises by 40% of the top threshold each second, so filling the whole
        // bar takes 2.5 s. With a top threshold of 4000 the speed is 1600 points per second.
        myBarSpeed = myMaxScore * 0.4f;

        // The low-time warning starts 15 s before the end; a 90 s level warns once 75 s have
        // elapsed.
        myLowTimeWarningStart = myWinCondition.myTotalTime - 15;
        myTime.text = CustomUtility.SecondsToMinutesInGame((int)myWinCondition.myTotalTime);

        // The first two stars sit 50% and 75% of the way from myStarStart to the third star,
        // matching the bar fractions at which they are earned.
        Vector3 positionDistance = myStars[2].transform.parent.localPosition - myStarStart.localPosition;

        myStars[0].transform.parent.transform.localPosition = myStarStart.localPosition + positionDistance * 0.5f;
        myStars[1].transform.parent.transform.localPosition = myStarStart.localPosition + positionDistance * 0.75f;
    }

    // Update is called once per frame
    void Update()
    {
        // Set once the player leaves for the map, level select or a restart, after which this HUD
        // stops updating for good.
        if (stopEveryThing)
        {
            return;
        }
        if (myMoveOut == false && myIsLosed == false)
        {
            UpdateTime();
        }
  

        UpdateStars();

        // While the slowdown tween runs, its value is copied into Unity's global time scale each
        // frame.
        if (myIsTimeScaleing)
        {
            Time.timeScale = myTimeScale;
        }

        // During the presentation the bonus label shows the tweened remaining time, and the bar
        // follows the tweened fraction.
        if (myIsTimeFading)
        {
            myTimeBonusLabel.text = CustomUtility.SecondsToMinutesInGame((int)myTimeFade);
            StarCheckFinnish(myScoreFade);
        }


    }

    private void UpdateTime()
    {
        if (myWinCondition == null)
        {
            return;
        }
        float time = myWinCondition.ElapsedTime;

        // Shows the remaining time, with the seconds truncated to an int before formatting.
        myTime.text = CustomUtility.SecondsToMinutesInGame((int)(myWinCondition.myTotalTime - time));



        // Fires once per warning window. The value 1 sent with the crossfade message is also
        // received by this class and turns on the losing sprite. PM_EXTRA_TIME clears the flag so
        // the warning can fire again.
        if (!mySendTheMessage && time > myLowTimeWarningStart)
        {
            mySendTheMessage = true;
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_CROSSFADE_HIGH_SHAPE_COUNT, 1);
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_PUP_FEVER_EFFECT_DONE);
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_PUP_SLOWMO_DEACTIVATED);
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_PUP_LOSE_EFFECT_ACTIVATED);
            myAudio.volume = RootSingleton.GetInstance().MusicManager.mySoundVolume;
            myAudio.Play();
        }
        if (time >= myWinCondition.myTotalTime)
        {
            // Keeps the loss sequence from restarting on later frames while the time is still past
            // the limit.
            if (myIsLosed)
            {
                return;
            }
            MainSingleton.GetInstance().ChainManager.IsDragStopped = true;
            MainSingleton.GetInstance().WinCondition.myHaveLost = true;
            myAudio.Stop();
            myIsTimeScaleing = true;
            myTimeScale = 1;
            myIsLosed = true;
            // Tweens myTimeScale from 1 to 0 over 0.5 s. Update applies it to Time.timeScale, and
            // OnTimeScaleTweenComplete then freezes the game and shows the popup.
            Go.to(this, .5f, new TweenConfig().setUpdateType(UpdateType.DelayedCallUpdate).floatProp("myTimeScale", 0, false).onComplete(OnTimeScaleTweenComplete));
        }
    }

 

  
    private void UpdateStars()
    {
        // The bar stops animating once all three stars are earned, the level is lost, or the end
        // presentation has taken over the bar.
        if (myCurrentIndex == 3 || myIsLosed || myIsEnPresentation)
        {
            return;
        }
        // myCurrentScore changes only through PM_UPDATE_FEVER messages with id 2.
        int score = myCurrentScore;
        if (score > myScore)
        {
            myScore += myBarSpeed * Time.deltaTime;
            if (myScore > score)
            {
                myScore = score;
            }
        }

        score = (int)myScore;
        StarCheck(score);
    }

    private void OnTimeScaleTweenComplete(AbstractTween aTween)
    {
        myIsTimeScaleing = false;
        // Time is fully frozen before the lose popup is posted.
        Time.timeScale = 0;
        Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_POP_UP, myPopData);
        Postmaster.GetInstance().SendMessage(PMMessageType.PM_CLEAR_CHAIN_AND_STOP_DRAG);
    }

    private void RecieveMessage(EventMessage aMessage)
    {

        // Win and failure are handled the same way here: effects end, the pitch resets, the
        // warning sound stops, and myMoveOut halts the clock.
        if (aMessage.PMMessageType == PMMessageType.PM_GAME_WINCONDITION_COMPLETE || aMessage.PMMessageType == PMMessageType.PM_GAME_LEVEL_FAILED)
        {
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_PUP_FEVER_EFFECT_DONE);
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_PUP_SLOWMO_DEACTIVATED);
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_PUP_LOSE_EFFECT_DONE);
            RootSingleton.GetInstance().myCurrentPitch = 1;
            myAudio.Stop();
            myMoveOut = true;
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_CHAIN_TUTORIAL_DONE)
        {
            myFeverbarTween.play();
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_UPDATE_FEVER)
        {
            FeverData data = (FeverData)aMessage.UserData;
            // Only fever data with id 2 refreshes the score goal that the bar climbs toward.
            if (data.myID == 2)
            {
                myCurrentScore = myWinCondition.WinConditionCurrentGoalScore;
            }
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_CROSSFADE_HIGH_SHAPE_COUNT)
        {

            // UserData must be an int here. A value of 1 shows the losing sprite and any other
            // value hides it.
            if ((int)aMessage.UserData == 1)
            {
                myLosingSprite.active = true;
            }
            else
            {
                myLosingSprite.active = false;
            }


        }
        else if (aMessage.PMMessageType == PMMessageType.PM_PRESENTATION_END_STATES)
        {


            int state = (int)aMessage.UserData;
            Debug.Log("state:::::::::::::::" + state);
            if (state == (int)PresentationEndStates.PES_DEACTIVATE_LIGHTS)
            {
                myFeverbarTween.playBackwards();
            }
            else if (state == (int)PresentationEndStates.PES_FADE_SCORE_AND_TIME)
            {
                myTimeBonusRoot.gameObject.SetActiveRecursively(true);
                myTime.gameObject.SetActiveRecursively(true);
                // Setting this first stops UpdateStars, so only StarCheckFinnish moves the bar
                // from here on.
                myIsEnPresentation = true;

                // myTimeFade starts at the remaining seconds and counts down to 0 over 1.5 s after
                // a 2.2 s delay.
                myTimeFade = myWinCondition.myTotalTime - myWinCondition.ElapsedTime;
                myIsTimeFading = true;
                int score = myWinCondition.WinConditionCurrentGoalScore;

                // The bar restarts at the current goal score's fraction, and myCurrentIndex is set
                // to the stars that score earns, so StarCheckFinnish only plays stars beyond
                // those.
                myScoreFade = CheckProcent(score);
                myCurrentIndex = CurrentIndex(score);
                myTimeBonusRoot.localPosition = new Vector3(-2.367397f, 1.75f, 0);
                myTimeBonusRoot.localScale = new Vector3(.006f, .006f, .006f);

                Vector3 to = new Vector3(-2.367397f, 1.75f, 0);
                Go.to(myTimeBonusRoot, .4f, new TweenConfig().setUpdateType(UpdateType.DelayedCallUpdate).localPosition(to, false));
                Go.to(this, 1.5f, new TweenConfig().floatProp("myTimeFade", 0, false).setUpdateType(UpdateType.DelayedCallUpdate)
                    .onComplete(OnTimeFadeTweenComplete).setDelay(2.2f));
                int oldScore = RootSingleton.GetInstance().CurrentLevelInfo.CurrentScore;

                float bar = CheckProcent(oldScore);

                // Both fade tweens report to OnTimeFadeTweenComplete. This one is tagged id 1,
                // which sends it to the branch that finishes the stars and shrinks the bonus
                // panel.
                Go.to(this, 1.5f, new TweenConfig().floatProp("myScoreFade", bar, false).setUpdateType(UpdateType.DelayedCallUpdate)
                  .onComplete(OnTimeFadeTweenComplete).setId(1).setDelay(2.2f));
                
                



            }
            else if (state == (int)PresentationEndStates.PES_SHOW_POPUP)
            {


                // Runs the same loss sequence as running out of time in UpdateTime.
                MainSingleton.GetInstance().ChainManager.IsDragStopped = true;
                MainSingleton.GetInstance().WinCondition.myHaveLost = true;
                myAudio.Stop();
                myIsTimeScaleing = true;
                myTimeScale = 1;
                myIsLosed = true;
                Go.to(this, .5f, new TweenConfig().setUpdateType(UpdateType.DelayedCallUpdate).floatProp("myTimeScale", 0, false).onComplete(OnTimeScaleTweenComplete));
            }


        }
        else if (aMessage.PMMessageType == PMMessageType.PM_MOVE_IN_LEVELSYSTEM)
        {
            myFeverbarTween.playBackwards();
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_CLOSE_LEVELUP_SCREEN)
        {
            // Marks the next forward slide-in as a return from the level-up screen, so
            // OnTweenComplete does not send the positions again.
            myIsShowinghChest = true;
            myFeverbarTween.playForward();
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_TRY_AGAIN_BUTTON_PRESSED)
        {
            myFeverbarTween.playBackwards();
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_SHOW_LEVEL_SELECT || aMessage.PMMessageType == PMMessageType.PM_GO_TO_MAP
        || aMessage.PMMessageType == PMMessageType.PM_HIDE_MAIN_MENU_RESTART)
        {
            myAudio.Stop();
            stopEveryThing = true;
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_MUTE_SOUND)
        {
            myAudio.volume = RootSingleton.GetInstance().MusicManager.mySoundVolume;
        }
        else if (aMessage.PMMessageType ==  PMMessageType.VALDEDOR_GUI_INGAME_HIDE)
        {
            IngameGUI.SetActiveRecursively(false);
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_EXTRA_TIME)
        {
            // Extra time undoes the loss state and re-arms the 15 s warning, measured from
            // myTotalTime as it stands when the message arrives.
            mySendTheMessage = false;
            myLowTimeWarningStart = myWinCondition.myTotalTime - 15f;
            MainSingleton.GetInstance().ChainManager.IsDragStopped = false;
            MainSingleton.GetInstance().WinCondition.myHaveLost = false;
            myIsTimeScaleing = false;
            myTimeScale = 1;
            myIsLosed = false;
        }
    }

    /// <summary>
    /// Maps a cumulative score onto the bar and awards at most one star per call. Example with
    /// segments [1000, 1500, 1500] and index 0: a score of 1200 meets 1000, so star 0 plays, the
    /// index becomes 1, and 200 remains. The bar is then 0.5 + 200/1500 × 0.25 ≈ 0.533.
    /// </summary>
    private void StarCheck(int aScore)
    {
        // Removes the segments of stars already earned, leaving the score inside the current
        // segment. At index 0 nothing is removed.
        if (myCurrentIndex > 0 && myCurrentIndex < 3)
        {
            for (int i = 0; i < myCurrentIndex; i++)
            {
                aScore -= myScores[i];
            }
        }

        if (myCurrentIndex < 3 && aScore >= myScores[myCurrentIndex])
        {

            aScore -= myScores[myCurrentIndex];
            myStars[myCurrentIndex].Play();
            myCurrentIndex++;
            if (myCurrentIndex == 3)
            {
                myStarBarMaterial.SetTextureOffset("_MainTex", Vector2.zero);
                myStarBarMaterial.SetTextureOffset("_DetailTex", Vector2.zero);
            }

        }


        // The first segment fills bar 0 to 0.5, the second 0.5 to 0.75, and the third 0.75 to 1.
        // At index 1 with a remainder of 750 of 1500, the bar is 0.625.
        if (myCurrentIndex < 3)
        {

            float bar = 0;
            if (myCurrentIndex == 0)
            {
                bar = (float)aScore / (float)myScores[myCurrentIndex] * 0.5f;

            }
            else if (myCurrentIndex == 1)
            {
                bar = 0.5f;
                bar += ((float)aScore / (float)myScores[myCurrentIndex]) * 0.25f;

            }
            else if (myCurrentIndex == 2)
            {
                bar = 0.75f;
                bar += ((float)aScore / (float)myScores[myCurrentIndex]) * 0.25f;


            }

            // Converts the fill to a texture offset: a bar of 0.625 gives 0.5 × 0.375 = 0.1875, a
            // bar of 0 gives 0.5 (empty), and a bar of 1 gives 0 (full).
            float offset = 0.5f * (1f - bar);
            Vector2 offsetVector = new Vector2(offset, 0);

            myStarBarMaterial.SetTextureOffset("_MainTex", offsetVector);
            myStarBarMaterial.SetTextureOffset("_DetailTex", offsetVector);
        }



    }

    /// <summary>
    /// Counts stars earned from a cumulative score. It checks only the first two segments, so the
    /// result is 0, 1 or 2.
    /// </summary>
    private int CurrentIndex(int aScore)
    {

        int index = 0;
        for (int i = 0; i < 2; i++)
        {
            if (aScore >= myScores[i])
            {
                aScore -= myScores[i];
                index++;
            }
            else
            {
                break;
            }
        }

        return index;
    }

    /// <summary>
    /// Does the same segment walk as CurrentIndex and returns the bar fraction. With [1000, 1500,
    /// 1500], a score of 4000 gives 0.75 + 1500/1500 × 0.25 = 1, and 5000 gives about 1.083, which
    /// is clamped to 1.
    /// </summary>
    private float CheckProcent(int aScore)
    {
        int index = 0;
        for (int i = 0; i < 2; i++)
        {
            if (aScore >= myScores[i])
            {
                aScore -= myScores[i];
                index++;
            }
            else
            {
                break;
            }
        }

        float bar = 0;
        if (index == 0)
        {
            bar = (float)aScore / (float)myScores[index] * 0.5f;

        }
        else if (index == 1)
        {
            bar = 0.5f;
            bar += ((float)aScore / (float)myScores[index]) * 0.25f;

        }
        else if (index == 2)
        {
            bar = 0.75f;
            bar += ((float)aScore / (float)myScores[index]) * 0.25f;


        }

        if (bar > 1f)
        {
            bar = 1f;
        }

        return bar;

    }

    /// <summary>
    /// Takes a bar fraction rather than a score. It plays every remaining star whose fraction in
    /// myScoresProcent has been reached, then draws the bar straight from that fraction.
    /// </summary>
    private void StarCheckFinnish(float aScore)
    {

        for (int i = myCurrentIndex; i < 3; i++)
        {
            if (aScore >= myScoresProcent[myCurrentIndex])
            {
                myStars[myCurrentIndex].Play();
                myCurrentIndex++;

                if (myCurrentIndex == 3)
                {
                    myStarBarMaterial.SetTextureOffset("_MainTex", Vector2.zero);
                    myStarBarMaterial.SetTextureOffset("_DetailTex", Vector2.zero);
                }
            }
            else
            {
                break;
            }

        }

        if (myCurrentIndex < 3)
        {

            float offset = 0.5f * (1f - aScore);
            Vector2 offsetVector = new Vector2(offset, 0);
            myStarBarMaterial.SetTextureOffset("_MainTex", offsetVector);
            myStarBarMaterial.SetTextureOffset("_DetailTex", offsetVector);
        }



    }

    /// <summary>
    /// Set when the end presentation takes over the bar, which stops UpdateStars.
    /// </summary>
    private bool myIsEnPresentation;
    /// <summary>
    /// Once set, Update returns at once for the rest of this object's life.
    /// </summary>
    private bool stopEveryThing;
    /// <summary>
    /// Displayed-score climb rate in points per second, set in Start to 40% of the top threshold.
    /// </summary>
    private float myBarSpeed;

    private void OnTimeFadeTweenComplete(AbstractTween aTween)
    {
        // The id 0 branch ends the time countdown and writes its final value. The score fade,
        // tagged id 1, instead settles the stars on the final fraction and shrinks the bonus panel
        // to nothing after 2 s.
        if (aTween.id == 0)
        {
            myIsTimeFading = false;
            myTimeBonusLabel.text = CustomUtility.SecondsToMinutesInGame((int)myTimeFade);
        }
        else
        {

            StarCheckFinnish(myScoreFade);


            Go.to(myTimeBonusRoot, .4f, new TweenConfig().setUpdateType(UpdateType.DelayedCallUpdate).setDelay(2f).scale(new Vector3(0, 0, 0), false).setEaseType(EaseType.ExpoInOut));
        }
    }
  
    /// <summary>
    /// Called when the fever bar tween completes; sends the screen positions of the score and the stars
    /// </summary>
    /// <param name="aTween"></param>
    private void OnTweenComplete(AbstractTween aTween)
    {
        // Only forward completions act. Reverse slides, used when the bar leaves the screen, do
        // nothing here.
        if(!aTween.isReversed && !myIsShowinghChest)
        {
        PresentationPositions data = new PresentationPositions();
        data.myScorePosition = Camera.mainCamera.WorldToScreenPoint(myScoreTransform.position);
        data.myStarsPositions = new List<Vector3>(3);
        data.myStarsPositions.Add(Camera.mainCamera.WorldToScreenPoint(myStars[0].transform.position));
        data.myStarsPositions.Add(Camera.mainCamera.WorldToScreenPoint(myStars[1].transform.position));
        data.myStarsPositions.Add(Camera.mainCamera.WorldToScreenPoint(myStars[2].transform.position));
        Postmaster.GetInstance().SendMessage(PMMessageType.PM_SEND_PRESENTATION_POSITIONS, data);
        }
        else if(!aTween.isReversed && myIsShowinghChest)
        {
            myIsShowinghChest = false;
        }
    }

}
