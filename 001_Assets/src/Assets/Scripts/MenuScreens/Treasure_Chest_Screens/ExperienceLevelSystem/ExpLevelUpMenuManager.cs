/*
 * Drives the level-up treasure chest screen entirely through Postmaster messages.
 * PM_SETUP_EXPLEVEL_MENU picks the treasure type and dresses the reward icon.
 * PM_MOVE_IN_LEVELSYSTEM slides the menu in, and the tween with id 0 then shows the chest and
 * starts the particles. PM_CHEST_OPEN fades the listed widgets out, and PM_SHOW_CHEST_ITEMS pops
 * the reward up with id 90, which leads to GiveUpgrade. HideUpgradeFrame fades the overlay,
 * HidePrices closes the chest, and CloseScreen sends TPT_BACK so the menu tween plays backwards
 * with id 1 and the main menu returns. OnTweenComplete and OnAlphaComplete branch on tween ids, so
 * those ids must stay distinct.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ExpLevelUpMenuManager : MonoBehaviour
{
	public Camera myChestCamera;
	public Camera myPopUpCamera;
	public GameObject myFacebookIcon;
	public GameObject myMenu;
	public GameObject myChest;
	public Animation ChestAnimation;
	public List<UIWidget> myToFadeList;
	public Transform myReward;
	public Vector3 myParticlePosition;
	public UISprite myFadeSprite;
	public UISprite myHeart;
	
	/// <summary>
	/// The reward tweens move between these two local positions: up to the middle when shown, back
	/// to the start when hidden.
	/// </summary>
	private Vector3 myStartRewardPosition = new Vector3(0,0.6206641f,0);
	private Vector3 myRewardMiddlePosition = new Vector3(0,3.553611f,0);

	/// <summary>
	/// Particle system taken from the shared factory in Awake and parented to the chest, so it
	/// moves with the chest and is reused for every opening.
	/// </summary>
	private ParticleSystem myParticle;
	private Tween myUpgradeTween;
	private Tween myRewardTween;
	private AbstractTween myTween;
	private Tween myTimerTween;
	
	/// <summary>
	/// These three properties are animated by Go tweens through their string names in floatProp, so
	/// renaming one also means changing those strings.
	/// </summary>
	public float myUpgradeTimer{get;set;}
	public float myAlpha{get;set;}	
	public float myUpgradeFadeAlpha{get;set;}	
	/// <summary>
	/// myIsFadeing makes Update push myAlpha to every widget in myToFadeList each frame;
	/// myIsFadeingUpgrade makes it copy myUpgradeFadeAlpha to the overlay sprite.
	/// </summary>
	private bool myIsFadeing;
	private bool myShowUpgrade;
	private bool myIsFadeingUpgrade;
	
	public UILabel myUnlockDescription;
	public GameObject mySkipButton;
	public GameObject myInviteFriendsButton;
	public GameObject myUnlockButton;
	public GameObject myInviteFriendsPopup;

	/// <summary>
	/// LevelSystemTreasure value stored as an int by PM_SETUP_EXPLEVEL_MENU; a value matching none
	/// of the three branches leaves buttons and rewards unchanged.
	/// </summary>
	private int myTypeOfTreasure;
	
	private Tween myFadeTween;
	
	void Awake()
	{
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_MOVE_IN_LEVELSYSTEM);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_CLOSE_LEVELUP_SCREEN);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_CHEST_OPEN);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_SHOW_CHEST_ITEMS);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_SETUP_EXPLEVEL_MENU);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GO_TO_MAP);
		
		// The menu tween is created paused and is not auto-removed, so the same tween can be
		// played forward to slide in and backwards to slide out. Its id is set before each play to
		// pick the completion branch.
		myTween = Go.to(myMenu.transform, 0.3f, new TweenConfig()
			.localPosition(new Vector3(0, -112.8001f, 5), false)
		    .setIterations(1)
		    .startPaused()
		    .onComplete(OnTweenComplete)
			.setUpdateType(UpdateType.TimeScaleIndependentUpdate)
			.setEaseType(EaseType.EaseOutExpo));
		myTween.autoRemoveOnComplete = false;
		myIsFadeing = false;
			myParticle = RootSingleton.GetInstance().ParticleSystemFactory.GetSystem(25);
			Transform lParticleTransform = myParticle.transform;
		 	lParticleTransform.parent = myChest.transform;
		lParticleTransform.localPosition = myParticlePosition;
			lParticleTransform.localEulerAngles = new Vector3(-90,0,0);
		
		myUpgradeTimer = 0;
		
		// The 20-second timer animates myUpgradeTimer from 0 to 0.549 with id 1. When it
		// completes, OnAlphaComplete hides the upgrade frame as if it had been tapped. It starts
		// paused and is kept after completing.
		myTimerTween = Go.to(this, 20, new TweenConfig().floatProp("myUpgradeTimer", 0.549f)
			.onComplete(OnAlphaComplete)
			.setId(1)
			.setIterations(1)
			.setUpdateType(UpdateType.TimeScaleIndependentUpdate)
			.setEaseType(EaseType.Linear).startPaused());
		myTimerTween.autoRemoveOnComplete = false;
	}

	/// <summary>
	/// Removes the same six subscriptions made in Awake, so the Postmaster holds no callback into a
	/// destroyed object.
	/// </summary>
	private void OnDestroy()
	{
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_MOVE_IN_LEVELSYSTEM);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_CLOSE_LEVELUP_SCREEN);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_CHEST_OPEN);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_SHOW_CHEST_ITEMS);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_SETUP_EXPLEVEL_MENU);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GO_TO_MAP);
	}
	
	void Update()
	{
		if(myIsFadeing)
		{
			FadeUpdate();
		}

		if(myIsFadeingUpgrade)
		{	
			myFadeSprite.alpha = myUpgradeFadeAlpha;
		}
	}
	
	#region
	/// <summary>
	/// The amulet layout shows only the unlock button and hides skip, Facebook and invite controls;
	/// the invite layout is its exact inverse.
	/// </summary>
	private void ActivateAmuletTreasure()
	{
		myUnlockButton.SetActiveRecursively(true);
		mySkipButton.SetActiveRecursively(false);
		myFacebookIcon.SetActiveRecursively(false);
		myInviteFriendsButton.SetActiveRecursively(false);
		myUnlockDescription.text = Localization.instance.Get("myUnlockDescription1");
	}
	
	#endregion
	
	private void ActivateInviteTreasure()
	{
		myUnlockButton.SetActiveRecursively(false);
		mySkipButton.SetActiveRecursively(true);
		myFacebookIcon.SetActiveRecursively(true);
		myInviteFriendsButton.SetActiveRecursively(true);
		myUnlockDescription.text = Localization.instance.Get("myUnlockDescription1");
	}
	
	void RecieveMessage(EventMessage aMessage)
	{
		if(aMessage.PMMessageType == PMMessageType.PM_MOVE_IN_LEVELSYSTEM)
		{
			myMenu.SetActiveRecursively(true);
			
			// House of amulets and the easter bunny amulet share the amulet layout.
			if(myTypeOfTreasure == (int)LevelSystemTreasure.LST_HOUSE_OF_AMULETS)
			{
				ActivateAmuletTreasure();
			}
			else if(myTypeOfTreasure == (int)LevelSystemTreasure.LST_INVITE_FRIENDS)
			{
				ActivateInviteTreasure();
			}
			else if(myTypeOfTreasure == (int)LevelSystemTreasure.LST_AMULET_EASTERBUNNY)
			{
				ActivateAmuletTreasure();
			}

			// Resets the widgets to fully opaque, since a previous chest opening left them faded
			// to 0.
			myAlpha = 1;
			FadeUpdate();
			
			myChest.SetActiveRecursively(false);
			
			// Id 0 routes the slide-in completion to the branch that shows the chest.
			myTween.id = 0;
			myTween.playForward();
		}
		else if (aMessage.PMMessageType == PMMessageType.PM_CLOSE_LEVELUP_SCREEN){
			// UserData carries the close type: TPT_BACK slides the menu out, 1 hides the upgrade
			// overlay, 2 skips the Facebook treasure, and any other value does nothing.
			int closeType = (int)aMessage.UserData;
			
			if(closeType == (int)TreasurePopUpTypes.TPT_BACK)
			{
				myTween.id = 1;
				myTween.playBackwards();
			}
			else if (closeType == 1)
			{
				HideUpgradeFrame();//upgradeScreen fades away
			}
			else if (closeType == 2)
			{
				Debug.Log("Skipping Facebooktreasure");
				SkipFacebookTreasure();
			}
		}
		else if (aMessage.PMMessageType == PMMessageType.PM_CHEST_OPEN){
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_OPEN_CHEST);

			// Fades myAlpha from its current value to 0 over 1.2 seconds while Update pushes it to
			// the widgets. Id 99 stops the per-frame push and writes a final 0.
			myFadeTween = Go.to(this, 1.2f, new TweenConfig().floatProp("myAlpha", 0)
				.setIterations(1)
				.onComplete(OnTweenComplete)
				.setUpdateType(UpdateType.TimeScaleIndependentUpdate)
				.setEaseType(EaseType.EaseInQuad));
			myFadeTween.id = 99;
			myIsFadeing = true;
		}
		else if(aMessage.PMMessageType == PMMessageType.PM_SHOW_CHEST_ITEMS)
		{
			// Prizes are shown only while the menu is active, so a stray message with the screen
			// closed does nothing.
			if(myMenu.active)
			{
				ShowPrizes();
			}
		}
		else if(aMessage.PMMessageType == PMMessageType.PM_SETUP_EXPLEVEL_MENU)
		{
			myTypeOfTreasure = (int)aMessage.UserData;
			// Stopping the chest animation and resetting the Chest child to unit scale clears any
			// pose left by a previous run before the new treasure is shown.
			ChestAnimation.Stop();
			myChest.transform.FindChild("Chest").localScale = new Vector3(1,1,1);
			Debug.Log("Setting up treasure chest: Type: " + myTypeOfTreasure);
			if(myTypeOfTreasure == (int)LevelSystemTreasure.LST_HOUSE_OF_AMULETS)
			{
				myShowUpgrade = true;
				string lIconSpriteName = RootSingleton.GetInstance().Player.myCurrentAmulet.myIcon.spriteName;
				UISprite lRewardSprite = myReward.Find("Icon").GetComponent<UISprite>();
				// On level 25, when IsShowHugeHrart is false, the heart sprite replaces the
				// current amulet's icon.
				if(RootSingleton.GetInstance().CurrentLevelInfo.LevelID == 25 && !MainSingleton.GetInstance().IsShowHugeHrart)
				{
					lRewardSprite.spriteName = myHeart.spriteName;
				}
				else
				{
					lRewardSprite.spriteName = lIconSpriteName;
				}
				// Each sprite is sized to its pixel dimensions and then shrunk by a fixed factor
				// into the chest's local units. Icon and background use different factors.
				lRewardSprite.MakePixelPerfectWithoutPos();
				lRewardSprite.cachedTransform.localScale *= 0.0055961185f;
				
				UISprite lBGSprite = myReward.Find("BG").GetComponent<UISprite>();
				lBGSprite.spriteName = "BASE_PopupAmulet";
				lBGSprite.MakePixelPerfectWithoutPos();
				lBGSprite.cachedTransform.localScale *= 0.0075989566f;
				
				// Tells the chest chain whether this chest belongs to the Facebook invite flow;
				// only the invite treasure sets it to true.
				myChest.GetComponent<ChestChainManager>().myIsFacebookInviteChest = false;
			}
			else if(myTypeOfTreasure == (int)LevelSystemTreasure.LST_INVITE_FRIENDS)
			{
				myShowUpgrade =  true;
				// A random power-up index is drawn; GetPowerUpGameObjectName fills its display
				// name and icon object name through ref and returns the sprite name.
				int indexOfReward = RootSingleton.GetInstance().Player.GetRandomPowerIndex();
				string name = string.Empty;
				string lIconObjectName = string.Empty;
				string lIconSpriteName = RootSingleton.GetInstance().Player.GetPowerUpGameObjectName(indexOfReward, ref name, ref lIconObjectName);
				UISprite lRewardSprite = myReward.Find("Icon").GetComponent<UISprite>();
			
				lRewardSprite.spriteName = lIconSpriteName;
				lRewardSprite.MakePixelPerfectWithoutPos();
				lRewardSprite.cachedTransform.localScale *= 0.0055961185f;
				
				UISprite lBGSprite = myReward.Find("BG").GetComponent<UISprite>();
				lBGSprite.spriteName = "BASE_PopupCircle";
				lBGSprite.MakePixelPerfectWithoutPos();
				lBGSprite.cachedTransform.localScale *= 0.0075989566f;
				
				Debug.Log("myTypeOfTreasure:" + name + " Index: " +indexOfReward );
				
				// Prepares the invite popup: the name label, the power-up the exit button gives
				// away, and the matching icon child kept active on awake.
				myInviteFriendsPopup.transform.FindChild("PowerUpNameLabel").GetComponent<UILabel>().text = name;
				myInviteFriendsPopup.transform.FindChild("Button").GetComponent<ExitInviteFriendsPresentation>().myPupToGiveAway = (E_PowerUps)indexOfReward;
				myInviteFriendsPopup.transform.FindChild(lIconObjectName).GetComponent<ActivateOnAwake>().myStayActiveOnAwake = true;
			
				myChest.GetComponent<ChestChainManager>().myIsFacebookInviteChest = true;
			}
			else if (myTypeOfTreasure == (int)LevelSystemTreasure.LST_AMULET_EASTERBUNNY)
			{
				myShowUpgrade =  true;
		
				UISprite lRewardSprite = myReward.Find("Icon").GetComponent<UISprite>();
			
				lRewardSprite.spriteName = myHeart.spriteName;
				lRewardSprite.MakePixelPerfectWithoutPos();
				lRewardSprite.cachedTransform.localScale *= 0.0055961185f;
				
				UISprite lBGSprite = myReward.Find("BG").GetComponent<UISprite>();
				lBGSprite.spriteName = "BASE_PopupAmulet";
				lBGSprite.MakePixelPerfectWithoutPos();
				lBGSprite.cachedTransform.localScale *= 0.0075989566f;
				
				myChest.GetComponent<ChestChainManager>().myIsFacebookInviteChest = false;
			}
		}
		else if(aMessage.PMMessageType == PMMessageType.PM_GO_TO_MAP && RootSingleton.GetInstance().IsInWorld)
		{
			// Leaving for the map rewinds the menu tween, stops the particles, hides the menu and
			// destroys any live fade or reward tweens, so their completions cannot fire after the
			// screen is gone.
			myTween.rewind();
			myParticle.Clear();
			myParticle.Stop();
			myMenu.SetActiveRecursively(false);
			if(myFadeTween != null)
			{
				myFadeTween.destroy();
			}
			if(myUpgradeTween != null)
			{
				myUpgradeTween.destroy();
			}
			if(myRewardTween != null)
			{
				myRewardTween.destroy();
			}
		}
	}
	
	//Called when levelup animation is completed
	void OnTweenComplete(AbstractTween aTween)
	{
		// Ids: 0 is the menu slide-in, 1 the slide-out, 99 the chest-open fade, and 90 the reward
		// pop-up.
		if(aTween.id == 0)
		{
			myChest.SetActiveRecursively(true);
			myReward.gameObject.SetActiveRecursively(false);
			// The overlay starts transparent so GiveUpgrade can fade it in later.
			myUpgradeFadeAlpha = 0;
			myFadeSprite.alpha = myUpgradeFadeAlpha;
			ChestAnimation.Play("chest_start");
			myParticle.Play(true);
			
		}
		else if(aTween.id == 1)
		{
			
			myMenu.SetActiveRecursively(false);
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_MAIN_MENU, (int)PauseMenuShowType.PMST_VICTORY);
		}
		else if(aTween.id == 99)
		{
			myIsFadeing = false;
			myAlpha = 0;
			FadeUpdate();
		}
		else if(aTween.id == 90)//RewardTween
		{
			if(myTypeOfTreasure == (int)LevelSystemTreasure.LST_HOUSE_OF_AMULETS)
			{
				Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_AMULET_UNLOCKED);
			}
			// Leaves the reward on screen for 1.1 seconds before the upgrade popup appears.
			Invoke("GiveUpgrade", 1.1f);
		}
	}
	
	void FadeUpdate()
	{
		for(int i = 0; i < myToFadeList.Count; ++i)
		{
			myToFadeList[i].alpha = myAlpha;
		}
	}
	
	void ShowPrizes()
	{
		// The reward grows from 0.01 to unit scale while rising from the start to the middle
		// position over 0.3 seconds.
		Vector3 scale = new Vector3(1,1,1);
		myReward.gameObject.SetActiveRecursively(true);
		myReward.localScale = new Vector3(0.01f,0.01f, 0.01f);
		myReward.localPosition = myStartRewardPosition;
		myRewardTween = Go.to(myReward.transform, 0.3f, new TweenConfig()
					.localPosition(myRewardMiddlePosition, false)
					.scale(scale, false)
					.setIterations(1)
					.onComplete(OnTweenComplete)
					.setUpdateType(UpdateType.TimeScaleIndependentUpdate)
					.setEaseType(EaseType.Linear)
					.setId(90));
	}
	
	void HidePrices()
	{
		ChestAnimation.Play("chest_end");
		
		// The reverse reward tween has no completion handler; closing is timed by the 1.5-second
		// Invoke instead.
		myRewardTween = Go.to(myReward.transform, 0.3f, new TweenConfig()
					.localPosition(myStartRewardPosition, false)
					.scale(Vector3.zero, false)
					.setIterations(1)
					.setUpdateType(UpdateType.TimeScaleIndependentUpdate)
					.setEaseType(EaseType.Linear));
		Invoke("CloseScreen",1.5f);
	}
	
	void CloseScreen()
	{
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_CLOSE_LEVELUP_SCREEN,(int)TreasurePopUpTypes.TPT_BACK);
	}
	
	private void GiveUpgrade()
	{
		if(myTypeOfTreasure == (int)LevelSystemTreasure.LST_HOUSE_OF_AMULETS)
		{
			// Maps the icon's position from the chest camera through screen space into the popup
			// camera's world space, so the popup opens from where the icon appears.
			Vector3 targetPos = myChestCamera.WorldToScreenPoint(myReward.transform.Find("Icon").transform.position);
			targetPos = myPopUpCamera.ScreenToWorldPoint(targetPos);
			
			// Without a current amulet, only the presentation popup and a huge heart unlock are
			// sent: no server sync and no overlay fade. Otherwise the sync point follows after 0.4
			// seconds and the overlay fades up to 0.549.
			if(RootSingleton.GetInstance().Player.myCurrentAmulet == null)
			{
				Debug.Log("myCurrentAmulet null");
				PopUpStruct popupStruct = new PopUpStruct();
				popupStruct.myTarget = targetPos;
				popupStruct.myScreen = PopUpScreens.PUS_AMULET_PRESENTATION_SCREEN;
				popupStruct.myIsSmal = false;
				Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_POP_UP, popupStruct);
				Postmaster.GetInstance().SendMessage(PMMessageType.PM_AMULET_UNLOCKED, AmuletType.AT_HUGE_HEART);
			}
			else{
				Invoke("SyncPoint", 0.4f);
				PopUpStruct popupStruct = new PopUpStruct();
				popupStruct.myTarget = targetPos;
				popupStruct.myScreen = PopUpScreens.PUS_AMULET_PRESENTATION_SCREEN;
				popupStruct.myIsSmal = false;
				Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_POP_UP, popupStruct);
				Postmaster.GetInstance().SendMessage(PMMessageType.PM_AMULET_UNLOCKED, RootSingleton.GetInstance().Player.myCurrentAmulet.myAmuletType);
				Postmaster.GetInstance().SendMessage(PMMessageType.PM_SKIP_POPUP_FADE);
				
				myIsFadeingUpgrade = true;
				
				myUpgradeTween = Go.to(this, 0.2f, new TweenConfig().floatProp("myUpgradeFadeAlpha", 0.549f)
					.setIterations(1)
					.onComplete(OnAlphaComplete)
					.setId(0)
					.setUpdateType(UpdateType.TimeScaleIndependentUpdate)
					.setEaseType(EaseType.Linear));
			}

		}
		else if(myTypeOfTreasure == (int)LevelSystemTreasure.LST_INVITE_FRIENDS)
		{
			Vector3 targetPos = myChestCamera.WorldToScreenPoint(myReward.transform.Find("Icon").transform.position);
			targetPos = myPopUpCamera.ScreenToWorldPoint(targetPos);
			
			PopUpStruct popupStruct = new PopUpStruct();
			popupStruct.myTarget = targetPos;
			popupStruct.myScreen = PopUpScreens.PUS_INVITE_FRIENDS_TREASURE_REWARD_SCREEN;
			popupStruct.myIsSmal = false;
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_POP_UP, popupStruct);
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_SKIP_POPUP_FADE);
			
			myIsFadeingUpgrade = true;
				
			myUpgradeTween = Go.to(this, 0.2f, new TweenConfig().floatProp("myUpgradeFadeAlpha", 0.549f)
				.setIterations(1)
				.onComplete(OnAlphaComplete)
				.setId(0)
				.setUpdateType(UpdateType.TimeScaleIndependentUpdate)
				.setEaseType(EaseType.Linear));
		}
		else if (myTypeOfTreasure == (int)LevelSystemTreasure.LST_AMULET_EASTERBUNNY)
		{
			// The easter bunny treasure acts here only when no current amulet is set.
			Vector3 targetPos = myChestCamera.WorldToScreenPoint(myReward.transform.Find("Icon").transform.position);
			targetPos = myPopUpCamera.ScreenToWorldPoint(targetPos);
			if(RootSingleton.GetInstance().Player.myCurrentAmulet == null)
			{
				PopUpStruct popupStruct = new PopUpStruct();
				popupStruct.myTarget = targetPos;
				popupStruct.myScreen = PopUpScreens.PUS_AMULET_PRESENTATION_SCREEN;
				popupStruct.myIsSmal = false;
				Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_POP_UP, popupStruct);
				Postmaster.GetInstance().SendMessage(PMMessageType.PM_AMULET_UNLOCKED, AmuletType.AT_HUGE_HEART);
			}
		}
	}
	
	private void SyncPoint()
	{
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_LEVEL_END_SERVER_SYNC_POINT,0);
	}
	
	private void OnAlphaComplete(AbstractTween aTween)
	{
		// Id 0 writes the final overlay alpha and stops the per-frame copy; id 1 is the 20-second
		// timer running out.
		if(aTween.id == 0)
		{
			myFadeSprite.alpha = myUpgradeFadeAlpha;
			myIsFadeingUpgrade = false;
		}
		else if(aTween.id == 1)
		{
			HideUpgradeFrame();
		}
	}
	
	//Use this method to hide overlay upon touch.
	public void HideUpgradeFrame()
	{
		// Pausing the timer keeps it from hiding the frame a second time. The overlay fades out
		// over 0.2 seconds, and 0.4 seconds later HidePrices shrinks the reward and closes the
		// chest.
		myTimerTween.pause();
		myIsFadeingUpgrade = true;
		myUpgradeTween = Go.to(this, 0.2f, new TweenConfig().floatProp("myUpgradeFadeAlpha", 0)
			.setIterations(1)
			.onComplete(OnAlphaComplete)
			.setUpdateType(UpdateType.TimeScaleIndependentUpdate)
			.setEaseType(EaseType.Linear));
		Invoke("HidePrices", 0.4f);
	}
	
	void SkipFacebookTreasure()
	{
		// The skip path plays chest_skip and closes after 0.5 seconds without showing any reward.
		ChestAnimation.Play("chest_skip");
		Invoke("CloseScreen",0.5f);
	}
}
