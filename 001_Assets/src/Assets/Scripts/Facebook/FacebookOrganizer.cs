/*
 * Keeps the player's Facebook profile, friend list and game requests in one persistent component
 * and fills them from parsed JSON hashtables passed to its callback methods.
 * FacebookDidReceiveCustomRequest sends each payload to the friends handler or the profile
 * handler, based on its keys. Those handlers build Facebook_User objects, set the flags read by
 * HasUser and HasFriends, and announce results through Postmaster messages. Request lists are
 * built from a server result and deduplicated by sender and receiver through RequestExists. Init
 * subscribes to the logout message, which makes LogOutSession drop all cached data and flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Data record for one Facebook account, used for the local player and for each friend; myID is the
/// numeric Facebook id that keys the friend maps.
/// </summary>
public class Facebook_User
{
    public Int64 myID;
    public int myProgress;
    public string myName;
    public string myPictureURL;
    public bool myHasProfilePicture;
    /// <summary>
    /// Copied from the friend entry's "installed" flag; it decides whether the friend also goes
    /// into the in-game friend map.
    /// </summary>
    public bool myHasGame;
    /// <summary>
    /// Null until FacebookLeaderboard downloads the profile picture and stores the material here
    /// for reuse.
    /// </summary>
    public Material myProfileMaterial;
    public bool myIsActiveOnMap;
}

/// <summary>
/// One game request between two users; sender and receiver are references to the shared
/// Facebook_User objects and must be non-null, since the constructor and both log methods read
/// their names.
/// </summary>
public class Facebook_Request
{
    public Facebook_User myReciever;
    public Facebook_User mySender;
    public string myRequestID;
    public int myTimeStamp;
    /// <summary>
    /// Compared in RequestExists, where an incoming value of 1 is treated differently from other
    /// types.
    /// </summary>
    public int myType;
    /// <summary>
    /// A value of 1 marks a processed request; DidRecieveFBRequests drops received requests with
    /// that value.
    /// </summary>
    public int myIsProcessed;

    public Facebook_Request(Facebook_User aReciever, Facebook_User aSender, string aRequestID, int aTimeStamp, int aType, int isProcessed)
    {
        myReciever = aReciever;
        mySender = aSender;
        myRequestID = aRequestID;
        myTimeStamp = aTimeStamp;
        myType = aType;
        myIsProcessed = isProcessed;
		Debug.Log("New FBRequest Created: RecieverName: " + myReciever.myName + " SenderName: " + mySender.myName + " RequestID: " + myRequestID + " TimeStamp: " + myTimeStamp + " Type: " + myType + " isProcessed: " + myIsProcessed);
    }
    public void Log()
    {
        Debug.Log("Log Request: RecieverName: " + myReciever.myName + " SenderName: " + mySender.myName + " RequestID: " + myRequestID + " TimeStamp: " + myTimeStamp + " Type: " + myType + " isProcessed: " + myIsProcessed);
    }
    public string LogString()
    {
        return ("Log Request: RecieverName: " + myReciever.myName + " SenderName: " + mySender.myName + " RequestID: " + myRequestID + " TimeStamp: " + myTimeStamp + " Type: " + myType + " isProcessed: " + myIsProcessed);
    }
}

public class FacebookOrganizer : MonoBehaviour {


    /// <summary>
    /// Orders friend hashtables so that entries with "installed" true come before the rest; a
    /// missing key counts as not installed. Example: first installed and second not gives 0 - 1 =
    /// -1, so first sorts ahead; equal flags give 0.
    /// </summary>
    public class FriendSort : IComparer
    {
        #region IComparer implementation

        public int Compare (object first, object second)
        {
            var htFirst = (Hashtable)first;
            var htSecond = (Hashtable)second;
            
            bool firstInGame = false;
            bool secondInGame = false;
            
            if (htFirst.ContainsKey("installed"))
            {
                firstInGame = (bool)htFirst["installed"];
            }
            
            if (htSecond.ContainsKey("installed"))
            {
                secondInGame = (bool)htSecond["installed"];
            }

            return CustomUtility.BoolToInt(secondInGame) - CustomUtility.BoolToInt(firstInGame);
        }
        #endregion
    }





    private static FacebookOrganizer _instance = null;
	/// <summary>
	/// Finds an existing organizer in the scene, or otherwise creates one on a new GameObject kept
	/// across scene loads; Unity's overloaded null check also treats a destroyed component as
	/// missing, so a fresh one is made then.
	/// </summary>
	public static FacebookOrganizer instance
	{
		get
		{
			if( !_instance )
			{
				_instance = FindObjectOfType(typeof(FacebookOrganizer)) as FacebookOrganizer;
				
				if( !_instance )
				{
					GameObject go = new GameObject("FacebookOrganizer");
					_instance  = go.AddComponent<FacebookOrganizer>() ;
					DontDestroyOnLoad(go);
				}
			}
			return _instance;
		}
	}

    /// <summary>
    /// OnDestroy removes the same logout subscription.
    /// </summary>
    public void Init()
    {
        SetupCallbacks();

        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_FACEBOOK_LOGGED_OUT);
    }

    void OnDestroy()
    {
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_FACEBOOK_LOGGED_OUT);
    }

    private void RecieveMessage(EventMessage aMessage)
    {

        switch (aMessage.PMMessageType)
        {
            case PMMessageType.PM_FACEBOOK_LOGGED_OUT:
                LogOutSession();
                break;
            default:
                break;
        }
    }

	
    public void SetupCallbacks()
    {
    }

    public void FacebookLoginSucceeded()
    {
    }

	/// <summary>
	/// Collects high scores for levels from the last uploaded index up to, but not including, the
	/// saved progress, and keeps only scores above zero. Example: Player_Progress 5 and
	/// Last_Uploaded_Score_LevelIndex 2 read Level2_HighScore, Level3_HighScore and
	/// Level4_HighScore. Missing keys read as 0 and are skipped. The dictionary capacity is the
	/// difference, so a progress below the last index throws ArgumentOutOfRangeException.
	/// </summary>
	private void UploadLevelScores()
	{
		var playerProgress = PlayerPrefs.GetInt("Player_Progress");
		Debug.Log("UploadLevelScores: PlayerProgress: " + playerProgress);
		var lastUploadedLevelIndex = PlayerPrefs.GetInt("Last_Uploaded_Score_LevelIndex");
		Debug.Log("UploadLevelScores: LastUpload: " + lastUploadedLevelIndex);
		var levelString = string.Empty;
		
		IDictionary<string, int> dictScores = new Dictionary<string, int>(playerProgress - lastUploadedLevelIndex);
		int greatestLevelIndex = 0;
		
		for (int i = lastUploadedLevelIndex; i < playerProgress; i++)
		{
			levelString = "Level" + i;
			var highscoreKey = levelString + "_HighScore";
			
			var score = PlayerPrefs.GetInt(highscoreKey);
			
			if (score > 0)
			{
				Debug.Log("Uploading score for the first time: Level: " + levelString + " Score: " + score);
				dictScores.Add(levelString, score);	
				// Ends as the highest level index whose score was positive.
				greatestLevelIndex = i;
			}

		}
		
		if (dictScores.Count > 0)
		{
			Debug.Log("UploadLevelScores: Has score to upload: Count: " + dictScores.Count);
		}
	}
	
    public void FacebookLoginDidFail(string error)
    {
    }
	
    /// <summary>
    /// Clears every cached list, user and flag. Until new data arrives, HasUser and HasFriends
    /// return false and both request count getters return 0. The sync flag goes back to its initial
    /// true.
    /// </summary>
    void LogOutSession()
    {
        Debug.Log( "Facebook logged out. Clearing all session data." );

        PlayerPrefs.SetInt("Has_Logged_In_Facebook", 0);
        myFacebookFriends = null;
        myFacebookFriendsInGame = null;
        myRecievedRequests = null;
        mySentRequests = null;
        myHasPublishPermissions = false;
        myMe = null;
        myUserIsSetup = false;
        myFriendsIsSetup = false;
        mySessonIsValid = false;
        myHasLoggedIn = false;
        mySyncManagerIsSyncing = true;
        myNrConnectionAttemts = 0;
    }
	
    public void FacebookDialogDidComplete()
    {
        Debug.Log("FacebookDialogDidComplete");
    }

	public void FacebookDialogDidCompleteWithUrl(string url)
    {
        Debug.Log("FacebookDialogDidCompleteWithUrl:" + url);
    }

    public void FacebookDialogDidNotComplete()
    {
        Debug.Log("FacebookDialogDidNotComplete");
    }

    public void FacebookDialogDidFailWithError(string error)
    {
    }

    /// <summary>
    /// Chooses the handler by shape: a "data" key marks a friend list and a "first_name" key marks
    /// the player's own profile; any other payload is ignored.
    /// </summary>
    public void FacebookDidReceiveCustomRequest(System.Object aJsonObj)
    {
        Debug.Log("FacebookDidReceiveCustomRequest:");
        if (aJsonObj == null)
        {
            return;
        }
        Hashtable jsonObj = (Hashtable) aJsonObj;
        if (jsonObj == null)
        {
            return;
        }
        if (jsonObj.ContainsKey("data"))
        {
            FacebookDidRecieveFriends(aJsonObj);
        }
        else if (jsonObj.ContainsKey("first_name"))
        {
            FacebookDidRecieveME(aJsonObj);
        }
    }

    /// <summary>
    /// Builds or refreshes the friend maps from a "data" array. Each entry holds "name", "id", an
    /// optional "installed" flag, and "picture"."data" with "url" and "is_silhouette".
    /// </summary>
    public void FacebookDidRecieveFriends(System.Object aJsonObj)
    {
        Debug.Log("FacebookDidRecieveFriends");
		if (aJsonObj == null)
		{
			return;
		}
		Hashtable jsonObj = (Hashtable)aJsonObj; 
		if (jsonObj == null)
		{
			return;
		}
		ArrayList data = (ArrayList)jsonObj["data"];
		if (data == null)
		{
			return;
		}
		// Both maps are created together, on first use or after logout, so they are either both
		// null or both set.
		if (myFacebookFriends == null)
		{
			myFacebookFriends = new Dictionary<Int64, Facebook_User>();
			myFacebookFriendsInGame = new Dictionary<Int64, Facebook_User>();
		}
		
		// sort the data so that it matches the installed - uninstalled fbml
		data.Sort(new FriendSort());
		
		// A changed friend count rebuilds both maps from scratch, while an equal count only
		// refreshes install flags. Names skipped below for lacking a glyph lower
		// myFacebookFriends.Count, so data containing such names takes the rebuild path on every
		// call.
		if (data.Count != myFacebookFriends.Count)
		{
			Debug.Log("FriendsRecieved, new nr of friends. New = " + data.Count + " Old = " + myFacebookFriends.Count);
			
			myFacebookFriends.Clear();
			myFacebookFriendsInGame.Clear();
			
			var font = RootSingleton.GetInstance().myFont;
			
			for (int i = 0; i < data.Count; i++)
			{
				var friendEntry = (Hashtable)data[i];

				var fbName = (string)friendEntry["name"];

				// A friend whose first letter has no glyph in the game's bitmap font is left out
				// entirely; an empty name passes this check.
				if (fbName.Length > 0  &&
				    font.bmFont.GetGlyph(fbName[0], false) == null)
				{
					continue;
				}
				
				var friendId =(string)friendEntry["id"];
				bool friendInstalled = false;
				if(friendEntry.ContainsKey("installed"))
				{
					friendInstalled = (bool)friendEntry["installed"];
				}
				var hashTablePictureDataInformation = (Hashtable)friendEntry["picture"];
				var hashTablePictureData = (Hashtable)hashTablePictureDataInformation["data"];

				var fbPictureURL = (string)hashTablePictureData["url"];
				var friendHasPicture = !(bool)hashTablePictureData["is_silhouette"];
				
				Facebook_User newFriend = new Facebook_User();
				// A non-numeric id throws FormatException here, and a repeated id makes
				// Dictionary.Add below throw ArgumentException.
				newFriend.myID = Int64.Parse(friendId);
				newFriend.myProgress = 0;
				newFriend.myName = fbName;
				newFriend.myPictureURL = fbPictureURL;
				newFriend.myHasProfilePicture = friendHasPicture;
				newFriend.myProfileMaterial = null;
				newFriend.myHasGame = friendInstalled;
				
				myFacebookFriends.Add(newFriend.myID, newFriend);
				if (friendInstalled)
				{	
					myFacebookFriendsInGame.Add(newFriend.myID, newFriend);
				}
			}

		}
		else
		{
			Debug.Log("FriendsRecieved, Same amount as last time, Updating friends in game");
            // if we have recieved the same change, means nbody new joined
            // only be the in game list

            foreach (Hashtable friendEntry in data)
            {
                Facebook_User friend;
                // Only friends that are already in the map and whose entry has an "installed" key
                // get their flag updated.
                if (friendEntry.ContainsKey("installed") && myFacebookFriends.TryGetValue(Int64.Parse((string)friendEntry["id"]), out friend))
                    friend.myHasGame = (bool)friendEntry["installed"];
            }

            // This pass only adds newly installed friends to the in-game map; a friend whose flag
            // turned false stays in it.
            foreach (var facebookFriend in myFacebookFriends)
            {
                if (facebookFriend.Value.myHasGame)
                {
                    if (myFacebookFriendsInGame.ContainsKey(facebookFriend.Key) == false)
                    {
                        myFacebookFriendsInGame.Add(facebookFriend.Key, facebookFriend.Value);
                    }
                }
            }
		}
        // Set only after the maps exist and are filled, so HasFriends never reads a null map once
        // this is true.
        myFriendsIsSetup = true;
    }
    
    /// <summary>
    /// Copies each entry's "max_user_progress" onto the matching in-game friend, keyed by the
    /// parsed string "fbid"; ids not in the in-game map are ignored.
    /// PM_FACEBOOK_GOT_FRIENDS_PROGRESS is sent even for a null array, so listeners waiting on it
    /// still run.
    /// </summary>
    public void DidRecieveUserProgress(ArrayList array)
    {
        if (array == null)
        {
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_FACEBOOK_GOT_FRIENDS_PROGRESS);
            return;
        }

        Debug.Log("DidRecieveUserProgressCallback: ArrayCount: " + array.Count);
		
		for (int i = 0; i < array.Count; i++)
		{
            Hashtable hashtable = (Hashtable)array[i];
            if (hashtable == null)
            {
                continue;
            }

			Int64 fbId = Int64.Parse((string)hashtable["fbid"]);
			
			if (myFacebookFriendsInGame.ContainsKey(fbId))
			{
                myFacebookFriendsInGame[fbId].myProgress = int.Parse((string)hashtable["max_user_progress"]);

			}
			
		}

        Postmaster.GetInstance().SendMessage(PMMessageType.PM_FACEBOOK_GOT_FRIENDS_PROGRESS);

    }

    /// <summary>
    /// Fills myMe from the profile hashtable and reuses an existing object, so requests and other
    /// holders of that reference see the new values. Progress comes from the local Player_Progress
    /// pref, not from the response.
    /// </summary>
    public void FacebookDidRecieveME(System.Object aJsonObj)
	{
        if (aJsonObj == null)
        {
            return;
        }
		Debug.Log("FacebookDidRecieveME");
        Hashtable jsonObj = (Hashtable)aJsonObj;
        if (jsonObj == null)
        {
            return;
        }
        
        
        if (myMe == null)
            myMe = new Facebook_User();
        
        myMe.myID = Int64.Parse((string)jsonObj["id"]);
        myMe.myProgress = PlayerPrefs.GetInt("Player_Progress");
        myMe.myName = (string)jsonObj["name"];

        // "Unknown" only reaches the log; the stored birthday and gender fields keep their
        // previous values when the keys are absent.
        string bDayRaw = "Unknown";
        string gender = "Unknown";

        if(jsonObj.Contains("birthday"))
        {
            bDayRaw = (string)jsonObj["birthday"];
            myLocalUserBirthday = bDayRaw;
        }
        if(jsonObj.Contains("gender"))
        {
            gender = (string)jsonObj["gender"];
            myLocalUserGender = gender;
        }

        var pictureDataInformation = (Hashtable)jsonObj["picture"];
        var hashTablePictureData = (Hashtable)pictureDataInformation["data"];
        
        myMe.myPictureURL = (string)hashTablePictureData["url"];
        myMe.myHasProfilePicture = !(bool)hashTablePictureData["is_silhouette"];
        
        myMe.myProfileMaterial = null;

        Debug.Log("Id:" + myMe.myID);
        Debug.Log("Name:" + myMe.myName);
        Debug.Log("BirthDay:" + bDayRaw);
        Debug.Log("Gender:" + gender);
        // Set before PM_FACEBOOK_GOT_USER goes out, so listeners that call HasUser see true.
        myUserIsSetup = true;
        
        Postmaster.GetInstance().SendMessage(PMMessageType.PM_FACEBOOK_GOT_USER);
		
	}

	
    public void FacebookCustomRequestDidFail(string error)
    {
    }
	
    public void FacebookComposerCompleted(bool didComplete)
    {
        Debug.Log("FacebookComposerCompleted:" + didComplete.ToString());
    }
	
    public void FacebookReauthorizationFailed(string error)
    {
    }
	
    public void FacebookReauthorizationSucceeded()
    {
    }
	
    public bool HasPublishPermissions
    {
        get
        {
            return myHasPublishPermissions;
        }
    }
    private void GetFriends()
    {
        
    }
    private void GetMe()
    {
        
    }

    /// <summary>
    /// Returns early unless both the profile and a non-empty friend list are set up.
    /// </summary>
    public void GetRequestsFromDB()
	{
        if (HasUser() == false)
        {
            return;
        }
        if (HasFriends() == false)
        {
            return;
        }
    }
    /// <summary>
    /// Turns a server result with "senderIDResult" and "recieverIDResult" arrays into request
    /// objects. Each field is read through ToString and then parsed, so it may arrive as a string
    /// or a number. Entries whose other party is not in myFacebookFriends are skipped, so the
    /// friend map must already exist.
    /// </summary>
    private void DidRecieveFBRequests(Hashtable aHashTable)
    {
        if (aHashTable == null)
            return;
        Debug.Log("Recieved FBRequests");
        ArrayList sentArray = (ArrayList)aHashTable["senderIDResult"];
        ArrayList recievedArray = (ArrayList)aHashTable["recieverIDResult"];

        if (sentArray == null || recievedArray == null)
            return;

        // Both lists are created together when the sent list is missing, and they are kept across
        // calls, so results accumulate.
        if (mySentRequests == null)
        {
            mySentRequests = new List<Facebook_Request>(sentArray.Count);
            myRecievedRequests = new List<Facebook_Request>(recievedArray.Count);
        }

        for (var i = 0; i < sentArray.Count; i++)
        {
            Hashtable hashTableEntry = (Hashtable)sentArray[i];
            
            // For sent requests the local player is the sender; the received loop below makes it
            // the receiver.
            Facebook_User sender = myMe;
            Facebook_User reciever;
            if (myFacebookFriends.TryGetValue(Int64.Parse(hashTableEntry["receiver_fid"].ToString()), out reciever) == false)
                continue;

            string requestID = hashTableEntry["request_id"].ToString();
            int timestamp = Int32.Parse(hashTableEntry["timestamp"].ToString());
            int requesttype = Int32.Parse(hashTableEntry["requestType"].ToString());
            int isProcessed = Int32.Parse(hashTableEntry["processed"].ToString());

            Facebook_Request newRequest = new Facebook_Request(reciever, sender, requestID, timestamp, requesttype, isProcessed);

            int requestIndex = 0;
            // RequestExists may already have swapped this request into the list when the types
            // differ, so a request reported as existing can still have changed the list.
            if (RequestExists(newRequest, mySentRequests, out requestIndex) == false)
            {
                mySentRequests.Add(newRequest);
            }
            else
            {
                Debug.Log("FB Request already exists: " + newRequest.LogString());
                newRequest = null;
            }
            
        }

        for (var i = 0; i < recievedArray.Count; i++)
        {
            Hashtable hashTableEntry = (Hashtable)recievedArray[i];

            Facebook_User sender;
            if (myFacebookFriends.TryGetValue(Int64.Parse(hashTableEntry["sender_fid"].ToString()), out sender) == false)
                continue;
            Facebook_User reciever = myMe;

            string requestID = hashTableEntry["request_id"].ToString();
            int timestamp = Int32.Parse(hashTableEntry["timestamp"].ToString());
            int requesttype = Int32.Parse(hashTableEntry["requestType"].ToString());
            int isProcessed = Int32.Parse(hashTableEntry["processed"].ToString());

            // Received requests already marked processed are not kept.
            if (isProcessed == 1)
                continue;
            
            Facebook_Request newRequest = new Facebook_Request(reciever, sender, requestID, timestamp, requesttype, isProcessed);

            int requestIndex = 0;
            if (RequestExists(newRequest, myRecievedRequests, out requestIndex) == false)
            {
                myRecievedRequests.Add(newRequest);
            }
            else
            {
                Debug.Log("FB Request already exists: " + newRequest.LogString());
                newRequest = null;
            }
        }
		
        // Sent after both loops, even when every entry was skipped.
        Postmaster.GetInstance().SendMessage(PMMessageType.PM_FACEBOOK_RECIEVED_REQUESTS);

    }
    public void GetUserProgressFromDB()
	{
    }
    public void RemoveFBRequest(Facebook_Request aRequest, int removeAllOnServer)
    {
        
        if (myRecievedRequests != null)
		Debug.Log("Trying to delete FB Request from Organizer: NrRequestInList: " + myRecievedRequests.Count + " " + aRequest.LogString());
        
    }
    /// <summary>
    /// Finds the stored request by sender and receiver ids, not by request id, then removes it and
    /// sends PM_FACEBOOK_REMOVED_REQUEST; if nothing matches, nothing happens.
    /// </summary>
    void RemoveRequestFromOrganizer(Facebook_Request aRequest)
    {
		Debug.Log("Trying to find FB Request in List: " + aRequest.LogString());
        int index = 0;
        if (RequestExists(aRequest, myRecievedRequests, out index))
        {
            Debug.Log("Deleted FB Request from Organizer: " + aRequest.LogString());
            myRecievedRequests.RemoveAt(index);
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_FACEBOOK_REMOVED_REQUEST);
        }

    }
    /// <summary>
    /// Scans from the end for a request with the same receiver and sender ids and returns its
    /// index, or -1 and false. When the types differ and the incoming type is not 1, the incoming
    /// request replaces the stored one in place. Example: stored type 1 with incoming type 2 leaves
    /// type 2 in the list, while stored 2 with incoming 1 keeps 2.
    /// </summary>
    bool RequestExists(Facebook_Request aRequest, List<Facebook_Request> aRequests, out int aIndex)
    {
        for (int i = aRequests.Count - 1; i >= 0; i--)
        {
            Facebook_Request req = aRequests[i];
            if (req.myReciever.myID == aRequest.myReciever.myID && req.mySender.myID == aRequest.mySender.myID)
            {
                if (req.myType != aRequest.myType)
                {
                    if (aRequest.myType != 1) // prioritize new present
                    {
                        aRequests[i] = aRequest; // A Heart has been recieved, the recieving player wants a heart, so we can just change the request
                    }
                }
                aIndex = i;
                return true;
            }
        }
        aIndex = -1;
        return false;
    }
	
    public void UpdateFacebookSession()
    {
    }
    public Facebook_User CurrentUser
    {
        get
        {
            return myMe;
        }
    }
    public Dictionary<Int64, Facebook_User> Friends
    {
        get
        {
            return myFacebookFriends;
        }
    }
	public Dictionary<Int64,Facebook_User> FriendsInGame
	{
		get
		{
			return myFacebookFriendsInGame;
		}
	}
	
	/// <summary>
	/// Both checks matter because LogOutSession nulls myMe and clears the flag.
	/// </summary>
	public bool HasUser()
	{
		if (myUserIsSetup && myMe != null)
			return true;
		return false;			
	}
	
	/// <summary>
	/// The flag is tested first and is only set after the map is created, so Count is never read on
	/// a null map, including after logout.
	/// </summary>
	public bool HasFriends()
	{
		if (myFriendsIsSetup && myFacebookFriends.Count > 0)
			return true;			
		return false;			
	}
    public List<Facebook_Request> RecievedRequests
    {
        get
        {
            return myRecievedRequests;
        }
    }

    /// <summary>
    /// Returns 0 instead of failing when no requests have been loaded or after logout.
    /// </summary>
    public int GetRecievedRequestsCount()
    {
        if (myRecievedRequests != null)
            return myRecievedRequests.Count;
        return 0;
    }
    public int GetSentRequstsCount()
    {
        if (mySentRequests != null)
            return mySentRequests.Count;
        return 0;
    }
    public List<Facebook_Request> SentRequests
    {
        get
        {
            return mySentRequests;
        }
    }
	
	public bool IsSessionValid()
	{
		return true;
	}
	
    public void ResetSession()
    {
    }

    public void LoginWithReadPermissions()
    {
    }

    public bool HasLoggedIn
    {
        get
        {
            return myHasLoggedIn;
        }
    }

    /// <summary>
    /// Starts true, and LogOutSession sets it back to true; other code changes it through this
    /// setter.
    /// </summary>
    public bool IsInFacebookSyncProgress
    {
        get
        {
            return mySyncManagerIsSyncing;
        }
        set
        {
            mySyncManagerIsSyncing = value;
        }
    }
	
    /// <summary>
    /// Keyed by Facebook id and holds every accepted friend; the in-game map below holds the
    /// installed subset, sharing the same Facebook_User objects.
    /// </summary>
    private Dictionary<Int64, Facebook_User> myFacebookFriends;
    private Dictionary<Int64, Facebook_User> myFacebookFriendsInGame;
    private List<Facebook_Request> myRecievedRequests;
    private List<Facebook_Request> mySentRequests;
    private bool myHasPublishPermissions;
    private Facebook_User myMe;
    private bool myUserIsSetup;
    private bool myFriendsIsSetup;
    private bool mySessonIsValid;
    private bool myHasLoggedIn;
    private int myNrConnectionAttemts;
    private bool mySyncManagerIsSyncing = true;
	/// <summary>
	/// Stays empty until a profile with birthday or gender arrives; LogOutSession does not clear
	/// it.
	/// </summary>
	private string myLocalUserBirthday = string.Empty;
	private string myLocalUserGender = string.Empty;
}
