/*
 * On a click, opens the more-games page through the SDK unless ShowPopUp.HasClicked is set.
 */
using UnityEngine;

public class MoreGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick()
	{
        if (ShowPopUp.HasClicked == false)
        {
			Yodo1SDK.Valdedor4GameCommunity.ShowMoreGamesPage();
		}
	}
}
