// Host (example/): the scenes "Level1".."Level70", made in code as the Unity editor would have saved them, with blank
// placeholder art. One builder for every level: the GameStartup object with its managers, Stage1..n, the ShapeGrids
// that fill the 7 x 7 board, the spawner and the designer's special pieces of the bottom row. What varies by level is
// a small rule (Special): key stages, rocks, shapes that change on a timer, the colour laser. Star scores, times and
// tips come from DatabasePrefs. A shape is one unit wide; the board's cells are x, y = -3..3.
using System.Collections.Generic;
using UnityEngine;

public static class LevelScene
{
	public const int BoardHalf = 3;
	static readonly string[] ourShapeNames = { "Cube", "Hexagon", "Sphere", "Triangle", "Rock" };
	static readonly string[] ourColours = { "Purple", "Green", "Blue", "Pink", "Grey" };

	// The special pieces of a level, from its place in its world (1..10) and its world (1..7).
	public static bool HasKeys(int aLevel) { return Place(aLevel) % 3 == 0; }
	public static bool HasRocks(int aLevel) { return Place(aLevel) % 3 == 1 && Place(aLevel) > 1; }
	public static bool HasTimerShapes(int aLevel) { return Place(aLevel) % 3 == 2 && Place(aLevel) > 2; }
	public static bool HasLaser(int aLevel) { return aLevel > 10 && Place(aLevel) % 2 == 0; }
	public static int TargetShapes(int aLevel) { return 15 + (aLevel - 1) / 2; }
	static int Place(int aLevel) { return (aLevel - 1) % 10 + 1; }

	public static void Create(int aLevel)
	{
		// Saved inactive and switched on at the end, once every inspector field is set; GameStartup wakes first.
		GameObject lRoot = Build.Inactive("Level" + aLevel, null);
		Camera lCamera = Build.Camera("Main Camera", lRoot, new Vector3(0f, 0f, -10.15f), true);
		lCamera.gameObject.AddComponent<CameraFovTween>().myFov = 40f;
		GameObject lStartup = Build.Object("GameStartup", lRoot);
		lStartup.AddComponent<GameStartup>();

		ShapeContainer lContainer = lStartup.AddComponent<ShapeContainer>();
		lContainer.myTransitionCube = TransitionCube();
		lContainer.myStartGameAnimation = StartGameAnimation();

		ShapeManager lManager = lStartup.AddComponent<ShapeManager>();
		lManager.myOpaqueMaterial = Material("Shape_Opaque");
		lManager.myTransperantMaterial = Material("Shape_Transparent");
		lManager.myCubeShape = Shape(0, false, false);
		lManager.myHexagonShape = Shape(1, false, false);
		lManager.mySphereShape = Shape(2, false, false);
		lManager.myTriangleShape = Shape(3, false, false);
		lManager.myRockShape = Shape(4, false, false);
		lManager.myCubeShape_Static = Shape(0, true, false);
		lManager.myHexagonShape_Static = Shape(1, true, false);
		lManager.mySphereShape_Static = Shape(2, true, false);
		lManager.myTriangleShape_Static = Shape(3, true, false);

		GameObject lPositions = Build.Object("ShapePositions", lRoot);
		ShapePositionManager lPositionManager = lPositions.AddComponent<ShapePositionManager>();
		lPositionManager.RowsRandom = 2 * BoardHalf + 1;
		lPositionManager.ColumnsRandom = 2 * BoardHalf + 1;
		lPositionManager.StartOffsetXRandom = BoardHalf;
		lPositionManager.RowsSequence = 2 * BoardHalf + 1;
		lPositionManager.ColumnsSequence = 2 * BoardHalf + 1;
		lPositionManager.StartOffsetXSequence = BoardHalf;
		lManager.myShapePositionManager = lPositionManager;

		WinCondition lWinCondition = lStartup.AddComponent<WinCondition>();
		PowerUpManager lPowerUps = lStartup.AddComponent<PowerUpManager>();
		PowerUpScene.Create(lManager, lPowerUps, lWinCondition);

		AwesomeManager lAwesome = lStartup.AddComponent<AwesomeManager>();
		lAwesome.myTextMesh = ScoreText("AwesomeText");
		lAwesome.myHighScoreTextMesh = ScoreText("AwesomeHighScoreText");
		lAwesome.myStrings = Build.List("Good", "Great", "Super", "Awesome", "Amazing", "Fantastic", "Incredible", "Unbelievable", "Legendary", "Godlike");

		GameObject lLine = Build.LinePrefab("ChainLine");
		lStartup.AddComponent<ChainManager>().myLineRenderer = lLine;
		lStartup.AddComponent<ShapeTransitionManager>();
		lStartup.AddComponent<FeverController>();

		// Stages: a key stage first (its keys lie in the bottom row), then the free stage of the level's target.
		List<StageWinCondition> lStages = new List<StageWinCondition>();
		if (HasKeys(aLevel))
		{
			lStages.Add(Stage(lRoot, lStages.Count + 1, WIN_CONDITION_MODE.WC_STATIC, 2, "Collect the keys"));
		}
		lStages.Add(Stage(lRoot, lStages.Count + 1, WIN_CONDITION_MODE.WC_FREE_DYNAMIC, TargetShapes(aLevel), string.Empty));

		// The grid above the bottom row, and the bottom row: a grid, or the designer's special pieces.
		Grid(lRoot, "ShapeGrid", BoardHalf, 2 * BoardHalf + 1, 2 * BoardHalf);
		if (HasKeys(aLevel) || HasRocks(aLevel) || HasTimerShapes(aLevel))
		{
			GameObject lRow = Build.Object("BottomRow", lRoot);
			for (int x = -BoardHalf; x <= BoardHalf; x++)
			{
				// Keys: a purple key at x = -3 and a pink one at x = 3, each with two shapes of its colour beside it.
				// Rocks at x = -1 and 1; shapes that change on a timer at x = -3, -1, 1, 3. The other cells fill from
				// the spawner.
				int lColour = x < 0 ? 0 : 3;
				GameObject lPiece = null;
				if (HasKeys(aLevel) && x != 0)
				{
					lPiece = Placed(lRow, lColour, false);
					if (x == -BoardHalf || x == BoardHalf)
					{
						lPiece.GetComponent<GameShape>().myIsKey = true;
						lPiece.name = "Key";
					}
				}
				else if (HasRocks(aLevel) && (x == -1 || x == 1))
				{
					lPiece = Placed(lRow, 4, false);
				}
				else if (HasTimerShapes(aLevel) && x % 2 != 0)
				{
					lPiece = Placed(lRow, (x + BoardHalf) / 2, true);
					ChangeShapeOnTime lChange = lPiece.AddComponent<ChangeShapeOnTime>();
					lChange.myDelay = 3f;
					lChange.myTimeToChange = 5f;
				}
				if (lPiece != null)
				{
					lPiece.transform.position = new Vector3(x, -BoardHalf, 0f);
				}
			}
		}
		else
		{
			Grid(lRoot, "ShapeGrid1", -BoardHalf, 2 * BoardHalf + 1, 1);
		}

		if (HasLaser(aLevel))
		{
			Laser(lRoot);
		}

		GameObject lSpawner = Build.Object("ShapeSpawner", lRoot, new Vector3(0f, -BoardHalf, 0f));
		new_ShapeSpawner lNewSpawner = lSpawner.AddComponent<new_ShapeSpawner>();
		// Spawns a second by the number of shapes on the board (49 cells), and over time.
		lNewSpawner.OnCountActive = true;
		lNewSpawner.OnCountCurve = new AnimationCurve(new Keyframe(0f, 20f), new Keyframe(40f, 12f), new Keyframe(49f, 8f));
		lNewSpawner.OverTimeCurve = new AnimationCurve(new Keyframe(0f, 4f), new Keyframe(60f, 8f));

		// Scenery behind the board that fades during X-ray.
		Renderer lScenery = Build.Quad(lRoot, "Scenery");
		lScenery.transform.position = new Vector3(0f, 0f, 2f);
		lScenery.gameObject.AddComponent<FadeOnXRay>();
		MenuScenes.FitLevel(lRoot);

		TutorialScenes.Adapt(aLevel, lRoot);
		lRoot.SetActive(true);
	}

