// Host (example/): the shops of "GUI_Main", built into the objects MainScene made: the booster menu before a level
// (PowerUpMenuManager, with the shop tutorial), the booster purchase and locked pop-ups, the heart, amulet, amulet
// presentation and coin screens, the flying coins and hearts (MoveContainer), and the top-bar and settings buttons that
// open the shops or restore purchases. Screens whose script switches itself off in Awake are saved active.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fills the pop-up screens that already sit under the anchor's "PopUpManager" with the shop
/// scripts and their widget references, then adds the flying-icon container, the top-bar shop
/// buttons and the settings restore button. Create is the only entry point, and its order matters:
/// the booster purchase pop-up is built before the booster menu because its three pack description
/// labels are handed to every booster button, and the heart screen is built before the amulet shop
/// because every amulet card is wired to the heart refill button's sprite, price label and
/// collider. Objects are looked up by name and path, so they must exist when Create runs. The
/// camera passed in is kept in a static field for the amulet info pop-up.
/// </summary>
public static class ShopScreens
{
	/// <summary>
	/// Parallel arrays indexed by booster: index 0 is the bomb, and only indexes 1 to 3 are used by
	/// the menu and purchase builders, so a name and a sprite at one index belong to the same
	/// booster.
	/// </summary>
	static readonly string[] ourBoosterNames = { "Bomb", "MagicArrow", "SleepyHourglass", "ElectricButterfly" };
	static readonly string[] ourBoosterSprites = { "POWER_Bomb", "POWER_XRay", "POWER_SlowMotion", "POWER_ColorBomb" };

	/// <summary>
	/// Set at the start of Create and read only by BuildAmuletScreen, for the info pop-up's
	/// ScaleScreen.
	/// </summary>
	static Camera ourCamera;

	public static void Create(GameObject aAnchor, Camera aCamera)
	{
		// Must be assigned before BuildAmuletScreen runs further down, or the info pop-up gets no
		// camera.
		ourCamera = aCamera;
		GameObject lPopUps = Build.Find(aAnchor, "PopUpManager");
		// The returned list holds the three pack description labels in booster order 1 to 3, and
		// BoosterButton reads its entries 0 to 2, so this call has to precede BuildBoosterMenu.
		List<UILabel> lPackLabels = BuildPowerUpPurchase(Build.Find(lPopUps, "PUS_POWERUP_PURCHASE_SCREEN"));
		BuildPowerUpLocked(Build.Find(lPopUps, "PUS_LOCKED_POWERUP_SCREEN"));
		BuildBoosterMenu(aAnchor, lPackLabels);
		// The refill button built here is passed on so that each amulet card can reach its
		// background, price label and collider.
		HeartInApp lHeartInApp = BuildHeartScreen(Build.Find(lPopUps, "PUS_HEART_SCREEN"));
		BuildAmuletScreen(Build.Find(lPopUps, "PUS_AMULET_SCREEN"), lHeartInApp);
		BuildAmuletPresentation(Build.Find(lPopUps, "PUS_AMULET_PRESENTATION_SCREEN"));
		BuildCoinScreen(Build.Find(lPopUps, "PUS_COIN_SCREEN"));

		GameObject lBar = Build.Find(aAnchor, "TopBar/TopBarMenu/Bar");
		// MoveContainer gets the top bar's coin and heart labels as the flight targets and one
		// prefab template for each kind of flying icon.
		MoveContainer lMove = Build.Object("MoveContainer", aAnchor).AddComponent<MoveContainer>();
		lMove.myMoneyTransform = Build.Find(lBar, "Coins/CoinsLabel").transform;
		lMove.myHeartTransform = Build.Find(lBar, "Hearts/HeartsLabel").transform;
		lMove.myCoinPrefab = FlyerPrefab("FlyingCoin", "TOPBAR_Coin");
		lMove.myHeartPrefab = FlyerPrefab("FlyingHeart", "TOPBAR_Heart");

		// The coin-shop button hangs under the bar's "Coins" entry, 80 units to its right, while
		// the amulet button sits directly on the bar.
		ShowPopUpButton(Build.Find(lBar, "Coins"), "AddCoinsButton", "TOPBAR_Plus", new Vector3(80f, 0f, 0f), PopUpScreens.PUS_COIN_SCREEN);
		GameObject lAmulets = ShowPopUpButton(lBar, "AmuletButton", "TOPBAR_Amulet", new Vector3(-120f, 0f, 0f), PopUpScreens.PUS_AMULET_SCREEN);
		// The badge and its count label are children of the amulet button, so they move and hide
		// together with it.
		AmuletNotification lNotification = lAmulets.AddComponent<AmuletNotification>();
		lNotification.myNotisCount = Build.Label(lAmulets, "NotisCount", "");
		lNotification.myNotisObjs = Build.List(Build.Sprite(lAmulets, "NotisBadge", "TOPBAR_Badge").gameObject);

		Build.Button(Build.Find(aAnchor, "SettingMenu/SettingMenuPanel"), "RestoreButton", "SETTINGS_Restore", new Vector3(0f, 160f, 0f)).AddComponent<RestoreButton>();
	}

