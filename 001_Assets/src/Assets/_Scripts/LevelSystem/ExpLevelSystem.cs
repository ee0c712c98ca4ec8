/*
 * Holds an experience curve that is serialized but hidden in the Inspector and reachable through
 * ExpCurve, along with a level bar transform and an exp value.
 */
using UnityEngine;

public class ExpLevelSystem : MonoBehaviour 
{
	public Transform myLevelBarTransform;
	
	[SerializeField]
	[HideInInspector]
	private AnimationCurve myExpCurve;
	Vector3 myScale;
	private float myMaxExp;
	private float myMaxScale = 640;
	
	private Player myPlayer;
	
	public AnimationCurve ExpCurve
	{
		get{return myExpCurve;}
		set{myExpCurve = value;}
	}
	public int myExp{get;set;}
}
