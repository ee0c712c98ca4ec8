// Host (example/): the world-map scenes, made in code as the Unity editor would have saved them:
// "WorldMap_2D" (the map, its camera and the WorldController), "Sounds" (the MusicManager) and
// "World1".."World7" (each world's level select). Blank placeholder art: sprites and labels hold names and texts only.
using System.Collections.Generic;
using UnityEngine;

public static class WorldScenes
{
	// The level layout, the same as DatabasePrefs.txt: 7 worlds of 10 levels; WorldN holds Level(10N-9)..Level(10N).
	public const int WorldCount = 7;
	public const int LevelsPerWorld = 10;

	// Distance between two worlds on the map (world units).
	private const float WorldSpacing = 400f;

	public static int FirstLevelOfWorld(int aWorld)
	{
		// World 1 starts at level 1 and world 3 at level 21. aWorld is not range-checked.
		return (aWorld - 1) * LevelsPerWorld + 1;
	}

	// "WorldMap_2D": one root kept across level loads (WorldRoot) holding the map camera, the background camera and
	// the map itself ("WorldMap": WorldController, the world buttons World1..World7 with their clouds, decor).
	// WorldController switches "WorldMap" off while a world's level select shows, so the cameras sit beside it.
	public static void BuildWorldMap()
	{
		GameObject lRoot = Build.Object("WorldMap_2D", null);
		lRoot.AddComponent<WorldRoot>();

		// The map camera: untagged, because Camera.main is the level's camera (GameStartup, ChainManager,
		// WinCondition); the map code finds this one by name (GUI_PM_Button_Real, GUI_Coming_Soon_Button).
		GameObject lCameraObject = Build.Inactive("WorldMap_Camera", lRoot);
		lCameraObject.AddComponent<Camera>();
		CameraController lCameraController = lCameraObject.AddComponent<CameraController>();
		SetupCameraController(lCameraController);
		lCameraObject.SetActive(true);

		// The background camera found by name (StartScreen) and by its SplineController (GUICameraFollow).
		Camera lBackgroundCamera = Build.Camera("Camera_Background", lRoot, new Vector3(0f, 0f, -1200f), false);
		SplineController lSpline = lBackgroundCamera.gameObject.AddComponent<SplineController>();
		lSpline.mySplineRoot = Build.Object("Camera_Path", lRoot);
		for (int i = 0; i < 4; i++)
		{
			// The nodes sit at x = -600, -200, 200 and 600, at the background camera's depth of
			// -1200.
			Build.Object("Node" + i, lSpline.mySplineRoot, new Vector3((i - 1.5f) * WorldSpacing, 0f, -1200f));
		}

		// The map, saved with its scripts switched off until every inspector value is set (as a scene loads).
		GameObject lMap = Build.Inactive("WorldMap", lRoot);
		Build.Sprite(lMap, "Map_Background", "WorldMap_Background");

		List<GameObject> lWorlds = new List<GameObject>();
		List<GameObject> lMarkers = new List<GameObject>();
		List<GameObject> lWorldRoots = new List<GameObject>();
		for (int i = 1; i <= WorldCount; i++)
		{
			GameObject lWorld = BuildMapWorld(lMap, i);
			lWorlds.Add(lWorld);
			lMarkers.Add(Build.Find(lWorld, "Marker"));
			// The world roots live in the scenes World1..World7: WorldController gets them once they have loaded.
			lWorldRoots.Add(null);
		}

		// A world that does not exist yet: it only forwards drags to the map camera.
		GameObject lComingSoon = Build.Object("ComingSoon", lMap, new Vector3((WorldCount + 1 - 4) * WorldSpacing, 0f, 0f));
		Build.Collider(lComingSoon, new Vector3(300f, 300f, 1f));
		Build.Sprite(lComingSoon, "Clouds", "WorldMap_Clouds");
		Build.Label(lComingSoon, "Label", "Coming soon");
		lComingSoon.AddComponent<GUI_Coming_Soon_Button>();

		// Two map characters: a slow one with five idles and two costumes wakes first, then one with four idles and a hat.
		BuildMapCharacter(lMap, "Map_Character2", 0.5f * WorldSpacing, new float[] { 20f, 20f, 20f, 20f, 20f }, "Hat", "Scarf");
		BuildMapCharacter(lMap, "Map_Character", -1.5f * WorldSpacing, new float[] { 2f, 3f, 2f, 3f }, "Hat");
		RewardScreens.DailyManager(lRoot);
		MenuScenes.FitMap(lRoot);

		// Clouds in front of the map that follow the background camera.
		GameObject lFrontClouds = Build.Object("Map_FrontClouds", lMap);
		Build.Sprite(lFrontClouds, "Clouds", "WorldMap_FrontClouds");
		lFrontClouds.AddComponent<GUICameraFollow>();

		WorldController lController = lMap.AddComponent<WorldController>();
		lController.myGUIWorlds = lWorlds;
		lController.myWorldMarkers = lMarkers;
		lController.myWorldRoots = lWorldRoots;
		lController.myCameraController = lCameraController;

		lMap.SetActive(true);
	}