	/// <summary>
	/// Builds an inactive object that has only a UISprite and registers it through Host.MakePrefab,
	/// so it serves as a template for copies rather than as a visible object.
	/// </summary>
	static GameObject FlyerPrefab(string aName, string aSprite)
	{
		GameObject lPrefab = Build.Inactive(aName, null);
		lPrefab.AddComponent<UISprite>().spriteName = aSprite;
		Host.MakePrefab(lPrefab);
		return lPrefab;
	}

	/// <summary>
	/// Adds a GUI_PM_Button_Show_PopUp that opens the given screen, with myOnlyOnPause set to
	/// false, and returns the button so the caller can attach more to it.
	/// </summary>
	static GameObject ShowPopUpButton(GameObject aParent, string aName, string aSprite, Vector3 aPosition, PopUpScreens aScreen)
	{
		GameObject lButton = Build.Button(aParent, aName, aSprite, aPosition);
		GUI_PM_Button_Show_PopUp lShow = lButton.AddComponent<GUI_PM_Button_Show_PopUp>();
		lShow.myScreenToShow = aScreen;
		lShow.myOnlyOnPause = false;
		return lButton;
	}

	// ---- The booster menu (P8): tip, four boosters, back and Play (Play spends a heart, TopBarMenuManager) ----

	static void BuildBoosterMenu(GameObject aAnchor, List<UILabel> aPackLabels)
	{
		GameObject lObject = Build.Object("PowerUpMenu", aAnchor);
		// Moved in by PowerUpMenuManager's tween to (0, -112.8, 39); switched off by its Start.
		GameObject lMenu = Build.Object("PowerUpMenuPanel", lObject, new Vector3(0f, -1000f, 39f));
		Build.SlicedSprite(lMenu, "Background", "MENU_Panel");
		// First in the panel: it turns the shop tutorial on before the boosters wake.
		BuildShopTutorial(lMenu);
		UILabel lDescription = Build.Label(lMenu, "Description", "");
		lDescription.transform.localPosition = new Vector3(0f, 200f, 0f);
		UISprite lTip = Build.Sprite(lMenu, "BoosterTip", "POWER_XRay");
		lTip.transform.localPosition = new Vector3(-250f, 200f, 0f);

		// Both back buttons are placed at (-150, -200), and the manager is given both as
		// myBackBtn_World and myBackBtn_Ingame; each sends a different hide message.
		GameObject lBackWorld = Build.Button(lMenu, "BackButton", "MENU_Button_Back", new Vector3(-150f, -200f, 0f));
		lBackWorld.AddComponent<GUI_PM_Button>().myEventMessage = PMMessageType.PM_HIDE_PUP_MENU_TO_MAIN_MENU;
		GameObject lBackInGame = Build.Button(lMenu, "InGameBackButton", "MENU_Button_LevelSelect", new Vector3(-150f, -200f, 0f));
		lBackInGame.AddComponent<GUI_PM_Button>().myEventMessage = PMMessageType.PM_HIDE_PUP_MENY_TO_LEVEL_SELECT;
		// Play sends PM_PLAY_HEART_ANIM and is the only button flagged with myIsPlayButton.
		GameObject lPlay = Build.Button(lMenu, "PowerUpPlayButton", "MENU_Button_Play", new Vector3(150f, -200f, 0f));
		Build.Label(lPlay, "Label", "Play");
		GUI_PM_Button lPlayButton = lPlay.AddComponent<GUI_PM_Button>();
		lPlayButton.myEventMessage = PMMessageType.PM_PLAY_HEART_ANIM;
		lPlayButton.myIsPlayButton = true;

		PowerUpButtonManager lButtons = lObject.AddComponent<PowerUpButtonManager>();
		// The list is filled in booster order 1 to 3, matching the order of the pack labels.
		lButtons.myList = new List<PowerUpButton>();
		// The three boosters sold in packs (tips 1..3); the bomb has no button: unlocking switches it on for good.
		for (int i = 1; i < 4; i++)
		{
			lButtons.myList.Add(BoosterButton(lMenu, i, lButtons, aPackLabels));
		}

		PowerUpMenuManager lManager = lObject.AddComponent<PowerUpMenuManager>();
		lManager.myMenu = lMenu;
		lManager.myBooster = lTip;
		lManager.myDescription = lDescription;
		lManager.myBackBtn_World = lBackWorld;
		lManager.myBackBtn_Ingame = lBackInGame;
	}

