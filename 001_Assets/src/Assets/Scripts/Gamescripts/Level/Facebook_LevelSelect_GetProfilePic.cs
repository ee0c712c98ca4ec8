using System.Collections.Generic;

using UnityEngine;

// On a level icon of the level select: shows the profile pictures of the Facebook friends who play the game and
// have got as far as this level (Facebook_User.myProgress) in mySlots; slots without such a friend, or whose friend
// has no downloaded picture (myProfileMaterial), are hidden. Without a Facebook session every slot is hidden.
public class Facebook_LevelSelect_GetProfilePic : MonoBehaviour
{
	public UITexture[] mySlots = new UITexture[0];

	// the level shown; 0 takes it from the LevelInfo of this icon or of its parent
	public int myLevelID;

	public void UpdateSlots()
	{
		int lLevelID = GetLevelID();
		Dictionary<long, Facebook_User> lFriends = FacebookOrganizer.instance.FriendsInGame;

		int lSlot = 0;
		// With no friend list or no level id, the loop below hides every slot.
		if (lFriends != null && lLevelID > 0)
		{
			foreach (Facebook_User lFriend in lFriends.Values)
			{
				// Null slots are skipped, not filled.
				while (lSlot < mySlots.Length && mySlots[lSlot] == null)
				{
					lSlot++;
				}
				if (lSlot >= mySlots.Length)
				{
					break;
				}
				// Only friends whose progress is exactly this level are shown, one per slot, in
				// the dictionary's enumeration order. Friends beyond the last slot are dropped.
				if (lFriend.myProgress == lLevelID && lFriend.myProfileMaterial != null)
				{
					mySlots[lSlot].material = lFriend.myProfileMaterial;
					mySlots[lSlot].gameObject.active = true;
					lSlot++;
				}
			}
		}

		// Hides every slot left unfilled.
		for (; lSlot < mySlots.Length; lSlot++)
		{
			if (mySlots[lSlot] != null)
			{
				mySlots[lSlot].gameObject.active = false;
			}
		}
	}

	private int GetLevelID()
	{
		if (myLevelID > 0)
		{
			return myLevelID;
		}
		LevelInfo lLevelInfo = GetComponent<LevelInfo>();
		// The parent is searched only when the icon itself has no LevelInfo.
		if (lLevelInfo == null && transform.parent != null)
		{
			lLevelInfo = transform.parent.GetComponent<LevelInfo>();
		}
		return lLevelInfo != null ? lLevelInfo.LevelID : 0;
	}
}
