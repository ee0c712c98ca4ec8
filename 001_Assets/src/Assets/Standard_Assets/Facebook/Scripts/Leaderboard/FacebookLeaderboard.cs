/*
 * Drives a six-slot Facebook leaderboard panel. Awake attaches a FacebookLeaderboardEntry to each
 * child slot, wires it to the matching texture and label from the inspector arrays, and subscribes
 * to menu and Facebook messages through Postmaster. Menu messages reset the slots. Update and
 * progress messages show the loading state and wait on PM_FACEBOOK_GOT_FRIENDS_PROGRESS until
 * FacebookOrganizer has friends. Helpers build the id list for a query, move the player's
 * neighbouring rows into the lower three slots, and download profile pictures into materials
 * stored on each Facebook_User.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class FacebookLeaderboard : MonoBehaviour {


    /// <summary>
    /// Indexed in parallel with the slots, so this array and the label array each need at least six
    /// elements.
    /// </summary>
    public UITexture[] myFBTextures;
    public UISysFontLabel[] myFBLabels;
    /// <summary>
    /// Three labels that show the 1-based ranks of slots 3 to 5 after InsertCurrentFBUser
    /// rearranges them.
    /// </summary>
    public UILabel[] myLeaderBoardPlacementLabels;
    public GameObject myLoadingScreen;

    private List<FacebookLeaderboardEntry> myLeaderBoardEntries;

    /// <summary>
    /// Expects children named LB_Nr_1 to LB_Nr_6, each with FB_SendHeart, FB_AskHeart,
    /// FB_InviteFriend and PlayerSelection children; a missing one throws NullReferenceException
    /// when .gameObject is read.
    /// </summary>
    void Awake()
    {
        myLeaderBoardEntries = new System.Collections.Generic.List<FacebookLeaderboardEntry>(6);
        
        for (int i = 0; i < 6; i++)
        {
            GameObject go = transform.FindChild("LB_Nr_" + (i+1).ToString()).gameObject;
            
            FacebookLeaderboardEntry leaderBoardEntry = go.AddComponent<FacebookLeaderboardEntry>();
            leaderBoardEntry.myFBFirstName = string.Empty;
            leaderBoardEntry.myScore = string.Empty;
            leaderBoardEntry.myTexture = myFBTextures[i];
            leaderBoardEntry.myUILabel = myFBLabels[i];
            leaderBoardEntry.myFBId = 0;
            leaderBoardEntry.mySendHeartButton = go.transform.FindChild("FB_SendHeart").gameObject;
            leaderBoardEntry.myAskHeartButton = go.transform.FindChild("FB_AskHeart").gameObject;
            leaderBoardEntry.myInviteFriendButton = go.transform.FindChild("FB_InviteFriend").gameObject;
            leaderBoardEntry.myPlayerSelection = go.transform.FindChild("PlayerSelection").gameObject;
            
            myLeaderBoardEntries.Add(leaderBoardEntry);
        }

        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_FACEBOOK_UPDATE_LEADERBOARD);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_HIDE_MAIN_MENU);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_SHOW_LEVEL_SELECT);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_HIDE_MAIN_MENU_RESTART);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GO_TO_MAP);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_FACEBOOK_LOGGED_OUT);
    }

    /// <summary>
    /// Runs after Awake, so the entries exist; every slot starts with only the invite button shown.
    /// </summary>
    void OnEnable()
    {
        for (int i = 0; i < 6; i++)
        {
            myLeaderBoardEntries[i].mySendHeartButton.SetActiveRecursively(false);
            myLeaderBoardEntries[i].myInviteFriendButton.SetActiveRecursively(true);
            myLeaderBoardEntries[i].myAskHeartButton.SetActiveRecursively(false);
            myLeaderBoardEntries[i].myTexture.gameObject.active = false;
            myLeaderBoardEntries[i].myUILabel.gameObject.active = false;
            myLeaderBoardEntries[i].myPlayerSelection.active = false;
        }
    }

    /// <summary>
    /// Also drops the progress subscription that RecieveMessage may add at run time.
    /// </summary>
    void OnDestroy()
    {
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_FACEBOOK_UPDATE_LEADERBOARD);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_HIDE_MAIN_MENU);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_SHOW_LEVEL_SELECT);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_HIDE_MAIN_MENU_RESTART);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GO_TO_MAP);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_FACEBOOK_LOGGED_OUT);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_FACEBOOK_GOT_FRIENDS_PROGRESS);
    }

    private void RecieveMessage(EventMessage aMessage)
    {
        switch (aMessage.PMMessageType)
        {
            case PMMessageType.PM_FACEBOOK_UPDATE_LEADERBOARD:
            case PMMessageType.PM_FACEBOOK_GOT_FRIENDS_PROGRESS:
                StartLoading();
                // Without friends, the handler subscribes to the progress message so it runs again
                // once progress arrives, and it stops there. Once friends exist, it unsubscribes
                // so later progress messages no longer reach it.
                if (FacebookOrganizer.instance.HasFriends() == false )
                {
                    Debug.Log("Facebook Leaderboard checking for friends");

                    Postmaster.GetInstance().AddSubsriber(this.RecieveMessage, PMMessageType.PM_FACEBOOK_GOT_FRIENDS_PROGRESS);
                    return;
                }
                else
                {
                    Postmaster.GetInstance().RemoveSubscriber(this.RecieveMessage, PMMessageType.PM_FACEBOOK_GOT_FRIENDS_PROGRESS);
                }
                
                break;
            case PMMessageType.PM_SHOW_LEVEL_SELECT:
                
                for (int i = 0; i < 6; i++)
                {
                    myLeaderBoardEntries[i].Reset();
                }
                break;
            case PMMessageType.PM_HIDE_MAIN_MENU:
            case PMMessageType.PM_HIDE_MAIN_MENU_RESTART:
                for (int i = 0; i < 6; i++)
                {
                    myLeaderBoardEntries[i].Reset();
                }
                break;
            case PMMessageType.PM_GO_TO_MAP:
                for (int i = 0; i < 6; i++)
                {
                    myLeaderBoardEntries[i].Reset();
                }

                break;
            case PMMessageType.PM_FACEBOOK_LOGGED_OUT:
                StartLoading();
                break;
            default:
                break;
        }

    }
    /// <summary>
    /// Applies the same visibility as OnEnable and also resets every entry.
    /// </summary>
    void StartLoading()
    {
        for (int i = 0; i < 6; i++)
        {
            myLeaderBoardEntries[i].mySendHeartButton.SetActiveRecursively(false);
            myLeaderBoardEntries[i].myInviteFriendButton.SetActiveRecursively(true);
            myLeaderBoardEntries[i].myAskHeartButton.SetActiveRecursively(false);
            myLeaderBoardEntries[i].myTexture.gameObject.active = false;
            myLeaderBoardEntries[i].myUILabel.gameObject.active = false;
            myLeaderBoardEntries[i].myPlayerSelection.active = false;

            myLeaderBoardEntries[i].Reset();
        }
    }
    /// <summary>
    /// Loops over Count rather than a fixed 6, resetting each slot before starting its animation.
    /// </summary>
    void Restart()
    {
        for (int i = 0; i < myLeaderBoardEntries.Count; i++)
        {
            myLeaderBoardEntries[i].Reset();
            myLeaderBoardEntries[i].StartAnimate();
        }
    }

    /// <summary>
    /// Joins in-game friend ids with commas and appends the player's own id, which uses up the
    /// trailing comma; without a player, the trailing comma is trimmed instead. Example: friends 11
    /// and 22 with player 33 give "11,22,33"; without the player they give "11,22"; no friends and
    /// no player give an empty string.
    /// </summary>
    private string GetFbidsAsString()
    {
        Dictionary<long, Facebook_User> users = FacebookOrganizer.instance.FriendsInGame;

        string fBidString = string.Empty;
        foreach (KeyValuePair<long, Facebook_User> friend in users)
        {
            fBidString += friend.Value.myID + ",";
        }
        if (FacebookOrganizer.instance.HasUser())
        {
            fBidString += FacebookOrganizer.instance.CurrentUser.myID;
        }
        else
        {
            fBidString = fBidString.TrimEnd(',');
        }
        return fBidString;
    }

    /// <summary>
    /// Finds the player's row by comparing the parsed "fbid" with CurrentUser.myID; if it is not
    /// found, the index stays 0 and nothing moves. With six or more rows, a player past index 3 is
    /// shown with neighbours in slots 3 to 5, labelled with 1-based ranks. Example: ten rows with
    /// the player at index 7 copy rows 6, 7, 8 into slots 3, 4, 5, labelled 7, 8, 9; the player at
    /// index 9 copies rows 7, 8, 9. Indexes 0 to 3 leave the array unchanged.
    /// </summary>
    private void InsertCurrentFBUser(ref ArrayList array)
    {
        var currentFbUser = FacebookOrganizer.instance.CurrentUser.myID;
        int arrayIndex = 0;
        for (int i = 0; i < array.Count; i++)
        {
            var htEntry = (Hashtable)array[i];
            if (currentFbUser == long.Parse((string)htEntry["fbid"]))
            {
                Debug.Log("InsertCurrentFBUser: Found user at lbEntry: " + i);
                arrayIndex = i;
                break;
            }
        }

        // setup the tripple for currentUser center
        if (array.Count >= 6)
        {
            //if the user is in the middle
            if (arrayIndex > 3 && arrayIndex < array.Count - 1)
            {
                // Each source index is at least the slot it is copied into, and slots fill from 3
                // upward, so no row is overwritten before it is read.
                var indexMinusOne = arrayIndex - 1;
                var indexPlusOne = arrayIndex + 1;
                array[3] = array[indexMinusOne];
                array[4] = array[arrayIndex];
                array[5] = array[indexPlusOne];

                myLeaderBoardPlacementLabels[0].text = (indexMinusOne + 1).ToString();
                myLeaderBoardPlacementLabels[1].text = (arrayIndex + 1).ToString();
                myLeaderBoardPlacementLabels[2].text = (indexPlusOne + 1).ToString();
            }
            //if its the last
            else if (arrayIndex == array.Count - 1)
            {
                var indexMinusTwo = arrayIndex - 2;
                var indexMinusOne = arrayIndex - 1;

                array[3] = array[indexMinusTwo];
                array[4] = array[indexMinusOne ];
                array[5] = array [arrayIndex];

                myLeaderBoardPlacementLabels[0].text = (indexMinusTwo + 1).ToString();
                myLeaderBoardPlacementLabels[1].text = (indexMinusOne + 1).ToString();
                myLeaderBoardPlacementLabels[2].text = (arrayIndex + 1).ToString();
            }
        }
        
    }

    private IEnumerator DBGetLeaderboardData(string fbids, string levelID)
    {
        yield break;
    }

    /// <summary>
    /// Waits on the download, then shows the slot's texture object even when the download fails. On
    /// success, it builds an unlit transparent material from the texture, stores it on the user,
    /// puts it on the slot and restarts every slot's animation. leaderboardPlacement must be 0 to
    /// 5.
    /// </summary>
    private IEnumerator GetFacebookPic(Facebook_User aFBUser, int leaderboardPlacement)
    {
        Debug.Log("GettinFBPic for: " + aFBUser.myName);
        WWW ProfilePic = new WWW(aFBUser.myPictureURL);
        yield return ProfilePic;

        myLeaderBoardEntries[leaderboardPlacement].myTexture.gameObject.active = true;
        if (ProfilePic.error != null || ProfilePic.texture == null)
        {
            Debug.Log("Error retrieving profile picture:" + ProfilePic.error);
            ProfilePic.Dispose();
            yield break;
        }

        // Create our new profile picture material
        Shader shader = Shader.Find("Unlit/Transparent Colored");
        aFBUser.myProfileMaterial = new Material(shader);
        aFBUser.myProfileMaterial.name = "FBProfilePic";
        aFBUser.myProfileMaterial.mainTexture = ProfilePic.texture;

        myLeaderBoardEntries[leaderboardPlacement].myTexture.material = aFBUser.myProfileMaterial;

        Restart();

        // The download is disposed on both the failure path and the success path.
        ProfilePic.Dispose();

    }

}
