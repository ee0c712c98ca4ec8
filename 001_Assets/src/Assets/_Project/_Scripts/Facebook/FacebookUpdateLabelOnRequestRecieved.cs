/*
 * Badge showing how many Facebook requests have been received. It recounts from FacebookOrganizer
 * at start and whenever a request is received or removed, and hides the badge and label at zero.
 */
using UnityEngine;

public class FacebookUpdateLabelOnRequestRecieved : MonoBehaviour 
{
	private UILabel myLabel;
	public GameObject myBadgeIcon;
	void Start () 
	{
		myLabel = GetComponent<UILabel>();
		myBadgeIcon.active=false;
		myLabel.text="0";
	
		myLabel.gameObject.active=false;
		
		Postmaster.GetInstance().AddSubsriber(RecieveMessage,PMMessageType.PM_FACEBOOK_RECIEVED_REQUESTS);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage,PMMessageType.PM_FACEBOOK_REMOVED_REQUEST);
			
		UpdateLabel();
	}
	
	private void OnDestroy()
	{
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage,PMMessageType.PM_FACEBOOK_RECIEVED_REQUESTS);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage,PMMessageType.PM_FACEBOOK_REMOVED_REQUEST);
	}
	
	private void RecieveMessage(EventMessage aMessage)
	{
		if(aMessage.PMMessageType==PMMessageType.PM_FACEBOOK_RECIEVED_REQUESTS)
		{
			UpdateLabel();
		}
		else if(aMessage.PMMessageType==PMMessageType.PM_FACEBOOK_REMOVED_REQUEST)
		{
			UpdateLabel();
		}
	}
	
	private void UpdateLabel()
	{
		int lRequestCount = FacebookOrganizer.instance.GetRecievedRequestsCount();
		if(lRequestCount>0)
		{
			// Plays the notification sound only when the shown count changes, e.g. 2 to 3, or 0 to
			// 1 because the hidden label holds "0". It stays silent on a repeated 3.
			if(myLabel.text!=lRequestCount.ToString())
			{
				Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND,AudioType.AT_NOTIFICATION);	
			}
			myBadgeIcon.active=true;
			myLabel.text=lRequestCount.ToString();
			myLabel.gameObject.active=true;
		}
		else
		{
			myBadgeIcon.active=false;
			myLabel.text="0";
			myLabel.gameObject.active=false;
		}
	}
}