	// A booster: its states 0 locked, 1 to buy, 2 owned (tick, dot, count or the amulet's infinite sign).
	static PowerUpButton BoosterButton(GameObject aMenu, int aIndex, PowerUpButtonManager aManager, List<UILabel> aPackLabels)
	{
		// The x position is -262.5 + 175 × index, which gives -87.5, 87.5 and 262.5 for indexes 1
		// to 3; the slot at -262.5 for index 0 stays empty.
		GameObject lObject = Build.Button(aMenu, "Booster_" + ourBoosterNames[aIndex], ourBoosterSprites[aIndex], new Vector3(-262.5f + 175f * aIndex, 20f, 0f));
		GameObject lLocked = Build.Sprite(lObject, "Locked", "BASE_Shop_Lock").gameObject;
		GameObject lBuy = Build.Sprite(lObject, "Buy", "BASE_Shop_Plus").gameObject;
		GameObject lOwned = Build.Object("Owned", lObject);

		PowerUpButton lButton = lObject.AddComponent<PowerUpButton>();
		// The index is cast straight to E_PowerUps and PowerupTipState, so the arrays' order has
		// to match those enums. The amulet is chosen by index, and 0 is used for any other index.
		lButton.myID = (E_PowerUps)aIndex;
		lButton.myAmuletID = aIndex == 1 ? AmuletType.AT_MAGIC_ARROW : aIndex == 2 ? AmuletType.AT_SLEEPY_HOURGLASS : aIndex == 3 ? AmuletType.AT_ELECTRIC_BUTTERFLY : 0;
		lButton.myTipState = (PowerupTipState)aIndex;
		lButton.myBestBoosterObj = Build.Sprite(lObject, "BestBooster", "BASE_Shop_Best").gameObject;
		lButton.myManager = aManager;
		// The list order (locked, buy, owned) matches the state numbers 0, 1 and 2.
		lButton.myStateList = Build.List(lLocked, lBuy, lOwned);
		lButton.myChecked = Build.Sprite(lOwned, "Checked", "BASE_Shop_Checked").gameObject;
		lButton.myUnChecked = Build.Sprite(lOwned, "UnChecked", "BASE_Shop_UnChecked").gameObject;
		lButton.myNotActiveDot = Build.Sprite(lOwned, "Dot", "BASE_Shop_DotActive");
		lButton.myCountFrame = Build.Sprite(lOwned, "CountFrame", "BASE_ShopCount");
		lButton.myCountLabel = Build.Label(lOwned, "Count", "0");
		lButton.myInfiniteIcon = Build.Sprite(lOwned, "Infinite", "BASE_Shop_Infinite").gameObject;
		lButton.myPowerUpSpriteName = ourBoosterSprites[aIndex];
		// Every button receives all three pack labels in the order BuildPowerUpPurchase created
		// them, not only its own.
		lButton.PowerUp1_Labels = aPackLabels[0];
		lButton.PowerUp2_Labels = aPackLabels[1];
		lButton.PowerUp3_Labels = aPackLabels[2];
		return lButton;
	}

