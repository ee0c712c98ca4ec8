/*
 * Holds a friend's Facebook ID and, on each enable, resets every child widget to full opacity.
 */
using UnityEngine;

public class FBInviteButton : MonoBehaviour
{
	public string FriendFBID
	{
		get
		{
			return myFriendFBID;
		}
		set
		{
			myFriendFBID = value;
		}
	}

	private string myFriendFBID = string.Empty;
	
	private void OnEnable()
	{
		UIWidget[] children = GetComponentsInChildren<UIWidget>();
		for (int i = 0; i < children.Length; ++i)
		{
			children[i].alpha = 1.0f;
		}
	}
}
