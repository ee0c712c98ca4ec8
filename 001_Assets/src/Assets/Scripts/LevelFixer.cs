/*
 * Loads WorldMap_2D and Sounds, then World1 to World4, then World5 to World7 additively, each wave
 * starting only after the previous one finishes, at high background loading priority.
 * StartLoadScenes starts the coroutine; at the end the priority returns to normal, isDone is set
 * and the lightmap data is stored.
 */
using UnityEngine;
using System.Collections;

public class LevelFixer : MonoBehaviour {

	public bool isDone=false;

	public void StartLoadScenes()
	{
		StartCoroutine("FixerLevel");
	}

	private IEnumerator FixerLevel()
	{
		Application.backgroundLoadingPriority = ThreadPriority.High;
		AsyncOperation async = Application.LoadLevelAdditiveAsync ("WorldMap_2D");
		AsyncOperation async8 = Application.LoadLevelAdditiveAsync ("Sounds");
		// Only the yield is the loop body; the next wave's loads start once both operations report
		// done.
		while(!async.isDone || !async8.isDone)
			yield return 0;
			async = Application.LoadLevelAdditiveAsync ("World1");
			AsyncOperation async2 = Application.LoadLevelAdditiveAsync ("World2");
			AsyncOperation async3 = Application.LoadLevelAdditiveAsync ("World3");
			AsyncOperation async4 = Application.LoadLevelAdditiveAsync ("World4");
		while(!async.isDone || !async2.isDone || !async3.isDone || !async4.isDone)
			yield return 0;
			AsyncOperation async5 = Application.LoadLevelAdditiveAsync ("World5");
			AsyncOperation async6 = Application.LoadLevelAdditiveAsync ("World6");
			AsyncOperation async7 = Application.LoadLevelAdditiveAsync ("World7");
		while(!async5.isDone || !async6.isDone || !async7.isDone)
			yield return 0;

		Application.backgroundLoadingPriority = ThreadPriority.Normal;
		isDone=true;

		LightMapDataPreserver.GetInstance().StoreCurrentLightmapData();
		yield break;
	}
}
