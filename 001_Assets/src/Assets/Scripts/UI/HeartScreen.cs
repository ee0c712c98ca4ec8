/*
 * Sets up the hearts screen each time it is shown. Awake caches the button and collider under the
 * ask-friend group. OnEnable resets them to a usable state, then chooses one of two modes. If the
 * tutorial state is 1 and no hearts remain, it uses tutorial mode: the close button and ask-friend
 * group are hidden and HeartInApp is switched to tutorial. Otherwise the ask-friend button is
 * greyed out and made unclickable while the try-again prompt is showing.
 */
using UnityEngine;

public class HeartScreen : MonoBehaviour {

    private UIImageButton myImageButton = null;
    private BoxCollider myBoxCollider = null;
    public Transform myHeartTransform = null;
    public GameObject myTutorialRoot = null;
    public GameObject myAskFriendRoot = null;

    public HeartInApp myHeartInApp = null;
    public UILabel myLabel = null;
    public GameObject myCloseButton = null;

    public UILabel myTitleLabel = null;

    void Awake()
    {
        myImageButton = myAskFriendRoot.GetComponentInChildren<UIImageButton>();
        myBoxCollider = myAskFriendRoot.GetComponentInChildren<BoxCollider>();
    }

    void OnEnable()
    {
        myTitleLabel.text = Localization.instance.Get( "Get_Hearts" );

        // Reset first so that a greyed-out state from an earlier showing does not carry over.
        myBoxCollider.enabled = true;
        myImageButton.target.spriteName = myImageButton.normalSprite;
        myLabel.color = new Color( 1f, 1f, 1f, 1f );

        myTutorialRoot.SetActiveRecursively( false );

        if( PlayerPrefs.GetInt( "Heart_Tutorial_State" ) == 1 && PlayerPrefs.GetInt( "Current_Number_Hearts" ) == 0 )
        {
            myCloseButton.SetActiveRecursively( false );

            myHeartInApp.IsTutorial();

            myAskFriendRoot.SetActiveRecursively( false );
        }
        else
        {
            if( MainSingleton.GetInstance().IsShowingTryAgain )
            {
                myBoxCollider.enabled = false;
                myImageButton.target.spriteName = myImageButton.pressedSprite;
                myLabel.color = new Color( .7f, .7f, .7f, 1f );
            }

            myTutorialRoot.SetActiveRecursively( false );
        }
    }
}
