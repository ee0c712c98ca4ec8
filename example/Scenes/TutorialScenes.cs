// Host (example/): the tutorial scenes, as the Unity editor would have saved them, with blank placeholder art.
// Intro: what the scene "Level1" holds on every run (the game's code tells a first run from a replay): a designed
// board, InfoSpawner's steps with their panels (TutorialTween, TutorialContinueButton, TutorialSelect), the last hint
// (TutorialIntroLast).
using System.Collections.Generic;
using UnityEngine;

public static class TutorialScenes
{
	// The designed board of the intro: three blue spheres in the middle row, four purple cubes two rows down, and the
	// other cells green hexagons and pink triangles by turns.
	static readonly Vector3[] ourSpheres = { new Vector3(-1f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(1f, 0f, 0f) };
	static readonly Vector3[] ourCubes = { new Vector3(-2f, -2f, 0f), new Vector3(-1f, -2f, 0f), new Vector3(0f, -2f, 0f), new Vector3(1f, -2f, 0f) };

	// The chain tutorial being built (1..4), 0 while a level is built.
	static int ourChainTutorial;

	// Called by LevelScene before a level's objects wake: the intro on Level1, or the level that a chain tutorial
	// scene is made from.
	public static void Adapt(int aLevel, GameObject aLevelRoot)
	{
		// This is tested before the level number because ChainTutorial builds its scenes through
		// LevelScene.Create(1). Checking Level1 first would build the intro instead.
		if (ourChainTutorial > 0)
		{
			ChainBoard(aLevelRoot);
		}
		else if (aLevel == 1)
		{
			Intro(aLevelRoot);
		}
		else
		{
			LessonScenes.Adapt(aLevel, aLevelRoot);
		}
	}

	// A board with no score, no level name and no shapes from the spawner or the grids; the tutorial's script takes
	// the touches.
	static void Guided(GameObject aLevelRoot)
	{
		// Guided keeps the level's startup object and takes away only what plays on its own. Both
		// grids are destroyed, so the tutorial's shapes are the only ones on the board.
		GameObject lStartup = Build.Find(aLevelRoot, "GameStartup");
		lStartup.GetComponent<WinCondition>().myStopWinCondition = true;
		lStartup.GetComponent<ShapeContainer>().myDontShowLevelName = true;
		lStartup.GetComponent<ChainManager>().enabled = false;
		Object.DestroyImmediate(Build.Find(aLevelRoot, "ShapeGrid"));
		Object.DestroyImmediate(Build.Find(aLevelRoot, "ShapeGrid1"));
	}

	static void Intro(GameObject aLevelRoot)
	{
		Guided(aLevelRoot);
		// The intro's stage lasts past the last hint's score (TutorialIntroLast, 4200): a shape scores 100 or more.
		Build.Find(aLevelRoot, "Stage1").GetComponent<StageWinCondition>().myWinConditionTargetScore = 45;

		GameObject lBoard = Build.Object("IntroBoard", aLevelRoot);
		List<Transform> lSpheres = new List<Transform>();
		List<Transform> lCubes = new List<Transform>();
		// x is the outer loop, so lSpheres and lCubes fill from left to right. Lesson's toggle
		// event i drives renderer i, so the blink order follows this order.
		for (int x = -LevelScene.BoardHalf; x <= LevelScene.BoardHalf; x++)
		{
			for (int y = -LevelScene.BoardHalf; y <= LevelScene.BoardHalf; y++)
			{
				Vector3 lAt = new Vector3(x, y, 0f);
				// The other cells alternate types 1 and 3. C#'s % keeps the sign, so an odd
				// negative sum gives -1; testing against 0 covers both signs.
				int lType = (x + y) % 2 == 0 ? 1 : 3;
				// Array.IndexOf compares with Vector3.Equals, an exact match. This holds because
				// every cell and every listed position has whole-number coordinates.
				if (System.Array.IndexOf(ourSpheres, lAt) >= 0)
				{
					lType = 2;
				}
				else if (System.Array.IndexOf(ourCubes, lAt) >= 0)
				{
					lType = 0;
				}
				GameObject lPiece = LevelScene.Placed(lBoard, lType, false);
				lPiece.transform.position = lAt;
				if (lType == 2)
				{
					lSpheres.Add(lPiece.transform);
				}
				else if (lType == 0)
				{
					lCubes.Add(lPiece.transform);
				}
			}
		}

		// TutorialIntroLast removes the tutorial's camera at the end.
		Camera lCamera = TutorialCamera(aLevelRoot, "IntroGui");
		GameObject lIntro = Build.Object("Intro", lCamera.gameObject);
		UISprite lFade = Build.Sprite(lIntro, "Fade", "TUTORIAL_Fade");

		GameObject lLine = Build.LinePrefab("IntroChainLine");

		// Built inactive and switched on last (after myTutorial5 is set), so InfoSpawner wakes
		// with every field filled in.
		GameObject lSpawnerObject = Build.Inactive("InfoSpawner", lIntro);
		InfoSpawner lSpawner = lSpawnerObject.AddComponent<InfoSpawner>();
		lSpawner.myRoot = lIntro;
		lSpawner.myCamera = Build.Find(aLevelRoot, "Main Camera").GetComponent<Camera>();
		lSpawner.myLineRenderer = lLine;
		lSpawner.mySetToNotStatic = new Rigidbody[0];
		lSpawner.myFade = lFade;
		lSpawner.myFirstActvate = lSpheres;
		lSpawner.mySecondActivate = lCubes;
		// Only Tutorial3 and Tutorial5 have a Continue button. Tutorial2 and Tutorial4 wait for
		// the chains of lSpheres and lCubes.
		lSpawner.myTutorial2 = Lesson(lIntro, "Tutorial2", "Chain the 3 blue spheres", lSpheres);
		lSpawner.myTutorial3 = Panel(lIntro, "Tutorial3", "Well done! Longer chains give more points", lSpawner, 5);
		lSpawner.myTutorial4 = Lesson(lIntro, "Tutorial4", "Now chain the 4 purple cubes", lCubes);
		// Tutorial5 stays inactive until InfoSpawner shows it. Its "Panel" is switched on here, so
		// the panel shows as soon as Tutorial5 does.
		GameObject lLast = Build.Inactive("Tutorial5", lCamera.gameObject);
		Panel(lLast, "Panel", "Fill the star bar before the time runs out", lSpawner, 8).SetActive(true);
		GameObject lHint = Build.Object("IntroLast", lLast);
		// The hint starts 1000 below its root, off the screen, like the panels that TutorialTween
		// moves in.
		GameObject lHintPanel = Build.Object("HintPanel", lHint, new Vector3(0f, -1000f, 0f));
		Build.Label(lHintPanel, "Text", "Chain shapes of one colour");
		TutorialIntroLast lIntroLast = lHint.AddComponent<TutorialIntroLast>();
		lIntroLast.myPanel = lHintPanel.transform;
		lIntroLast.myTutorialCamera = lCamera.gameObject;
		lSpawner.myTutorial5 = lLast;
		lSpawnerObject.SetActive(true);
	}

	// The tutorial's GUI aName: its own camera, far from the board.
	static Camera TutorialCamera(GameObject aLevelRoot, string aName)
	{
		// The GUI root sits 8000 below the board, so the level's main camera never sees the
		// tutorial's widgets.
		Camera lCamera = Build.Camera("TutorialCamera", Build.Object(aName, aLevelRoot, new Vector3(0f, -8000f, 0f)), Vector3.zero, false);
		// The camera sits at its GUI root's origin, so it shares the root's offset.
		lCamera.transform.localPosition = Vector3.zero;
		return lCamera;
	}

	// A step that asks for a chain: its text, the shapes it highlights (TutorialSelect, through its looping clip's
	// events), and the clip "Tutorial_End" that moves it off the screen.
	static GameObject Lesson(GameObject aParent, string aName, string aText, List<Transform> someShapes)
	{
		GameObject lLesson = Build.Inactive(aName, aParent);
		Build.Label(lLesson, "Text", aText);
		AnimationClip lBlink = Build.Clip("Tutorial_Select", 1f);
		lBlink.wrapMode = WrapMode.Loop;
		List<Renderer> lRenderers = new List<Renderer>();
		for (int i = 0; i < someShapes.Count; i++)
		{
			lRenderers.Add(someShapes[i].GetComponent<Renderer>());
			// Every shape flips at 0.1 s and 0.6 s of each 1 s loop. The int picks myRenderers[i],
			// so it must match the order of someShapes.
			Build.Event(lBlink, 0.1f, "ToggleOffset", i);
			Build.Event(lBlink, 0.6f, "ToggleOffset", i);
		}
		Build.AddClip(lLesson, lBlink).playAutomatically = true;
		EndClip(lLesson, 0f, -1000f);
		lLesson.AddComponent<TutorialSelect>().myRenderers = lRenderers;
		return lLesson;
	}

	// The clip "Tutorial_End" that moves a tutorial's text from aFromY to aToY (off the screen).
	public static void EndClip(GameObject aObject, float aFromY, float aToY)
	{
		AnimationClip lEnd = Build.Clip("Tutorial_End", 0.5f);
		// The empty path animates the object that holds the clip. The curve reaches aToY at 0.5 s,
		// the clip's full length.
		lEnd.SetCurve("", typeof(Transform), "localPosition.y", new AnimationCurve(new Keyframe(0f, aFromY), new Keyframe(0.5f, aToY)));
		Build.AddClip(aObject, lEnd);
	}

	// A panel that moves in (TutorialTween) with its text, then shows Continue (TutorialContinueButton), which moves
	// it out and sends InfoSpawner to the step aState.
	static GameObject Panel(GameObject aParent, string aName, string aText, InfoSpawner aSpawner, int aState)
	{
		GameObject lPanel = Build.Inactive(aName, aParent);
		// The moving part starts 1000 below. TutorialTween brings it to myTargetPos, the position
		// of the panel's own root.
		GameObject lMoving = Build.Object("Panel", lPanel, new Vector3(0f, -1000f, 0f));
		UISprite lBG = Build.Sprite(lMoving, "BG", "TUTORIAL_Panel");
		Build.Label(lMoving, "Text", aText);
		GameObject lButton = Build.Button(lMoving, "TutorialContinueButton", "TUTORIAL_Button_Continue", new Vector3(0f, -100f, 0f));
		UILabel lLabel = Build.Label(lButton, "Label", "Continue");
		// The button stays hidden while the panel moves in. TutorialTween gets it as myButton to
		// show it.
		lButton.SetActive(false);
		TutorialTween lTween = lPanel.AddComponent<TutorialTween>();
		lTween.myPanel = lMoving.transform;
		lTween.myTargetPos = lPanel.transform;
		lTween.myButton = lButton;
		lTween.myBG = lBG.transform;
		lTween.myWidgets = new UIWidget[] { Build.Find(lButton, "Background").GetComponent<UISprite>(), lLabel };
		TutorialContinueButton lContinue = lButton.AddComponent<TutorialContinueButton>();
		lContinue.myTutorialTween = lTween;
		lContinue.myInfoSpawner = aSpawner;
		lContinue.mySendTutorialState = aState;
		return lPanel;
	}

	// Navigation tutorial, step 3 -> 4 (PressPlayFingerTutorial): a finger on the level panel's Play button; it shows
	// when the panel opens.
	public static void PressPlayFinger(GameObject aMenu, Vector3 aPlayPosition)
	{
		GameObject lObject = Build.Inactive("PressPlayFinger", aMenu);
		lObject.transform.localPosition = aPlayPosition;
		UISprite lFinger = Build.Sprite(lObject, "Finger", "TUTORIAL_Finger");
		TutorialFinger lTutorialFinger = lObject.AddComponent<TutorialFinger>();
		lTutorialFinger.myFinger = lFinger.transform;
		lTutorialFinger.myFingerSprite = lFinger;
		lObject.AddComponent<PressPlayFingerTutorial>();
		lObject.SetActive(true);
	}

	// The heart tutorial's pop-ups (HeartTutorial): after the first heart is spent (with the refill time) and at two
	// hearts left; Play (PlayButton_HeartTut) closes it and goes on to the level.
	public static void HeartTutorial(GameObject aScreen, bool aFirst)
	{
		GameObject lFade = Build.Object("TutorialFade", aScreen, new Vector3(0f, 0f, 1f));
		HeartTutorial lTutorial = aScreen.AddComponent<HeartTutorial>();
		// aScreen must have a parent, and that parent must hold "PopUpFade".
		lTutorial.myPopUpFadeRoot = Build.Find(aScreen.transform.parent.gameObject, "PopUpFade").transform;
		lTutorial.myFadeRoot = lFade;
		lTutorial.myFadeSprite = Build.Sprite(lFade, "Fade", "TUTORIAL_Fade");
		Build.Label(aScreen, "Text", aFirst ? "Playing a level costs a heart" : "You have 2 hearts left");
		if (aFirst)
		{
			// Only the first pop-up has a description. It is left empty here for HeartTutorial to
			// fill.
			lTutorial.myDesc = Build.Label(aScreen, "Description", "");
			lTutorial.myDesc.transform.localPosition = new Vector3(0f, -40f, 0f);
		}
		GameObject lPlay = Build.Button(aScreen, "PlayButton_HeartTut", "MENU_Button_Play", new Vector3(0f, -120f, 0f));
		Build.Label(lPlay, "Label", "Play");
		lPlay.AddComponent<PlayButton_HeartTut>().myHeartTutorial = lTutorial;
	}

	// "ChainTutorial_1".."4" (loaded by WorldMenuManager while ChainTutorial_To_Show > -1): the board of a level with
	// a row of green hexagons; the player chains the row's first ones (as many as the power-up of the booster unlocked
	// asks), then chains through the power-up; the booster is unlocked and the real level loads. The bomb's scene
	// (its hexagon piece is the cluster bomb) has ClusterSpawner, whose second chain comes in after the first
	// (myDropChain); the others ChainSpawner; the butterfly's (Tezla zaps) shows its zaps (TezlaSpawnerTutorial).
	public static void ChainTutorial(int aIndex)
	{
		ourChainTutorial = aIndex;
		LevelScene.Create(1);
		ourChainTutorial = 0;
	}

	static void ChainBoard(GameObject aLevelRoot)
	{
		// The root is renamed to the tutorial scene it becomes, for example "ChainTutorial_2".
		aLevelRoot.name = "ChainTutorial_" + ourChainTutorial;
		Guided(aLevelRoot);
		// The intro keeps ShapeSpawner; a chain tutorial removes it as well.
		Object.DestroyImmediate(Build.Find(aLevelRoot, "ShapeSpawner"));
		GameObject lBoard = Build.Object("TutorialBoard", aLevelRoot);
		GameObject lDropChain = Build.Inactive("DropChain", aLevelRoot);
		List<GameShape> lFirst = new List<GameShape>();
		List<Transform> lSecond = new List<Transform>();
		List<GameObject> lRest = new List<GameObject>();
		// The first chain's rightmost piece, because x grows across the loop.
		GameObject lLast = null;
		for (int x = -LevelScene.BoardHalf; x <= LevelScene.BoardHalf; x++)
		{
			for (int y = -LevelScene.BoardHalf; y <= LevelScene.BoardHalf; y++)
			{
				// The first chain: as long as the power-up of the booster asks (PowerUpManager: 4 for the bomb, and one
				// more for each next booster), from the row's left end.
				bool lInFirst = y == 0 && x < ourChainTutorial + 3 - LevelScene.BoardHalf;
				// The first chain has ourChainTutorial + 3 pieces (4 for the bomb, 7 for scene 4).
				// In the bomb's scene the rest of the row goes under the inactive DropChain, so it
				// comes in only after the first chain.
				GameObject lParent = y == 0 && !lInFirst && ourChainTutorial == 1 ? lDropChain : lBoard;
				// The whole middle row is type 1, the green hexagons. Every other cell alternates
				// types 1 and 3.
				GameObject lPiece = LevelScene.Placed(lParent, y == 0 || (x + y) % 2 != 0 ? 1 : 3, false);
				lPiece.transform.position = new Vector3(x, y, 0f);
				if (lInFirst)
				{
					lFirst.Add(lPiece.GetComponent<GameShape>());
					lLast = lPiece;
				}
				else if (y == 0)
				{
					lSecond.Add(lPiece.transform);
				}
				else
				{
					lRest.Add(lPiece);
				}
			}
		}

		Camera lCamera = TutorialCamera(aLevelRoot, "TutorialGui");
		GameObject lRoot = Build.Object("Tutorial", lCamera.gameObject);
		GameObject lScreen = Build.Object("TutorialScreen", lRoot);
		Build.Label(lScreen, "Text", "Chain the green hexagons in the row: a booster appears. Then chain it with the others");
		EndClip(lScreen, 0f, -1000f);

		GameObject lLine = Build.LinePrefab("TutorialChainLine");
		Camera lMain = Build.Find(aLevelRoot, "Main Camera").GetComponent<Camera>();
		GameObject lStartup = Build.Find(aLevelRoot, "GameStartup");
		// Scenes 1..4 map to E_PowerUps values 0..3 in order.
		E_PowerUps lID = (E_PowerUps)(ourChainTutorial - 1);

		// The bomb's scene returns here, so lSecond and lRest are never used for it. Its second
		// chain is DropChain's children, and mySecondConnect starts empty.
		if (ourChainTutorial == 1)
		{
			GameObject lClusterObject = Build.Inactive("ClusterSpawner", lRoot);
			ClusterSpawner lCluster = lClusterObject.AddComponent<ClusterSpawner>();
			lCluster.myFirstConnect = new List<GameObject>();
			for (int i = 0; i < lFirst.Count; i++)
			{
				lCluster.myFirstConnect.Add(lFirst[i].gameObject);
			}
			lCluster.mySecondConnect = new List<GameObject>();
			lCluster.myDropChain = lDropChain;
			lCluster.myCamera = lMain;
			lCluster.myLineRenderer = lLine;
			lCluster.myTutorialScreen = lScreen;
			lCluster.myStartup = lStartup;
			lCluster.myID = lID;
			lClusterObject.SetActive(true);
			return;
		}

		GameObject lSpawnerObject = Build.Inactive("ChainSpawner", lRoot);
		ChainSpawner lSpawner = lSpawnerObject.AddComponent<ChainSpawner>();
		lSpawner.myChainCount = lFirst.Count;
		lSpawner.myLastObj = lLast;
		lSpawner.myFirst = lFirst;
		lSpawner.myToActivate = lSecond;
		lSpawner.myLastObjects = lRest;
		lSpawner.myCamera = lMain;
		lSpawner.myTutorialScreen = lScreen;
		lSpawner.myStartup = lStartup;
		lSpawner.myLineRenderer = lLine;
		lSpawner.myFade = Build.Sprite(lRoot, "Fade", "TUTORIAL_Fade");
		lSpawner.myID = lID;
		if (ourChainTutorial == 4)
		{
			// Only the butterfly's scene has a myDropChain here. It is the zap show placed where
			// the first chain ends.
			lSpawner.myDropChain = TezlaShow(aLevelRoot, lLast.transform.position, lRest);
		}
		lSpawnerObject.SetActive(true);
	}

	// What the butterfly's piece does, shown once it appears (ChainSpawner's myDropChain): its clip shows the green
	// hexagons it would zap (ActivateTargets) and zaps them (PlayTezla, TezlaSpawnerTutorial).
	static GameObject TezlaShow(GameObject aLevelRoot, Vector3 aAt, List<GameObject> someShapes)
	{
		GameObject lObject = Build.Inactive("TezlaTutorial", aLevelRoot);
		GameObject lPoint = Build.Object("SpawnerPoint", lObject);
		lPoint.transform.position = aAt;
		TezlaSpawnerTutorial lTezla = lObject.AddComponent<TezlaSpawnerTutorial>();
		lTezla.myTezlaArm = PowerUpScene.TezlaArm();
		lTezla.SpawnerPoint = lPoint.transform;
		lTezla.myTargets = new List<GameObject>();
		for (int i = 0; i < someShapes.Count; i++)
		{
			// Only hexagons in row 2 and above get a marker. The middle row and the row just above
			// it are not zapped.
			if (someShapes[i].GetComponent<GameShape>().myShapeType == GameShape.SHAPE_TYPE.ST_HEXAGON && someShapes[i].transform.position.y > 1f)
			{
				GameObject lTarget = Build.Inactive("ZapTarget", lObject);
				lTarget.transform.position = someShapes[i].transform.position;
				Build.Sprite(lTarget, "Marker", "TUTORIAL_Marker");
				lTezla.myTargets.Add(lTarget);
			}
		}
		AnimationClip lClip = Build.Clip("Anim_TezlaTutorial", 1f);
		Build.Event(lClip, 0.1f, "ActivateTargets");
		Build.Event(lClip, 0.5f, "PlayTezla");
		Build.AddClip(lObject, lClip).playAutomatically = true;
		return lObject;
	}

	// The shop tutorial's last step: a tap-catcher around Play (shown with it) that ends the tutorial
	// (TutorialCompleteButton) without starting the level.
	public static void CompleteButton(GameObject aCollider)
	{
		// The collider is 960 by 640, the whole screen, so any tap ends the tutorial.
		Build.Collider(aCollider, new Vector3(960f, 640f, 1f));
		aCollider.AddComponent<TutorialCompleteButton>();
	}

	// The shop tutorial's hints (ABombTutorial, ConsumableTutorialAnimation): they follow its steps, so they sit in
	// an object that ShopTutorial shows only while it runs. Each has a clip that pauses at each step (PauseAnimation)
	// and a particle on the place to tap (0 the booster menu, 1 the booster, 2 the pack, 3 Play), and an end clip.
	public static void ShopHints(GameObject aParent)
	{
		ABombTutorial lABomb = Hint(aParent, "ABombTutorial").AddComponent<ABombTutorial>();
		lABomb.myAnimationstate = "Tutorial_Hint";
		lABomb.myEndstate = "Tutorial_Hint_End";
		lABomb.myEndAnimation = lABomb.animation;
		lABomb.myRoot = lABomb.gameObject;
		lABomb.mySystems = Highlights(lABomb.gameObject);

		GameObject lObject = Hint(aParent, "ConsumableTutorial");
		UILabel lLabel = Build.Label(lObject, "Label", "");
		UISprite lSprite = Build.Sprite(lObject, "Item", "");
		ConsumableTutorialAnimation lConsumable = lObject.AddComponent<ConsumableTutorialAnimation>();
		lConsumable.myAnimationstate = "Tutorial_Hint";
		lConsumable.myEndstate = "Tutorial_Hint_End";
		lConsumable.myEndAnimation = lObject.animation;
		lConsumable.myRoot = lObject;
		lConsumable.mySystems = Highlights(lObject);
		// Over the booster of the tutorial's part (0..3), as the booster menu places them.
		lConsumable.myParticleXPos = Build.List(-262.5f, -87.5f, 87.5f, 262.5f);
		// Highlight1 is the booster's particle, the one moved to these positions.
		lConsumable.myParticleTransform = lConsumable.mySystems[1].transform;
		lConsumable.myLabel1 = lLabel;
		lConsumable.mySprite = lSprite;
	}

	static GameObject Hint(GameObject aParent, string aName)
	{
		GameObject lObject = Build.Object(aName, aParent);
		AnimationClip lClip = Build.Clip("Tutorial_Hint", 2f);
		// The pauses fall at 0.1, 0.6, 1.1 and 1.6 s of the 2 s clip: one per step, matching
		// Highlight0..3.
		for (int i = 0; i < 4; i++)
		{
			Build.Event(lClip, 0.1f + 0.5f * i, "PauseAnimation");
		}
		Build.AddClip(lObject, lClip).playAutomatically = true;
		Build.AddClip(lObject, Build.Clip("Tutorial_Hint_End", 0.5f));
		return lObject;
	}

	static List<ParticleSystem> Highlights(GameObject aHint)
	{
		List<ParticleSystem> lSystems = new List<ParticleSystem>();
		for (int i = 0; i < 4; i++)
		{
			// The index in the name is the step whose place the particle marks.
			lSystems.Add(Build.Child<ParticleSystem>(aHint, "Highlight" + i));
		}
		return lSystems;
	}
}