	static Material Material(string aName)
	{
		Material lMaterial = Build.BlankMaterial();
		lMaterial.name = aName;
		return lMaterial;
	}

	// A shape prefab: mesh, material named by its colour, a sphere collider one unit wide, a rigidbody, GameShape.
	static GameObject Shape(int aType, bool aStatic, bool aPowerUp)
	{
		string lName = ourShapeNames[aType] + (aStatic ? "_Static" : "") + (aPowerUp ? "_PowerUp" : "");
		GameObject lShape = Build.Inactive(lName, null);
		Piece(lShape, aType, aStatic);
		if (aPowerUp)
		{
			lShape.AddComponent<PowerUp>();
		}
		Host.MakePrefab(lShape);
		return lShape;
	}

	internal static void Piece(GameObject aShape, int aType, bool aStatic)
	{
		Mesh lMesh = new Mesh();
		lMesh.uv = new Vector2[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(0f, 0.25f), new Vector2(1f, 0.25f) };
		aShape.AddComponent<MeshFilter>().mesh = lMesh;
		aShape.AddComponent<MeshRenderer>().sharedMaterial = Material("Shape_" + ourColours[aType]);
		aShape.AddComponent<SphereCollider>().radius = 0.5f;
		aShape.AddComponent<Rigidbody>().isKinematic = aStatic;
		GameShape lGameShape = aShape.AddComponent<GameShape>();
		lGameShape.myShapeType = (GameShape.SHAPE_TYPE)aType;
		lGameShape.myIsStatic = aStatic;
		lGameShape.myShapeValue = 1;
		lGameShape.myScoreValue = 100;
	}

	// A piece the designer placed in the scene (not pooled).
	public static GameObject Placed(GameObject aParent, int aType, bool aStatic)
	{
		GameObject lShape = Build.Object(ourShapeNames[aType] + (aStatic ? "_Static" : ""), aParent);
		Piece(lShape, aType, aStatic);
		lShape.GetComponent<GameShape>().myAddToContainerOnStart = true;
		return lShape;
	}

