/*
 * Each time it is enabled, fills myDesc by replacing _COUNT_ in myDescString with the stored
 * PLAY_MORE_TIME value.
 */
using UnityEngine;
public class ExtraTimeShowScreen : MonoBehaviour {
	
	public string myDescString = "Get _COUNT_ seconds that you can use right away!";

	public UILabel myDesc;
	
	void OnEnable () {
		myDesc.text = myDescString.Replace("_COUNT_", PlayerPrefs.GetInt("PLAY_MORE_TIME").ToString());
	}


}
