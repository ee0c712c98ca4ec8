/*
 * Keeps a copy of the scene lightmap array in one self-registering ScriptableObject. The copy can
 * be written back when a later scene loads without lightmaps. MainAppInit creates the instance and
 * calls SetupLightMapData after each level load.
 */
using UnityEngine;

public class LightMapDataPreserver : ScriptableObject
{
	private static LightMapDataPreserver myInstance = null;
	private LightmapData[] myCurrentLightmapData;

	void OnEnable()
	{
		DebugUtils.Assert(myInstance == null, "Lightmap preserver already created");
		if (myInstance == null)
		{
			myInstance = this;
		}
	}

	void OnDestroy()
	{
		DebugUtils.Assert(false, "Lightmap preserver destroyed, should not happen");
	}

	public static LightMapDataPreserver GetInstance()
	{
		return myInstance;
	}

	public LightmapData[] CurrentLightMapData
	{
		get { return myCurrentLightmapData; }
	}

	public void StoreCurrentLightmapData()
	{
		myCurrentLightmapData = LightmapSettings.lightmaps;
	}

	/// <summary>
	/// Does nothing until a non-empty array has been stored. After that, a scene that has lightmaps
	/// replaces the stored copy, and a scene without them gets the stored copy assigned to
	/// LightmapSettings.
	/// </summary>
	public void SetupLightMapData()
	{
		if (CurrentLightMapData != null && CurrentLightMapData.Length > 0)
		{
			if (!LightmapSettings.lightmaps.IsNullOrEmpty())
				{
				StoreCurrentLightmapData();
			}
			else
			{
				LightmapSettings.lightmaps = CurrentLightMapData;
			}
		}
	}
}
