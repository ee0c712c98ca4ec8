// Host (example/): what Unity's scene files are here. Application.LoadLevel* asks for a scene by name; its objects
// are built in code with the inspector values the game's scripts need, with blank placeholder art.
using UnityEngine;

public static class SceneBuilder
{
	public static void Build(string aName)
	{
		switch (aName)
		{
			case "GUI_SPLASH":
				SplashScene.Create();
				break;
			case "GUI_Main":
				MainScene.Create();
				break;
			case "WorldMap_2D":
				WorldScenes.BuildWorldMap();
				MoveBehindLevels(aName);
				break;
			case "Sounds":
				WorldScenes.BuildSounds();
				break;
			case "World1":
			case "World2":
			case "World3":
			case "World4":
			case "World5":
			case "World6":
			case "World7":
				WorldScenes.BuildWorld(int.Parse(aName.Substring(5)));
				MoveBehindLevels(aName);
				break;
			case "InGameGui":
				InGameGui.Create();
				break;
			case "ChainTutorial_1":
			case "ChainTutorial_2":
			case "ChainTutorial_3":
			case "ChainTutorial_4":
				TutorialScenes.ChainTutorial(int.Parse(aName.Substring(14)));
				break;
			case "DestoryScene":
				// An empty scene: loading it unloads a paused level.
				break;
			default:
				int lLevel;
				if (aName.StartsWith("Level") && int.TryParse(aName.Substring(5), out lLevel) && lLevel >= 1 && lLevel <= WorldScenes.WorldCount * WorldScenes.LevelsPerWorld)
				{
					LevelScene.Create(lLevel);
					break;
				}
				Debug.Log("Scene not built: " + aName);
				break;
		}
	}

	// The map and the world GUIs stay loaded while a level plays; they sit this far along the view (z) so that the
	// level's board around the origin does not meet their colliders (touch rays, the spawner's overlap test).
	const float GuiDepth = 5000f;

	static void MoveBehindLevels(string aRootName)
	{
		foreach (GameObject lObject in new System.Collections.Generic.List<GameObject>(Host.AllObjects))
		{
			if (lObject.transform.parent == null && lObject.name == aRootName)
			{
				lObject.transform.position += new Vector3(0f, 0f, GuiDepth);
			}
		}
	}
}
