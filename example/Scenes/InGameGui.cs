// Host (example/): the scene "InGameGui", loaded with every level: the star meter with the clock and the score
// (StarManager, FeverBar, ParticleManipulator), the pause button, the key tip, the time bonus and the end-of-level
// characters (PresentationCharacters). NGUI layout as in GUI_Main: a root at scale 1 with its camera, widgets below it.
using System.Collections.Generic;
using UnityEngine;

public static class InGameGui
{
	public static void Create()
	{
		// The root stays inactive until the end of Create, so components' Awake and OnEnable run
		// only after every reference below is set.
		GameObject lRoot = Build.Inactive("UI Root (InGameGui)", null);
		// The GUI sits 5000 units below the level; zeroing localPosition puts the camera exactly
		// on its root.
		lRoot.transform.position = new Vector3(0f, -5000f, 0f);
		Camera lCamera = Build.Camera("InGameGui_Camera", lRoot, new Vector3(0f, -5000f, -700f), false);
		lCamera.transform.localPosition = Vector3.zero;
		GameObject lAnchor = Build.Object("Anchor", lCamera.gameObject);

		// StarManager moves this panel in to (859.35, -113.2); its widgets sit at the top of the screen from there.
		GameObject lPanel = Build.Object("StarManager", lAnchor);
		lPanel.AddComponent<AudioSource>();
		// lBack cancels StarManager's move-in: after the move, the time label ends at (300, 280,
		// 168) in the anchor.
		Vector3 lBack = new Vector3(-859.3546f, 113.2f, 168f);
		UILabel lTime = Build.Label(lPanel, "TimeLabel", "");
		lTime.transform.localPosition = lBack + new Vector3(300f, 280f, 0f);
		GameObject lLosing = Build.Sprite(lPanel, "LosingSprite", "GAME_TimeWarning").gameObject;
		lLosing.transform.localPosition = lTime.transform.localPosition;
		Renderer lStarBar = Build.Quad(lPanel, "StarBar");
		lStarBar.transform.localPosition = lBack + new Vector3(0f, 280f, 0f);
		Transform lStarStart = Build.Object("StarStart", lPanel, lBack + new Vector3(-200f, 280f, 0f)).transform;
		List<StarSuccessTween> lStars = new List<StarSuccessTween>();
		// Three holders named StarHolder1 to StarHolder3, all at the same point.
		for (int i = 0; i < 3; i++)
		{
			GameObject lHolder = Build.Object("StarHolder" + (i + 1), lPanel, lBack + new Vector3(200f, 280f, 0f));
			StarSuccessTween lStar = Build.Sprite(lHolder, "Star", "GAME_Star").gameObject.AddComponent<StarSuccessTween>();
			lStar.myTarget = Build.Object("Target", lHolder, new Vector3(0f, 10f, 0f)).transform;
			lStar.myParticle = Build.Object("Particle", lHolder).AddComponent<ParticleSystem>();
			lStars.Add(lStar);
		}
		GameObject lTimeBonusRoot = Build.Object("TimeBonusRoot", lPanel);
		UILabel lTimeBonusLabel = Build.Label(lTimeBonusRoot, "TimeBonusLabel", "");

		// The score (FeverBar's label) and the bar that the score particles fly to.
		GameObject lBar = Build.Object("FeverBar", lPanel, lBack + new Vector3(-300f, 280f, 0f));
		UILabel lScore = Build.Label(lBar, "ScoreLabel", "0");
		Build.Animation(lScore.gameObject, 0.3f, "ScoreLabel_Pop");
		Build.Animation(lBar, 0.5f, "ingameGUI_idle", "ingameGUI_suction", "idle");
		ParticleManipulator lManipulator = lBar.AddComponent<ParticleManipulator>();
		lManipulator.myTarget = lScore.transform;
		FeverBar lFeverBar = lBar.AddComponent<FeverBar>();
		lFeverBar.myRenderer = Build.Quad(lBar, "Bar");
		lFeverBar.myLevelScoreLabel = lScore;
		lFeverBar.myParticleEmpty = Build.Object("ParticleEmpty", lBar).AddComponent<ParticleSystem>();

		StarManager lStarManager = lPanel.AddComponent<StarManager>();
		lStarManager.myStars = lStars;
		lStarManager.myLosingSprite = lLosing;
		lStarManager.myTimeBonus = lTimeBonusRoot;
		lStarManager.myScoreTransform = lScore.transform;
		lStarManager.myTime = lTime;
		lStarManager.myStarBar = lStarBar;
		lStarManager.myStarStart = lStarStart;
		lStarManager.myTimeBonusRoot = lTimeBonusRoot.transform;
		lStarManager.myTimeBonusLabel = lTimeBonusLabel;
		lStarManager.IngameGUI = lAnchor;

		// The pause button: tweened in to (-20.8, 17.1) from its parent at the bottom left.
		GameObject lPauseRoot = Build.Object("PauseRoot", lAnchor, new Vector3(-420f, -290f, 0f));
		GameObject lPause = Build.Button(lPauseRoot, "PauseButton", null);
		lPause.AddComponent<AudioSource>();
		lPause.AddComponent<PauseButton>().mySprite = Build.Sprite(lPause, "Background", "GAME_Button_Pause");

		// The key tip drops in from above after 30 s on a key stage.
		GameObject lKeyTipAnchor = Build.Object("KeyTip", lAnchor);
		lKeyTipAnchor.AddComponent<UIAnchor>();
		GameObject lKeyTipScreen = Build.Object("KeyTipScreen", lKeyTipAnchor);
		Build.Sprite(lKeyTipScreen, "Background", "GAME_KeyTip");
		Build.Label(lKeyTipScreen, "Label", "Chain the shapes with a key to open the lock");
		lKeyTipAnchor.AddComponent<KeyTipController>().myKeyTipScreen = lKeyTipScreen.AddComponent<KeyTipScreen>();

		GameObject lTimeBonus = Build.Sprite(lAnchor, "TimeBonusMoveIn", "GAME_TimeBonus").gameObject;
		lTimeBonus.AddComponent<TimeBonusMoveIn>().myPieTransform = lBar.transform;

		BuildCharacters(lAnchor);
		MenuScenes.FitInGameGui(lAnchor);
		lRoot.SetActive(true);
	}

