/*
 * Clicking deactivates the linked ScaleScreen, except while RootSingleton reports the shop
 * tutorial as running.
 */
using UnityEngine;

public class CloseAddCoinScreen : MonoBehaviour
{
    public ScaleScreen myScreen;

    void OnClick()
    {
        if (RootSingleton.GetInstance().IsTutorialShopOn == false)
        {
            myScreen.Deactivate();
        }
    }
}
