/*
 * Runs the daily reward pop-up: on enable it grants the current day's reward straight away, hides
 * the chest and close button, and shows the chest 0.3 seconds later. Postmaster messages then
 * drive the rest. A chest-open message fades the unlock description out, and a show-items message
 * reveals the day's reward and hands it CloseChest as its close callback. CloseChest fades in the
 * other days' rewards and pops in the close button, and CloseScreen fades every reward down before
 * asking for the pop-up to hide.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyRewardController : MonoBehaviour 
{
	public GameObject myChestRoot;
	public Animation myChestAnimation;
	
	public UILabel myUnlockDescription;
	
	public GameObject myRewardRoot;
	
	public List<Reward> myRewards;
	
	public Transform myCloseButtonRoot;
	
	bool myIsFadeing;
	
	GameObject myCloseButtonObject;
	
	int myCurrentDay;
	
	public float myAlpha { set; get; }
	
	void OnEnable()
	{
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_CHEST_OPEN);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_SHOW_CHEST_ITEMS);
		
		myChestRoot.SetActiveRecursively(false);
		
		Invoke("ShowChest", 0.3f);
		
		// Day counts start at 1, so day 3 maps to reward index 2, while a day count of 0 gives -1,
		// which is outside the list.
		myCurrentDay = DailyRewardManager.myDayCount - 1;
		
		//give the reward on each screen visit
		myRewards[myCurrentDay].GiveReward();
		
		if (myCloseButtonObject == null)
		{
			myCloseButtonObject = myCloseButtonRoot.gameObject; 
		}
		
		myCloseButtonObject.SetActiveRecursively(false);
	}
	
	void OnDisable()
	{
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_CHEST_OPEN);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_SHOW_CHEST_ITEMS);
	}
	
	void RecieveMessage(EventMessage aMessage)
	{
		if (aMessage.PMMessageType == PMMessageType.PM_CHEST_OPEN)
		{
			// fade away the description (not nice but easy)
			Tween fadeTween = Go.to(this, 1.2f, new TweenConfig().floatProp("myAlpha", 0f)
											 .setIterations(1, LoopType.RestartFromBeginning)
											 .onComplete(OnTweenComplete)
											 .setUpdateType(UpdateType.TimeScaleIndependentUpdate)
											 .setEaseType(EaseType.ExpoIn));
			// OnTweenComplete acts only on this id; the close button tween also reports there and
			// is ignored.
			fadeTween.id = 99;
										
			myIsFadeing = true;
		}
		else if (aMessage.PMMessageType == PMMessageType.PM_SHOW_CHEST_ITEMS)
		{
			//show the current reward
			myRewardRoot.active = true;
			myRewards[myCurrentDay].gameObject.SetActiveRecursively(true);
			
			myRewards[myCurrentDay].ShowFromChest();
			myRewards[myCurrentDay].myCloseFunction = CloseChest;
		}
	}
	
	void OnTweenComplete(AbstractTween aTween)
	{
		if (aTween.id == 99)
		{
			myIsFadeing = false;
			myAlpha = 0f;
			myUnlockDescription.alpha = myAlpha;
		}
	}
	
	void Update()
	{
		if (myIsFadeing)
		{
			myUnlockDescription.alpha = myAlpha;
		}
	}
	
	void ShowChest()
	{
		myChestRoot.SetActiveRecursively(true);
		myRewardRoot.SetActiveRecursively(false);
		
		myChestAnimation.Play("chest_start");
		myAlpha = 1f;
		myUnlockDescription.alpha = myAlpha;
	}
	
	public void CloseChest()
	{
		myChestAnimation.Play("chest_end");
		
		for (int i = 0; i < myRewards.Count; i++)
		{	
			if (i == myCurrentDay)
			{
				continue;
			}
			
			// Earlier days are flagged as behind: with day index 2, rewards 0 and 1 get true and
			// reward 3 gets false.
			bool isBehind = false;
			
			if (i < myCurrentDay)
			{
				isBehind = true;
			}
			
			myRewards[i].gameObject.SetActiveRecursively(true);
			myRewards[i].FadeUp(isBehind);
		}
		
		myCloseButtonObject.SetActiveRecursively(true);
		// The button grows from 1% to full size with an elastic ease, starting 2 seconds after the
		// chest closes.
		myCloseButtonRoot.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		Go.to(myCloseButtonRoot, 1f, new TweenConfig().scale( new Vector3(1f, 1f, 1f), false)
										 .setDelay(2.0f)
										 .setIterations(1, LoopType.RestartFromBeginning)
										 .onComplete(OnTweenComplete)
										 .setUpdateType(UpdateType.TimeScaleIndependentUpdate)
										 .setEaseType(EaseType.ElasticOut));
	}
	
	public void CloseScreen()
	{
		//close all rewards
		for (int i = 0; i < myRewards.Count; i++)
		{
			myRewards[i].FadeDown();
		}
		
		Invoke("HidePopUp", 0.4f);
	}
	
	void HidePopUp()
	{
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_POP_UP);	
	}
}
