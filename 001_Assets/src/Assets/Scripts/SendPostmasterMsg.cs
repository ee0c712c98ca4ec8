/*
 * Wraps Postmaster.SendMessage as a component method taking only a message type.
 */
using UnityEngine;

public class SendPostmasterMsg : MonoBehaviour
{
	public void SendPMMessage(PMMessageType aType)
	{
		Postmaster.GetInstance().SendMessage(aType);
	}
}
