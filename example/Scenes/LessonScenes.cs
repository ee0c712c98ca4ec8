// Host (example/): the in-level lessons (T6) as the level scenes hold them, with blank placeholder art. The key lesson
// (KeySpawner) on Level3, the first level with keys; the mystery box lesson (MysteryTutorial) on Level4, the first
// level with rocks (its panel tells of the box's rocks). Each script starts the level itself (WinCondition,
// StartGameFromTutorial), at once when its lesson was done before.
using UnityEngine;

public static class LessonScenes
{
	public static void Adapt(int aLevel, GameObject aLevelRoot)
	{
		if (aLevel == 3)
		{
			KeyLesson(aLevelRoot);
		}
		else if (aLevel == 4)
		{
			MysteryLesson(aLevelRoot);
		}
	}

	// The level waits for the lesson: no level name, no score (StartGameFromTutorial starts both).
	static void Wait(GameObject aStartup)
	{
		WinCondition lWinCondition = aStartup.GetComponent<WinCondition>();
		lWinCondition.enabled = false;
		lWinCondition.myStopWinCondition = true;
		aStartup.GetComponent<ShapeContainer>().myDontShowLevelName = true;
	}

	// The lesson's text and the clip that moves it off the screen when the lesson ends.
	static GameObject Screen(GameObject aRoot, string aText)
	{
		GameObject lScreen = Build.Object("TutorialScreen", aRoot, new Vector3(0f, 300f, 0f));
		Build.Label(lScreen, "Text", aText);
		TutorialScenes.EndClip(lScreen, 300f, 1300f);
		return lScreen;
	}

	// Shapes of the lesson in the middle row from aX on: a key (or a mystery box) first, then two of its colour.
	static void Row(GameObject aParent, int aX, string aFirst, string aIcon)
	{
		for (int i = 0; i < 3; i++)
		{
			GameObject lPiece = LevelScene.Placed(aParent, 0, false);
			lPiece.transform.position = new Vector3(aX + i, 0f, 0f);
			if (i == 0)
			{
				lPiece.name = aFirst;
				Build.Sprite(lPiece, "Icon", aIcon);
			}
		}
	}

	// KeySpawner takes the lesson's chains itself (the level's ChainManager and WinCondition wait, switched off).
	static void KeyLesson(GameObject aLevelRoot)
	{
		GameObject lStartup = Build.Find(aLevelRoot, "GameStartup");
		Wait(lStartup);
		lStartup.GetComponent<ChainManager>().enabled = false;

		GameObject lRoot = Build.Object("KeyTutorial", aLevelRoot);
		GameObject lLine = Build.LinePrefab("KeyChainLine");
		GameObject lShapes = Build.Object("KeyShapes", lRoot);
		Row(lShapes, -1, "Key", "GAME_Key");
		lShapes.transform.GetChild(0).GetComponent<GameShape>().myIsKey = true;

		GameObject lSpawnerObject = Build.Inactive("KeySpawner", lRoot);
		KeySpawner lSpawner = lSpawnerObject.AddComponent<KeySpawner>();
		lSpawner.myCamera = Build.Find(aLevelRoot, "Main Camera").GetComponent<Camera>();
		lSpawner.myLineRenderer = lLine;
		lSpawner.myTutorialScreen = Screen(lRoot, "Chain a key with its colour: keys open the next stage");
		lSpawner.myStartup = lStartup;
		lSpawnerObject.SetActive(true);
	}

	// MysteryTutorial: a panel moves in over a row (its "Wave") that the level's ChainManager chains; once a shape of
	// the row is gone, the panel moves out and the level starts.
	static void MysteryLesson(GameObject aLevelRoot)
	{
		GameObject lStartup = Build.Find(aLevelRoot, "GameStartup");
		Wait(lStartup);

		GameObject lRoot = Build.Inactive("MysteryTutorial", aLevelRoot);
		GameObject lStones = Build.Inactive("Stones", lRoot);
		GameObject lPanel = Build.Object("StonesPanel", lStones, new Vector3(0f, 1300f, 0f));
		Build.Label(lPanel, "Text", "A mystery box holds a booster, or rocks that only boosters break. Chain it!");
		TweenPosition lTween = lPanel.AddComponent<TweenPosition>();
		lTween.from = lPanel.transform.localPosition;
		lTween.to = new Vector3(0f, 300f, 0f);
		lTween.duration = 0.5f;
		Row(Build.Object("Wave", lStones), -1, "MysteryBox", "POWER_MysteryBox");

		MysteryTutorial lTutorial = lRoot.AddComponent<MysteryTutorial>();
		lTutorial.myStonesRoot = lStones;
		lTutorial.myStonesPanelTween = lTween;
		lTutorial.myStartup = lStartup;
		lRoot.SetActive(true);
	}
}