	static StageWinCondition Stage(GameObject aParent, int aIndex, WIN_CONDITION_MODE aMode, int aTarget, string aText)
	{
		StageWinCondition lStage = Build.Object("Stage" + aIndex, aParent).AddComponent<StageWinCondition>();
		lStage.myWinConditionMode = aMode;
		lStage.myWinConditionTargetScore = aTarget;
		lStage.myStageText = aText;
		return lStage;
	}

	// A ShapeGrid: aRows shapes across from x = -3, aColumns rows down from y = aTop.
	static void Grid(GameObject aParent, string aName, int aTop, int aRows, int aColumns)
	{
		ShapesOnLevelStart lGrid = Build.Object(aName, aParent, new Vector3(-BoardHalf, aTop, 0f)).AddComponent<ShapesOnLevelStart>();
		lGrid.Rows = aRows;
		lGrid.Columns = aColumns;
		lGrid.ShowGizmo = false;
	}

	// The colour laser: a thin trigger between the rows y = 0 and y = 1; a shape that appears across it changes colour.
	static void Laser(GameObject aParent)
	{
		GameObject lLaser = Build.Inactive("ColourLaser", aParent);
		lLaser.transform.position = new Vector3(0f, 0.5f, 0f);
		BoxCollider lCollider = Build.Collider(lLaser, new Vector3(2 * BoardHalf + 1, 0.3f, 0.1f));
		lCollider.isTrigger = true;
		Build.Animation(lLaser, 0.5f, "Anim_Switcher_ScaleDown");
		ChangeShapeTrigger lTrigger = lLaser.AddComponent<ChangeShapeTrigger>();
		lTrigger.myLeftParticleSystem = Build.Object("LeftBeam", lLaser, new Vector3(-BoardHalf - 0.5f, 0f, 0f)).AddComponent<ParticleSystem>();
		lTrigger.myRightParticleSystem = Build.Object("RightBeam", lLaser, new Vector3(BoardHalf + 0.5f, 0f, 0f)).AddComponent<ParticleSystem>();
		lLaser.SetActive(true);
	}

	// The transition cube: a trigger as high as the board that sweeps across it (shapes it touches scale away). The
	// stage clip tells when the stage change starts and is done; the end clip (win, try again) only sweeps.
	static GameObject TransitionCube()
	{
		GameObject lCube = Build.Inactive("TransitionCube", null);
		lCube.transform.position = new Vector3(-12f, 0f, 0f);
		Build.Collider(lCube, new Vector3(2f, 2 * BoardHalf + 3, 4f)).isTrigger = true;
		UILabel lLabel = Build.Label(lCube, "StageText", "");
		AnimationClip lStage = Sweep("Anim_StageTransition", 1.6f);
		Build.Event(lStage, 0.1f, "SendEvent", (int)PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED);
		Build.Event(lStage, 1.5f, "SendEvent", (int)PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE);
		Build.AddClip(lCube, lStage);
		Build.AddClip(lCube, Sweep("Anim_StageTransition 1", 1.6f));
		lCube.AddComponent<AnimationPMEvent>().myLabel = lLabel;
		Host.MakePrefab(lCube);
		return lCube;
	}

	static AnimationClip Sweep(string aName, float aLength)
	{
		AnimationClip lClip = Build.Clip(aName, aLength);
		lClip.SetCurve("", typeof(Transform), "localPosition.x", new AnimationCurve(new Keyframe(0f, -12f), new Keyframe(aLength - 0.3f, 12f)));
		return lClip;
	}

	// The level name shown at the start; its clip's event starts play (before the spawner's first second is up, so
	// that the start grids fill an empty board).
	static GameObject StartGameAnimation()
	{
		GameObject lObject = Build.Inactive("StartGameAnimation", null);
		UILabel lLabel = Build.Label(lObject, "LevelName", "");
		AnimationClip lClip = Build.Clip("GUI_StartScreenLabel", 2f);
		Build.Event(lClip, 0.8f, "SendEvent", (int)PMMessageType.PM_GAME_TRANSITION_START_GAME);
		Build.AddClip(lObject, lClip);
		Build.AddClip(lObject, Build.Clip("GUI_StartScreenLabel2", 2f));
		lObject.AddComponent<AnimationPMEvent>().myLabel = lLabel;
		Host.MakePrefab(lObject);
		return lObject;
	}

	// A score text over the board (AwesomeManager): a label that its clips show for a moment.
	static GameObject ScoreText(string aName)
	{
		GameObject lObject = Build.Inactive(aName, null);
		Build.Label(lObject, "Label", "");
		Build.Animation(lObject, 1f, "Anim_AwesomeText", "Anim_AwesomeTextRight", "Anim_AwesomeTextLeft", "Anim_AwesomeTextRight_Long", "Anim_AwesomeTextLeft_Long");
		Host.MakePrefab(lObject);
		return lObject;
	}
}
