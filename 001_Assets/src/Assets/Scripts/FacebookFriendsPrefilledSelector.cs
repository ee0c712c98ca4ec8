/*
 * Fills a two-column scrolling list of Facebook friends and tracks which ones the player checks
 * for an invite or heart request. Awake clones a row template once into a fixed pool of entries
 * and subscribes to the friend messages. Each enable fills the pool from the loaded friends, and
 * each disable clears and hides it. Incoming messages pick a request builder that joins the
 * checked friends' IDs, and the completion callback turns the returned request ID into one record
 * per checked friend, clearing each check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FacebookFriendsPrefilledSelector : MonoBehaviour
{
	public Facebook_RequestType myRequestType;
	public GameObject myDragablePanel;
	/// <summary>
	/// Only myMaxFriends / 2 rows are built, with two entries each, so an odd value such as 51
	/// still yields 50 entries.
	/// </summary>
	public int myMaxFriends = 50;
	public int myFontSize = 32;
	public int myMaxWidth = 220;
	public int myMaxHeight = 80;
	public GameObject myFriendObject;

	private int myHalfMaxFriends;

	/// <summary>
	/// Number of entries currently filled with a friend; the rest of the pool stays hidden and the
	/// checking methods skip it.
	/// </summary>
	public int myCurrentCount { get; set; }
	private List<FacebookSelectorEntry> myEntries;
	private int myNrFriends;

	private Facebook_User mySelectedFBUser;

	#region Setup

	private void Awake()
	{
		myCurrentCount = myMaxFriends;
		myHalfMaxFriends = myMaxFriends / 2;
		// The pool is built and the subscriptions are made here rather than in OnEnable, so
		// messages keep arriving while the list is hidden; OnDestroy removes the same six
		// subscriptions.
		if(myEntries == null)
		{
			myEntries = new List<FacebookSelectorEntry>();
			Setup();
			Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_FACEBOOK_SEND_INVITE_TO_FRIENDS);
			Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_FACEBOOK_SEND_HEART_TO_FRIENDS);
			Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_FACEBOOK_ASK_FOR_HEARTS_FROM_FRIENDS);
			Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_FACEBOOK_SELECT_FRIEND_IN_LIST);
			Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_FACEBOOK_UNSELECT_FRIEND_IN_LIST);
			Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_FACEBOOK_GOT_FRIENDS);
		}
	}

	void OnDestroy()
	{
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_FACEBOOK_SEND_INVITE_TO_FRIENDS);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_FACEBOOK_SEND_HEART_TO_FRIENDS);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_FACEBOOK_ASK_FOR_HEARTS_FROM_FRIENDS);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_FACEBOOK_SELECT_FRIEND_IN_LIST);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_FACEBOOK_UNSELECT_FRIEND_IN_LIST);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_FACEBOOK_GOT_FRIENDS);
	}

	void Start()
	{
		// Hides the list after its first setup. Awake has already built the pool and subscribed,
		// so the list can be shown later.
		gameObject.SetActiveRecursively(false);
	}

	void OnEnable()
	{
		// The template itself is hidden so only its clones appear in the list.
		myFriendObject.SetActiveRecursively(false);
		PickFifthyFriends();
	}

	void OnDisable()
	{
		ResetEntries();
	}

	private void AddCallbacks()
	{
	}
	private void RemoveCallbacks()
	{
	}

	private void Setup()
	{
		Vector3 leftPosition = myFriendObject.transform.localPosition;
		Vector3 rightPosition = myFriendObject.transform.localPosition;
		// The right column sits a fixed offset from the template, and each row steps 90 units
		// down, so row 0 is at the template's y and row 2 is at y minus 180.
		rightPosition.x += 310.8593f;
		for (int i = 0; i < myHalfMaxFriends; ++i)
		{
			CreateNewEntry(leftPosition);
			CreateNewEntry(rightPosition);
			leftPosition.y -= 90.0f;
			rightPosition.y -= 90.0f;
		}
	}

	private void CreateNewEntry(Vector3 aPosition)
	{
		GameObject newEntry = Instantiate(myFriendObject) as GameObject;
		newEntry.transform.parent = myDragablePanel.transform;
		newEntry.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		newEntry.transform.localPosition = aPosition;

		FacebookSelectorEntry entry = newEntry.AddComponent<FacebookSelectorEntry>();

		entry.myNameLabel = newEntry.transform.FindChild("NameLabel").gameObject.GetComponent<UILabel>();
		GameObject checkbox = newEntry.transform.FindChild("Checkbox").gameObject;
		// The checkbox notifies the clone by method name, so OnActivate on that clone's
		// FacebookSelectorEntry records the change.
		checkbox.GetComponent<UICheckbox>().eventReceiver = newEntry;
		checkbox.GetComponent<UICheckbox>().functionName = "OnActivate";
		entry.myCheckBox = checkbox.GetComponent<UICheckbox>();
		myEntries.Add(entry);
	}

	#endregion Setup

	private void ResetEntries()
	{
		for (int i = 0; i < myEntries.Count; ++i)
		{
			// Unchecking through OnActivateCheckBox clears both the flag and the visible box
			// before the row is hidden.
			myEntries[i].OnActivateCheckBox(false);
			myEntries[i].gameObject.SetActiveRecursively(false);
		}
	}

	#region dialog calls

	private void InviteSelectedFriends()
	{
		Debug.Log("Sending Invite Request");
		string selectedFriends = string.Empty;
		for(int i = 0; i < myEntries.Count; ++i)
		{
			if(myEntries[i].myIsChecked)
			{
				// IDs are joined with a trailing comma that TrimEnd then removes, e.g. IDs 11 and
				// 22 give "11,22"; with no checked friends the result is an empty string.
				selectedFriends += myEntries[i].myFacebookUser.myID.ToString() + ",";	
			}
		}
		selectedFriends = selectedFriends.TrimEnd(new char[]{ ',' });
		Dictionary<string, string> options = new Dictionary<string, string>();
		options.Add("frictionless", "1");
		options.Add("message", "Linkies is a really fun match 3 puzzler! You should try it!");
		options.Add("to", selectedFriends);
	}

	/// <summary>
	/// Joins the IDs the same way as the invite builder, with a message offering a heart.
	/// </summary>
	private void SendHeartsToSelectedFriends()
	{
		Debug.Log("Sending Send Heart Request");
		string selectedFriends = string.Empty;
		for(int i = 0; i < myEntries.Count; ++i)
		{
			if(myEntries[i].myIsChecked)
			{
				selectedFriends += myEntries[i].myFacebookUser.myID.ToString() + ",";
			}
		}
		selectedFriends = selectedFriends.TrimEnd(new char[]{ ',' });
		Dictionary<string, string> options = new Dictionary<string, string>();
		options.Add("frictionless", "1");
		options.Add("message", "Here's a Heart for you, can you send me one back?");
		options.Add("to", selectedFriends);
	}

	/// <summary>
	/// Joins the IDs the same way again, with a message asking for a heart.
	/// </summary>
	private void AskForHeartFromSelectedFriends()
	{
		Debug.Log("Asking for Heart Request");
		string selectedFriends = string.Empty;
		for(int i = 0; i < myEntries.Count; ++i)
		{
			if(myEntries[i].myIsChecked)
			{
				selectedFriends += myEntries[i].myFacebookUser.myID.ToString() + ",";
			}
		}
		selectedFriends = selectedFriends.TrimEnd(new char[]{ ',' });
		Dictionary<string, string> options = new Dictionary<string, string>();
		options.Add("frictionless", "1");
		options.Add("message", "Can you send me a Heart?");
		options.Add("to", selectedFriends);
	}

	public void FacebookDialogDidCompleteWithUrl(string url)
	{
		RemoveCallbacks();
		// The request ID is the text between the first '=' and the next '&'; e.g. "a=123&b=4"
		// splits to "123&b" and then to "123". A URL without '=' ends the method with nothing
		// recorded.
		string[] lUrlParts = url.Split('=');
		if (lUrlParts.Length < 2)
		{
			return;
		}
		string requestId = lUrlParts[1];
		requestId = requestId.Split('&')[0];
		Debug.Log("Request ID: " + requestId);
		long currentUserFbId = FacebookOrganizer.instance.CurrentUser.myID;

		List<Dictionary<string, string>> friendsSentHeartTo = new List<Dictionary<string, string>>(1);
		int invited = 0;

		for(int i = 0; i < myEntries.Count; ++i)
		{
			if(myEntries[i].myIsChecked)
			{
				++invited;
				Dictionary<string, string> mydict = new Dictionary<string, string>(1);
				long receiver_fid = myEntries[i].myFacebookUser.myID;
				mydict.Add("sender_fid", currentUserFbId.ToString());
				mydict.Add("receiver_fid", receiver_fid.ToString());
				mydict.Add("request_id", requestId.ToString());
				mydict.Add("requestType", ((int)myRequestType).ToString());
				friendsSentHeartTo.Add(mydict);
				// Each recorded friend is unchecked, so a second completion would not record them
				// again.
				myEntries[i].OnActivateCheckBox(false);
			}
		}
		string encodedJson = Prime31.Json.jsonEncode(friendsSentHeartTo);

		if(myRequestType == Facebook_RequestType.FACEBOOK_REQUEST_INVITE)
		{
			// Only invite requests report the number of invited friends to other listeners.
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_FACEBOOK_DID_INVITE_FRIENDS, invited);
		}	
		
		Debug.Log("FacebookDialogDidCompleteWithUrl:" + url);
	}

	public void FacebookDialogDidNotComplete()
	{
		RemoveCallbacks();
		Debug.Log("FacebookDialogDidNotComplete: Removing Callbacks");
	}

	public void FacebookDialogDidFailWithError(string error)
	{
		RemoveCallbacks();
		Debug.Log("FacebookDialogDidFailWithError: " + error);
	}

	#endregion dialog calls

	private void RecieveMessage(EventMessage aMessage)
	{
		if(aMessage.PMMessageType == PMMessageType.PM_FACEBOOK_SELECT_FRIEND_IN_LIST)
		{
			mySelectedFBUser = (Facebook_User)aMessage.UserData;
			Debug.Log("Recieved select friend message:" + mySelectedFBUser.myName);
		}
		else if(aMessage.PMMessageType == PMMessageType.PM_FACEBOOK_UNSELECT_FRIEND_IN_LIST)
		{
			mySelectedFBUser = null;
		}
		// Select and unselect are tracked even while the list is hidden; every other message is
		// ignored unless the list is active.
		if(!gameObject.active) { return; }
		if(aMessage.PMMessageType == PMMessageType.PM_FACEBOOK_GOT_FRIENDS)
		{
			PickFifthyFriends();
		}
		else if(aMessage.PMMessageType == PMMessageType.PM_FACEBOOK_SEND_INVITE_TO_FRIENDS)
		{
			AddCallbacks();
			InviteSelectedFriends();
		}
		else if(aMessage.PMMessageType == PMMessageType.PM_FACEBOOK_SEND_HEART_TO_FRIENDS)
		{
			AddCallbacks();
			SendHeartsToSelectedFriends();
		}
		else if(aMessage.PMMessageType == PMMessageType.PM_FACEBOOK_ASK_FOR_HEARTS_FROM_FRIENDS)
		{
			AddCallbacks();
			AskForHeartFromSelectedFriends();
		}
	}

	private void PickFifthyFriends()
	{
		myCurrentCount = 0;
		if (FacebookOrganizer.instance.Friends != null)
		{
			foreach (Facebook_User lFriend in FacebookOrganizer.instance.Friends.Values)
			{
				// Invite requests take friends without the game, and all other request types take
				// friends who have it; no more friends are taken once every entry is filled.
				if (myCurrentCount < myEntries.Count && lFriend.myHasGame != (myRequestType == Facebook_RequestType.FACEBOOK_REQUEST_INVITE))
				{
					myEntries[myCurrentCount].myFacebookUser = lFriend;
					myEntries[myCurrentCount].myNameLabel.text = lFriend.myName;
					++myCurrentCount;
				}
			}
		}
		for (int i = 0; i < myEntries.Count; ++i)
		{
			// Entries past the filled count are hidden, so names left from an earlier fill never
			// show.
			myEntries[i].gameObject.SetActiveRecursively(i < myCurrentCount);
		}
	}

	private void OnTweenCompleteCallback(bool isOpen)
	{
		myDragablePanel.GetComponent<UIDraggablePanel>().ResetPosition();
	}

	public bool CheckHasCheckedHalf()
	{
		int checkCount = 0;
		for (int i = 0; i < myCurrentCount; ++i)
		{
			if (myEntries[i].myIsChecked)
			{
				++checkCount;
			}
		}

		// Integer halving rounds down: with 7 shown, 3 checks pass, and with none shown, 0 >= 0
		// returns true.
		if (checkCount >= myCurrentCount / 2)
		{
			return true;
		}

		return false;
	}

	public int CheckedCount()
	{
		// Returns the required check count, not the number checked: half of the filled entries,
		// rounded down.
		return myCurrentCount / 2;
	}

	public void CheckAll()
	{
		// Sets both the flag and the visible box on every filled entry and leaves hidden entries
		// alone.
		for (int i = 0; i < myCurrentCount; ++i)
		{
			myEntries[i].OnActivateCheckBox(true);
		}
	}
}
