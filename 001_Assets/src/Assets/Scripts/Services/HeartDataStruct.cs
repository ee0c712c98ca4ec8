/// <summary>
/// Pairs an integer index with an integer count.
/// </summary>
public struct HeartDataStruct {
    public int myIndex;
    public int myCount;
}
