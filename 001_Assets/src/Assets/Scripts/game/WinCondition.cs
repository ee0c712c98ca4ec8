/*
 * Runs a level as a sequence of stages cloned from scene templates, counting shapes toward a level
 * target and keeping a separate points score, then saves the result to PlayerPrefs when the level
 * is won or failed. Awake loads the star thresholds and time limit, gathers the stage templates
 * and subscribes to Postmaster messages, and those messages drive the flow: the start-game message
 * clones the first stage and the next-stage-done message swaps in the next. ReportShape is the
 * per-shape entry point. It forwards each shape to the current stage, starts a transition when
 * that stage reports its goal met, and broadcasts score and pie updates. Shared flags such as
 * myGatherScore, myLevelSweepIsDone and myPauseMenuShowing gate scoring and the timer between
 * these calls, and subclasses override stage setup, shape reporting and message handling.
 */
using UnityEngine;
using System.Collections.Generic;
using Oxide.Collections;

public class WinCondition : MonoBehaviour
{
    public float myTotalTime
    {
        get;
        set;
    }

    public bool HasNotCompletedLevelWithStars
    {
        get;
        set;
    }

    /// <summary>
    /// Star thresholds come from PlayerPrefs in Awake, keyed by the level name.
    /// </summary>
    public int myStarOneScore;
    public int myStarTwoScore;
    public int myStarThreeScore;
    /// <summary>
    /// These two set the shuffle bag's mix: the defaults 1 and 100 give one 1 among 100 entries,
    /// and the rest are 0.
    /// </summary>
    public int myNrOfPackagesToSpawn = 1;
    public int myOutOf = 100;
    /// <summary>
    /// When set, SetupLevelStages turns score gathering off until StartGameFromTutorial or
    /// StartGameFromIntro turns it back on.
    /// </summary>
    public bool myStopWinCondition = false;
    public bool myHaveLost = false;
    public bool isIntro;

    /// <summary>
    /// Sum of every stage's target, so it is the number of counted shapes that finishes the whole
    /// level.
    /// </summary>
    protected int myWinConditionTargetScore = 0;
    /// <summary>
    /// Score needed for the next unearned star, chosen in Awake.
    /// </summary>
    protected int myWincontidionGoalScore = 0;
    /// <summary>
    /// Counted shapes across all stages, compared against myWinConditionTargetScore.
    /// </summary>
    protected int myWinConditionCurrentScore = 0;
    /// <summary>
    /// Points total built from shape values and chain bonuses, exposed as CurrentScore and saved
    /// with the level.
    /// </summary>
    protected int myWinConditionCurrentGoalScore = 0;
    protected WIN_CONDITION_MODE myWinConditionMode;
    protected bool myWinConditionComplete = false;
    protected float myElapsedTime;
    /// <summary>
    /// Gate for ReportShape. It is cleared while a stage transition runs and set again when the
    /// next stage starts.
    /// </summary>
    protected bool myGatherScore = true;
    protected StageWinCondition myCurrentStage;
    protected List<StageWinCondition> myLevelStages;
    /// <summary>
    /// Index into myLevelStages of the stage to clone next. It advances when a stage completes, and
    /// myCurrentStageIndex catches up once the transition finishes.
    /// </summary>
    protected int myNextStageIndex = 0;
    protected int myCurrentStageIndex = 0;
    protected int myNrOfStages = 0;
    protected bool myIsEndlessMode;
    /// <summary>
    /// The level timer and key-tip timer run only after the first stage has been cloned.
    /// </summary>
    protected bool myLevelSweepIsDone = false;
    protected bool myPauseMenuShowing = false;
    /// <summary>
    /// In a static stage, if no key shape is reported for 30 seconds, PM_SHOW_KEY_TIP is sent once.
    /// </summary>
    private float myShowKeyTipTimer = 0;
    private float myShowKeyTipMaxTimer = 30f;
    private bool myIsShowKeyTip = false;
	protected int myShareScore = 0;
    /// <summary>
    /// Cleared by the abort message so that a pending next-stage-done message does nothing.
    /// </summary>
    protected bool myStartNextStage = true;
    protected ShuffleBagCollection<int> myShuffleBag;    
    private bool myLevelIsFailed;
	public int ShareScore 
	{ 
		get{ return myShareScore; }
		set{ myShareScore = value; }
	}
    public int WinConditionCurrentGoalScore
    {
        get 
        { 
            return myWinConditionCurrentGoalScore;
        }
    }
    public float ElapsedTime
    {
        get
        {
            return myElapsedTime;
        }
    }