	// "Winner"/"Loser" with the world's character(s) jumping in; then the win or lose panel.
	static void BuildCharacters(GameObject aParent)
	{
		GameObject lObject = Build.Object("PresentationCharacters", aParent);
		GameObject lPanel = Build.Object("PresentationPanel", lObject, new Vector3(0f, 150f, 0f));
		UILabel lLabel = Build.Label(lPanel, "Label", "");
		Build.Animation(lPanel, 1.5f, "Presentation_Show").playAutomatically = true;

		PresentationCharacters lCharacters = lObject.AddComponent<PresentationCharacters>();
		// The left character has four idles, the right one a single idle.
		lCharacters.myLeftCharacter = Character(lObject, "LeftCharacter", new Vector3(-300f, -150f, 0f), 4);
		lCharacters.myRightCharacter = Character(lObject, "RightCharacter", new Vector3(300f, -150f, 0f), 1);
		MenuScenes.JumpIn(lCharacters.myLeftCharacter);
		MenuScenes.JumpIn(lCharacters.myRightCharacter);
		// A single fireworks object, hidden again when the end animation starts.
		lCharacters.myParticleSystem = new List<GameObject> { Build.Object("Fireworks", lObject).AddComponent<ParticleSystem>().gameObject };
		lCharacters.myPanelRoot = lPanel;
		lCharacters.myLabel = lLabel;
		// Left empty, so PresentationCharacters.Start has nothing to hide.
		lCharacters.myStarDisableObjs = new List<GameObject>();
		// One per world id (0..7): world 1 shows one character, the others both.
		lCharacters.myCharacterStates = new List<CharacterState>();
		// The <= gives WorldCount + 1 entries, so the highest id also has one; id 0 gets the same
		// setting as world 1.
		for (int i = 0; i <= WorldScenes.WorldCount; i++)
		{
			lCharacters.myCharacterStates.Add(i <= 1 ? CharacterState.CS_ONLY_LEFT : CharacterState.CS_BOTH);
		}
	}

