/*
 * Sets up the settings screen on each enable and swaps the login button for the logout button when
 * Postmaster delivers the friends-loaded message.
 */
using UnityEngine;

public class SettingsController : MonoBehaviour {


    public GameObject myLoginButton;
    public GameObject myLogOutButton;

    public UILabel myUserID;
    public UILabel myGameVersion;

    public GameObject myPopUp;

    // Use this for initialization
    void Awake()
    {

    }

    /// <summary>
    /// Subscribes on every enable and unsubscribes in OnDisable, so the handler is registered only
    /// while this component is active.
    /// </summary>
    void OnEnable()
    {
        myPopUp.SetActiveRecursively(false);

        // The logout button's state is set to the opposite of the login button's, so the two start
        // in opposite states.
        myLogOutButton.SetActiveRecursively(!myLoginButton.active);
        myUserID.gameObject.SetActiveRecursively(false);

        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_FACEBOOK_GOT_FRIENDS);
    }

    void OnDisable()
    {
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_FACEBOOK_GOT_FRIENDS);
    }

    void RecieveMessage(EventMessage aMessage)
    {
        if (aMessage.PMMessageType == PMMessageType.PM_FACEBOOK_GOT_FRIENDS)
        {
            // Both buttons change together, which keeps them in the opposite states that OnEnable
            // sets up.
            myLoginButton.SetActiveRecursively(false);
            myLogOutButton.SetActiveRecursively(true);
        }
    }
}
