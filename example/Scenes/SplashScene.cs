// Host (example/): the first scene, "GUI_SPLASH": the object that boots the game (MainAppInit and the managers kept
// across scenes), the particle pool with its prefabs, and the two splash logos that load "GUI_Main" between them.
using System.Collections.Generic;
using UnityEngine;

public static class SplashScene
{
	// Pooled particle prefabs, at the indexes the game passes to ParticleSystemFactory (see Particles_Prefabs.cs);
	// null = an unused index (an empty prefab keeps the list's indexes).
	static readonly string[] ourParticleNames =
	{
		"Particle_ShapeCube", "Particle_ShapeHexagon", "Particle_ShapeSphere", "Particle_ShapeTriangle", "Particle_ShapeRock",
		"Particle_ClusterTrail", "Particle_TileRemoved", "Particle_DailyRewardChecked", "Particle_Go", "Particle_TezlaTrigger",
		"Particle_TezlaExecution", "Particle_ClusterTrail4", "Particle_LevelUnlock", "Particle_BestScore", "Particle_ColorPick",
		"Particle_BombBlast", "Particle_ExplosiveBlast", "Particle_MysteryBox", "Particle_HappyMysteryBox", "Particle_Star",
		"Particle_StarLevelComplete", null, null, null, null,
		"Particle_LevelUpChest", null, null, null, "Particle_Score",
		"Particle_Wow", "Particle_PowerUpCount"
	};

	public static void Create()
	{
		BuildMainAppInit();
		BuildParticleSystemFactory();
		BuildSplash();
	}

	// MainAppInit.Awake sets up RootSingleton with the references of this object; it stays for the whole run.
	static void BuildMainAppInit()
	{
		GameObject lObject = Build.Inactive("MainAppInit", null);
		MainAppInit lInit = lObject.AddComponent<MainAppInit>();
		lObject.AddComponent<FlurryHelper>();
		lObject.AddComponent<iOSRateOurGameManager>();
		GlobalLevelInfoManager lGlobalLevelInfoManager = lObject.AddComponent<GlobalLevelInfoManager>();
		LevelInfoSave lLevelInfoSave = lObject.AddComponent<LevelInfoSave>();
		// The achievement counters register themselves in RootSingleton and stay for the whole run.
		lObject.AddComponent<AchiementsManager>();

		// The font of the "no internet connection" text (a prefab in the project).
		UIFont lFont = Build.Object("Font", lObject).AddComponent<UIFont>();

		lInit.myCurrentLevelInfo = lLevelInfoSave;
		lInit.myGlobalLevelinfoManager = lGlobalLevelInfoManager;
		lInit.myFont = lFont;
		lInit.myFrameRate = 30;
		lObject.SetActive(true);
	}

	static void BuildParticleSystemFactory()
	{
		GameObject lObject = Build.Inactive("ParticleSystemFactory", null);
		ParticleSystemFactory lFactory = lObject.AddComponent<ParticleSystemFactory>();

		// Prefabs are assets, not scene objects (Host.MakePrefab); the pool makes the copies.
		List<GameObject> lSystems = new List<GameObject>();
		List<int> lCounts = new List<int>();
		for (int i = 0; i < ourParticleNames.Length; i++)
		{
			GameObject lPrefab = Build.Inactive(ourParticleNames[i] ?? "Particle_Unused" + i, null);
			lPrefab.AddComponent<ParticleSystem>();
			Host.MakePrefab(lPrefab);
			lSystems.Add(lPrefab);
			lCounts.Add(ourParticleNames[i] == null ? 1 : (i <= 4 || i == 29 ? 10 : 3));
		}
		MenuScenes.FitEffects(lSystems);
		lFactory.myParticleSystems = lSystems;
		lFactory.myNrOfSystemsToInitialize = lCounts;
		lObject.SetActive(true);
	}

	// Splash fades the first logo out, loads "GUI_Main" additively, shows the second logo, fades, then removes
	// itself and its camera.
	static void BuildSplash()
	{
		Camera lCamera = Build.Camera("Splash_Camera", null, new Vector3(0f, 0f, -10f), false);

		GameObject lObject = Build.Inactive("Splash", lCamera.gameObject);
		UISprite lBG = Build.Sprite(lObject, "BG", "SPLASH_Background");
		UISprite lSplash1 = Build.Sprite(lObject, "Splash1", "SPLASH_Logo_Publisher");
		lSplash1.gameObject.AddComponent<ScaleSplash>();
		UISprite lSplash2 = Build.Sprite(lObject, "Splash2", "SPLASH_Logo_Studio");
		lSplash2.gameObject.AddComponent<ScaleSplash>();
		UISprite lFade = Build.Sprite(lObject, "Fade", "SPLASH_Black");

		Splash lSplash = lObject.AddComponent<Splash>();
		lSplash.myCamera = lCamera.gameObject;
		lSplash.myBG = lBG.gameObject;
		lSplash.myFadeBG = lFade;
		lSplash.mySplashes = new UIWidget[] { lSplash1, lSplash2 };
		lObject.SetActive(true);
	}
}
