/*
 * Sends the invite message only when the selector reports that at least half of its shown friends
 * are checked. Otherwise each click toggles a pop-up telling the player how many friends they must
 * pick.
 */
using UnityEngine;

public class FacebookCheckHalfFriendButton : MonoBehaviour
{
	public FacebookFriendsPrefilledSelector myFacebookFriendsPrefilledSelector;
	public ScaleScreen myScaleScreen;
	public UILabel myDesc;

	private void OnEnable()
	{
		myScaleScreen.gameObject.SetActiveRecursively(false);
	}

	void OnClick()
	{
		if (myFacebookFriendsPrefilledSelector.CheckHasCheckedHalf())
		{
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_FACEBOOK_SEND_INVITE_TO_FRIENDS);
		}
		else
		{
			if (!myScaleScreen.gameObject.active)
			{
				// CheckedCount returns the required number, half the shown friends rounded down,
				// and it is placed between two localized fragments.
				myDesc.text = Localization.instance.Get("YouNeedToInvite") + myFacebookFriendsPrefilledSelector.CheckedCount() + Localization.instance.Get("YouNeedToInvite1");
				myScaleScreen.gameObject.SetActiveRecursively(true);
				myScaleScreen.Activate(transform.position, null); 
			}
			else
			{
				myScaleScreen.gameObject.SetActiveRecursively(false);
			}
		}
	}
}
