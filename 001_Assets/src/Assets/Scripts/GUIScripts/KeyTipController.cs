/*
 * Listens for PM_SHOW_KEY_TIP and answers by enabling the KeyTipScreen hierarchy and starting its
 * slide-in; the subscription lasts from Awake to OnDestroy.
 */
using UnityEngine;

public class KeyTipController : MonoBehaviour 
{
	public KeyTipScreen myKeyTipScreen;
	
	private void Awake()
	{
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_SHOW_KEY_TIP);
	}
	
	private void OnDestroy()
	{	
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_SHOW_KEY_TIP);
	}
	
	private void RecieveMessage(EventMessage aMessage)
	{
		if (aMessage.PMMessageType == PMMessageType.PM_SHOW_KEY_TIP)
		{
			// The screen disables itself after each showing, so it is re-enabled before Activate
			// starts the tween.
			myKeyTipScreen.gameObject.SetActiveRecursively(true);
			myKeyTipScreen.Activate();
		}
	}
}
