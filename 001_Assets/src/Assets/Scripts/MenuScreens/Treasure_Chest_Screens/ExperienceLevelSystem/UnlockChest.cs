/*
 * Button on the chest. The first click, if this is not the Facebook invite button, kills every
 * listed game shape and broadcasts PM_CHEST_OPEN. Any PM_CHEST_OPEN, from here or elsewhere,
 * blocks further clicks, shrinks the button to zero over 0.3 seconds and then deactivates it. In
 * the invite flow, PM_FACEBOOK_GOT_FRIENDS swaps that subscription for
 * PM_FACEBOOK_DID_INVITE_FRIENDS and shows the prefilled invite popup. Once at least one invite is
 * sent, the popup is hidden, and OpenChest runs 0.6 seconds after the popup disables.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnlockChest : MonoBehaviour {
    public List<ChestShape> myGameShapes;
    public bool myIsFacebookInviteButton;
    public GameObject myInviteFriendsPopup;
    public ChestChainManager myChestChainManager;
    bool myHasClicked;

    void OnEnable() {
        // Restores full scale, because the PM_CHEST_OPEN tween leaves the button at zero scale
        // when it deactivates.
        transform.localScale = Vector3.one;
        myHasClicked = false;

        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_CHEST_OPEN);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_FACEBOOK_OPENED_CHEST_FROM_SHAPES);
    }

    /// <summary>
    /// Removes the invite subscriptions as well, because the flow adds them while the object is
    /// active.
    /// </summary>
    void OnDisable() {
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_CHEST_OPEN);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_FACEBOOK_DID_INVITE_FRIENDS);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_FACEBOOK_OPENED_CHEST_FROM_SHAPES);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_FACEBOOK_GOT_FRIENDS);
    }

    void OnClick() {
        if(myHasClicked) {
            return;
        }

        // Clicks on the invite button do nothing here and leave myHasClicked unset.
        if(!myIsFacebookInviteButton) {
            myHasClicked = true;
            OpenChest();
        }
        else {
        }
    }

    void OpenChest() {

        for(int i = 0; i < myGameShapes.Count; ++i) {
            myGameShapes[i].Die();
        }

        Postmaster.GetInstance().SendMessage(PMMessageType.PM_CHEST_OPEN);
    }

    void RecieveMessage(EventMessage aMessage) {
        if(aMessage.PMMessageType == PMMessageType.PM_CHEST_OPEN) {
            myHasClicked = true;
            Go.to(transform, 0.3f, new TweenConfig().setUpdateType(UpdateType.Normal).scale(new Vector3(0, 0, 0), false).onComplete(OnTweenComplete));
        }
        else if(aMessage.PMMessageType == PMMessageType.PM_FACEBOOK_GOT_FRIENDS) {
            Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_FACEBOOK_GOT_FRIENDS);
            Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_FACEBOOK_DID_INVITE_FRIENDS);
            ShowInviteFriendsPopup();
        }
        else if(aMessage.PMMessageType == PMMessageType.PM_FACEBOOK_DID_INVITE_FRIENDS) {

            // An inactive button returns before unsubscribing, so it keeps this subscription.
            if(!gameObject.active) {
                return;
            }
            Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_FACEBOOK_DID_INVITE_FRIENDS);
            int numberOfSent = (int)aMessage.UserData;

            // With zero invites sent the popup stays open and the chest stays closed.
            if(numberOfSent >= 1) {
                // The chest opens only after the popup is disabled, through OnDisableFriendPopup.
                myInviteFriendsPopup.GetComponent<ScaleScreen>().OnDisableCallback += OnDisableFriendPopup;
                Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_POP_UP);
            }

        }
        else if(aMessage.PMMessageType == PMMessageType.PM_FACEBOOK_OPENED_CHEST_FROM_SHAPES) {
        }

    }

    void ShowInviteFriendsPopup() {
        // Deactivates the chest chain while the invite popup is shown.
        myChestChainManager.myIsActive = false;
        PopUpStruct popupStruct;
        popupStruct.myIsSmal = false;
        popupStruct.myScreen = PopUpScreens.PUS_PREFILLED_INVITE_FRIENDS_SCREEN;
        popupStruct.myTarget = transform.position;
        Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_POP_UP, popupStruct);
    }

    void OnTweenComplete(AbstractTween aTween) {
        gameObject.SetActiveRecursively(false);
    }

    void OnDisableFriendPopup(bool aState) {
        Invoke("OpenChest", 0.6f);
    }
}