	static CharacterAnimationEnd Character(GameObject aParent, string aName, Vector3 aPosition, int aIdles)
	{
		// The character starts inactive; PresentationCharacters turns it on when it shows it.
		GameObject lObject = Build.Inactive(aName, aParent);
		lObject.transform.localPosition = aPosition;
		GameObject lHead = Build.Sprite(lObject, "Body", "GAME_" + aName).gameObject;
		lObject.AddComponent<Animation>().playAutomatically = false;
		CharacterAnimationEnd lCharacter = lObject.AddComponent<CharacterAnimationEnd>();
		lCharacter.myCostumeSwitcher = Build.Clip(aName + "_Switch", 1f);
		lCharacter.myStart = Build.List(Build.Clip(aName + "_Start", 1f));
		lCharacter.myWinIdle = Build.List(Build.Clip(aName + "_WinIdle", 1f));
		lCharacter.myLoseIdle = Build.List(Build.Clip(aName + "_LoseIdle", 1f));
		lCharacter.myIdle = Build.List(Build.Clip(aName + "_Idle", 1f));
		// Clips are named Name_Idle, then Name_Idle2 up to Name_IdleN: 4 gives four idles, and 1
		// adds none.
		for (int i = 2; i <= aIdles; i++)
		{
			lCharacter.myIdle.Add(Build.Clip(aName + "_Idle" + i, 1f));
		}
		lCharacter.myEnd = Build.List(Build.Clip(aName + "_End", 1f));
		lCharacter.myCostumeObjects = new List<CostumeList>();
		lCharacter.myWinCostume = Costume(lHead, "Prop_Winner");
		lCharacter.myLoseCostume = Costume(lHead, "Prop_Loser");
		return lCharacter;
	}

	// The prop a character puts on when the level is won or lost.
	static CostumeList Costume(GameObject aHead, string aProp)
	{
		// Built with no parent and made a prefab, so the prop is not part of the GUI tree.
		GameObject lProp = Build.Inactive(aProp, null);
		Build.Sprite(lProp, "Sprite", "GAME_" + aProp);
		Host.MakePrefab(lProp);
		CostumeClass lCostume = new CostumeClass();
		lCostume.myTransformation = aHead.transform;
		lCostume.myProp = lProp;
		return new CostumeList { myList = new List<CostumeClass> { lCostume } };
	}

	// The pop-up PUS_LOOSE_INAPP (built in GUI_Main's PopUpManager): time is up; buy extra time (billing) while a
	// 10-s countdown runs, or restart without stars, or (after 3 tries) the giant mushroom; closing it fails the level.
	public static void BuildLoseInApp(GameObject aScreen)
	{
		LoseInAppController lController = aScreen.AddComponent<LoseInAppController>();
		GameObject lExtraTime = Build.Button(aScreen, "ExtraTimeInApp", "POPUP_Button_Buy", new Vector3(0f, -100f, 0f));
		ExtraTimeInApp lBuy = lExtraTime.AddComponent<ExtraTimeInApp>();
		lBuy.myDesc = Build.Label(aScreen, "ExtraTimeText", "");
		lBuy.myPriceLabel = Build.Label(lExtraTime, "PriceLabel", "");
		GameObject lRestart = Build.Button(aScreen, "RestartNoStars", "MENU_Button_Restart", new Vector3(0f, -100f, 0f));
		lRestart.AddComponent<Retry_BTN>();
		GameObject lMushroom = Build.Button(aScreen, "GiantMushroom", "POPUP_Button_ABomb", new Vector3(0f, -100f, 0f));
		lMushroom.AddComponent<ABombPurchaseButton>().myPriceLabel = Build.Label(lMushroom, "PriceLabel", "");
		lController.myExtraTime = lExtraTime;
		lController.myRestartNoStars = lRestart;
		lController.myGiantMushroom = lMushroom;
		// GetComponent returns null if Build.Button added no BoxCollider, and each list would then
		// hold a null entry.
		lController.myExtraTimeColliders = new List<BoxCollider> { lExtraTime.GetComponent<BoxCollider>() };
		lController.myRestartColliders = new List<BoxCollider> { lRestart.GetComponent<BoxCollider>() };
		lController.myGiantMushroomColliders = new List<BoxCollider> { lMushroom.GetComponent<BoxCollider>() };

		GameObject lCountDown = Build.Object("CountDown", aScreen, new Vector3(0f, 30f, 0f));
		InAppCountDown lCount = lCountDown.AddComponent<InAppCountDown>();
		lCount.myPieRenderer = Build.Quad(lCountDown, "Pie");
		lCount.myCountdownLabel = Build.Label(lCountDown, "Seconds", "10");
	}
}
