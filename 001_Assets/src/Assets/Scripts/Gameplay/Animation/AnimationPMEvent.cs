/*
 * Relays the given message type to the Postmaster singleton whenever SendEvent is called.
 */
using UnityEngine;

public class AnimationPMEvent : MonoBehaviour 
{
	

	public void SendEvent(PMMessageType aEventMessageID)
	{
		Postmaster.GetInstance().SendMessage(aEventMessageID);
	}

    public UILabel myLabel;
}
