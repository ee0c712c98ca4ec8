/*
 * A button that opens the popup named by myPopUpScreen. It posts PM_SINA_LOGIN_IN and then
 * PM_SHOW_POP_UP, with its own position as the target. HasClicked is static, so one click from any
 * ShowPopUp blocks every instance until some instance is enabled again.
 */
using UnityEngine;

public class ShowPopUp : MonoBehaviour 
{
    public PopUpScreens myPopUpScreen;
    public bool myIsSmalPopUp;
    private PopUpStruct myStruct;
  
    public static bool HasClicked = false;
    public GameObject gui_main;

    private void Start()
    {
        myStruct = new PopUpStruct();
        myStruct.myScreen = myPopUpScreen;
        myStruct.myIsSmal = myIsSmalPopUp;
    }

    private void OnEnable()
    {
        HasClicked = false;
    }

    private void OnClick()
    {
        if (HasClicked)
        {
            return;
        }
        if (PlayerPrefs.GetInt("Navigation_Tutorial_State") > 2)
        {
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_SINA_LOGIN_IN);
            myStruct.myTarget = transform.position;
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_POP_UP, myStruct);
            HasClicked = true;
        }
        else if (gui_main.transform.localPosition.x == 7.634305f && !HasClicked)
        {
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_SINA_LOGIN_IN);
            myStruct.myTarget = transform.position;
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_POP_UP, myStruct);
            HasClicked = true;
        }
    }
    public void Activate()
    {
        myStruct.myTarget = transform.position;
        Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_POP_UP, myStruct);
    }
}
