// (sic) State of a Facebook challenge button; ChallangeButton only stores it, no state is named.
public enum FBChallageState
{
}