	// The shop tutorial (T5): a finger on the booster to take for free, then on Play (StartButton over Play).
	static void BuildShopTutorial(GameObject aMenu)
	{
		GameObject lObject = Build.Object("ShopTutorial", aMenu);
		GameObject lTutorial2 = Build.Object("Tutorial2", lObject);
		Build.Label(lTutorial2, "Label", "Tap Play to try your boosters");
		// Placed at (150, -200), the same spot as the menu's Play button.
		GameObject lStart = Build.Button(lTutorial2, "TutorialPlayButton", "MENU_Button_Play", new Vector3(150f, -200f, 0f));
		lStart.AddComponent<StartButton>();

		GameObject lFinger = Build.Object("Finger", lObject);
		TutorialFinger lTutorialFinger = lFinger.AddComponent<TutorialFinger>();
		lTutorialFinger.myFingerSprite = Build.Sprite(lFinger, "FingerSprite", "TUTORIAL_Finger");
		lTutorialFinger.myFinger = lTutorialFinger.myFingerSprite.transform;

		ShopTutorial lTutorial = lObject.AddComponent<ShopTutorial>();
		lTutorial.myTutorial2 = lTutorial2;
		// The three collider objects start out empty: TutorialScenes.CompleteButton fills the
		// second-step collider and ShopHints fills the top-bar one, while Tutorial1Collider is
		// left as it was built.
		lTutorial.myTopBarCollider = Build.Object("TopBarCollider", lObject);
		lTutorial.myTutorial1Collider = Build.Object("Tutorial1Collider", lObject);
		lTutorial.myTutorial2Collider = Build.Object("Tutorial2Collider", lObject);
		TutorialScenes.CompleteButton(lTutorial.myTutorial2Collider);
		TutorialScenes.ShopHints(lTutorial.myTopBarCollider);
		lTutorial.myTutorialFinger = lTutorialFinger;
		lTutorial.myMarker = Build.Sprite(lObject, "Marker", "TUTORIAL_Marker").gameObject;
		lTutorial.myPlayMarker = Build.Sprite(lObject, "PlayMarker", "TUTORIAL_Marker").gameObject;
		lTutorial.myTitle = Build.Label(lObject, "Title", "");
		lTutorial.myTitle_dc = Build.Object("TitleDC", lObject);
	}

	// ---- The booster purchase pop-up (E1): one 3-pack panel a booster; the manager shows the one asked for ----

	static List<UILabel> BuildPowerUpPurchase(GameObject aScreen)
	{
		aScreen.SetActive(true);
		// A single finger sprite is shared by the manager and by all three packs.
		GameObject lTutorial = Build.Sprite(aScreen, "TutorialFinger", "TUTORIAL_Finger").gameObject;
		List<UILabel> lLabels = new List<UILabel>();
		List<PowerUpInApp> lPacks = new List<PowerUpInApp>();
		// Starting at 1 skips the bomb, as in the booster menu, so label i − 1 belongs to booster
		// i.
		for (int i = 1; i < 4; i++)
		{
			// The pack is the buy button; Button_Wq is the pack's other button (its collider is switched).
			GameObject lPanel = Build.Button(aScreen, ourBoosterNames[i] + "Pack", null);
			PowerUpInApp lPack = lPanel.AddComponent<PowerUpInApp>();
			lPack.myBG = Build.SlicedSprite(lPanel, "Background", "BUTTON_Purchase");
			Build.Sprite(lPanel, "Icon", ourBoosterSprites[i]);
			lLabels.Add(Build.Label(lPanel, "Description", ""));
			lPack.myPriceLabel = Build.Label(lPanel, "PriceLabel", "Buy");
			lPack.myTutorialObj = lTutorial;
			// The collider box is 100 × 60 × 1 and sits 100 units below the pack's centre.
			lPack.Button_Wq = Build.Collider(Build.Object("Button_Wq", lPanel, new Vector3(0f, -100f, 0f)), new Vector3(100f, 60f, 1f));
			lPacks.Add(lPack);
		}
		PowerUpInAppManager lManager = aScreen.AddComponent<PowerUpInAppManager>();
		lManager.myPowerUps = lPacks;
		// Looked up by name, so the screen must already contain a child called "CloseButton".
		lManager.myExitButton = Build.Find(aScreen, "CloseButton");
		lManager.myTutorialObj = lTutorial;
		return lLabels;
	}

	static void BuildPowerUpLocked(GameObject aScreen)
	{
		aScreen.SetActive(true);
		PowerUpLockedPopUp lLocked = aScreen.AddComponent<PowerUpLockedPopUp>();
		// The pop-up is given its icon and description widgets, starting with the bomb sprite and
		// empty text.
		lLocked.myIcon = Build.Sprite(aScreen, "Icon", "POWER_Bomb");
		lLocked.myDescLabel = Build.Label(aScreen, "Description", "");
	}

	// ---- The heart screen (E2): the refill (only at 0 hearts) and the ask-a-friend button ----

