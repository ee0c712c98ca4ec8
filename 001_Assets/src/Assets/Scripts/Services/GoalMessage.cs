/// <summary>
/// Bundles a level goal's current score, its bar value and an integer end marker.
/// </summary>
public struct GoalMessage {
    public int myLevelGoalCurrentScore;
    public float myBarPercentage;
    public int myIsEnd;
}
