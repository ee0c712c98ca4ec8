/*
 * Opens the small heart popup (PUS_HEART_SCREEN) by posting PM_SHOW_POP_UP through Postmaster,
 * either when clicked or automatically during the heart tutorial. The automatic path runs when
 * Heart_Tutorial_State is 1 and Current_Number_Hearts is 0. It is checked in Start, where the
 * popup opens after a 0.7 second Invoke, and again on every PM_WORLD_MAP_LOADED message. It sets
 * IsTutorialHeartOn, and when hearts are zero it swaps the title for the out-of-hearts text. The
 * subscription made in Awake is removed in OnDestroy.
 */
using UnityEngine;

public class HeartPopUp : MonoBehaviour
{
    private PopUpStruct myStruct;
    public UILabel myPopupTitleLabel;

    private void Awake()
    {
        myStruct = new PopUpStruct();
        myStruct.myScreen = PopUpScreens.PUS_HEART_SCREEN;
        myStruct.myIsSmal = true;

        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_WORLD_MAP_LOADED);

    }

    private void Start()
    {
        if (PlayerPrefs.GetInt("Heart_Tutorial_State") == 1 && PlayerPrefs.GetInt("Current_Number_Hearts") == 0)
        {
            RootSingleton.GetInstance().IsTutorialHeartOn = true;
            // Invoke looks the method up by name and calls the parameterless Activate 0.7 seconds
            // later, not in the same frame as Start.
            Invoke("Activate", 0.7f);
        }
        
    }

    private void OnDestroy()
    {
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_WORLD_MAP_LOADED);
    }

    private void OnClick()
    {
        // Clicks are ignored until Navigation_Tutorial_State exceeds 2. For example, a value of 2
        // does nothing and 3 opens the popup.
        if (PlayerPrefs.GetInt("Navigation_Tutorial_State") > 2)
        {
            myStruct.myTarget = transform.position;
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_POP_UP, myStruct);
        }
    }

    private void Activate()
    {
        myStruct.myTarget = transform.position;
        Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_POP_UP, myStruct);
        if (PlayerPrefs.GetInt("Current_Number_Hearts") == 0)
        {
            myPopupTitleLabel.text = Localization.instance.Get("YouAreOutOfHearts");
        }
        
    }

    public void Activate(bool saveLast)
    {
        myStruct.myTarget = transform.position;
        // saveLast selects PM_SHOW_POP_UP_SAVE_LAST, which makes PopUpManager bring the current
        // popup back when this one is hidden.
        if (!saveLast)
        {
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_POP_UP, myStruct);
        }
        else
        {
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_POP_UP_SAVE_LAST, myStruct);
        }

        // The title is changed only when hearts are zero; otherwise it keeps whatever text it
        // already has.
        if (PlayerPrefs.GetInt("Current_Number_Hearts") == 0)
        {
            myPopupTitleLabel.text = Localization.instance.Get("YouAreOutOfHearts");
        }
        
    }

    private void RecieveMessage(EventMessage aMessage)
    {
        if (aMessage.PMMessageType == PMMessageType.PM_WORLD_MAP_LOADED && 
           PlayerPrefs.GetInt("Heart_Tutorial_State") == 1 && PlayerPrefs.GetInt("Current_Number_Hearts") == 0)
        {
            RootSingleton.GetInstance().IsTutorialHeartOn = true;
            Activate(false);
            
        }
    }
}
