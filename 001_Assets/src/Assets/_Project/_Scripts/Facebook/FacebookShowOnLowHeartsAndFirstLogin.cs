/*
 * Component with an enable hook and a handler that checks for the Facebook logged-in message.
 */
using UnityEngine;


public class FacebookShowOnLowHeartsAndFirstLogin : MonoBehaviour 
{

	void OnEnable()
	{

		
		
	}
	
	void RecieveMessage(EventMessage aMessage)
	{
		if(aMessage.PMMessageType==PMMessageType.PM_FACEBOOK_LOGGED_IN)
		{
			
		
		}
	}
}
