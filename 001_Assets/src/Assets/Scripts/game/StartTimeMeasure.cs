/*
 * Once the win condition completes, shows the localized time text and the win condition's elapsed
 * time on a child label. The label starts empty, and Awake needs a UILabel on this object or one
 * of its children.
 */
using UnityEngine;

public class StartTimeMeasure : MonoBehaviour
{
    private UILabel myLabel;

    void Awake()
    {
        myLabel = GetComponentInChildren<UILabel>();
        myLabel.text = string.Empty;

        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE);
    }

    void OnDestroy()
    {
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE);
    }

    private void RecieveMessage(EventMessage aMessage)
    {
        if (aMessage.PMMessageType == PMMessageType.PM_GAME_WINCONDITION_COMPLETE)
        {
            myLabel.text = Localization.instance.Get("YourTime") + ":" + MainSingleton.GetInstance().WinCondition.ElapsedTime;
        }
    }
}
