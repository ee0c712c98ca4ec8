/*
 * Drives one presentation character's Animation component through a small state machine and
 * dresses it with costume props. Awake registers every clip by name; PlayStart and PlayIdle enter
 * the idle loop, SetWinCondition attaches a win or lose prop and arms a delayed start that leads
 * into a win or lose idle, and PlayEndAnimation plays a closing clip after which the object
 * deactivates. Update advances whenever the current clip's time reaches its length, choosing the
 * next idle or the costume switcher clip. SwitchProps, called from outside, clears the current
 * props or instantiates a random costume set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Oxide.Collections;

[Serializable]
public class CharacterAnimationEnd : MonoBehaviour
{
	public bool mySendMessage;
	public float myBlendTime = 0.4f;
	/// <summary>
	/// Seconds before the delayed start fires; copied into myDelay only in Awake, so after the
	/// first countdown later delayed starts fire on the next frame.
	/// </summary>
	public float myStartDelay;
		
	public AnimationClip myCostumeSwitcher;
	public List<AnimationClip> myStart;
	public List<AnimationClip> myWinIdle;
	public List<AnimationClip> myLoseIdle;
	public List<AnimationClip> myIdle;
	public List<AnimationClip> myEnd;

	private List<GameObject> myCurrentProps;	
	public CostumeList myWinCostume;
	public CostumeList myLoseCostume;
	public List<CostumeList> myCostumeObjects;
	
	private Animation myAnimation;
	private int myrandomIndex;
	private float myCurrentLength;
	/// <summary>
	/// 0 waits for the delayed start or does nothing, 1 runs the idle loop, 2 waits for the end
	/// clip to stop, 3 plays the start and then the win or lose idle.
	/// </summary>
	private int animationState;
	private AnimationState myCurrentAnimationState;
	private bool myStartIsDone;
	private float myDelay;
		
	private ShuffleBagCollection<int> myShuffleBagIdle;
	/// <summary>
	/// With more than 3 idles a shuffle bag picks them; with 3 or fewer a random pick that avoids
	/// the last index is used.
	/// </summary>
	private static int myMinIdles = 3;
	private ShuffleBagCollection<int> myShuffleBagCostume;
	/// <summary>
	/// Static, so every instance shares one switch bag, created by whichever Awake runs first.
	/// </summary>
	private static ShuffleBagCollection<int> myShuffleBagSwitch;
	private int myChangeToSwitch = 20;
	private bool myHasCostume;
		
	private GameObject myChild;
	private bool myWinCondition;

	/// <summary>
	/// 1 after SetWinCondition, 2 once the win or lose idle has started, 0 after SwitchProps clears
	/// the result prop.
	/// </summary>
	private int myInCompleteState;
	/// <summary>
	/// -1 means each idle end draws from the switch bag; from 0 upward it counts idle clips and
	/// forces the switcher once it exceeds 3.
	/// </summary>
	private int myCostumeAnimationCount = -1;

	void Awake()
	{
		myChild = transform.GetChild(0).gameObject;
		myCurrentProps = new List<GameObject>(6);
		
		myAnimation = animation;
	
		if (myShuffleBagSwitch == null)
		{
			// Seeded with the current second, so only 60 seeds exist; 0 is added with 970 and 1
			// with 30 in a bag of 1000, and drawing 1 triggers a costume switch.
			myShuffleBagSwitch = new ShuffleBagCollection<int>(1000, new MersenneTwister((uint)DateTime.Now.Second));
			myShuffleBagSwitch.Add(0,970);
			myShuffleBagSwitch.Add(1,30);
		}
		
		if (myShuffleBagIdle == null)
		{
			if (myIdle.Count > myMinIdles)
			{
				myShuffleBagIdle = new ShuffleBagCollection<int>(myIdle.Count,new MersenneTwister((uint)DateTime.Now.Second));
				for (int i=0; i<myIdle.Count; i++)
				{
					myShuffleBagIdle.Add(i, 1);
				}
			}

		}
		
		if (myShuffleBagCostume == null)
		{
			if (myCostumeObjects.Count > 0)
			{
				myShuffleBagCostume = new ShuffleBagCollection<int>(myCostumeObjects.Count,new MersenneTwister((uint)DateTime.Now.Second));
				for (int i=0; i<myCostumeObjects.Count; i++)
				{
					myShuffleBagCostume.Add(i, 1);
				}
			}
		}
		
		if (myCostumeObjects.Count > 0)
		{
			myHasCostume = true;
		}
		
		
		// Clips are added under their own names, which later Play and CrossFade calls look up;
		// start, idle and switcher clips blend, the rest keep the default mode.
		for (int i=0; i < myStart.Count; i++)
		{
			myAnimation.AddClip(myStart[i],myStart[i].name);
			myAnimation[myStart[i].name].blendMode = AnimationBlendMode.Blend;
		}				
		
		for (int i=0; i < myIdle.Count; i++)
		{
			myAnimation.AddClip(myIdle[i],myIdle[i].name);
			myAnimation[myIdle[i].name].blendMode = AnimationBlendMode.Blend;
		}				
		
		for (int i=0; i < myEnd.Count; i++)
		{
			myAnimation.AddClip(myEnd[i],myEnd[i].name);
		}	
		
		for (int i=0; i < myWinIdle.Count; i++)
		{
			myAnimation.AddClip(myWinIdle[i],myWinIdle[i].name);			
		}					
		
		for (int i=0; i < myLoseIdle.Count; i++)
		{
			myAnimation.AddClip(myLoseIdle[i],myLoseIdle[i].name);
		}	
		myAnimation.AddClip(myCostumeSwitcher, myCostumeSwitcher.name);
		myAnimation[myCostumeSwitcher.name].blendMode = AnimationBlendMode.Blend;
				
		myDelay = myStartDelay;
	}


	public void SetWinCondition(bool hasWon)
	{
		myCostumeAnimationCount = -1;
		
		myStartIsDone = false;
		if (myCurrentProps != null)
		{
			// Walks backwards so RemoveAt does not shift entries not yet visited.
			for (int i = myCurrentProps.Count -1; i>=0; i--)
			{
				PropScaler lPropScaler =myCurrentProps[i].GetComponent<PropScaler>(); 
				// Props without PropScaler, such as a result prop carrying PropScalerOnlyDown, are
				// skipped and stay tracked.
				if (lPropScaler == null)
				{
					continue;	
				}
				lPropScaler.BeginScaleDown();
				myCurrentProps.RemoveAt(i);
			}
		}
		
		myInCompleteState = 1;
		
		myWinCondition = hasWon;
		CostumeList lCostume = myLoseCostume;
		if (hasWon)
		{
			lCostume = myWinCostume; 
		}
		
		// Only the first entry of the chosen costume list is used, reset to unit scale.
		GameObject prop = GameObject.Instantiate(lCostume.myList[0].myProp) as GameObject;
		Transform lPropTransform = prop.transform;
		lPropTransform.localScale = new Vector3(1,1,1);
		prop.AddComponent<PropScalerOnlyDown>();
		                            
		// The instance's local pose is saved and reapplied after parenting, because assigning
		// parent keeps the world pose; this places the prefab's offset relative to the attach
		// point.
		Vector3 pos = lPropTransform.localPosition;
		Quaternion rot = lPropTransform.localRotation;

		lPropTransform.parent = lCostume.myList[0].myTransformation;
		lPropTransform.localPosition = pos;
		lPropTransform.localRotation = rot;

		myCurrentProps.Add(prop);
												
		
		// myStartIsDone is false, so Update counts down myDelay and then plays a start clip in
		// state 3.
		animationState = 0;
	}
		
	public void PlayStart()
	{
		int rand = UnityEngine.Random.Range(0,myStart.Count);
		myAnimation.Play(myStart[rand].name);
		myCurrentLength = myStart[rand].length;
		myCurrentAnimationState = myAnimation[myStart[rand].name];
		animationState = 1;		
		myStartIsDone = true;
	}		
		
	public void PlayIdle()
	{			
		myStartIsDone = true;
		animationState = 1;
		// Count 0 is raised to 1 below, so after this idle and three more the switcher is forced.
		myCostumeAnimationCount = 0;
		if (myIdle.Count > myMinIdles)
		{
			myrandomIndex = myShuffleBagIdle.Next();			
		}
		else
		{
			int r = UnityEngine.Random.Range(0,myIdle.Count);
			while (r == myrandomIndex && myIdle.Count > 1)
			{
				r =  UnityEngine.Random.Range(0,myIdle.Count); 									
			}		
			myrandomIndex = r;		
		}

		if (myCostumeAnimationCount > -1)
		{
			myCostumeAnimationCount++;		
		}
		
		myAnimation.Play(myIdle[myrandomIndex].name);
		myCurrentLength = myIdle[myrandomIndex].length;
		myCurrentAnimationState = myAnimation[myIdle[myrandomIndex].name];		

	}
	
	public void PlayEndAnimation()
	{
		if (myAnimation == null)
		{
			return;
		}
		
		int rand = UnityEngine.Random.Range(0,myEnd.Count);
						
		myAnimation.Play (myEnd[rand].name);
		// In state 2, Update deactivates the whole object once nothing is playing.
		animationState = 2;
	}
		
	void Update()
	{
		if (myStartIsDone == false)
		{
			myDelay -= Time.deltaTime;
			if (myDelay <= 0f)
			{
				//POINT:Play the start
    			int rand = UnityEngine.Random.Range(0,myStart.Count);
				myAnimation.Play(myStart[rand].name);
				myCurrentLength = myStart[rand].length;
				myCurrentAnimationState = myAnimation[myStart[rand].name];
				animationState = 3;					
				myStartIsDone = true;				
				myChild.SetActiveRecursively(true);
			}
		}
		
		if (animationState == 1)
		{
			// The end of a clip is judged by the state's time reaching the clip length, not by
			// isPlaying.
			if (myCurrentAnimationState.time >= myCurrentLength)
			{
				int rand = 0;
				if (myHasCostume && myCostumeAnimationCount == -1)
				{
					rand = myShuffleBagSwitch.Next();	
				}

				// Example: from count 1 after PlayIdle, three more idle ends raise it to 4, so the
				// next end plays the switcher and resets the count to 0.
				if (rand == 1 || myCostumeAnimationCount > 3)
				{
					myCostumeAnimationCount = 0;
					myAnimation.CrossFade(myCostumeSwitcher.name,myBlendTime, PlayMode.StopAll );
					myCurrentLength = myCostumeSwitcher.length;
					myCurrentAnimationState = myAnimation[myCostumeSwitcher.name];									
				}
				else
				{
					//POINT:Randomize new animation					
					if (myIdle.Count > myMinIdles)
					{
						myrandomIndex = myShuffleBagIdle.Next();						
					}
					else
					{
						int r = UnityEngine.Random.Range(0,myIdle.Count);
						while (r == myrandomIndex && myIdle.Count > 1)
						{
							r =  UnityEngine.Random.Range(0,myIdle.Count); 									
						}		
						myrandomIndex = r;		
					}
					
					if (myCostumeAnimationCount > -1)
					{
						myCostumeAnimationCount++;		
					}
	
					//POINT:Play idle
					myAnimation.CrossFade(myIdle[myrandomIndex].name,myBlendTime, PlayMode.StopAll );
					myCurrentLength = myIdle[myrandomIndex].length;
					myCurrentAnimationState = myAnimation[myIdle[myrandomIndex].name];
				}
			}							
		}		
		else if (animationState == 2)
		{
			if (myAnimation.isPlaying == false)
			{
				gameObject.SetActiveRecursively(false);
				animationState = 0;
			}
		}
		else if (animationState == 3)
		{
			if (myCurrentAnimationState.time >= myCurrentLength)
			{
				// Once the result idle has played, the switcher clip repeats at each end until
				// SwitchProps sets state 1.
				if (myInCompleteState == 2)
				{
					myAnimation.CrossFade(myCostumeSwitcher.name,myBlendTime, PlayMode.StopAll );
					myCurrentLength = myCostumeSwitcher.length;
					myCurrentAnimationState = myAnimation[myCostumeSwitcher.name];					
				}
				else
				{
					myInCompleteState = 2;
					//POINT:Randomize new animation					
					if (myWinCondition)
					{
						int r = UnityEngine.Random.Range(0,myWinIdle.Count);						
						myAnimation.CrossFade(myWinIdle[r].name,myBlendTime, PlayMode.StopAll );
						myCurrentLength = myWinIdle[r].length;
						myCurrentAnimationState = myAnimation[myWinIdle[r].name];	
					}
					else
					{
						int r = UnityEngine.Random.Range(0,myLoseIdle.Count);						
						myAnimation.CrossFade(myLoseIdle[r].name,myBlendTime, PlayMode.StopAll );
						myCurrentLength = myLoseIdle[r].length;
						myCurrentAnimationState = myAnimation[myLoseIdle[r].name];	
					}					

				}
			}						
		}
		
	}
	

	public void SwitchProps()
	{
	  	
		// During the result sequence, drops the win or lose prop and returns to the idle loop with
		// count -1; every tracked prop must carry PropScalerOnlyDown here.
		if (myInCompleteState == 2)
		{
			for (int i = myCurrentProps.Count -1; i>=0; i--)
			{
				myCurrentProps[i].GetComponent<PropScalerOnlyDown>().BeginScaleDown();			
				myCurrentProps.RemoveAt(i);	
			}				
	
			myCostumeAnimationCount = -1;
			myInCompleteState = 0;
			animationState = 1;		
			return;		
		}
		
		
		// Otherwise toggles: any tracked props are shrunk and the count goes back to -1, and with
		// none a random costume set is instantiated, one prop per list entry.
		if (myCurrentProps.Count > 0)
		{
			for (int i = myCurrentProps.Count -1; i>=0; i--)
			{
				myCurrentProps[i].GetComponent<PropScaler>().BeginScaleDown();			
				myCurrentProps.RemoveAt(i);	
			}
			myCostumeAnimationCount = -1;

		}
		else
		{
			int rand = myShuffleBagCostume.Next();
			
			for (int i = 0; i<myCostumeObjects[rand].myList.Count; i++)
			{
				GameObject prop = GameObject.Instantiate(myCostumeObjects[rand].myList[i].myProp) as GameObject;
				prop.AddComponent<PropScaler>();
				Transform lPropTransform = prop.transform;
				
				Vector3 pos = lPropTransform.localPosition;
				Quaternion rot = lPropTransform.localRotation;

				lPropTransform.parent = myCostumeObjects[rand].myList[i].myTransformation;
				lPropTransform.localPosition = pos;
				lPropTransform.localRotation = rot;

				myCurrentProps.Add(prop);			
			}
		}
	}				
}
