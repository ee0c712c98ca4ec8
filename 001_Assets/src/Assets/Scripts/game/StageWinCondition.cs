/*
 * Tracks progress toward a stage's win target. Awake fixes the goal score from the mode, and
 * ReportShape counts shapes toward the target. Init seeds the level's shape grids and passes count
 * limits to the shape container, and Reset zeroes progress.
 */
using UnityEngine;

public class StageWinCondition : MonoBehaviour
{
    public int myWinConditionTargetScore;
    public WIN_CONDITION_MODE myWinConditionMode;

    public int myWinConditionCurrentScore;

    public int myWinConditionCurrentGoalScore;
    public int myWinContidionGoalScore;

    public int mySendHighCountValue = 70;
    public int mySendLowCountValue = 60;

    public string myStageText = string.Empty;

    void Awake()
    {
        if (myStageText == string.Empty)
        {
            myStageText = Localization.instance.Get("NextStage");
        }

        if (myWinConditionMode == WIN_CONDITION_MODE.WC_STATIC)
        {
            // Static mode scores 2500 per target shape and other modes score 100, so a target of 5
            // gives 12500 or 500.
            myWinContidionGoalScore = myWinConditionTargetScore * 2500;
        }
        else
        {
            myWinContidionGoalScore = myWinConditionTargetScore * 100;
        }
    }

    public bool ReportShape(bool isKeyShape)
    {
        if (myWinConditionMode == WIN_CONDITION_MODE.WC_GENERIC)
        {
            myWinConditionCurrentScore++;
            myWinConditionCurrentGoalScore = myWinConditionCurrentScore * 100;
        }
        else if (myWinConditionMode == WIN_CONDITION_MODE.WC_STATIC && isKeyShape == true)
        {
            myWinConditionCurrentScore++;
            myWinConditionCurrentGoalScore = myWinConditionCurrentScore * 2500;
        }

        // Because the check is for equality, true comes back only on the report that reaches the
        // target exactly.
        if (myWinConditionCurrentScore == myWinConditionTargetScore)
        {
            return true;
        }

        return false;
    }

    public void Init()
    {
        MainSingleton.GetInstance().myCurrentWincondition = this.myWinConditionMode;

        string RGridName = "ShapeGrid";
        int RCounter = 0;
        GameObject RObj = GameObject.Find(RGridName);

        // Looks up ShapeGrid, then ShapeGrid1, ShapeGrid2 and onward, stopping at the first
        // missing name. Each object found must carry ShapesOnLevelStart.
        while (RObj != null)
        {
            RObj.GetComponent<ShapesOnLevelStart>().Init();
            RCounter++;
            RGridName = "ShapeGrid" + RCounter.ToString();
            RObj = GameObject.Find(RGridName);
        }

        MainSingleton.GetInstance().ShapeContainer.SetHighAndLowCount(mySendHighCountValue, mySendLowCountValue);
    }

    /// <summary>
    /// Unity also calls a method named Reset in the editor when the component is reset.
    /// </summary>
    public void Reset()
    {
        myWinConditionCurrentScore = 0;
        myWinConditionCurrentGoalScore = 0;
    }
}
