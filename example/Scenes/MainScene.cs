// Host (example/): the scene "GUI_Main", loaded additively by Splash: the title screen ("gui_main": WelcomeController,
// NoThanksButton, ShowPopUp) and the GUI that stays over the map and the levels: the level panel (WorldMenuManager),
// the pop-ups (PopUpManager), the top bar (TopBarMenuManager), the back-to-map button (BackToMapManager) and the
// settings menu (SettingMenu). NGUI layout: a root at scale 1 (one unit = one pixel) with the GUI camera, every widget
// below the camera. Panels that are shown by a tween sit off screen until then.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class MainScene
{
	// Where the title is shown; the game compares against this x (ShowPopUp) and moves it to x = 2000 to hide it.
	public static readonly Vector3 TitleShown = new Vector3(7.634305f, 0f, -542.6022f);

	static Camera ourCamera;
	static GameObject ourTitle;

	public static void Create()
	{
		// The whole scene is saved inactive and switched on at the end, once every inspector field is set.
		GameObject lRoot = Build.Inactive("UI Root (GUI_Main)", null);
		lRoot.transform.position = new Vector3(0f, 5000f, 0f);
		// The GUI stays over the map and the levels: kept when a level loads.
		lRoot.AddComponent<GUIDDontDestroy>();
		ourCamera = Build.Camera("GUI_Camera", lRoot, new Vector3(0f, 5000f, -700f), false);
		GameObject lCamera = ourCamera.gameObject;
		lCamera.transform.localPosition = Vector3.zero;
		GameObject lAnchor = Build.Object("Anchor", lCamera);

		LevelFixer lFixer = Build.Object("LevelFixer", lRoot).AddComponent<LevelFixer>();
		ourTitle = BuildTitle(lAnchor, lFixer);
		BuildWorldMenu(lAnchor);
		BuildPopUps(lAnchor);
		BuildTopBar(lAnchor);
		BuildBackToMap(lAnchor);
		BuildSettingMenu(lAnchor);
		SocialScreens.BuildMain(lAnchor, ourTitle);
		RewardScreens.BuildAchievementBanner(lRoot);
		ShopScreens.Create(lAnchor, ourCamera);
		LevelUpScreens.Create(lAnchor, ourCamera);
		MenuScenes.BuildMain(lRoot, lAnchor);

		lRoot.SetActive(true);
		// The amulet shop's DisableOnAwake wakes last, once its cards have registered the amulets (LevelUpScreens).
		Build.Find(lAnchor, "PopUpManager/PUS_AMULET_SCREEN").AddComponent<DisableOnAwake>();
	}

	// ---- The title ("gui_main") ----

	static GameObject BuildTitle(GameObject aParent, LevelFixer aFixer)
	{
		GameObject lTitle = Build.Object("gui_main", aParent, TitleShown);
		lTitle.AddComponent<UIPanel>();
		UISprite lBG = Build.Sprite(lTitle, "BG", "TITLE_Background");
		Build.Sprite(lTitle, "Logo", "TITLE_Logo");

		// The loading text shown while the map loads.
		GameObject lLoading = Build.Object("Loading", lTitle, new Vector3(0f, -200f, 0f));
		Build.Label(lLoading, "Label", "Loading...");

		// First start: Play (NoThanksButton) loads the map; the login button opens the login pop-up.
		GameObject lStart = Build.Object("Start", lTitle);
		NoThanksButton lNoThanks = TitleButtons(lStart, "NoThanksButton", lTitle, lLoading, aFixer);
		GameObject lPlay = lNoThanks.gameObject;
		lNoThanks.myChilds = new GameObject[] { Build.Find(lPlay, "Background"), Build.Find(lPlay, "Label"), lNoThanks.myFBCollider.gameObject };

		// Shown once the title has faded out, for when the player comes back to the title (Escape, menu button):
		// Play then only hides the title again.
		GameObject lLoginPlay = Build.Inactive("login_paly", lTitle);
		NoThanksButton lNoThanksAgain = TitleButtons(lLoginPlay, "PlayButton", lTitle, lLoading, aFixer);
		lNoThanksAgain.myChilds = new GameObject[0];
		GameObject lPlayAgain = lNoThanksAgain.gameObject;

		WelcomeController lWelcome = lTitle.AddComponent<WelcomeController>();
		lWelcome.my_BG = lBG.gameObject;
		lWelcome.login_paly = lLoginPlay;
		lWelcome.loading = lLoading;
		lWelcome.myLoggedInPlayButton = lPlayAgain;
		lWelcome.myLoggedOutPlayButton = lPlay;
		lNoThanks.myRoot = lWelcome;
		lNoThanksAgain.myRoot = lWelcome;
		return lTitle;
	}

	// A Play button (NoThanksButton) named aPlayName and a login button that opens the login pop-up, under aParent.
	static NoThanksButton TitleButtons(GameObject aParent, string aPlayName, GameObject aTitle, GameObject aLoading, LevelFixer aFixer)
	{
		GameObject lPlay = Build.Button(aParent, aPlayName, "TITLE_Button_Play", new Vector3(0f, -150f, 0f));
		Build.Label(lPlay, "Label", "Play");
		GameObject lLogin = Build.Button(aParent, "LoginButton", "TITLE_Button_Login", new Vector3(0f, -250f, 0f));
		Build.Label(lLogin, "Label", "Login");
		ShowPopUp lLoginPopUp = lLogin.AddComponent<ShowPopUp>();
		lLoginPopUp.myPopUpScreen = PopUpScreens.PUS_INVITE_LOGIN;
		lLoginPopUp.myIsSmalPopUp = true;
		lLoginPopUp.gui_main = aTitle;

		NoThanksButton lNoThanks = lPlay.AddComponent<NoThanksButton>();
		lNoThanks.myFBCollider = lLogin.GetComponent<BoxCollider>();
		lNoThanks.myLoading = aLoading;
		lNoThanks.gui_main = aTitle;
		lNoThanks.myFixer = aFixer;
		return lNoThanks;
	}

	// ---- The level panel (WorldMenuManager) ----

	static void BuildWorldMenu(GameObject aParent)
	{
		GameObject lObject = Build.Object("WorldMenu", aParent);
		// The panel, moved in by WorldMenuManager's tween to (0, -112.8, 30).
		GameObject lMenu = Build.Object("Menu", lObject, new Vector3(0f, -1000f, 30f));
		Build.SlicedSprite(lMenu, "Background", "MENU_Panel");
		UILabel lLevelID = Build.Label(lMenu, "LevelID_Label", "Level");
		lLevelID.transform.localPosition = new Vector3(0f, 250f, 0f);

		GameObject lGoal = Build.Object("Goal", lMenu, new Vector3(0f, 150f, 0f));
		UILabel lGoalLabel = Build.Label(lGoal, "GoalLabel", "");
		UISprite lStarGoal = Build.Sprite(lGoal, "StarGoal", "GAME_StarLow");
		lStarGoal.transform.localPosition = new Vector3(-150f, 0f, 0f);
		GameObject lFBFrame = Build.Sprite(lGoal, "FBFrame", "MENU_FB_Frame").gameObject;
		UITexture lFBProfile = Build.Object("FBProfile", lGoal).AddComponent<UITexture>();

		// The score count-up of the win and lose panels.
		GameObject lBestScoreRoot = Build.Object("BestScore", lMenu, new Vector3(0f, 60f, 0f));
		UILabel lBestScoreLabel = Build.Label(lBestScoreRoot, "BestScoreLabel", "");

		// The best score of the level.
		GameObject lHighScore = Build.Object("HighScore", lMenu, new Vector3(0f, 0f, 0f));
		Build.Label(lHighScore, "Caption", "Best score");
		UILabel lNotLoggedOnScore = Build.Label(lHighScore, "NotLoggedOnScore", "0");
		lNotLoggedOnScore.transform.localPosition = new Vector3(0f, -30f, 0f);

		GameObject lStarsRoot = Build.Object("Stars", lMenu, new Vector3(0f, 100f, 0f));
		GameObject[] lStars = new GameObject[3];
		GameObject[] lStarsBG = new GameObject[3];
		GameObject[] lMovingStars = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			Vector3 lPosition = new Vector3((i - 1) * 120f, 0f, 0f);
			lStarsBG[i] = Build.Sprite(lStarsRoot, "StarBG" + (i + 1), "MENU_Star_Empty").gameObject;
			lStarsBG[i].transform.localPosition = lPosition;
			lStars[i] = Build.Sprite(lStarsRoot, "Star" + (i + 1), "GAME_Star").gameObject;
			lStars[i].transform.localPosition = lPosition;
			lMovingStars[i] = Build.Sprite(lStarsRoot, "MovingStar" + (i + 1), "GAME_Star").gameObject;
			lMovingStars[i].transform.localPosition = lPosition;
			lMovingStars[i].SetActive(false);
		}

		UILabel lTimeBonus = Build.Label(lMenu, "TimeBonus", "");
		lTimeBonus.gameObject.SetActive(false);

		// The buttons: on the map (Play, back to the level select); in a level (next, level select, restart,
		// back to the title). Play sends PM_HIDE_MAIN_MENU when paused or when the booster menu comes first.
		GameObject lWorldPlay = Build.Button(lMenu, "MainPlayButton", "MENU_Button_Play", new Vector3(150f, -200f, 0f));
		Build.Label(lWorldPlay, "Label", "Play");
		MainPlayButton lWorldPlayButton = lWorldPlay.AddComponent<MainPlayButton>();
		lWorldPlayButton.myEventMessage = PMMessageType.PM_HIDE_MAIN_MENU;
		lWorldPlay.SetActive(false);

		GameObject lWorldLevelSelect = Build.Button(lMenu, "LevelSelectButton", "MENU_Button_LevelSelect", new Vector3(-150f, -200f, 0f));
		lWorldLevelSelect.AddComponent<GUI_PM_Button>().myEventMessage = PMMessageType.PM_SHOW_LEVEL_SELECT;
		lWorldLevelSelect.SetActive(false);

		GameObject lInGamePlay = Build.Button(lMenu, "NextButton", "MENU_Button_Play", new Vector3(150f, -200f, 0f));
		Build.Label(lInGamePlay, "Label", "Next");
		MainPlayButton lInGamePlayButton = lInGamePlay.AddComponent<MainPlayButton>();
		lInGamePlayButton.myEventMessage = PMMessageType.PM_HIDE_MAIN_MENU;
		lInGamePlayButton.myCheckNextLevel = true;
		lInGamePlay.SetActive(false);

		GameObject lInGameLevelSelect = Build.Button(lMenu, "InGameLevelSelectButton", "MENU_Button_LevelSelect", new Vector3(-150f, -200f, 0f));
		lInGameLevelSelect.AddComponent<GUI_PM_Button>().myEventMessage = PMMessageType.PM_SHOW_LEVEL_SELECT;
		lInGameLevelSelect.SetActive(false);

		GameObject lRestart = Build.Button(lMenu, "RestartButton", "MENU_Button_Restart", new Vector3(0f, -200f, 0f));
		// Restart from the panel: hides the panel, spends a heart (index 2), reloads the level.
		lRestart.AddComponent<GUI_PM_Button_RestartHide>();
		lRestart.SetActive(false);

		GameObject lGoToMainMenu = Build.Button(lMenu, "GoToMainMenuButton", "MENU_Button_Home", new Vector3(0f, -280f, 0f));
		GUI_PM_Button_Real lGoToMainMenuButton = lGoToMainMenu.AddComponent<GUI_PM_Button_Real>();
		lGoToMainMenuButton.myEventMessage = PMMessageType.VALDEDOR_GUI_SHOW_MAIN_MENU;
		lGoToMainMenuButton.IsMenu = true;
		lGoToMainMenuButton.gui_main = ourTitle;
		lGoToMainMenu.SetActive(false);
		TutorialScenes.PressPlayFinger(lMenu, lWorldPlay.transform.localPosition);

		ParticleManipulatorToScore lToScore = lObject.AddComponent<ParticleManipulatorToScore>();
		lToScore.myTarget = lBestScoreLabel.transform;

		WorldMenuManager lManager = lObject.AddComponent<WorldMenuManager>();
		lManager.myMenu = lMenu;
		lManager.myWorldLevelSelectButton = lWorldLevelSelect;
		lManager.myWorldPlayButton = lWorldPlay;
		lManager.myInGameLevelSelectButton = lInGameLevelSelect;
		lManager.myInGamePlayButton = lInGamePlay;
		lManager.myInGameRestartButton = lRestart;
		lManager.myYodo1GoToMainMenu = lGoToMainMenu;
		lManager.myBestScoreLabel = lBestScoreLabel;
		lManager.myLevelIDLabel = lLevelID;
		lManager.myGoalScore = lGoalLabel;
		lManager.myNotLoggedOnScore = lNotLoggedOnScore;
		lManager.myStarGoal = lStarGoal;
		lManager.myFBFrame = lFBFrame;
		lManager.myFBProfile = lFBProfile;
		lManager.myGoalRoot = lGoal;
		lManager.myBestScoreRoot = lBestScoreRoot;
		lManager.myBestScore = lBestScoreLabel.transform;
		lManager.myCamera = ourCamera;
		lManager.myStars = lStars;
		lManager.myStarsBG = lStarsBG;
		lManager.myMovingStars = lMovingStars;
		lManager.myTimeBonus = lTimeBonus;
		lManager.myFadeBoxColliders = new List<BoxCollider>
		{
			lInGamePlay.GetComponent<BoxCollider>(), lInGameLevelSelect.GetComponent<BoxCollider>(), lRestart.GetComponent<BoxCollider>()
		};
		lManager.gui_main = ourTitle;
	}

	// ---- The pop-ups (PopUpManager) ----

	static void BuildPopUps(GameObject aParent)
	{
		GameObject lObject = Build.Object("PopUpManager", aParent, new Vector3(0f, 0f, -100f));
		Build.Collider(lObject, new Vector3(960f, 640f, 1f));

		// The dimmed background behind a pop-up.
		GameObject lFade = Build.Inactive("PopUpFade", lObject);
		UISprite lFadeSprite = Build.Sprite(lFade, "BG", "POPUP_Fade");
		lFade.AddComponent<PopUpFade>().myBGSprite = lFadeSprite;
		UISlicedSprite lPopUpBG = Build.SlicedSprite(lObject, "PopUpBG", "POPUP_Background");
		lPopUpBG.gameObject.SetActive(false);

		// One screen per PopUpScreens value, at its index.
		List<ScaleScreen> lScreens = new List<ScaleScreen>();
		foreach (PopUpScreens lScreen in Enum.GetValues(typeof(PopUpScreens)))
		{
			while (lScreens.Count < (int)lScreen)
			{
				lScreens.Add(null);
			}
			lScreens.Add(BuildPopUp(lObject, lScreen));
		}

		PopUpManager lManager = lObject.AddComponent<PopUpManager>();
		lManager.myPopUpFade = lFade;
		lManager.myPopUpBG = lPopUpBG;
		lManager.myPupUps = lScreens;
	}

	// A pop-up screen, saved inactive (PopUpManager switches it on): a title, its content, a close button.
	static ScaleScreen BuildPopUp(GameObject aParent, PopUpScreens aScreen)
	{
		string lName = aScreen.ToString();
		GameObject lObject = Build.Inactive(lName, aParent);
		lObject.AddComponent<UIPanel>();
		Build.SlicedSprite(lObject, "Background", "POPUP_Background");
		UILabel lTitle = Build.Label(lObject, "Title", PopUpTitle(aScreen));
		lTitle.transform.localPosition = new Vector3(0f, 150f, 0f);

		switch (aScreen)
		{
			case PopUpScreens.PUS_STAR_CAP_SCREEN:
				BuildStarCap(lObject, true);
				break;
			case PopUpScreens.PUS_STAR_CAP_SCREEN_WO_INAPP:
				BuildStarCap(lObject, false);
				break;
			case PopUpScreens.PUS_HEART_SCREEN:
				ourHeartTitle = lTitle;
				break;
			case PopUpScreens.PUS_OPTIONS_SCREEN: SocialScreens.BuildOptions(lObject); break;
			case PopUpScreens.PUS_REQUESTS_SCREEN: SocialScreens.BuildRequests(lObject); break;
			case PopUpScreens.PUS_PREFILLED_INVITE_FRIENDS_SCREEN: SocialScreens.BuildFriendSelector(lObject, Facebook_RequestType.FACEBOOK_REQUEST_INVITE); break;
			case PopUpScreens.PUS_PREFILLED_SEND_HEART_SCREEN: SocialScreens.BuildFriendSelector(lObject, Facebook_RequestType.FBRQT_SEND); break;
			case PopUpScreens.PUS_PREFILLED_ASK_FOR_HEARTS_SCREEN: SocialScreens.BuildFriendSelector(lObject, Facebook_RequestType.FBRQT_ACCEPT); break;
			case PopUpScreens.PUS_FACEBOOK_SYNC_MESSAGE_SCREEN: SocialScreens.BuildSyncMessage(lObject); break;
			case PopUpScreens.PUS_INVITE_LOGIN: SocialScreens.BuildLogin(lObject); break;
			case PopUpScreens.PUS_AMULET_SALE_PESENTATION: SocialScreens.BuildSale(lObject); break;
			case PopUpScreens.PUS_DAILY_REWARD_SCREEN:
				return RewardScreens.DailyReward(lObject, ourCamera);
			case PopUpScreens.PUS_LOOSE_INAPP:
				InGameGui.BuildLoseInApp(lObject);
				LevelUpScreens.BuildTimeBonus(lObject);
				break;
			case PopUpScreens.PUS_LOGIN_REWARD_SCREEN: LevelUpScreens.BuildLoginReward(lObject); break;
			case PopUpScreens.PUS_HEART_TUTORIAL_GAME_SCREEN: TutorialScenes.HeartTutorial(lObject, true); break;
			case PopUpScreens.PUS_HEART_TUTORIAL_LOW_SCREEN: TutorialScenes.HeartTutorial(lObject, false); break;
		}

		GameObject lClose = Build.Button(lObject, "CloseButton", "POPUP_Button_Close", new Vector3(200f, 150f, 0f));
		if (aScreen == PopUpScreens.PUS_INVITE_LOGIN)
		{
			// Opened from the title (ShowPopUp): its close button also lets the title's buttons take clicks again.
			lClose.AddComponent<GUI_PM_Button_Real>().myEventMessage = PMMessageType.PM_HIDE_POP_UP;
		}
		else if (aScreen == PopUpScreens.PUS_LOOSE_INAPP)
		{
			// Closing the last-chance offer fails the level.
			lClose.AddComponent<PopUpExit>().myType = PMMessageType.PM_GAME_LEVEL_FAILED.ToString();
		}
		else if (aScreen == PopUpScreens.PUS_AMULET_PRESENTATION_SCREEN)
		{
			lClose.AddComponent<PopUpExit>().myType = PMMessageType.PM_SHOW_TOPBAR_MENU.ToString();
		}
		else
		{
			lClose.AddComponent<HidePopup_Real>();
		}

		ScaleScreen lScreen;
		switch (aScreen)
		{
			case PopUpScreens.PUS_DAILY_REWARD_SCREEN:
			case PopUpScreens.PUS_LEVEL_UP_SCREEN:
				lScreen = lObject.AddComponent<MoveScreen>();
				break;
			case PopUpScreens.PUS_UPDATE_AVAILABLE_SCREEN:
			case PopUpScreens.PUS_FACEBOOK_SYNC_MESSAGE_SCREEN:
				FadeScreen lFadeScreen = lObject.AddComponent<FadeScreen>();
				lFadeScreen.myPanel = lObject.GetComponent<UIPanel>();
				lScreen = lFadeScreen;
				break;
			default:
				lScreen = lObject.AddComponent<ScaleScreen>();
				break;
		}
		lScreen.myCamera = ourCamera;
		return lScreen;
	}

	static UILabel ourHeartTitle;

	static string PopUpTitle(PopUpScreens aScreen)
	{
		switch (aScreen)
		{
			case PopUpScreens.PUS_STAR_CAP_SCREEN:
			case PopUpScreens.PUS_STAR_CAP_SCREEN_WO_INAPP:
				return "World locked";
			case PopUpScreens.PUS_HEART_SCREEN:
				return "Get_Hearts";
			default:
				return aScreen.ToString().Substring(4).Replace('_', ' ');
		}
	}

	// The star-cap pop-up: how many stars the next world needs, and (with in-app) a button to unlock it now.
	static void BuildStarCap(GameObject aScreen, bool aWithInApp)
	{
		GameObject lText = Build.Object("LockedText", aScreen, new Vector3(0f, 40f, 0f));
		UILabel lNeeded = Build.Label(lText, "Needed", "Collect more stars to unlock this world");
		UILabel lStarLabel = Build.Label(lText, "StarLabel", "Stars needed");
		UISprite lStar = Build.Sprite(lText, "Star", "GAME_Star");
		lStar.transform.localScale = new Vector3(40f, 40f, 1f);
		CenteringLockedText lCentering = lText.AddComponent<CenteringLockedText>();
		lCentering.myNeeded = lNeeded;
		lCentering.myStarLabel = lStarLabel;
		lCentering.myStarSprite = lStar.transform;

		if (aWithInApp)
		{
			GameObject lBuy = Build.Button(aScreen, "BuyButton", "POPUP_Button_Buy", new Vector3(0f, -120f, 0f));
			UILabel lPrice = Build.Label(lBuy, "PriceLabel", "");
			lBuy.AddComponent<StarCapInApp>().myPriceLabel = lPrice;
		}
	}

	// ---- The top bar (TopBarMenuManager): hearts, coins, stars ----

	static void BuildTopBar(GameObject aParent)
	{
		GameObject lObject = Build.Object("TopBar", aParent);
		// Moved in by TopBarMenuManager's tween to (0, 375.2, 0); the widgets sit below that point.
		GameObject lMenu = Build.Object("TopBarMenu", lObject, new Vector3(0f, 700f, 0f));
		GameObject lBar = Build.Object("Bar", lMenu, new Vector3(0f, -80f, 0f));
		lBar.AddComponent<UIAnchor>();
		UISlicedSprite lBG = Build.SlicedSprite(lBar, "BG", "TOPBAR_Background");
		UILabel lBarLabel = Build.Label(lBar, "Label", "");

		GameObject lHearts = Build.Object("Hearts", lBar, new Vector3(-300f, 0f, 0f));
		GameObject lHeartButton = Build.Button(lHearts, "HeartButton", "TOPBAR_Heart", Vector3.zero);
		HeartPopUp lHeartPopUp = lHeartButton.AddComponent<HeartPopUp>();
		lHeartPopUp.myPopupTitleLabel = ourHeartTitle;
		UILabel lNrOfHearts = Build.Label(lHearts, "HeartsLabel", "5");
		UILabel lRefill = Build.Label(lHearts, "RefillLabel", "");
		lRefill.transform.localPosition = new Vector3(80f, 0f, 0f);
		UILabel lFull = Build.Label(lHearts, "FullLabel", "Full");
		lFull.transform.localPosition = new Vector3(80f, 0f, 0f);
		GameObject lInfinite = Build.Sprite(lHearts, "Infinite", "TOPBAR_Infinite").gameObject;
		Transform lHeartBase = Build.Object("HeartBase", lHearts).transform;
		ParticleSystem lHeartParticle = Build.Object("HeartParticle", lHearts).AddComponent<ParticleSystem>();

		// The heart that flies from the top bar to the button that spends it (0 play, 1 next, 2 restart, 3 retry).
		GameObject lFlyingHeart = Build.Inactive("FlyingHeart", lObject);
		lFlyingHeart.AddComponent<UISprite>().spriteName = "TOPBAR_Heart";
		List<Transform> lHeartTargets = new List<Transform>();
		Vector3[] lTargetPositions =
		{
			new Vector3(150f, -312.8f, 0f), new Vector3(150f, -312.8f, 0f), new Vector3(0f, -312.8f, 0f), new Vector3(0f, -100f, 0f)
		};
		for (int i = 0; i < lTargetPositions.Length; i++)
		{
			lHeartTargets.Add(Build.Object("HeartTarget" + i, lObject, lTargetPositions[i]).transform);
		}

		GameObject lCoins = Build.Object("Coins", lBar, new Vector3(100f, 0f, 0f));
		Build.Sprite(lCoins, "Icon", "TOPBAR_Coin");
		Build.Label(lCoins, "CoinsLabel", "0").gameObject.AddComponent<MoneyLabel>();
		GameObject lStars = Build.Object("Stars", lBar, new Vector3(300f, 0f, 0f));
		Build.Sprite(lStars, "Icon", "TOPBAR_Star");
		Build.Label(lStars, "StarsLabel", "0").gameObject.AddComponent<MoneyLabel>().myIsStars = true;

		TopBarMenuManager lManager = lObject.AddComponent<TopBarMenuManager>();
		lManager.myMenu = lMenu;
		lManager.myHeartSprite = lFlyingHeart;
		lManager.myHeartPopupMenu = lHeartButton;
		lManager.myInfiniteSprite = lInfinite;
		lManager.myHeartToTransforms = lHeartTargets;
		lManager.myBaseHeartTansform = lHeartBase;
		lManager.myNrOfHeartsLabel = lNrOfHearts;
		lManager.myHeartRefillLabel = lRefill;
		lManager.myHeartsFullLabel = lFull;
		lManager.myHeartParticle = lHeartParticle;
		lManager.myBG = lBG;
		lManager.Label = lBarLabel;
	}

	// ---- The back-to-map button (BackToMapManager), shown while a world is open ----

	static void BuildBackToMap(GameObject aParent)
	{
		GameObject lObject = Build.Object("BackToMap", aParent, new Vector3(-400f, 250f, 0f));
		lObject.AddComponent<UIAnchor>();
		// Moved in by the tween to (0, 0, 0).
		GameObject lMenu = Build.Object("BackToMapMenu", lObject, new Vector3(-300f, 0f, 0f));
		GameObject lButton = Build.Button(lMenu, "BackToMapButton", "MENU_Button_Map", Vector3.zero);
		lButton.AddComponent<GUI_PM_Button_Real>().myEventMessage = PMMessageType.PM_GO_TO_MAP;
		GameObject lFinger = Build.Inactive("FingerTutorial", lMenu);
		lFinger.AddComponent<UISprite>().spriteName = "TUTORIAL_Finger";
		// The finger tutorial's collider after the first level: switches itself off unless shown.
		GameObject lColliderObject = Build.Object("ColliderAfterLevel1", lMenu);
		Build.Collider(lColliderObject, new Vector3(100f, 100f, 1f));
		ColliderAfterLevel1 lCollider = lColliderObject.AddComponent<ColliderAfterLevel1>();
		GameObject lAwall = Build.Object("Awall", lObject);

		BackToMapManager lManager = lObject.AddComponent<BackToMapManager>();
		lManager.myMenu = lMenu.transform;
		lManager.myFingerTutorial = lFinger;
		lManager.myCollider = lCollider;
		lManager.myAwall = lAwall;
	}

	// ---- The settings menu (SettingMenu) ----

	static void BuildSettingMenu(GameObject aParent)
	{
		GameObject lObject = Build.Object("SettingMenu", aParent, new Vector3(400f, -250f, 0f));
		// Moved in by the tween to (0, 0, 0).
		GameObject lMenu = Build.Object("SettingMenuPanel", lObject, new Vector3(300f, 0f, 0f));
		GameObject lArrowShow = Build.Button(lMenu, "SettingArrowShow", "SETTINGS_Arrow", Vector3.zero);
		lArrowShow.AddComponent<UIAnchor>();
		GameObject lArrowHide = Build.Button(lMenu, "SettingArrowHide", "SETTINGS_Arrow", Vector3.zero);
		lArrowHide.AddComponent<UIAnchor>();
		GameObject lShowAwall = SocialScreens.FillSettingMenu(lMenu, lArrowShow, lArrowHide);

		SettingMenu lManager = lObject.AddComponent<SettingMenu>();
		lManager.mySettingArrowShow = lArrowShow;
		lManager.mySettingArrowHide = lArrowHide;
		lManager.myShowAwall = lShowAwall;
		lManager.myMenu = lMenu.transform;
		lManager.myMainGui = ourTitle;
	}
}