	// One world on the map: the button "WorldN" (GUI_PM_Button_Real: PM_GO_TO_WORLD with the world number) and the
	// children WorldController switches: "Locked", "Unlocked", "GUI_Clouds" (its "GUI_Clouds_End" clip ends with
	// PM_UNLOCKED_WORLD_ANIMATION_COMPLETE), "Complete", "Collider" (where the camera zooms to) and "Marker".
	private static GameObject BuildMapWorld(GameObject aMap, int aWorld)
	{
		// World 4 sits at the map's centre.
		GameObject lWorld = Build.Object("World" + aWorld, aMap, new Vector3((aWorld - 4) * WorldSpacing, 0f, 0f));
		Build.Collider(lWorld, new Vector3(300f, 300f, 1f));
		Build.Label(lWorld, "Name", "World " + aWorld);

		// Saved as an unlocked world; WorldController.SetupGUIWorlds switches them for each world's state, except for
		// a world it finds newly unlocked, which keeps this look until the clouds' animation.
		Build.Sprite(lWorld, "Locked", "WorldMap_Locked").gameObject.SetActive(false);
		Build.Sprite(lWorld, "Unlocked", "WorldMap_World" + aWorld);
		Build.Sprite(lWorld, "Complete", "WorldMap_World" + aWorld + "_Complete").gameObject.SetActive(false);

		UISprite lClouds = Build.Sprite(lWorld, "GUI_Clouds", "WorldMap_Clouds");
		AnimationClip lCloudsEnd = Build.Clip("GUI_Clouds_End", 1.5f);
		// The event sits at 1.5 s, the clip's very end, so the unlock message goes out only after
		// the whole animation.
		Build.Event(lCloudsEnd, 1.5f, "SendEvent", (int)PMMessageType.PM_UNLOCKED_WORLD_ANIMATION_COMPLETE);
		Build.AddClip(lClouds.gameObject, lCloudsEnd);
		lClouds.gameObject.AddComponent<AnimationPMEvent>();
		lClouds.gameObject.SetActive(false);

		Build.Object("Collider", lWorld);
		Build.Sprite(lWorld, "Marker", "WorldMap_Marker").gameObject.SetActive(false);

		GUI_PM_Button_Real lButton = lWorld.AddComponent<GUI_PM_Button_Real>();
		lButton.myEventMessage = PMMessageType.PM_GO_TO_WORLD;
		// PM_GO_TO_WORLD carries the world number, 1..7, as myData.
		lButton.myData = aWorld;
		lButton.myUseCameraController = true;

		if (aWorld == 1)
		{
			// Navigation tutorial, step 1 -> 2: the finger on the first world.
			GameObject lFingerRoot = BuildFinger(lWorld, "FingerTutorial");
			WorldMapFingerTutorial lTutorial = lWorld.AddComponent<WorldMapFingerTutorial>();
			lTutorial.myFingerRoot = lFingerRoot;
		}
		return lWorld;
	}

