/*
 * Shows a count badge when the stored amulet notification count is positive, writing the number
 * into the label and activating every badge object, and hides them all otherwise.
 */
using UnityEngine;

public class AmuletNotification : MonoBehaviour
{
    public UILabel myNotisCount;
    public System.Collections.Generic.List<UnityEngine.GameObject> myNotisObjs;

    private void Awake()
    {
        // The count is also re-read on PM_GO_TO_MAP, as it is in OnEnable.
        Postmaster.GetInstance().AddSubsriber(this.RecieveMessage, PMMessageType.PM_GO_TO_MAP);
    }

    private void OnClick()
    {
        // Re-reads the count 0.3 seconds after a click, through Invoke by method name.
        Invoke("ReInit", 0.3f);
    }

    private void OnDestroy()
    {
        Postmaster.GetInstance().RemoveSubscriber(this.RecieveMessage, PMMessageType.PM_GO_TO_MAP);
    }

    private void OnEnable()
    {
        this.ReInit();
    }

    private void ReInit()
    {
        int numberOfNotis = PlayerPrefs.GetInt("Amuler_Notis_Count");
        // A missing key reads as 0 and so hides the badges.
        if(numberOfNotis > 0)
        {
            this.myNotisCount.text = numberOfNotis.ToString();
            for(int i = 0; i < this.myNotisObjs.Count; i++)
            {
                this.myNotisObjs[i].active = true;
            }
        }
        else
        {
            for(int j = 0; j < this.myNotisObjs.Count; j++)
            {
                this.myNotisObjs[j].active = false;
            }
        }
    }

    private void RecieveMessage(EventMessage aMessage)
    {
        if(aMessage.PMMessageType == PMMessageType.PM_GO_TO_MAP)
        {
            this.ReInit();
        }
    }
}
