/*
 * Switches this object's material to the ShapeManager's transparent material when x-ray starts,
 * and back to the opaque one when it ends. Because it subscribes in OnEnable and unsubscribes in
 * OnDisable, only enabled objects react.
 */
using UnityEngine;

public class FadeOnXRay : MonoBehaviour 
{
	void OnEnable()
    {
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PUP_XRAY_ACTIVATED);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PUP_XRAY_DONE);
    }

    void OnDisable()
    {
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_PUP_XRAY_ACTIVATED);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_PUP_XRAY_DONE);
    }

    private void RecieveMessage(EventMessage aMessage)
    {
        if (aMessage.PMMessageType == PMMessageType.PM_PUP_XRAY_ACTIVATED)
        {
            renderer.material = MainSingleton.GetInstance().ShapeManager.myTransperantMaterial;
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_PUP_XRAY_DONE)
        {
            renderer.material = MainSingleton.GetInstance().ShapeManager.myOpaqueMaterial;
        }
    }
}
