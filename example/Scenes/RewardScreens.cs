// Host (example/): the reward parts of "GUI_Main": the daily pop-up (PUS_DAILY_REWARD_SCREEN, a MoveScreen) and the
// achievement banner (AchievementPopUp); and the daily manager on the map. DailyRewardManager and DailySpinManager both
// show that one pop-up, so it is saved either with the daily chest or, in the spin build (environment
// CHAIN_DAILY_SCREEN=spin), with the slot machine.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class RewardScreens
{
	// The 4 days of the chest: coins, hearts, tokens (inspector values of the Reward objects).
	static readonly int[,] ourDays = { { 100, 0, 0 }, { 150, 1, 0 }, { 200, 2, 0 }, { 300, 3, 1 } };

	static bool IsSpinBuild
	{
		get { return Environment.GetEnvironmentVariable("CHAIN_DAILY_SCREEN") == "spin"; }
	}

	// The manager that shows the daily pop-up, on the map (kept during levels), so it starts after GUI_Main's top bar.
	public static void DailyManager(GameObject aParent)
	{
		GameObject lManager = Build.Object("DailyRewardManager", aParent);
		if (IsSpinBuild)
		{
			lManager.AddComponent<DailySpinManager>();
		}
		else
		{
			lManager.AddComponent<DailyRewardManager>();
		}
	}

	public static ScaleScreen DailyReward(GameObject aScreen, Camera aCamera)
	{
		MoveScreen lScreen = aScreen.AddComponent<MoveScreen>();
		lScreen.myCamera = aCamera;
		if (IsSpinBuild)
		{
			BuildSpin(aScreen);
			return lScreen;
		}

		// The rewards first: their Awake has run when the controller (last child) gives the day's reward.
		GameObject lRewardRoot = Build.Object("Rewards", aScreen, new Vector3(0f, -60f, 0f));
		lRewardRoot.transform.localScale = new Vector3(0.25f, 0.25f, 1f);
		List<Reward> lRewards = new List<Reward>();
		for (int i = 0; i < 4; i++)
		{
			lRewards.Add(BuildDay(lRewardRoot, i));
		}

		GameObject lChest = Chest(aScreen, new Vector3(0f, 0f, 150f), aCamera);
		UILabel lDescription = Build.Label(lChest, "UnlockDescription", "Chain the shapes or tap the chest to open it");
		lDescription.transform.localPosition = new Vector3(0f, 25f, 0f);

		GameObject lClose = Build.Button(aScreen, "CloseDailyReward", "POPUP_Button_Ok", new Vector3(0f, -200f, 0f));
		Build.Label(lClose, "Label", "Collect");

		DailyRewardController lController = Build.Object("DailyReward", aScreen).AddComponent<DailyRewardController>();
		lController.myChestRoot = lChest;
		lController.myChestAnimation = Build.Find(lChest, "Chest").GetComponent<Animation>();
		lController.myUnlockDescription = lDescription;
		lController.myRewardRoot = lRewardRoot;
		lController.myRewards = lRewards;
		lController.myCloseButtonRoot = lClose.transform;
		lClose.AddComponent<CloseDailyReward>().myController = lController;
		return lScreen;
	}

	// A chest opened by chaining its shapes or tapping it (the daily and the milestone chest), in front of the GUI camera
	// (the chain's rays reach 100 units): the root holds the ChestChainManager, its child "Chest" the model and clips.
	public static GameObject Chest(GameObject aParent, Vector3 aLocalPosition, Camera aCamera)
	{
		GameObject lChest = Build.Object("Chest", aParent, aLocalPosition);
		GameObject lModel = Build.Object("Chest", lChest);
		Build.Sprite(lModel, "Sprite", "DAILY_Chest");
		AnimationClip lStart = Build.Clip("chest_start", 2f);
		Build.Event(lStart, 1f, "PauseTheAnimation");
		Build.Event(lStart, 1.9f, "SendEvent", (int)PMMessageType.PM_SHOW_CHEST_ITEMS);
		Build.AddClip(lModel, lStart);
		AnimationClip lIdle = Build.Clip("chest_idle", 1f);
		lIdle.wrapMode = WrapMode.Loop;
		Build.AddClip(lModel, lIdle);
		Build.AddClip(lModel, Build.Clip("chest_end", 1f));
		lModel.AddComponent<PauseAnimation>().myAnimationName = "chest_start";
		lModel.AddComponent<AnimationPMEvent>();
		lModel.AddComponent<LevelUpChest>();

		List<ChestShape> lShapes = new List<ChestShape>();
		for (int i = 0; i < 3; i++)
		{
			GameObject lShape = Build.Object("ChestShape" + (i + 1), lChest, new Vector3((i - 1) * 20f, -15f, 0f));
			lShape.AddComponent<MeshFilter>().sharedMesh = new Mesh();
			lShape.GetComponent<MeshFilter>().sharedMesh.uv = new Vector2[4];
			lShape.AddComponent<MeshRenderer>().sharedMaterial = Build.BlankMaterial();
			lShape.AddComponent<SphereCollider>().radius = 4f;
			Build.Sprite(lShape, "Sprite", "DAILY_ChestShape");
			lShapes.Add(lShape.AddComponent<ChestShape>());
		}

		GameObject lFingerRoot = Build.Object("ChestFinger", lChest);
		lFingerRoot.transform.localScale = new Vector3(0.15f, 0.15f, 1f);
		UISprite lFinger = Build.Sprite(lFingerRoot, "Finger", "Tutorial_Finger");
		ChestFinger lChestFinger = lFingerRoot.AddComponent<ChestFinger>();
		lChestFinger.myFinger = lFinger.transform;
		lChestFinger.myFingerSprite = lFinger;

		GameObject lLine = Build.LinePrefab("ChestChainLine");
		ChestChainManager lChain = lChest.AddComponent<ChestChainManager>();
		lChain.myCamera = aCamera;
		lChain.myLineRenderer = lLine;
		lChain.myChestFinger = lChestFinger;

		GameObject lTap = Build.Button(lChest, "UnlockChest", null, new Vector3(0f, 10f, 0f));
		UnlockChest lUnlock = lTap.AddComponent<UnlockChest>();
		lUnlock.myGameShapes = lShapes;
		lUnlock.myChestChainManager = lChain;
		return lChest;
	}

	// One day of the chest (Reward): its box, the day's label and one slot per kind of reward it gives.
	static Reward BuildDay(GameObject aParent, int aDay)
	{
		GameObject lDay = Build.Object("Day" + (aDay + 1), aParent, new Vector3((aDay - 1.5f) * 400f, 0f, 0f));
		UISprite lBG = Build.Sprite(lDay, "BG", "DAILY_DayBox");
		GameObject lHighlight = Build.Sprite(lDay, "Highlight", "DAILY_DayHighlight").gameObject;
		UILabel lDayLabel = Build.Label(lDay, "DayLabel", "Day " + (aDay + 1));
		lDayLabel.transform.localPosition = new Vector3(0f, 120f, 0f);

		Reward lReward = lDay.AddComponent<Reward>();
		lReward.myMoneyCount = ourDays[aDay, 0];
		lReward.myHeartCount = ourDays[aDay, 1];
		lReward.myTokenCount = ourDays[aDay, 2];
		lReward.myBG = lBG;
		lReward.myHighlight = lHighlight;
		lReward.myDayLabel = lDayLabel;
		lReward.myFadeWidgets = new List<UIWidget> { lBG };
		lReward.myRewards = new List<RewardSlot>();
		lReward.myMovingTransform = new List<Transform>();
		string[] lKinds = { "Coins", "Hearts", "Token" };
		for (int i = 0; i < 3; i++)
		{
			GameObject lSlotObject = Build.Object(lKinds[i], lDay, new Vector3(0f, 40f - 80f * i, 0f));
			lReward.myMovingTransform.Add(lSlotObject.transform);
			if (ourDays[aDay, i] == 0)
			{
				continue;
			}
			RewardSlot lSlot = new RewardSlot();
			lSlot.myIndex = i;
			lSlot.myIcon = Build.Sprite(lSlotObject, "Icon", "DAILY_" + lKinds[i]);
			lSlot.myLabel = Build.Label(lSlotObject, "Label", ourDays[aDay, i].ToString());
			lSlot.myCheckedSprite = Build.Sprite(lSlotObject, "Checked", "DAILY_Checked");
			lSlot.myParticleTransform = lSlotObject.transform;
			lReward.myRewards.Add(lSlot);
		}
		return lReward;
	}

	// The slot machine (DailySpinController on the arm that is pulled): three wheels, the prize and the coins it sends.
	static void BuildSpin(GameObject aScreen)
	{
		GameObject lMachine = Build.Object("SpinMachine", aScreen);
		lMachine.AddComponent<DailySpinForcePosition>().myPosition = new Vector3(0f, 5000f, -100f);
		Build.Sprite(lMachine, "Body", "DAILY_SPIN_Machine");
		List<Transform> lWheels = new List<Transform>();
		for (int i = 0; i < 3; i++)
		{
			lWheels.Add(Build.Sprite(lMachine, "Wheel" + (i + 1), "DAILY_SPIN_Wheel").transform);
			lWheels[i].localPosition = new Vector3((i - 1) * 100f, 0f, 0f);
		}
		GameObject lPrize = Build.Object("Prize", lMachine);
		Build.Sprite(lPrize, "Sprite", "DAILY_SPIN_Prize");
		GameObject lCoin = Build.Inactive("SpinCoin", null);
		lCoin.AddComponent<UISprite>().spriteName = "TOPBAR_Coin";
		Host.MakePrefab(lCoin);

		GameObject lArmButton = Build.Button(lMachine, "SpinArm", null, new Vector3(200f, 0f, 0f));
		GameObject lArm = Build.Sprite(lArmButton, "Arm", "DAILY_SPIN_Arm").gameObject;
		DailySpinController lController = lArmButton.AddComponent<DailySpinController>();
		lController.mySpinWheel1 = lWheels[0];
		lController.mySpinWheel2 = lWheels[1];
		lController.mySpinWheel3 = lWheels[2];
		lController.myArm = lArm.transform;
		lController.myPrizeObj = lPrize;
		lController.myCoinInstance = lCoin;
		lController.myCoinObject = Build.Object("CoinTarget", lMachine, new Vector3(0f, 300f, 0f)).transform;

		Build.Button(aScreen, "CloseButton", "POPUP_Button_Close", new Vector3(200f, 150f, 0f)).AddComponent<HidePopup_Real>();
	}

	// The achievement banner: its own camera and a panel that TweenPosition slides from above to the camera's centre.
	public static void BuildAchievementBanner(GameObject aRoot)
	{
		GameObject lObject = Build.Object("AchievementPopUp", aRoot);
		GameObject lCamera = Build.Camera("AchievementCamera", lObject, aRoot.transform.position, false).gameObject;
		GameObject lTween = Build.Object("Banner", lCamera, new Vector3(0f, 300f, 0f));
		GameObject lChild = Build.Object("Content", lTween, new Vector3(0f, 250f, 0f));
		Build.Sprite(lChild, "BG", "ACHIEVEMENT_Banner");
		UILabel lDescription = Build.Label(lChild, "Description", "");
		lChild.SetActive(false);
		lCamera.SetActive(false);

		AchievementPopUp lPopUp = lObject.AddComponent<AchievementPopUp>();
		lPopUp.myChild = lChild;
		lPopUp.myTweenObject = lTween;
		lPopUp.myCamera = lCamera;
		lPopUp.myDescription = lDescription;
	}
}
