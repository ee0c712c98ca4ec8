/*
 * Hides its object on enable and every frame while a valid Facebook session exists; when the bonus
 * pref is 1 it also hides the star and swaps the label text.
 */
using UnityEngine;

public class DontShowIfFBActive : MonoBehaviour 
{
	public GameObject myStar;
	public UILabel myLabel;
	
	void OnEnable()
	{
		if(PlayerPrefs.GetInt("FB_Bonus") == 1)
		{
			myStar.active = false;
			myLabel.text = Localization.instance.Get("LoginToCompeteWithFriends");
		}

		if(RootSingleton.GetInstance().IsFBSessionValid == true)
		{
			gameObject.SetActiveRecursively(false);
		}
	}

	private void Update()
	{
		if(RootSingleton.GetInstance().IsFBSessionValid == true)
		{
			gameObject.SetActiveRecursively(false);
		}
	}
}
