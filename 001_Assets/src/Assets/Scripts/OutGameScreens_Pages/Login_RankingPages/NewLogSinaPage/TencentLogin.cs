/*
 * Subscribes RecieveMessage to PM_TENCENT_LOGIN_IN on the shared Postmaster whenever the object is
 * enabled, and removes the subscription when the object is destroyed.
 */
using UnityEngine;

public class TencentLogin : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_TENCENT_LOGIN_IN);
    }

    void OnDestroy()
    {
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_TENCENT_LOGIN_IN);
    }

    void OnClick()
    {
    }
    private void RecieveMessage(EventMessage aMessage)
    {
        if (aMessage.PMMessageType == PMMessageType.PM_TENCENT_LOGIN_IN)
        {
        }
    }
}
