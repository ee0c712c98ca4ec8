// Host (example/): the milestone chest of "GUI_Main" (ExpLevelUpMenuManager): after a won milestone level its panel
// slides in with the chest (chain or tap it open), the reward rises from it, the amulet presentation opens over a dimmed
// frame, and a tap on the frame (UpgradeOkButton) closes the chest back to the win panel. Also the amulet
// presentation's links, the amulet shop saved active (switched off at load), and the Facebook login reward pop-up.
using UnityEngine;

public static class LevelUpScreens
{
	/// <summary>
	/// Runs after SocialScreens.BuildMain, because InGameAdvertising is looked up under the anchor.
	/// The amulet screens must already sit under PopUpManager.
	/// </summary>
	public static void Create(GameObject aAnchor, Camera aCamera)
	{
		GameObject lPopUps = Build.Find(aAnchor, "PopUpManager");
		// Saved active (its AmuletResetNotification skips the first enable): the cards register the amulets with the
		// player at load, for the milestone chest and the amulet ad; then its DisableOnAwake switches it off (MainScene),
		// so each opening enables the cards and shows their states.
		Build.Find(lPopUps, "PUS_AMULET_SCREEN").SetActive(true);

		GameObject lPresentation = Build.Find(lPopUps, "PUS_AMULET_PRESENTATION_SCREEN");
		AmuletPresentation lAmulet = Build.Find(lPresentation, "BuyAmuletButton").GetComponent<AmuletPresentation>();
		lAmulet.myExitPopUp = Build.Find(lPresentation, "CloseButton").GetComponent<PopUpExit>();
		lAmulet.myInGameAdvertisingController = Build.Find(aAnchor, "InGameAdvertising").GetComponent<InGameAdvertisingController>();

		BuildLevelUp(aAnchor, aCamera);
	}

	static void BuildLevelUp(GameObject aAnchor, Camera aCamera)
	{
		GameObject lObject = Build.Object("LevelUp", aAnchor);
		// Moved in by the manager's tween to (0, -112.8, 5); switched on by PM_MOVE_IN_LEVELSYSTEM.
		GameObject lMenu = Build.Inactive("LevelUpMenu", lObject);
		// Starts 1000 below the centre, out of sight, so the tween lifts it by 887.2 to reach
		// -112.8.
		lMenu.transform.localPosition = new Vector3(0f, -1000f, 5f);
		Build.SlicedSprite(lMenu, "Background", "MENU_Panel");
		UILabel lDescription = Build.Label(lMenu, "UnlockDescription", "");
		lDescription.transform.localPosition = new Vector3(0f, 250f, 0f);
		GameObject lChest = RewardScreens.Chest(lMenu, new Vector3(0f, 112.8f, 45f), aCamera);

		// The reward rises from the chest, in the chest's units (one unit 60 pixels).
		GameObject lRewardSpace = Build.Object("RewardSpace", lMenu, new Vector3(0f, 112.8f, 40f));
		lRewardSpace.transform.localScale = new Vector3(60f, 60f, 1f);
		GameObject lReward = Build.Object("Reward", lRewardSpace);
		Build.Sprite(lReward, "BG", "BASE_PopupAmulet").transform.localScale = new Vector3(100f, 100f, 1f);
		Build.Sprite(lReward, "Icon", "").transform.localScale = new Vector3(80f, 80f, 1f);

		// The dimmed frame behind the amulet presentation; a tap on it closes the chest. It lies behind the chest (z 45), so
		// the chain's rays reach the chest's shapes.
		GameObject lFrame = Build.Button(lMenu, "UpgradeFrame", null, new Vector3(0f, 112.8f, 50f));
		// The collider spans 960 by 640 around the chest's centre, so a tap anywhere around the
		// chest lands on the frame.
		lFrame.GetComponent<BoxCollider>().size = new Vector3(960f, 640f, 1f);
		UISprite lFade = Build.Sprite(lFrame, "Fade", "POPUP_Fade");

		ExpLevelUpMenuManager lManager = lObject.AddComponent<ExpLevelUpMenuManager>();
		lFrame.AddComponent<UpgradeOkButton>().myExpLevelManager = lManager;
		// The chest and the pop-up share one camera.
		lManager.myChestCamera = aCamera;
		lManager.myPopUpCamera = aCamera;
		lManager.myMenu = lMenu;
		lManager.myChest = lChest;
		lManager.ChestAnimation = Build.Find(lChest, "Chest").GetComponent<Animation>();
		// Only the description is in the fade list.
		lManager.myToFadeList = Build.List<UIWidget>(lDescription);
		lManager.myReward = lReward.transform;
		lManager.myParticlePosition = Vector3.zero;
		lManager.myFadeSprite = lFade;
		// The Huge Heart's sprite, shown on the reward at level 25 (only its name is read).
		lManager.myHeart = Build.Sprite(Build.Inactive("HugeHeart", lObject), "Sprite", "AMULET_HugeHeartAmulet");
		lManager.myUnlockDescription = lDescription;
		lManager.myUnlockButton = Build.Find(lChest, "UnlockChest");
		// The Facebook invite chest's parts (nothing sends that chest).
		lManager.myFacebookIcon = Build.Object("FacebookIcon", lMenu);
		lManager.mySkipButton = Build.Object("SkipButton", lMenu);
		lManager.myInviteFriendsButton = Build.Object("InviteFriendsButton", lMenu);
	}

	// The time bonus on the last-chance pop-up (PUS_LOOSE_INAPP): the offer's text and a buy button that stops the
	// pop-up's countdown while it pays.
	public static void BuildTimeBonus(GameObject aScreen)
	{
		GameObject lObject = Build.Object("TimeBonus", aScreen, new Vector3(0f, -180f, 0f));
		lObject.AddComponent<ExtraTimeShowScreen>().myDesc = Build.Label(lObject, "TimeBonusText", "");
		GameObject lBuy = Build.Button(lObject, "TimeBonusPurchaseButton", "POPUP_Button_Buy", new Vector3(150f, 0f, 0f));
		TimeBonusPurchaseButton lButton = lBuy.AddComponent<TimeBonusPurchaseButton>();
		lButton.myPriceLabel = Build.Label(lBuy, "PriceLabel", "");
		// The screen must hold a CountDown child, and the button keeps its InAppCountDown to stop
		// it while paying.
		lButton.myInAppCountDown = Build.Find(aScreen, "CountDown").GetComponent<InAppCountDown>();
	}

	// The Facebook login reward (PUS_LOGIN_REWARD_SCREEN): the hearts it gives and a button that adds them.
	public static void BuildLoginReward(GameObject aScreen)
	{
		GameObject lLogin = Build.Object("LoginReward", aScreen);
		Build.Label(lLogin, "RewardLabel", "");
		// PopReward sits on the screen itself; the invite part is only an empty object.
		PopReward lPop = aScreen.AddComponent<PopReward>();
		lPop.myLoginReward = lLogin;
		lPop.myInviteReward = Build.Object("InviteReward", aScreen);
		GameObject lContinue = Build.Button(aScreen, "HeartRewardContinue", "POPUP_Button_Ok", new Vector3(0f, -150f, 0f));
		// The button's move starts from its own transform.
		lContinue.AddComponent<HeartRewardContinue_BTN>().myFromTransform = lContinue.transform;
	}
}
