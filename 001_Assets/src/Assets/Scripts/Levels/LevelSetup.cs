/*
 * A serializable list of per-level rows: a time value, three star score thresholds, and a power-up
 * tip state, set in the Inspector.
 */
using System.Collections.Generic;

using UnityEngine;

[System.Serializable]
public class LevelSetupData
{
	public int myTime;
	public int myStarOneScore;
	public int myStarTwoScore;
	public int myStarThreeScore;
	public PowerupTipState myPowerupTip;
}

public class LevelSetup : MonoBehaviour
{
	public List<LevelSetupData> mySetup;
}