	// A tutorial finger: aName holds TutorialFinger, its child "Finger" the sprite it fades and scales.
	private static GameObject BuildFinger(GameObject aParent, string aName)
	{
		GameObject lRoot = Build.Object(aName, aParent);
		UISprite lFinger = Build.Sprite(lRoot, "Finger", "Tutorial_Finger");
		TutorialFinger lTutorialFinger = lRoot.AddComponent<TutorialFinger>();
		lTutorialFinger.myFinger = lFinger.transform;
		lTutorialFinger.myFingerSprite = lFinger;
		return lRoot;
	}

	// A map character (AnimationFunk): idles at random and now and then switches a costume; the switch clip's
	// event SwitchProps puts on the props of one costume (copies of the hidden templates, scaled in by PropScaler) or
	// takes them off. One idle clip of each length in aIdleLengths; one costume of one prop per name in aProps.
	private static void BuildMapCharacter(GameObject aMap, string aName, float aX, float[] aIdleLengths, params string[] aProps)
	{
		GameObject lCharacter = Build.Object(aName, aMap, new Vector3(aX, -250f, 0f));
		UISprite lBody = Build.Sprite(lCharacter, "Body", "WorldMap_Character");
		GameObject lHead = Build.Object("Head", lBody.gameObject, new Vector3(0f, 80f, 0f));

		Animation lAnimation = lCharacter.AddComponent<Animation>();
		lAnimation.playAutomatically = false;

		AnimationFunk lFunk = lCharacter.AddComponent<AnimationFunk>();
		// Looping clips: AnimationFunk moves on when a state's time passes the clip's length.
		lFunk.myStart = Build.List(LoopClip("Character_Start", 1f));
		// More idles than AnimationFunk's minimum (3): it picks them from its own bag, not from Unity's Random, so the
		// map that stays loaded under a level leaves a seeded run (`seed N`) repeatable.
		lFunk.myIdle = new List<AnimationClip>();
		for (int i = 0; i < aIdleLengths.Length; i++)
		{
			lFunk.myIdle.Add(LoopClip("Character_Idle_" + (i + 1), aIdleLengths[i]));
		}
		lFunk.myEnd = Build.List(Build.Clip("Character_End", 1f));
		// The switch event fires halfway through the 1 s loop.
		lFunk.myCostumeSwitcher = Build.Event(LoopClip("Character_Costume_Switch", 1f), 0.5f, "SwitchProps");

		lFunk.myCostumeObjects = new List<CostumeList>();
		foreach (string lName in aProps)
		{
			// The prop's prefab.
			GameObject lProp = Build.Inactive("Prop_" + lName, null);
			Build.Sprite(lProp, "Sprite", "WorldMap_Character_" + lName);
			Host.MakePrefab(lProp);

			CostumeClass lCostumeProp = new CostumeClass();
			// Every prop goes on the head, which sits 80 above the body.
			lCostumeProp.myTransformation = lHead.transform;
			lCostumeProp.myProp = lProp;
			CostumeList lCostume = new CostumeList();
			lCostume.myList = Build.List(lCostumeProp);
			lFunk.myCostumeObjects.Add(lCostume);
		}
	}

	private static AnimationClip LoopClip(string aName, float aLength)
	{
		AnimationClip lClip = Build.Clip(aName, aLength);
		lClip.wrapMode = WrapMode.Loop;
		return lClip;
	}

	// The map camera's distances fit the map's units: zoom 1 (a world) stands 500 in front of it, the default zoom
	// 1000; panning stays over the worlds.
	private static void SetupCameraController(CameraController aController)
	{
		// The start z is -500 × 2 = -1000.
		aController.myZoomDistance = 500f;
		aController.myDefaultZoom = 2f;
		// The pan x runs from world 1 (-1200) to ComingSoon (1600), and y runs 400 either way. The
		// camera starts over world 1.
		aController.myPanMin = new Vector2(-3f * WorldSpacing, -WorldSpacing);
		aController.myPanMax = new Vector2(4f * WorldSpacing, WorldSpacing);
		aController.transform.position = new Vector3(-3f * WorldSpacing, 0f, -aController.myZoomDistance * aController.myDefaultZoom);
	}

