using UnityEngine;

public class SendPostmasterMsg : MonoBehaviour
{
	public void SendPMMessage(PMMessageType myType)
	{
		Postmaster.GetInstance().SendMessage(myType);
	}
}
