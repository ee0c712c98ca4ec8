/*
 * Startup component. It loads saved preferences, fixes the frame rate and physics step, and keeps
 * itself alive across scene loads. It then creates RootSingleton, hands it the references and
 * components from this object, and creates the lightmap preserver. After each level load it lets
 * that preserver restore lightmaps.
 */
using UnityEngine;

public class MainAppInit : MonoBehaviour
{
	public LevelInfoSave myCurrentLevelInfo;
	public GlobalLevelInfoManager myGlobalLevelinfoManager;
	public UIFont myFont;
	public int myFrameRate = 30;
	public bool myLoadBackground = true;

    void Awake()
    {
		// Runs first, so preferences are loaded before anything below reads them.
		DatabasePrefs.Load();
		Application.targetFrameRate = myFrameRate;
		Time.fixedDeltaTime = 0.044444446f;

		DontDestroyOnLoad(this);
		
		// Create must come before every GetInstance call that follows.
		RootSingleton.Create();
		RootSingleton.GetInstance().Init(100, 100);

		RootSingleton.GetInstance().myMainAppInit = gameObject;
		// Both components are looked up on this same GameObject; GetComponent yields null for one
		// that is not attached.
		RootSingleton.GetInstance().RateOurGameManager = gameObject.GetComponent<iOSRateOurGameManager>();
		RootSingleton.GetInstance().GlobalLevelInfoManager = myGlobalLevelinfoManager;
		RootSingleton.GetInstance().CurrentLevelInfo = myCurrentLevelInfo;
		RootSingleton.GetInstance().FlurryHelper = gameObject.GetComponent<FlurryHelper>();
		RootSingleton.GetInstance().myFont = myFont;

		// create lightmap data preserver and not destroy it when changing levels
		ScriptableObject.CreateInstance(typeof(LightMapDataPreserver).Name);
	}

	void OnLevelWasLoaded(int level)
	{
		// GetInstance returns null until a preserver has enabled, and Unity's object-to-bool
		// conversion skips the call in that case.
		if (LightMapDataPreserver.GetInstance())
		{
			LightMapDataPreserver.GetInstance().SetupLightMapData();
		}
	}
}