	static HeartInApp BuildHeartScreen(GameObject aScreen)
	{
		// The same heart icon transform is the target for both HeartInApp and HeartScreen.
		Transform lHeart = Build.Sprite(aScreen, "HeartIcon", "TOPBAR_Heart").transform;
		GameObject lTutorial = Build.Object("Tutorial", aScreen);
		Build.Label(lTutorial, "Label", "The first refill is on us");

		GameObject lAskFriend = Build.Object("AskFriend", aScreen);
		GameObject lAskButton = Build.Button(lAskFriend, "AskFriendButton", null, new Vector3(-150f, -120f, 0f));
		UIImageButton lAskImage = lAskButton.AddComponent<UIImageButton>();
		lAskImage.target = Build.Sprite(lAskButton, "Background", "BUTTON_Ask");
		lAskImage.normalSprite = "BUTTON_Ask";
		lAskImage.pressedSprite = "BUTTON_Ask_Clicked";
		UILabel lAskLabel = Build.Label(lAskButton, "Label", "Ask a friend");

		// The buy button swaps its target sprite to the clicked art on both hover and press, while
		// the ask button sets no hover sprite.
		GameObject lBuy = Build.Button(aScreen, "BuyHeartsButton", null, new Vector3(150f, -120f, 0f));
		UIImageButton lBuyImage = lBuy.AddComponent<UIImageButton>();
		lBuyImage.target = Build.SlicedSprite(lBuy, "Background", "BUTTON_Purchase");
		lBuyImage.normalSprite = "BUTTON_Purchase";
		lBuyImage.hoverSprite = "BUTTON_Purchase_Clicked";
		lBuyImage.pressedSprite = "BUTTON_Purchase_Clicked";
		HeartInApp lInApp = lBuy.AddComponent<HeartInApp>();
		lInApp.myPriceLabel = Build.Label(lBuy, "PriceLabel", "");
		lInApp.myImageButton = lBuyImage;
		lInApp.myTargetTransform = lHeart;
		lInApp.myHighlight = Build.Sprite(lBuy, "Highlight", "BUTTON_Highlight").gameObject;
		lInApp.mySystem = Build.Object("Particle", lBuy).AddComponent<ParticleSystem>();
		lInApp.myTutorialRoot = Build.Sprite(lBuy, "TutorialFinger", "TUTORIAL_Finger").gameObject;

		HeartScreen lScreen = aScreen.AddComponent<HeartScreen>();
		lScreen.myHeartTransform = lHeart;
		lScreen.myTutorialRoot = lTutorial;
		lScreen.myAskFriendRoot = lAskFriend;
		lScreen.myHeartInApp = lInApp;
		lScreen.myLabel = lAskLabel;
		lScreen.myCloseButton = Build.Find(aScreen, "CloseButton");
		// The title is looked up by name and must carry a UILabel; otherwise myTitleLabel is null.
		lScreen.myTitleLabel = Build.Find(aScreen, "Title").GetComponent<UILabel>();
		return lInApp;
	}

	// ---- The amulet shop (E3): four cards in a list, each with an info button; the info pop-up ----

