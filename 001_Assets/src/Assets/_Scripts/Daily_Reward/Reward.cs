/*
 * Animates one day's reward card and its slots. FadeUp and FadeDown tween myAlpha, and while
 * fading FadeUpdate copies it into the card's widgets. ShowFromChest brings the card forward, then
 * ShowReward and SetupReward step through the slots with timed Invoke calls, each slot calling
 * GiveCoins, GiveHearts or GiveToken by its myIndex. After the last slot the card returns to its
 * stored place and myCloseFunction runs. GiveReward separately applies money and hearts for all
 * slots at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class Reward : MonoBehaviour
{
	/* Money Rewards */
	public int myMoneyCount;

	/* Heart Rewards */
	public int myHeartCount;
	
	/* Token Rewards */
	public int myTokenCount;

	/* Day Label Highlight */
	public GameObject myHighlight;
	public UILabel myDayLabel;
	public UISprite myBG;

	public List<RewardSlot> myRewards;
	public List<Transform> myMovingTransform;
	
	public List<UIWidget> myFadeWidgets;
	
	public float myAlpha{get;set;}
	
	public Action myCloseFunction;
	
	private Transform myTransform;
	private Vector3 myTargetPosition;
	private Vector3 myTargetScale;
	
	/// <summary>
	/// Slot being shown; OnEnable sets it to -1, so the first ShowReward moves to 0.
	/// </summary>
	private int myCurrentRewardIndex;
	
	/// <summary>
	/// Alpha for slots that are already checked or given.
	/// </summary>
	private const float CHECKED_ALPHA = 0.7f;
	
	private MovingCoinData myHeartData;
	private MovingCoinData myCoinData;
	
	private bool myIsFadeing;
	
	/// <summary>
	/// Ceiling for the alpha of slot icons, slot labels and the day label in FadeUpdate; fade
	/// widgets and checkmarks ignore it.
	/// </summary>
	private float mySlotRewardMaxAlpha;
	
	private Transform myDayLabelTransform;
	private HeartDataStruct myHeartDataStruct;

	private void Awake() 
	{
		myHeartDataStruct = new HeartDataStruct();
		myHeartDataStruct.myCount = myHeartCount;
		
		myTransform = transform;
		// The card's starting placement is kept so MoveToPosition can return to it.
		myTargetPosition = myTransform.localPosition;
		myTargetScale = myTransform.localScale;
		
		myHeartData = new MovingCoinData();
		myHeartData.myReverse = true;
		myHeartData.myCount = myHeartCount;
		myHeartData.myStartScale = new Vector3(62, 62, 1);
		myHeartData.myTargetScale = new Vector3(76, 72, 1);
		myHeartData.myDelayTimer = 0.1f;
		
		myCoinData = new MovingCoinData();
		myCoinData.myReverse = true;
		// Coins always move as ten pieces, while the heart count comes from myHeartCount.
		myCoinData.myCount = 10;
		myCoinData.myStartScale = new Vector3(61.5f, 61.5f, 1);
		myCoinData.myTargetScale = new Vector3(63, 63, 1);
		
		// setup checkmarks
		for(int i = 0; i < myRewards.Count; ++i)
			myRewards[i].myCheckedObject = myRewards[i].myCheckedSprite.gameObject;
		
		myIsFadeing = false;
		
		myDayLabelTransform = myDayLabel.transform;
	}
	
	void OnEnable()
	{
		myCurrentRewardIndex = -1;
		
		for(int i = 0; i < myRewards.Count; ++i)
			myRewards[i].myCheckedObject.active = false;
		
		myHighlight.active = false;
	}
	
	void Update()
	{
		if(myIsFadeing)
			FadeUpdate();
	}
	
	public void FadeUp(bool isChecked)
	{
		myIsFadeing = true;
		myAlpha = 0;
		
		// Alpha goes from 0 to 1 over 0.9 s after a 1 s delay, ignoring time scale; the tween's id
		// 0 sends its end to OnTweenComplete.
		Tween tween = Go.to(this, 0.9f,
			new TweenConfig()
			.floatProp("myAlpha", 1.0f)
         .setDelay(1.0f)
			.setIterations(1)
			.onComplete(OnTweenComplete)
			.setUpdateType(UpdateType.TimeScaleIndependentUpdate)
			.setEaseType(EaseType.Linear));
		tween.id = 0;
			
		myDayLabelTransform.localScale = new Vector3(29.03347f, 29.03347f, 1f);
		
		mySlotRewardMaxAlpha = 1.0f;
		
		// A checked day shows all marks, dims the slots to 0.7 and tints the background grey.
		if(isChecked)
		{
			for(int i = 0; i < myRewards.Count; ++i)
				myRewards[i].myCheckedObject.active = true;
			
			mySlotRewardMaxAlpha = CHECKED_ALPHA;
			
			myBG.color = new Color(0.722f, 0.722f, 0.722f, 1);
		}
		else
		{
			myBG.color = new Color(1, 1, 1, 1);
		}
		
		myDayLabel.color = new Color(1, 1, 1, 1);
		
		// Applies alpha 0 at once, so the card does not show its old alpha during the delay.
		FadeUpdate();
	}
	
	public void FadeDown()
	{
		myAlpha = 1;
		myIsFadeing = true;
		
		Tween tween = Go.to(this, 0.3f,
			new TweenConfig()
			.floatProp("myAlpha", 0.0f)
			.setIterations(1)
			.onComplete(OnTweenComplete)
			.setUpdateType(UpdateType.TimeScaleIndependentUpdate)
			.setEaseType(EaseType.Linear));
		tween.id = 0;
	}
	
	public void ShowFromChest()
	{
		myTransform.localPosition = new Vector3(0.0f, -1847.788f, -689.0174f);
      myTransform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

		Go.to(myTransform, 0.9f, 
							new TweenConfig()
							.localPosition(new Vector3(0f, -544.4321f, -689.0174f))
							.scale(new Vector3(6.826884f, 6.826884f, 6.826884f))
							.setIterations(1)
							.setUpdateType(UpdateType.TimeScaleIndependentUpdate)
							.setEaseType(EaseType.Linear));
			
		myHighlight.active = true;
		
		myDayLabelTransform.localScale = new Vector3(38.78139f, 38.78139f, 1f);
		myDayLabel.color = new Color(0.7412f, 1, 0.4863f);
		
		// The slot sequence starts 1.2 s later, after the 0.9 s move-in.
		Invoke("ShowReward", 1.2f);
		mySlotRewardMaxAlpha = 1.0f;
		
		// The card is drawn at full strength now; the 0.7 ceiling set after this only takes effect
		// at the next FadeUpdate.
		myAlpha = 1.0f;
		FadeUpdate();
		
		mySlotRewardMaxAlpha = 0.7f;
	}
	
	private void OnTweenComplete(AbstractTween aTween)
	{
        if (aTween.id == 0)
        {
            // Ends per-frame fading and applies the final alpha once more.
            myIsFadeing = false;
            FadeUpdate();
        }
	}
	
	private void ShowReward()
	{
		myCurrentRewardIndex++;
		SetupReward(myCurrentRewardIndex);
	}
	
	private void SetupReward(int index)
	{
		// Each slot's grant fires 0.5 s after the slot is shown and the next slot 1 s after, so
		// the grant still reads the right myCurrentRewardIndex. Index 0 gives coins, 1 gives
		// hearts, and any other value a token. Example with three slots: grants at 0.5, 1.5 and
		// 2.5 s, and MoveToPosition at 3 s.
		if(myRewards[index].myIndex == 0)
			Invoke("GiveCoins", 0.5f);
		else if(myRewards[index].myIndex == 1)
			Invoke("GiveHearts", 0.5f);
		else
			Invoke("GiveToken", 0.5f);
		
		// another
		if(index + 1 < myRewards.Count)
			Invoke("ShowReward", 1);
		else
			Invoke("MoveToPosition", 1);
	}
	
	private void GiveCoins()
	{
		// Coins start from the first moving transform; this method changes no money value itself,
		// since GiveReward adds myMoneyCount to the player.
		myCoinData.myPosition = myMovingTransform[0].position;

		Postmaster.GetInstance().SendMessage(PMMessageType.PM_UPDATE_MONEY);
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_MOVE_COINS, myCoinData);
		
		Vector3 lParticlePos = myRewards[myCurrentRewardIndex].myParticleTransform.position;
		// Places the particle 0.25 lower in z than the slot's particle marker.
		lParticlePos.z -= 0.25f;
		RootSingleton.GetInstance().ParticleSystemFactory.ExecuteSystemAt(lParticlePos, (int)Particles_Prefabs.PARTICLE_DAILY_REWARD_CHECKED);
		
		myRewards[myCurrentRewardIndex].myCheckedObject.active = true;
		myRewards[myCurrentRewardIndex].myIcon.alpha = CHECKED_ALPHA;
		myRewards[myCurrentRewardIndex].myLabel.alpha = CHECKED_ALPHA;
	}
	
	private void GiveHearts()
	{
		myHeartData.myPosition = myMovingTransform[1].position;

		// Hearts granted here send index 2, while GiveReward sends 1.
		myHeartDataStruct.myIndex = 2;
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_ADD_HEARTS, myHeartDataStruct);
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_MOVE_HEARTS, myHeartData);
		
		Vector3 lParticlePos = myRewards[myCurrentRewardIndex].myParticleTransform.position;
		lParticlePos.z -= 0.25f;
		RootSingleton.GetInstance().ParticleSystemFactory.ExecuteSystemAt(lParticlePos, (int)Particles_Prefabs.PARTICLE_DAILY_REWARD_CHECKED);
		
		myRewards[myCurrentRewardIndex].myCheckedObject.active = true;
		myRewards[myCurrentRewardIndex].myIcon.alpha = CHECKED_ALPHA;
		myRewards[myCurrentRewardIndex].myLabel.alpha = CHECKED_ALPHA;
	}
	
	private void GiveToken()
	{
		// Tokens get only the visual check; nothing is sent.
		Vector3 lParticlePos = myRewards[myCurrentRewardIndex].myParticleTransform.position;
		lParticlePos.z -= 0.25f;
		RootSingleton.GetInstance().ParticleSystemFactory.ExecuteSystemAt(lParticlePos, (int)Particles_Prefabs.PARTICLE_DAILY_REWARD_CHECKED);
		myRewards[myCurrentRewardIndex].myCheckedObject.active = true;
		myRewards[myCurrentRewardIndex].myIcon.alpha = CHECKED_ALPHA;
		myRewards[myCurrentRewardIndex].myLabel.alpha = CHECKED_ALPHA;
	}
	
	private void MoveToPosition()
	{
		Go.to(myTransform, 0.8f, 
							new TweenConfig()
							.localPosition(myTargetPosition)
							.scale(myTargetScale)
							.setDelay(1)
							.setIterations(1)
							.setUpdateType(UpdateType.TimeScaleIndependentUpdate)
							.setEaseType(EaseType.ElasticOut));
		
		// Runs right away, not after the 1 s delay and 0.8 s return tween; a null delegate throws
		// here.
		myCloseFunction();
	}
	
	private void FadeUpdate()
	{
		for(int i = 0; i < myFadeWidgets.Count; ++i)
			myFadeWidgets[i].alpha = myAlpha;
		
		for(int i = 0; i < myRewards.Count; ++i)
		{
			// Example: checked slots at myAlpha 0.5 get 0.35, while their checkmarks get 0.5.
			myRewards[i].myIcon.alpha = mySlotRewardMaxAlpha * myAlpha;
			myRewards[i].myLabel.alpha = mySlotRewardMaxAlpha * myAlpha;
			myRewards[i].myCheckedSprite.alpha = myAlpha;
		}
		
		myDayLabel.alpha = mySlotRewardMaxAlpha * myAlpha;
	}
	
	/// <summary>
	/// Applies slot rewards without animation: each slot with index 0 adds myMoneyCount to the
	/// player, index 1 sends an add-hearts message with index 1, and index 2 does nothing.
	/// </summary>
	public void GiveReward()
	{
		for(int i = 0; i < myRewards.Count; ++i)
		{			
			if(myRewards[i].myIndex == 0)
			{
				RootSingleton.GetInstance().Player.Money += myMoneyCount;
			}
			else if(myRewards[i].myIndex == 1)
			{
				myHeartDataStruct.myIndex = 1;
				Postmaster.GetInstance().SendMessage(PMMessageType.PM_ADD_HEARTS, myHeartDataStruct);
			}
			else if(myRewards[i].myIndex == 2)
			{
			}
		}
	}
}
