using UnityEngine;

/// <summary>
/// A single-shot button that asks the Postmaster to show the full-size amulet popup, anchored at
/// the origin. Its click guard re-arms whenever it is enabled.
/// </summary>
public class SalePresentationButton : MonoBehaviour
{
    private bool myHasClicked;
    private PopUpStruct myStruct;

    void Awake()
    {
        myStruct = new PopUpStruct();
        myStruct.myScreen = PopUpScreens.PUS_AMULET_SCREEN;
        myStruct.myIsSmal = false;
        myStruct.myTarget = Vector3.zero;
    }

    void OnEnable()
    {
        myHasClicked = false;
    }

    void OnClick()
    {
        if (myHasClicked)
            return;
        myHasClicked = true;

        Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_POP_UP, myStruct);
    }
}