	// "Sounds": the MusicManager (it keeps itself across level loads) with the menu music, the level music and its
	// two layers, and one sound effect per AudioType, each on an object named after it. Placeholder clips.
	public static void BuildSounds()
	{
		// Built inactive so MusicManager wakes with its sources set.
		GameObject lRoot = Build.Inactive("Sounds", null);
		MusicManager lManager = lRoot.AddComponent<MusicManager>();
		lManager.myMenuMusic = Source(lRoot, "Music_Menu", 120f, true);
		lManager.myInGameMusic = Source(lRoot, "Music_InGame", 120f, true);
		lManager.myInGameMusicLayers = Build.List(Source(lRoot, "Music_InGame_Layer1", 120f, true), Source(lRoot, "Music_InGame_Layer2", 120f, true));

		GameObject lEffects = Build.Object("Sound_Effects", lRoot);
		List<AudioSource> lSounds = new List<AudioSource>();
		// GetNames lists the names in order of their values, so mySounds follows the AudioType
		// values.
		foreach (string lName in System.Enum.GetNames(typeof(AudioType)))
		{
			lSounds.Add(Source(lEffects, lName, 0.5f, false));
		}
		lManager.mySounds = lSounds;
		lRoot.SetActive(true);
	}

	private static AudioSource Source(GameObject aParent, string aName, float aLength, bool aLoop)
	{
		AudioClip lClip = new AudioClip();
		lClip.name = aName;
		lClip.length = aLength;
		AudioSource lSource = Build.Child<AudioSource>(aParent, aName);
		lSource.clip = lClip;
		lSource.loop = aLoop;
		lSource.playOnAwake = false;
		return lSource;
	}

	// "WorldN": the world root (WorldRoot, kept across level loads) with "GUI_LevelSelect" (LevelInfoManager, the
	// level icons "LevelK" with LevelInfo, the progress marker) and the world dots. The root switches itself off
	// once loaded (DisableOnAwake); WorldController switches it on when the camera has zoomed into the world.
	public static void BuildWorld(int aWorld)
	{
		GameObject lRoot = Build.Object("World" + aWorld, null);
		lRoot.AddComponent<WorldRoot>();
		Build.Sprite(lRoot, "Background", "LevelSelect_Background_World" + aWorld);
		Build.Label(lRoot, "Title", "World " + aWorld);

		GameObject lSelect = Build.Object("GUI_LevelSelect", lRoot);
		int lFirst = FirstLevelOfWorld(aWorld);
		List<GameObject> lLevels = new List<GameObject>();
		for (int i = 0; i < LevelsPerWorld; i++)
		{
			// The icons form a 5 × 2 grid: x = -400..400 in steps of 200, y = 150 for the first
			// five and -150 for the rest.
			Vector3 lPosition = new Vector3(-400f + 200f * (i % 5), 150f - 300f * (i / 5), 0f);
			lLevels.Add(BuildLevelIcon(lSelect, lFirst + i, lPosition));
		}
		// LevelInfo.Awake links to the next icon found by name ("Level" + (id + 1)) and takes its LevelInfo,
		// so the icons' scripts wake from the last to the first.
		for (int i = lLevels.Count - 1; i >= 0; i--)
		{
			lLevels[i].AddComponent<LevelInfo>();
		}

		UISprite lMarker = Build.Sprite(lSelect, "LevelSelectMarker", "LevelSelect_Marker");
		Build.Animation(lSelect, 0.3f, "Anim_GUI_Level_Select_MoveOut");

		// LevelInfoManager reads its marker in Awake, after the icons have woken.
		lSelect.SetActive(false);
		// A component added to an active object wakes at once. Switching the object off first
		// delays Awake until myLevelSelectMarker is set.
		LevelInfoManager lManager = lSelect.AddComponent<LevelInfoManager>();
		lManager.myLevelSelectMarker = lMarker.gameObject;
		lSelect.SetActive(true);

		BuildWorldDots(lRoot, aWorld);
		MenuScenes.BuildWorld(lSelect);

		if (aWorld == 1)
		{
			BuildLevelSelectTutorial(lRoot, lLevels[1]);
		}

		// Added last, once every child is built, so the whole world is saved before it switches
		// itself off.
		lRoot.AddComponent<DisableOnAwake>();
	}

