using UnityEngine;

// The button ("Button") that closes the reward presentation of an invite-friends level-up chest
// (PUS_INVITE_FRIENDS_TREASURE_REWARD_SCREEN). ExpLevelUpMenuManager sets the power-up the chest gives away when it
// sets up the chest; the click hands myAmountToGive of it to the player (its EPU_x_Count key), closes the popup and,
// like the amulet presentation, closes the level-up screen (PM_CLOSE_LEVELUP_SCREEN 1).
public class ExitInviteFriendsPresentation : MonoBehaviour
{
	public E_PowerUps myPupToGiveAway;
	public int myAmountToGive = 1;

	private bool myHasClicked;

	private void OnEnable()
	{
		// Reset on each showing, so a later popup can give again.
		myHasClicked = false;
	}

	private void OnClick()
	{
		// Ignores repeated taps, so each showing gives the power-up only once.
		if (myHasClicked)
		{
			return;
		}
		myHasClicked = true;

		Player lPlayer = RootSingleton.GetInstance().Player;
		if (lPlayer != null)
		{
			// If the player has no entry with this ID, nothing is given, but the popup still
			// closes.
			for (int i = 0; i < lPlayer.PowerUps.Count; i++)
			{
				if (lPlayer.PowerUps[i].ID == myPupToGiveAway)
				{
					lPlayer.PowerUps[i].myCount += myAmountToGive;
					PlayerPrefs.Save();
					break;
				}
			}
		}

		Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_POP_UP);
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_CLOSE_LEVELUP_SCREEN, 1);
	}
}
