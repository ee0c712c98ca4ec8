/*
 * Turns this object's BoxCollider on or off whenever the click-collision message arrives. The
 * message's UserData is the new state and must be a boxed bool.
 */
using UnityEngine;

public class ClickCollision : MonoBehaviour 
{
	BoxCollider myCollider;
	
	void Awake()
	{
		myCollider = GetComponent<BoxCollider>();
		
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_CLICK_COLLISON_ACTIVATER);
	}
	
	void OnDestroy()
	{
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_CLICK_COLLISON_ACTIVATER);
	}
	
	void RecieveMessage(EventMessage aMessage)
	{
		if (aMessage.PMMessageType == PMMessageType.PM_CLICK_COLLISON_ACTIVATER)
		{
			myCollider.enabled = (bool)aMessage.UserData;
		}	
	}
}
