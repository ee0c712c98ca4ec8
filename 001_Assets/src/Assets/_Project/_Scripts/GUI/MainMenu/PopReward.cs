/*
 * On enable, clears the first-time login flag, shows the stored heart reward in the login label
 * and hides the invite reward.
 */
using UnityEngine;

public class PopReward : MonoBehaviour 
{
	public GameObject myInviteReward;
	public GameObject myLoginReward;
	
	void OnEnable()
	{
		// Needs a child named RewardLabel carrying a UILabel.
		Transform rewardLabel = myLoginReward.transform.FindChild("RewardLabel");
		PlayerPrefs.SetInt("Facebook_Logged_In_FirstTime",0);	
		
		
		rewardLabel.GetComponent<UILabel>().text = PlayerPrefs.GetInt("FB_LOGGIN_HEARTS").ToString();
		
		myInviteReward.SetActiveRecursively(false);	
	}
}
