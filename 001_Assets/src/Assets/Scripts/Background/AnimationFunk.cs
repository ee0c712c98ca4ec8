/*
 * Plays a chain of legacy Animation clips on a background character and now and then dresses it in
 * props. Awake registers every clip and starts an idle at once. Update waits until the current
 * clip's time reaches its length, then cross-fades to another idle or to the costume-switch clip.
 * Idles come from a per-instance shuffle bag when there are more than three, otherwise from
 * Random. The switch draw uses a bag shared by all instances. SwitchProps alternates between
 * spawning one random costume's props and scaling the current ones away.
 */
using UnityEngine;

using System.Collections.Generic;
using Oxide.Collections;

/// <summary>
/// Pairs a prop prefab with the transform it is parented to when the costume is put on.
/// </summary>
[System.Serializable]
public class CostumeClass
{
	public Transform myTransformation;
	public GameObject myProp;
}
[System.Serializable]
public class AnimationFunk : MonoBehaviour {

	public float				myStartDelay = 0.0f;

	public float				myBlendTime = 0.4f;
	public bool					myNoStartOnAwake = false;
	public List<AnimationClip>	myStart;
	public List<AnimationClip>	myIdle;
	public List<AnimationClip>	myEnd;
	public AnimationClip		myCostumeSwitcher;


	public List<CostumeList>	myCostumeObjects;
	
#region privates
	private List<GameObject>	myCurrentProps = null;
	private Animation 			myAnimation;
	private int 				myrandomIndex = 0;
	private float				myCurrentLength = 0.0f;
	private int					animationState = 0;
	private AnimationState		myCurrentAnimationState;
	private bool				myStartIsDone = false;
	private bool				myHasPlayedEnd;
	private float				myDelay;
	
	private static int						myMinIdles = 3;
	private ShuffleBagCollection<int> myShuffleBagIdle = null;
	private ShuffleBagCollection<int> myShuffleBagCostume = null;
	/// <summary>
	/// Static, so the first Awake creates it and every instance shares it.
	/// </summary>
	private static ShuffleBagCollection<int> myShuffleBagSwitch = null;
	private bool myHasCostume = false;
	private int	 myChangeToSwitch = 20;
	
	/// <summary>
	/// -1 means no costume cycle is running. Update sets it to 0 when the switch clip starts and
	/// adds one for each idle after that. SwitchProps sets it back to -1 when it removes props.
	/// </summary>
	private int	 myCostumeAnimationCount = -1;
	
	private GameObject			myChild;
#endregion

#region PublicMethods
#endregion
#region PublicProperty
#endregion
#region Unity Scripts
	private void Awake()
	{
		
		myChild = transform.GetChild(0).gameObject;
		
		myCurrentProps = new List<GameObject>(6);
		myAnimation = animation;

		if(myShuffleBagSwitch == null){
			myShuffleBagSwitch = new ShuffleBagCollection<int>(1000, new MersenneTwister((uint)System.DateTime.Now.Second));
			// Values 0 and 1 are added with counts 970 and 30 in a bag sized 1000, so drawing 1,
			// which starts the switch, is the uncommon case.
			myShuffleBagSwitch.Add(0,970);
			myShuffleBagSwitch.Add(1,30);
		}

		// The idle bag exists only when there are more than myMinIdles clips, the same test made
		// before every call to its Next.
		if(myShuffleBagIdle == null && myIdle.Count > myMinIdles){
			myShuffleBagIdle = new ShuffleBagCollection<int>(myIdle.Count, new MersenneTwister((uint)System.DateTime.Now.Second));
			for(int i = 0; i < myIdle.Count; ++i){
				myShuffleBagIdle.Add(i,1);
			}
		}
	
		
		if(myShuffleBagCostume == null && myCostumeObjects.Count > 0){
			myShuffleBagCostume = new ShuffleBagCollection<int>(myCostumeObjects.Count, new MersenneTwister((uint)System.DateTime.Now.Second));
			for(int i = 0; i < myCostumeObjects.Count; ++i){
				myShuffleBagCostume.Add(i,1);
			}
		}

		if(myCostumeObjects.Count > 0)
		{
			myHasCostume = true;
		}
		
		// Clips are added under their own names because every later Play and CrossFade looks them
		// up by name.
		for(int i = 0; i < myStart.Count; ++i)
		{
			myAnimation.AddClip(myStart[i], myStart[i].name);
			myAnimation[myStart[i].name].blendMode = AnimationBlendMode.Blend;
		}
		for(int i = 0; i < myIdle.Count; ++i)
		{
			myAnimation.AddClip(myIdle[i], myIdle[i].name);
			myAnimation[myIdle[i].name].blendMode = AnimationBlendMode.Blend;
		}
		for(int i = 0; i < myEnd.Count; ++i)
		{
			myAnimation.AddClip(myEnd[i], myEnd[i].name);
		}
		myAnimation.AddClip(myCostumeSwitcher, myCostumeSwitcher.name);
		myAnimation[myCostumeSwitcher.name].blendMode = AnimationBlendMode.Blend;

		if(myIdle.Count > myMinIdles){
			myrandomIndex = myShuffleBagIdle.Next();
		}else{
			myrandomIndex = Random.Range(0, myIdle.Count);
		}
		myAnimation.Play(myIdle[myrandomIndex].name);
		myCurrentLength = myIdle[myrandomIndex].length;
		myCurrentAnimationState = myAnimation[myIdle[myrandomIndex].name];
		animationState = 1;
		myStartIsDone = true;
		myDelay = myStartDelay;
	}
	