	// A level icon "LevelK" with the children LevelInfo looks up: "star1".."star3", "LevelID_Label", "Lock",
	// "GUI_Levelselect_Chest" (amulet levels) and "Sprite (StarFrame)"; its SphereCollider takes the tap.
	private static GameObject BuildLevelIcon(GameObject aSelect, int aLevel, Vector3 aPosition)
	{
		GameObject lLevel = Build.Object("Level" + aLevel, aSelect, aPosition);
		SphereCollider lCollider = lLevel.AddComponent<SphereCollider>();
		lCollider.radius = 80f;
		Build.Sprite(lLevel, "Sprite (Background)", "LevelSelect_Button");
		Build.Sprite(lLevel, "Sprite (StarFrame)", "LevelSelect_StarFrame");
		for (int i = 1; i <= 3; i++)
		{
			Build.Sprite(lLevel, "star" + i, "LevelSelect_Star");
		}
		Build.Label(lLevel, "LevelID_Label", "");
		Build.Sprite(lLevel, "Lock", "LevelSelect_Lock");
		Build.Sprite(lLevel, "GUI_Levelselect_Chest", "LevelSelect_Chest");
		// The picture of a Facebook friend who is at this level (hidden without a Facebook session).
		UITexture lFriend = Build.Child<UITexture>(lLevel, "FacebookFriend");
		lLevel.AddComponent<Facebook_LevelSelect_GetProfilePic>().mySlots = new UITexture[] { lFriend };
		return lLevel;
	}

	// LevelDots: one dot per world, the current world's dot checked.
	private static void BuildWorldDots(GameObject aRoot, int aWorld)
	{
		// Built inactive so LevelDots wakes with myWorldIndex set. The dots sit at x = -120..120,
		// 40 apart.
		GameObject lDots = Build.Inactive("GUI_WorldDots", aRoot);
		lDots.transform.localPosition = new Vector3(0f, -450f, 0f);
		for (int i = 1; i <= WorldCount; i++)
		{
			Build.Sprite(lDots, "Dot" + i, "Shop_Dot_UnChecked").transform.localPosition = new Vector3((i - 4) * 40f, 0f, 0f);
		}
		LevelDots lLevelDots = lDots.AddComponent<LevelDots>();
		lLevelDots.myWorldIndex = aWorld;
		lDots.SetActive(true);
	}

	// Navigation tutorial, step 2 -> 3 (LevelSelectFingerTutorial): a tap-catcher over the level select with a text
	// and a finger on the level to play after the intro (Level2), whose collider it holds back until tapped.
	private static void BuildLevelSelectTutorial(GameObject aRoot, GameObject aLevel)
	{
		GameObject lTutorial = Build.Inactive("GUI_LevelSelect_Tutorial", aRoot);
		Build.Collider(lTutorial, new Vector3(960f, 640f, 1f));
		GameObject lText = Build.Object("TutorialText", lTutorial, new Vector3(0f, 250f, 0f));
		Build.Label(lText, "Label", "Tap the level to play it");
		GameObject lFinger = BuildFinger(lTutorial, "FingerTutorial");
		// The finger takes the icon's world position, not its local one.
		lFinger.transform.position = aLevel.transform.position;

		LevelSelectFingerTutorial lScript = lTutorial.AddComponent<LevelSelectFingerTutorial>();
		lScript.myFingerRoot = lFinger;
		lScript.myTutorialRoot = lText;
		lScript.myLevelCollider = aLevel.GetComponent<SphereCollider>();
		lTutorial.SetActive(true);
	}
}