    /// <summary>
    /// With the intro flag set, the timer freezes once 30 seconds or less remain.
    /// </summary>
    private bool myIsStopTimeAt30Sec = false;
    private bool myStopShapeTimer = false;

    
    void Awake()
    {
       if(PlayerPrefs.GetInt("Show_Intro") == 1)
        {
            myIsStopTimeAt30Sec = true;
        }
        string tLevelName = RootSingleton.GetInstance().CurrentLevelInfo.LevelName;
        myStarOneScore = PlayerPrefs.GetInt(tLevelName + "_Star_1_Score");
        myStarTwoScore = PlayerPrefs.GetInt(tLevelName + "_Star_2_Score");
        myStarThreeScore = PlayerPrefs.GetInt(tLevelName+"_Star_3_Score");
        myTotalTime = PlayerPrefs.GetInt(tLevelName + "_Time");
        int tNrOfStars = PlayerPrefs.GetInt(tLevelName + "_NrOfStars");
        int tHighScore = PlayerPrefs.GetInt(tLevelName + "_HighScore");
        // Picks the next unearned star: 0 stars aims at star one, 1 at star two, 2 at star three,
        // 3 at the high score, and any other value keeps star one.
        myWincontidionGoalScore = myStarOneScore;
        if (tNrOfStars == 1)
        {
            myWincontidionGoalScore = myStarTwoScore;
        }
        else if (tNrOfStars == 2)
        {
            myWincontidionGoalScore = myStarThreeScore;
        }
        else if (tNrOfStars == 3)
        {
            myWincontidionGoalScore = tHighScore;
        }
        // The two bonuses compound. For example, 60 s with a 20% hourglass and a 10% time bonus
        // gives 60 × 1.2 = 72, then 72 × 1.1 = 79.2.
        if (PlayerPrefs.GetInt("AT_HOURGLASS") == 1)
        {
            float tTimeMultiplyer = ((float)(100 + PlayerPrefs.GetInt("AT_HOURGLASS_PROCENT_VALUE")) / 100f);
            myTotalTime = myTotalTime * tTimeMultiplyer;
        }
        if (PlayerPrefs.GetInt("TIME_BONUS") == 1)
        {
            float tTimeMultiplyer = ((float)(100 + PlayerPrefs.GetInt("TIME_BONUS_PROCENT_VALUE")) / 100f);
            myTotalTime = myTotalTime * tTimeMultiplyer;
        }

        myIsEndlessMode = false;
        SetupLevelStages();
        myElapsedTime = 0f;
        myWinConditionCurrentScore = 0;

        // Every type is routed to the virtual RecieveMessage, so subclass overrides receive them.
        // OnDestroy removes this same list, and the two lists must change together.
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PUP_ABOMB_ACTIVATED);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PUP_ABOMB_DONE);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_LEVEL_FAILED);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_CHAIN_TUTORIAL_DONE);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_START_GAME);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_SHOW_PAUSE_MENU);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PAUSE_MENU_HIDDEN);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_TRY_AGAIN_BUTTON_PRESSED);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_ABORT_TRANSITION_TO_NEXT_STAGE);

        // The seed is Time.time truncated to a whole number.
        MersenneTwister tRandomizer = new MersenneTwister((uint)Time.time);

        //Injects random package in win condition
        if (myNrOfPackagesToSpawn > 0)
        {
            // With the defaults the bag holds one 1 and ninety-nine 0s.
            myShuffleBag = new ShuffleBagCollection<int>(myOutOf, tRandomizer);
            myShuffleBag.Add(1, myNrOfPackagesToSpawn);
            myShuffleBag.Add(0, myOutOf - myNrOfPackagesToSpawn);
        }
        else
        {
            // With no packages, the bag holds a single 0, so every draw yields 0.
            myShuffleBag = new ShuffleBagCollection<int>(1, tRandomizer);
            myShuffleBag.Add(0, 1);
        }
    }

    void OnDestroy()
    {
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_PUP_ABOMB_ACTIVATED);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_PUP_ABOMB_DONE);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_LEVEL_FAILED);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_CHAIN_TUTORIAL_DONE);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_START_GAME);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_SHOW_PAUSE_MENU);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_PAUSE_MENU_HIDDEN);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_TRY_AGAIN_BUTTON_PRESSED);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_ABORT_TRANSITION_TO_NEXT_STAGE);
    }
    
    /// <summary>
    /// Finds scene objects named Stage1, Stage2 and so on in order, stopping at the first missing
    /// number, so a gap in the numbering ends the list.
    /// </summary>
    public virtual void SetupLevelStages()
    {
        myLevelStages = new List<StageWinCondition>(5);
        string tNodePath = "Stage";
        int tCounter = 1;

        GameObject tGoalBar = GameObject.Find(tNodePath + tCounter.ToString());
        while (tGoalBar != null)
        {
            myLevelStages.Add(tGoalBar.GetComponent<StageWinCondition>());
            tCounter++;
            tNodePath = "Stage" + tCounter.ToString();
            tGoalBar = GameObject.Find(tNodePath);
        }

        for (int i = 0; i < myLevelStages.Count; i++)
        {
            myWinConditionTargetScore += myLevelStages[i].myWinConditionTargetScore;
            // The scene copies are deactivated and serve only as templates for Instantiate.
            myLevelStages[i].gameObject.SetActiveRecursively(false);
        }
        myNrOfStages = myLevelStages.Count;
        myLevelSweepIsDone = false;
        if (myStopWinCondition)
        {
            myGatherScore = false;
        }
    }

    /// <summary>
    /// Turns gathering back on after myStopWinCondition disabled it, and asks for the level-name
    /// transition.
    /// </summary>
    public void StartGameFromTutorial()
    {
        Postmaster.GetInstance().SendMessage(PMMessageType.PM_GAME_TRANSITION_SHOW_LEVEL_NAME);
        myGatherScore = true;
    }

    /// <summary>
    /// Clones the current stage directly instead of waiting for the start-game message, and presets
    /// 7 counted shapes for both level and stage and 7 × 100 = 700 points.
    /// </summary>
    public void StartGameFromIntro()
    {
        myGatherScore = true;
        myCurrentStageIndex = myNextStageIndex;
        myCurrentStage = Instantiate(myLevelStages[myNextStageIndex]) as StageWinCondition;
        myCurrentStage.Init();
        myWinConditionMode = myCurrentStage.myWinConditionMode;
        myLevelSweepIsDone = true;
        myWinConditionCurrentScore = 7;
        myCurrentStage.myWinConditionCurrentScore = 7;
        myWinConditionCurrentGoalScore = myWinConditionCurrentScore*100;
        myIsShowKeyTip = false;
    }

    /// <summary>
    /// The timer runs only while the level is unfinished, the first stage exists, no pause menu
    /// shows and it has not been frozen. Example: with total 90 and elapsed 60, 30 remain, so it
    /// freezes.
    /// </summary>
    void Update()
    {
        if (myWinConditionComplete == false && myLevelSweepIsDone && myPauseMenuShowing == false && myStopShapeTimer == false)
        {
            myElapsedTime += Time.deltaTime;
            if(myIsStopTimeAt30Sec == true)
            {
                if(myTotalTime - myElapsedTime <= 30)
                {
                    myStopShapeTimer = true;
                }
            }
        }

        if(myIsShowKeyTip == true && myLevelSweepIsDone == true)
        {
            myShowKeyTipTimer += Time.deltaTime;

            if(myShowKeyTipTimer > myShowKeyTipMaxTimer)
            {
                // Clearing the flag makes the tip show once. It is armed again, with the timer
                // reset to 0, only when a later static stage starts.
                myShowKeyTipTimer = -3f;
                Postmaster.GetInstance().SendMessage(global::PMMessageType.PM_SHOW_KEY_TIP);
                myIsShowKeyTip = false;
            }
        }
    }

    /// <summary>
    /// Ignored while gathering is off or after a loss. Points always grow by the shape value, while
    /// the counted score grows for every shape in free dynamic mode but only for key shapes in
    /// static mode.
    /// </summary>
    public virtual void ReportShape(int aShapeValue, bool isKeyShape)
    {
        if (!myGatherScore || myHaveLost)
            return;

        myWinConditionCurrentGoalScore += aShapeValue;
        if (myWinConditionMode == WIN_CONDITION_MODE.WC_FREE_DYNAMIC)
        {
            myWinConditionCurrentScore++;
        }
		else if (myWinConditionMode == WIN_CONDITION_MODE.WC_STATIC && isKeyShape)
        {
            myIsShowKeyTip = false;
            myWinConditionCurrentScore++;
        }

        // The stage returns true once its own goal is met. If more stages remain, gathering stops
        // and a transition starts using the next template's text.
        if(myCurrentStage.ReportShape(isKeyShape))
        {
            if(!myWinConditionComplete)
            {
                // With three stages, the index goes 0 → 1 and 1 → 2, and at 2 the test 2 > 2
                // fails, so the last stage triggers no transition.
                if(myLevelStages.Count - 1 > myNextStageIndex)
                {
                    myGatherScore = false;
                    myNextStageIndex++;
                    MainSingleton.GetInstance().ShapeContainer.TransitionToNextStage(myLevelStages[myNextStageIndex].myStageText);
                }
            }
        }

        // Once counted shapes reach the level total, the level is complete and this method sends
        // no more score or pie updates.
        if (myWinConditionCurrentScore >= myWinConditionTargetScore && !myWinConditionComplete)
        {
            myWinConditionComplete = true;
        }
        if (!myWinConditionComplete)
        {
            SendScoreMessage();
            SendUpdatePieMessage(false, 0f);
        }   
    }

    protected virtual void SendScoreMessage()
    {
        EventMessage scoreMessage = new EventMessage();
        scoreMessage.UserData = myWinConditionCurrentScore;
        scoreMessage.PMMessageType = PMMessageType.PM_GAME_UPDATE_SCORE;
        scoreMessage.Send();
    }
    
     /// <summary>
     /// Reports whole-level progress as (finished stages + fraction of current stage) / stage
     /// count. For example, at stage index 1 of 4 with 3 of 6 shapes: (1 + 0.5) / 4 = 0.375.
     /// overrideCalc sends aPercentage instead.
     /// </summary>
     protected virtual void SendUpdatePieMessage(bool overrideCalc, float aPercentage)
    {
        EventMessage scoreMessage = new EventMessage();
        int lProgressCount = myCurrentStageIndex;
        float lCalculatedPercentage = 0f;

        if (!overrideCalc)
        {
            lCalculatedPercentage = ((float)lProgressCount + ((float)myCurrentStage.myWinConditionCurrentScore / (float)myCurrentStage.myWinConditionTargetScore)) / (float)myNrOfStages;
        }
        else
        {
            lCalculatedPercentage = aPercentage;
        }
        GoalMessage message;
        message.myBarPercentage = lCalculatedPercentage;
        message.myLevelGoalCurrentScore = myWinConditionCurrentGoalScore;
        message.myIsEnd = 0;
        scoreMessage.UserData = message;
        scoreMessage.PMMessageType = PMMessageType.PM_GAME_UPDATE_PIE;
        scoreMessage.Send();
    }
    
    /// <summary>
    /// Marks completion, broadcasts PM_GAME_WINCONDITION_COMPLETE (which this component also
    /// receives) and clears the level's _Locked key. Only the A-bomb path calls LevelWon from here.
    /// </summary>
    public void LevelComplete(bool isAbomb)
    {
        MainSingleton.GetInstance().ShapeContainer.CalulatePowerUpBodies();
        myWinConditionComplete = true;
        Postmaster.GetInstance().SendMessage(PMMessageType.PM_GAME_WINCONDITION_COMPLETE);
        string lLevelLocked = RootSingleton.GetInstance().CurrentLevelInfo.LevelName + "_Locked";
        PlayerPrefs.SetInt(lLevelLocked, 0);

        if (isAbomb)
        {
            LevelWon(true);
        }

    }

    /// <summary>
    /// Saves the points score as a win. Player_Progress advances only when this level is the
    /// furthest reached and HasNotCompletedLevelWithStars is false.
    /// </summary>
    public void LevelWon(bool isAbomb)
    {
        int tCurrentProgress = PlayerPrefs.GetInt("Player_Progress");
        RootSingleton.GetInstance().CurrentLevelInfo.Save(CurrentScore, true, isAbomb);

        // Without a bought A-bomb, a save leaving zero stars sets the flag, which blocks the
        // progress advance below.
        if (MainSingleton.GetInstance().myHasBoughtAbomb == false)
        {
            if (RootSingleton.GetInstance().CurrentLevelInfo.CurrentStars == 0)
            {
                HasNotCompletedLevelWithStars = true;
            }
        }
        else
        {
            HasNotCompletedLevelWithStars = false;
        }

        Debug.Log("LevelWon: CurrentLevel: " + RootSingleton.GetInstance().CurrentLevelInfo.LevelID + " PlayerProgress: " + tCurrentProgress + " CompletedWithStars: " + HasNotCompletedLevelWithStars);

        if (RootSingleton.GetInstance().CurrentLevelInfo.LevelID == tCurrentProgress && HasNotCompletedLevelWithStars == false)
        {
            PlayerPrefs.SetInt("Player_Progress", RootSingleton.GetInstance().CurrentLevelInfo.LevelID + 1);
            PlayerPrefs.SetString("Player_Progress_LevelName", RootSingleton.GetInstance().CurrentLevelInfo.GetNextLevelName());
            RootSingleton.GetInstance().Player.CheckAmuletChest(RootSingleton.GetInstance().CurrentLevelInfo.LevelID);
        }

        RootSingleton.GetInstance().Player.CheckAmuletChest(RootSingleton.GetInstance().CurrentLevelInfo.LevelID);
        Postmaster.GetInstance().SendMessage(PMMessageType.PM_LEVEL_UNLOCKED, RootSingleton.GetInstance().CurrentLevelInfo.LevelID);
    }  

    public bool WinConditionComplete
    {
        get
        {
            return myWinConditionComplete;
        }
    }

    /// <summary>
    /// For example, a chain of 5 adds (5 − 3) × 200 = 400 points.
    /// </summary>
    public void ReportChain(int aChainCount)
    {
        // No scores till one gets to 4. If one get to 4 they are calculated from off sets.
        if (aChainCount > 3)
        {
            myWinConditionCurrentGoalScore += (aChainCount - 3) * 200;
        }
    }

    public int CurrentScore
    {
        get
        {
            return myWinConditionCurrentGoalScore;
        }
    }

    /// <summary>
    /// The A-bomb-activated check is a separate if ahead of the else-if chain. It fills the counted
    /// score to the target and marks completion, and the later done message runs
    /// LevelComplete(true), which also saves the win.
    /// </summary>
    public virtual void RecieveMessage(EventMessage aMessage)
    {
        if (aMessage.PMMessageType == PMMessageType.PM_PUP_ABOMB_ACTIVATED)
        {
            myIsShowKeyTip = false;
            myWinConditionComplete = true;
            myWinConditionCurrentScore = myWinConditionTargetScore;
            SendScoreMessage();
        }
        if (aMessage.PMMessageType == PMMessageType.PM_PUP_ABOMB_DONE)
        {
            LevelComplete(true);
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_GAME_WINCONDITION_COMPLETE)
        {
            myIsShowKeyTip = false;
            // Each end state and transition start restores normal time scale.
            Time.timeScale = 1f;
			// Without a bought A-bomb, the pie is forced full at the final points total.
			if( MainSingleton.GetInstance().myHasBoughtAbomb == false )
			{
	            GoalMessage lGoalMessage;
	            lGoalMessage.myBarPercentage = 1f;
	            lGoalMessage.myLevelGoalCurrentScore = myWinConditionCurrentGoalScore;
	            lGoalMessage.myIsEnd = 0;
	            Postmaster.GetInstance().SendMessage(PMMessageType.PM_GAME_UPDATE_PIE, lGoalMessage);
			}
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_GAME_LEVEL_FAILED)
        {
            myIsShowKeyTip = false;
            Time.timeScale = 1f;
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_PRESENTATION_END_STATES, (int)PresentationEndStates.PES_LEVEL_FAILED);
            // A failure saves the points with a not-won flag and clears _Locked, the same as a
            // win.
            RootSingleton.GetInstance().CurrentLevelInfo.Save(CurrentScore, false, false);
            string tLevelLocked = RootSingleton.GetInstance().CurrentLevelInfo.LevelName + "_Locked";
            PlayerPrefs.SetInt(tLevelLocked, 0);
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_CHAIN_TUTORIAL_DONE)
        {
            // Zeroes the counted score and forces the pie to 0 once the chain tutorial ends.
            myWinConditionCurrentScore = 0;
            SendScoreMessage();
            SendUpdatePieMessage(true, 0f);// Her fjerner vi så tutorial ikke viser points tilbage.
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE)
        {
            // Nothing in this class sets myStartNextStage back to true, so after an abort every
            // later transition-done message is ignored.
            if (!myStartNextStage) { return; }
            myCurrentStageIndex = myNextStageIndex;
            // The finished stage clone is deactivated here, not destroyed.
            myCurrentStage.gameObject.SetActiveRecursively(false);
            Camera.main.GetComponent<CameraFovTween>().Play();
            myCurrentStage = Instantiate(myLevelStages[myNextStageIndex]) as StageWinCondition;
            myWinConditionMode = myCurrentStage.myWinConditionMode;

            myCurrentStage.Init();
            myGatherScore = true;
            // The key-tip countdown restarts only for static stages, where key shapes are
            // required.
            if (myWinConditionMode == WIN_CONDITION_MODE.WC_STATIC)
            {
                myIsShowKeyTip = true;
                myShowKeyTipTimer = 0f;
            }
            else
            {
                myIsShowKeyTip = false;
            }
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED)
        {
            myGatherScore = false;
            Time.timeScale = 1f;
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_GAME_TRANSITION_START_GAME)
        {
            // Clones the first stage (index 0 unless the intro moved it) and sets
            // myLevelSweepIsDone, which starts the timer in Update.
            myCurrentStageIndex = myNextStageIndex;
            myCurrentStage = Instantiate(myLevelStages[myNextStageIndex]) as StageWinCondition;
            myCurrentStage.Init();
            myWinConditionMode = myCurrentStage.myWinConditionMode;
            myLevelSweepIsDone = true;
            if (myWinConditionMode == WIN_CONDITION_MODE.WC_STATIC)
            {
                myIsShowKeyTip = true;
                myShowKeyTipTimer = 0f;
            }
            else
            {
                myIsShowKeyTip = false;
            }
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_SHOW_PAUSE_MENU)
        {
            myPauseMenuShowing = true;
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_PAUSE_MENU_HIDDEN)
        {
            myPauseMenuShowing = false;
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_TRY_AGAIN_BUTTON_PRESSED)
        {
            // A retry freezes the timer and cancels any pending key tip.
            myStopShapeTimer = true;
            myIsShowKeyTip = false;
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_ABORT_TRANSITION_TO_NEXT_STAGE)
        {
            myStartNextStage = false;
        }
    }

    public int WinConditionTargetScore
    {
        get
        {
            return myWinConditionTargetScore;
        }
    }
    public int WinContitionGoalScore
    {
        get
        {
            return myWincontidionGoalScore;
        }
    }
    public bool IsEndless()
    {
        return myIsEndlessMode;
    }

    public ShuffleBagCollection<int> ShuffleBag
    {
        get
        {
            return myShuffleBag;
        }
    }

    public WIN_CONDITION_MODE CurrentWinconditionMode { get {return myWinConditionMode;} }
}