	private void OnEnable() {
		if(!myAnimation.isPlaying && myStartIsDone && !myHasPlayedEnd)
		{
			myAnimation.Play(myCurrentAnimationState.name);
		}
		myHasPlayedEnd = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(!myStartIsDone)
		{
			myDelay -= Time.deltaTime;
			if(myDelay <= 0.0f)
			{
				int randomIndex = Random.Range(0, myStart.Count);
				myAnimation.Play(myStart[randomIndex].name);
				myCurrentLength = myStart[randomIndex].length;
				myCurrentAnimationState = myAnimation[myStart[randomIndex].name];
				animationState = 1;
				myStartIsDone = true;
				myChild.SetActiveRecursively(true);
			}
		}

		if(animationState == 1)
		{
			if(myCurrentAnimationState.time >= myCurrentLength)
			{
				int changeIdle = 0;
				// A new switch is drawn only while no costume cycle runs. Once one runs, the
				// counter forces the next switch. Example: the count is 0 after a switch, the next
				// four idles raise it to 1, 2, 3 and 4, and the clip after the fourth idle is the
				// switch again, unless SwitchProps has reset the count to -1.
				if(myHasCostume && myCostumeAnimationCount == -1)
				{
					changeIdle = myShuffleBagSwitch.Next();
				}
				if(changeIdle == 1 || myCostumeAnimationCount > 3)
				{
					myCostumeAnimationCount = 0;
					myAnimation.CrossFade(myCostumeSwitcher.name, myBlendTime, PlayMode.StopAll);
					myCurrentLength = myCostumeSwitcher.length;
					myCurrentAnimationState = myAnimation[myCostumeSwitcher.name];
				}else{
					if(myIdle.Count > myMinIdles){
						myrandomIndex = myShuffleBagIdle.Next();
					}else{
						int index = Random.Range(0, myIdle.Count);
						// With at most myMinIdles clips, this rerolls so the same idle does not
						// play twice in a row. The count check stops an endless loop when there is
						// one clip. Example: with clips 0 and 1 and the last one 1, it rolls until
						// it gets 0.
						while(index == myrandomIndex && myIdle.Count > 1)
						{
							index = Random.Range(0, myIdle.Count);
						}
						myrandomIndex = index;
					}
					if(myCostumeAnimationCount > -1){
						myCostumeAnimationCount += 1;
					}
					myAnimation.CrossFade(myIdle[myrandomIndex].name, myBlendTime, PlayMode.StopAll);
					myCurrentLength = myIdle[myrandomIndex].length;
					myCurrentAnimationState = myAnimation[myIdle[myrandomIndex].name];
				}
			}
		}else if(animationState == 2)
		{
			// State 2 waits for all playback to stop, then deactivates the whole object and resets
			// the state to 0.
			if(!myAnimation.isPlaying)
			{
				gameObject.SetActiveRecursively(false);
				animationState = 0;
			}
		}

	}
#endregion
#region private Methods
	
	public void SwitchProps()
	{
		if(myCurrentProps.Count > 0)
		{
			// Going backwards keeps RemoveAt from shifting the items still to be visited.
			for(int i=myCurrentProps.Count-1; i>=0; --i){
				myCurrentProps[i].GetComponent<PropScaler>().BeginScaleDown();
				myCurrentProps.RemoveAt(i);
			}
			myCostumeAnimationCount = -1;
		}else{

			int costumeIndex = myShuffleBagCostume.Next();
		
			for(int i=0; i<myCostumeObjects[costumeIndex].myList.Count; ++i)
			{

				GameObject prop =  (GameObject)Instantiate(myCostumeObjects[costumeIndex].myList[i].myProp);
				
				prop.AddComponent<PropScaler>();
				
				Transform propTransform = prop.transform;
				Vector3 localPos = propTransform.localPosition;
				Quaternion localRot = propTransform.localRotation;
				// Assigning the parent keeps the world position, so the prefab's own local
				// position and rotation are saved first and reapplied relative to the new parent.
				propTransform.parent = myCostumeObjects[costumeIndex].myList[i].myTransformation;
				propTransform.localPosition = localPos;
				propTransform.localRotation = localRot;
				myCurrentProps.Add(prop);
			}
		}

	}
#endregion

} // End of Class Animation Funk