	static void BuildAmuletScreen(GameObject aScreen, HeartInApp aRefill)
	{
		aScreen.AddComponent<AmuletResetNotification>();
		GameObject lList = Build.Object("Amulets", aScreen, new Vector3(0f, 100f, 0f));
		lList.AddComponent<UIDraggablePanel>();

		// Saved off screen; ScaleScreen.Activate2 moves it to the centre.
		GameObject lInfo = Build.Object("AmuletInfo", aScreen, new Vector3(0f, 2000f, 0f));
		Build.Label(lInfo, "Description", "An amulet keeps its booster active forever");
		// The info pop-up gets its own ScaleScreen, using the camera stored by Create.
		lInfo.AddComponent<ScaleScreen>().myCamera = ourCamera;
		SettingPopup1 lInfoPopUp = lInfo.AddComponent<SettingPopup1>();
		lInfoPopUp.myAmulets = lList;

		// These four arrays are parallel. The Huge Heart card must stay last, because the wiring
		// below takes cards 0 to 3 by position and expects three booster cards first.
		AmuletType[] lTypes = { AmuletType.AT_MAGIC_ARROW, AmuletType.AT_SLEEPY_HOURGLASS, AmuletType.AT_ELECTRIC_BUTTERFLY, AmuletType.AT_HUGE_HEART };
		string[] lNames = { "ArrowAmulet", "SleepyAmulet", "ButterflyAmulet", "HugeHeartAmulet" };
		string[] lTitles = { "Arrow Amulet", "Sleepy Amulet", "Butterfly Amulet", "Huge Heart Amulet" };
		string[] lDescriptions = { "Magic Arrow forever", "Sleepy Hourglass forever", "Electric Butterfly forever", "Three more hearts" };
		List<AmuletInApp> lCards = new List<AmuletInApp>();
		List<UILabel> lCounts = new List<UILabel>();
		List<UISprite> lInfinites = new List<UISprite>();
		List<UILabel> lTips = new List<UILabel>();
		for (int i = 0; i < lTypes.Length; i++)
		{
			GameObject lSlot = Build.Object(lNames[i] + "Slot", lList);
			GameObject lCard = Build.Button(lSlot, lNames[i], null);
			AmuletInApp lAmulet = lCard.AddComponent<AmuletInApp>();
			lAmulet.myAmuletType = lTypes[i];
			lAmulet.myBG = Build.SlicedSprite(lCard, "Background", "BUTTON_Purchase");
			lAmulet.myIcon = Build.Sprite(lCard, "Icon", "AMULET_" + lNames[i]);
			lAmulet.myBase = Build.Sprite(lCard, "Base", "AMULET_Base");
			lAmulet.myTitle = Build.Label(lCard, "Title", lTitles[i]);
			lAmulet.myDescription = Build.Label(lCard, "Description", lDescriptions[i]);
			lAmulet.myPriceObj = Build.Object("Price", lCard);
			lAmulet.myPriceLabel = Build.Label(lAmulet.myPriceObj, "PriceLabel", "Buy");
			lAmulet.myBoughtObj = Build.Object("Bought", lCard);
			Build.Label(lAmulet.myBoughtObj, "Label", "Active");
			lAmulet.myLockObj = Build.Sprite(lCard, "Lock", "AMULET_Lock").gameObject;
			// Only the three booster amulets get count, infinite and tip widgets, so each of those
			// three lists ends up with three entries in card order, which the loop below reads as
			// indexes 0 to 2.
			if (lTypes[i] != AmuletType.AT_HUGE_HEART)
			{
				// The booster's packs owned, or its infinite sign once the amulet is bought.
				lCounts.Add(Build.Label(lCard, "BoosterCount", ""));
				lInfinites.Add(Build.Sprite(lCard, "BoosterInfinite", "BASE_Shop_Infinite"));
				lTips.Add(Build.Label(lCard, "Tip", "Active from level 4"));
			}
			// Every card's info button opens the one shared info pop-up.
			Build.Button(lSlot, "InfoButton", "AMULET_Info", new Vector3(100f, 100f, 0f)).AddComponent<InfoButtonPopup>().mySettingsPopup1 = lInfoPopUp;
			lCards.Add(lAmulet);
		}
		lList.AddComponent<AmuletListController>().myAmuletInApp = lCards;

		// Every card's Update handles any paid amulet, so each knows the cards' parts and the heart refill button.
		AmuletInApp lArrow = lCards[0], lGlass = lCards[1], lButterfly = lCards[2], lHeart = lCards[3];
		// The arrow, hourglass and heart cards each pass on their price, bought, lock, icon,
		// background, base and collider, while the butterfly card passes on only its collider.
		foreach (AmuletInApp lAmulet in lCards)
		{
			lAmulet.myPriceObj_arrow = lArrow.myPriceObj;
			lAmulet.myBoughtObj_arrow = lArrow.myBoughtObj;
			lAmulet.myLockObj_arrow = lArrow.myLockObj;
			lAmulet.myIcon_arrow = lArrow.myIcon;
			lAmulet.myBG_arrow = lArrow.myBG;
			lAmulet.myBase_arrow = lArrow.myBase;
			// Each collider is taken from the card object that Build.Button created.
			lAmulet.button_arrow = lArrow.GetComponent<BoxCollider>();
			lAmulet.myPriceObj_glass = lGlass.myPriceObj;
			lAmulet.myBoughtObj_glass = lGlass.myBoughtObj;
			lAmulet.myLockObj_glass = lGlass.myLockObj;
			lAmulet.myIcon_glass = lGlass.myIcon;
			lAmulet.myBG_glass = lGlass.myBG;
			lAmulet.myBase_glass = lGlass.myBase;
			lAmulet.button_glass = lGlass.GetComponent<BoxCollider>();
			lAmulet.button_butterfly = lButterfly.GetComponent<BoxCollider>();
			lAmulet.myPriceObj_heart = lHeart.myPriceObj;
			lAmulet.myBoughtObj_heart = lHeart.myBoughtObj;
			lAmulet.myLockObj_heart = lHeart.myLockObj;
			lAmulet.myIcon_heart = lHeart.myIcon;
			lAmulet.myBG_heart = lHeart.myBG;
			lAmulet.myBase_heart = lHeart.myBase;
			lAmulet.button_heart = lHeart.GetComponent<BoxCollider>();
			// The cast only holds while BuildHeartScreen builds the refill button's target with
			// Build.SlicedSprite.
			lAmulet.myBG_refill = (UISlicedSprite)aRefill.myImageButton.target;
			lAmulet.Label_refill = aRefill.myPriceLabel;
			lAmulet.button_refill = aRefill.GetComponent<BoxCollider>();
			lAmulet.buyNumsMagicArrow = lCounts[0];
			lAmulet.buyNumsSleepyHourglass = lCounts[1];
			lAmulet.buyNumsElectricButterfly = lCounts[2];
			// The infinite signs are assigned in card order (arrow, hourglass, butterfly) to the
			// fields as they are named.
			lAmulet.Item1_1_wuqiong = lInfinites[0];
			lAmulet.Item0_1_wuqiong = lInfinites[1];
			lAmulet.Item1_2_wuqiong = lInfinites[2];
			lAmulet.title_Tips_Arrow = lTips[0];
			lAmulet.title_Tips_Hourglass = lTips[1];
			lAmulet.title_Tips_Bufferfly = lTips[2];
		}
	}

