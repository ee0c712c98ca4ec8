/*
 * Sends PM_SHOP_TUTORIAL_DONE on the first click after each enable, and only while RootSingleton
 * reports the shop tutorial as on; ShopTutorial clears that flag when it handles the message.
 */
using UnityEngine;

public class TutorialCompleteButton : MonoBehaviour 
{
    private bool myCanClick = true;

    void OnEnable()
    {
        myCanClick = true;
    }

    void OnClick()
    {
        if (myCanClick == false || 
            RootSingleton.GetInstance().IsTutorialShopOn == false)
        {
            return;
        }

        Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOP_TUTORIAL_DONE);

        myCanClick = false;
    }
}
