/*
 * Runs an endless variant in which each stage is cloned from a randomly chosen Stage1..N template,
 * with no level-wide total. The counted score and target reset per stage, and the pie shows
 * progress within the current stage only. Play continues through transitions until a level-failed
 * message sets myGameOver, after which completed stages start no further transition.
 */
using UnityEngine;
using System.Collections.Generic;

public class WinCondition_Endless : WinCondition
{
    private bool myGameOver = false;
    /// <summary>
    /// The target is fixed at 1 until the first stage supplies its own, since no level-wide sum is
    /// built here.
    /// </summary>
    public override void SetupLevelStages()
    {
        myIsEndlessMode = true;
        myLevelStages = new List<StageWinCondition>(60);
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
            myLevelStages[i].gameObject.SetActiveRecursively(false);
        }

        
        myWinConditionTargetScore = 1;
        myLevelSweepIsDone = false;
    }

    /// <summary>
    /// Unlike the base method, this override has no lost check and adds no points, so someCoins is
    /// unused.
    /// </summary>
    public override void ReportShape(int someCoins, bool isKeyShape)
    {

        if (!myGatherScore)
            return;

        if (myWinConditionMode == WIN_CONDITION_MODE.WC_FREE_DYNAMIC)
        {
            myWinConditionCurrentScore++;
        }
		else if (myWinConditionMode == WIN_CONDITION_MODE.WC_STATIC && isKeyShape)
        {
            myWinConditionCurrentScore++;
        }
        if (myCurrentStage.ReportShape(isKeyShape))
        {
            // After game over, a completed stage does nothing more. This class never changes
            // myNextStageIndex, so the transition text always comes from the Stage1 template.
            if (myGameOver) return;
            {
                myGatherScore = false;
                MainSingleton.GetInstance().ShapeContainer.TransitionToNextStage(myLevelStages[myNextStageIndex].myStageText);
            }
        }

        SendUpdatePieMessage(false, 0f);
    }

    /// <summary>
    /// Sends a bare float fraction of the current stage instead of a GoalMessage, and ignores both
    /// parameters. For example, 3 of 8 gives 0.375.
    /// </summary>
    protected override void SendUpdatePieMessage(bool overridePercentage, float aPercentage)
    {
        float lBarPercentage = (float)myWinConditionCurrentScore / (float)myWinConditionTargetScore;
        Postmaster.GetInstance().SendMessage(PMMessageType.PM_GAME_UPDATE_PIE, lBarPercentage);
    }

    public override void RecieveMessage(EventMessage aMessage)
    {
        if (aMessage.PMMessageType == PMMessageType.PM_PUP_ABOMB_ACTIVATED)
        {
            // The A-bomb fills the pie and pauses gathering, and the done message resumes
            // gathering and starts a transition.
            myWinConditionCurrentScore = myWinConditionTargetScore;
            SendUpdatePieMessage(true, 1.0f);
            myGatherScore = false;
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_PUP_ABOMB_DONE)
        {
            myGatherScore = true;
            MainSingleton.GetInstance().ShapeContainer.TransitionToNextStage(myLevelStages[myNextStageIndex].myStageText);
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE)
        {
            // Unlike the base class, the old clone is destroyed here.
            myCurrentStage.gameObject.SetActiveRecursively(false);
            Destroy(myCurrentStage.gameObject);
            Camera.main.fieldOfView = 180f;
            Camera.main.animation.Play();
            myWinConditionCurrentScore = 0;
            // The pie is sent after the reset but before the new target is read, so it reports 0
            // over the previous stage's target.
            SendUpdatePieMessage(false, 0f); // Send Message this late because then the text will update before the beginning of the slide.
            // Random.Range with int bounds excludes the maximum, so any index 0..Count−1 can be
            // drawn, repeats included.
            myCurrentStage = Instantiate(myLevelStages[Random.Range(0, myLevelStages.Count)]) as StageWinCondition;
            myWinConditionTargetScore = myCurrentStage.myWinConditionTargetScore;
            myWinConditionMode = myCurrentStage.myWinConditionMode;
            myCurrentStage.Init();
            myGatherScore = true;
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED)
        {
            myGatherScore = false;
            Time.timeScale = 1f;
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_GAME_LEVEL_FAILED)
        {
            // Failure here only sets myGameOver, and nothing is saved.
            myGameOver = true;
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_GAME_TRANSITION_START_GAME)
        {
            myCurrentStage = Instantiate(myLevelStages[Random.Range(0, myLevelStages.Count)]) as StageWinCondition;
            myWinConditionTargetScore = myCurrentStage.myWinConditionTargetScore;
            myCurrentStage.Init();
            myWinConditionMode = myCurrentStage.myWinConditionMode;
            myLevelSweepIsDone = true;
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_SHOW_PAUSE_MENU)
        {
            myPauseMenuShowing = true;
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_PAUSE_MENU_HIDDEN)
        {
            myPauseMenuShowing = false;
        }
    }
}