	// The amulet offer (PM_AMULET_PRESENTATION / PM_AMULET_UNLOCKED): the amulet and a buy button.
	static void BuildAmuletPresentation(GameObject aScreen)
	{
		// AmuletPresentation sits on the button root. The background is on the child "Buy", which
		// becomes Button_Buy, while the price label sits on the root.
		GameObject lBuy = Build.Button(aScreen, "BuyAmuletButton", null, new Vector3(0f, -120f, 0f));
		AmuletPresentation lPresentation = lBuy.AddComponent<AmuletPresentation>();
		lPresentation.myPopupTitle = Build.Find(aScreen, "Title").GetComponent<UILabel>();
		lPresentation.myIcon = Build.Sprite(aScreen, "Icon", "AMULET_Base");
		lPresentation.myTitle = Build.Label(aScreen, "AmuletTitle", "");
		lPresentation.myDescription = Build.Label(aScreen, "Description", "");
		lPresentation.myParticle = Build.Object("Particle", aScreen).AddComponent<ParticleSystem>();
		lPresentation.Button_Buy = Build.Object("Buy", lBuy);
		lPresentation.myBG = Build.SlicedSprite(lPresentation.Button_Buy, "Background", "BUTTON_Purchase");
		lPresentation.myPrice = Build.Label(lBuy, "PriceLabel", "");
	}

	// ---- The coin shop (E6): four packs; the amount of each is a database key ----

	static void BuildCoinScreen(GameObject aScreen)
	{
		// The x position is -330 + 165 × i, which gives -165, 0, 165 and 330, and the keys run
		// from Coins_Pack_1 to Coins_Pack_4.
		for (int i = 1; i <= 4; i++)
		{
			GameObject lPack = Build.Button(aScreen, "CoinPack" + i, "BUTTON_Purchase", new Vector3(-330f + 165f * i, 0f, 0f));
			CoinInApp lCoins = lPack.AddComponent<CoinInApp>();
			lCoins.myCoinLabel = Build.Label(lPack, "Coins", "");
			lCoins.myPriceLabel = Build.Label(lPack, "PriceLabel", "");
			lCoins.myDatabaseKey = "Coins_Pack_" + i;
			// Each pack uses 5 as myMovingMoneyCount and its own transform as myTargetTransform.
			lCoins.myMovingMoneyCount = 5;
			lCoins.myTargetTransform = lPack.transform;
		}
		// The screen's ScaleScreen is fetched with GetComponent, so the close script's myScreen is
		// null if the screen carries none.
		Build.Find(aScreen, "CloseButton").AddComponent<CloseAddCoinScreen>().myScreen = aScreen.GetComponent<ScaleScreen>();
	}
}
