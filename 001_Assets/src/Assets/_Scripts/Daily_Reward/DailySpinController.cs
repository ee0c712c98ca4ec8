/*
 * Runs a three-wheel slot spin started by pulling a lever arm. Pressing and dragging move the arm;
 * clicking, or dragging the arm to 55 degrees, makes it swing back after half a second, and the
 * start of that return tween calls OnStartTween. OnStartTween draws a lose or win result from
 * shuffle bags and tweens each wheel several turns to a computed 45-degree stop. When the third
 * wheel's tween completes, the prize object pops up and ten coins are then spawned toward it.
 * myHasClicked allows one spin per enable.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Oxide.Collections;

public class DailySpinController : MonoBehaviour
{
	public GameObject myPrizeObj;
	public Transform mySpinWheel1;
	public Transform mySpinWheel2;
	public Transform mySpinWheel3;
	
	public Transform myArm;
	
	/// <summary>
	/// Result drawn from the win bag; 0 selects the losing branch in OnStartTween.
	/// </summary>
	public int myWin;
	
	/// <summary>
	/// Index drawn for a winning spin; all three wheels stop at this index × 45 degrees.
	/// </summary>
	public int myWinIndex;
	
	private Vector3 myWheel1Rot;
	private Vector3 myWheel2Rot;
	private Vector3 myWheel3Rot;
	private Vector3 myArmRot;
	
	public GameObject myCoinInstance;
	
	public Transform myCoinObject;
	
	public List<int> myPrizes;
	
	private ShuffleBagCollection<int> myShuffleWin;
	private ShuffleBagCollection<int> myShufflePrize;
	
	private bool myHasClicked;
	
	private bool myIsDraging;
	/// <summary>
	/// Drag accumulated since the last press; once it passes ±2 the gesture counts as a drag and
	/// OnClick is ignored.
	/// </summary>
	public float myDragDelta;
	
	/// <summary>
	/// Each degree beyond the base turns adds 1/720 s, so one more full turn costs 0.5 s.
	/// </summary>
	private const float SPIN_TIME_PER_DEGREE = 1.0f / 720.0f;

	private void Awake() 
	{
		// Each wheel starts on a random multiple of 45 degrees from 0 to 315, since Range excludes
		// 8.
		mySpinWheel1.localEulerAngles = new Vector3(0, 0,UnityEngine.Random.Range(0,8) * 45);
		mySpinWheel2.localEulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0,8) * 45);
		mySpinWheel3.localEulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0,8) * 45);
		
		// Both bags use a generator built from the current clock second, 0 to 59.
		myShuffleWin = new ShuffleBagCollection<int>(2, new MersenneTwister((uint)DateTime.Now.Second));
		myShuffleWin.Add(0, 1);
		myShuffleWin.Add(1, 2);
		
		myShufflePrize = new ShuffleBagCollection<int>(8, new MersenneTwister((uint)DateTime.Now.Second));
		myShufflePrize.Add(0, 1);
		myShufflePrize.Add(1, 2);
		myShufflePrize.Add(2, 3);
		myShufflePrize.Add(3, 4);
		myShufflePrize.Add(4, 5);
		myShufflePrize.Add(5, 6);
		myShufflePrize.Add(6, 7);
		myShufflePrize.Add(7, 8);
	}
	
	void OnEnable()
	{
		myHasClicked = false;
		myArmRot.z = 0;
		
		myPrizeObj.SetActiveRecursively(false);
	}
	
	void OnClick()
	{
		if(myIsDraging || myHasClicked)
			return;
		
		myHasClicked = true;
		// The tween value is relative to the current angle, so this moves the arm from wherever it
		// is to 55 degrees; an arm at 10 degrees turns by 45.
		myArmRot.z = 55 - myArm.localEulerAngles.z;
		Go.to(myArm, 0.3f, new TweenConfig().setEaseType(EaseType.Linear).localEulerAngles(myArmRot, true).setUpdateType(UpdateType.Update));
		
		myArmRot.z = -55;
		// After 0.5 s the arm turns back by 55 degrees in 0.1 s, and the start of that tween
		// starts the wheels.
		Go.to(myArm, 0.1f, new TweenConfig().setEaseType(EaseType.Linear).setDelay(0.5f).localEulerAngles(myArmRot, true).setUpdateType(UpdateType.Update).onStart(OnStartTween));
	}
	
	void OnDrag(Vector2 delta)
	{	
		if(myHasClicked)
			return;
		
		// Drag distance is tracked apart from the arm angle, so a wobble smaller than 2 units
		// still counts as a click.
		myDragDelta -= delta.y;
		if(myDragDelta > 2.0f || myDragDelta < -2.0f)
			myIsDraging = true;
		
		myArmRot.z -= delta.y;
		// Dragging the arm to 55 degrees acts like a click: the arm is clamped there, the return
		// that starts the spin is scheduled, and further input is blocked.
		if(myArmRot.z >= 55)
		{	
			myArmRot.z = 55;
			myArm.localEulerAngles = myArmRot;
		
			myArmRot.z = -55;
			Go.to(myArm, 0.1f, new TweenConfig().setEaseType(EaseType.Linear).setDelay(0.5f).localEulerAngles(myArmRot, true).setUpdateType(UpdateType.Update).onStart(OnStartTween));
			
			myHasClicked = true;
		}
		else
		{
			myArm.localEulerAngles = myArmRot;
		}
	}
	
	private Tween pressTween;
	void OnPress(bool isDown)
	{
		if(!isDown)
		{
			if(pressTween != null) pressTween.destroy();
			if(!myHasClicked)
			{
				// On release before a spin, a relative tween by the negated angle returns the arm
				// to 0; an arm dragged to 30 turns by -30.
				myArmRot.z = -myArmRot.z;
				pressTween = Go.to(myArm, 0.1f, new TweenConfig().setEaseType(EaseType.Linear).localEulerAngles(myArmRot, true).setUpdateType(UpdateType.Update));
			}
		}
		else
		{
			// Pressing records the arm's current angle as the base for OnDrag and resets drag
			// tracking; a running return tween is cancelled on both press and release.
			myArmRot.z = myArm.localEulerAngles.z;
			myDragDelta = 0;
			myIsDraging = false;
			
			if(pressTween != null) pressTween.destroy();
		}
	}
	
	private void OnStartTween(AbstractTween aTween)
	{
		// The wheels make 4, 5 and 6 whole turns in 2, 2.5 and 3 s, plus whatever extra is needed
		// to reach each stop.
		float wheel1EndRot = 360.0f * 4;
		float wheel2EndRot = 360.0f * 5;
		float wheel3EndRot = 360.0f * 6;
		
		float wheel1Time = 2;
		float wheel2Time = 2.5f;
		float wheel3Time = 3;
		
		myWin = myShuffleWin.Next();
		if(myWin == 0)
		{
			int wheel1Ran = 45 * UnityEngine.Random.Range(0, 8);
			int wheel2Ran = 45 * UnityEngine.Random.Range(0, 8);
			int wheel3Ran = 45 * UnityEngine.Random.Range(0, 8);
			
			// A losing spin must not show three matching wheels, so a triple match moves wheel 3
			// to 135 degrees, or to 0 if the match was at 0.
			if(wheel1Ran == wheel2Ran && wheel3Ran == wheel1Ran)
			{
				if(wheel1Ran == 0)
					wheel3Ran = 135;
				else
					wheel3Ran = 0;
			}
			
			// Adding 360 minus the rounded current angle makes the relative tween end exactly on
			// the target angle. Example: a wheel at 90 with target 45 gets 45 + 270 = 315, an end
			// rotation of 1440 + 315 = 1755 and a final angle of 1845, which is 45 after five
			// turns, reached in 2 + 315/720 ≈ 2.44 s.
			wheel1Ran += 360 - Mathf.FloorToInt(mySpinWheel1.localEulerAngles.z + 0.5f);
			wheel2Ran += 360 - Mathf.FloorToInt(mySpinWheel2.localEulerAngles.z + 0.5f);
			wheel3Ran += 360 - Mathf.FloorToInt(mySpinWheel3.localEulerAngles.z + 0.5f);
				
			wheel1Time += wheel1Ran * SPIN_TIME_PER_DEGREE;
			wheel2Time += wheel2Ran * SPIN_TIME_PER_DEGREE;
			wheel3Time += wheel3Ran * SPIN_TIME_PER_DEGREE;
			
			wheel1EndRot += wheel1Ran;
			wheel2EndRot += wheel2Ran;
			wheel3EndRot += wheel3Ran;
		}
		else
		{
			int prize = myShufflePrize.Next();
			
			myWinIndex = prize;
			
			float wheel1Rot = 360 - mySpinWheel1.localEulerAngles.z;
			float wheel2Rot = 360 - mySpinWheel2.localEulerAngles.z;
			float wheel3Rot = 360 - mySpinWheel3.localEulerAngles.z;
			
			// A win sends all three wheels to the same stop, prize × 45 degrees.
			wheel1Rot += (prize * 45);
			wheel2Rot += (prize * 45);
			wheel3Rot += (prize * 45);
			
			wheel1EndRot += wheel1Rot;
			wheel2EndRot += wheel2Rot;
			wheel3EndRot += wheel3Rot;
			
			wheel1Time += wheel1Rot * SPIN_TIME_PER_DEGREE;
			wheel2Time += wheel2Rot* SPIN_TIME_PER_DEGREE;
			wheel3Time += wheel3Rot* SPIN_TIME_PER_DEGREE;
		}
		
		myWheel1Rot = new Vector3(0, 0, wheel1EndRot);
		myWheel2Rot = new Vector3(0, 0, wheel2EndRot);
		myWheel3Rot = new Vector3(0, 0, wheel3EndRot);
		
		Go.to(mySpinWheel1, wheel1Time, new TweenConfig().setEaseType(EaseType.Linear).localEulerAngles(myWheel1Rot, true).setUpdateType(UpdateType.Update));
		Go.to(mySpinWheel2, wheel2Time, new TweenConfig().setEaseType(EaseType.Linear).localEulerAngles(myWheel2Rot, true).setUpdateType(UpdateType.Update));
		// Only the third wheel's tween reports its completion, to OnTweenComplete.
		Go.to(mySpinWheel3, wheel3Time, new TweenConfig().setEaseType(EaseType.Linear).localEulerAngles(myWheel3Rot, true).setUpdateType(UpdateType.Update).onComplete(OnTweenComplete));
	}
	
	private void OnTweenComplete(AbstractTween aTween)
	{
		// Id 0 pops the prize up from below, growing from near-zero to full scale; that tween
		// carries id 1 and calls back here.
		if(aTween.id == 0)
		{
			myPrizeObj.SetActiveRecursively(true);
			Vector3 pos = new Vector3(0,-167,-71);
			myPrizeObj.transform.localPosition = pos;
			myPrizeObj.transform.localScale = new Vector3(0.001f,0.001f,0.001f);
			Vector3 endPos = new Vector3(0,68,-71);
			Go.to(myPrizeObj.transform, 0.3f, new TweenConfig().setEaseType(EaseType.Linear).setDelay(0.2f).localPosition(endPos, false).setUpdateType(UpdateType.Update).setId(1).scale(Vector3.one).onComplete(OnTweenComplete));
		}
		else if(aTween.id == 1)
		{
			Vector3 startPos = myCoinObject.position;
			Vector3 endPos = myPrizeObj.transform.position;
			Vector3 sizeV = new Vector3(50, 50, 1);
			
			GameObject coin;
			// Id 1 spawns ten coins set to move between myCoinObject and the prize, each given the
			// value 0.5 × its index.
			for (int i = 0; i < 10; i++)
			{
				coin = (GameObject) GameObject.Instantiate(myCoinInstance);
		    	MovingCoin lMovingCoin = coin.AddComponent<MovingCoin>();
		    	lMovingCoin.SetScale(ref endPos, ref startPos, ref sizeV, ref sizeV, 0.5f * i, true);
			}
		}
	}
	
	/// <summary>
	/// Asks Postmaster to hide the pop-up.
	/// </summary>
	void HidePopUp()
	{
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_POP_UP);
	}
}
