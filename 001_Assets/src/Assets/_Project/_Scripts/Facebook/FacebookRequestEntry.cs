/*
 * One row in the Facebook request list, driven by Postmaster messages that carry a row as user
 * data; every row hears every message and acts only when the row named is itself. An accept
 * message either goes on to accept-and-send once at least an hour has passed since the request's
 * timestamp, or starts the button animation and stores what is left of the hour. The
 * animation-start message then turns the button label into that countdown, which Update lowers
 * each frame. A decline message, or a completed dialog, hands the row to its
 * FacebookRequestManager for removal.
 */
using UnityEngine;
using System.Collections.Generic;

public class FacebookRequestEntry : MonoBehaviour 
{
	public UILabel myNameLabel;
	public UILabel myButtonLabel;
	
	public UITexture myFBTexture;
	
	public Facebook_Request myFBRequest;
	
	public FacebookRequestManager myRequestManager;
	
	/// <summary>
	/// True while the button label shows the countdown; Update only counts down while it is set.
	/// </summary>
	private bool myIsShowingTime=false;
	private bool myIsPlayingAnimation=false;
	/// <summary>
	/// Seconds left before the request may be accepted, set when an accept arrives too early.
	/// </summary>
	private float myTimeLeftToAccept;
	
	
	
	
	private void Awake()
	{
		// Subscribed here and removed in OnDestroy, so a destroyed row stops reacting.
		Postmaster.GetInstance().AddSubsriber(RecieveMessage,PMMessageType.PM_FACEBOOK_ACCEPT_REQUEST);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage,PMMessageType.PM_FACEBOOK_DECLINED_REQUEST);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage,PMMessageType.PM_FACEBOOK_ACCEPT_SEND_BUTTON_ANIM_START);	
	}
	private void OnDestroy()
	{
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage,PMMessageType.PM_FACEBOOK_ACCEPT_REQUEST);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage,PMMessageType.PM_FACEBOOK_DECLINED_REQUEST);	
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage,PMMessageType.PM_FACEBOOK_ACCEPT_SEND_BUTTON_ANIM_START);		
	}
	
	private void Update()
	{
		
		if(myIsShowingTime)
		{
			// The cast to int truncates, so 59.7 seconds left is shown as 59.
			myTimeLeftToAccept-=Time.deltaTime;
			myButtonLabel.text=CustomUtility.SecondsToMinutes((int)myTimeLeftToAccept);
		}
	}
					
	/// <summary>
	/// Puts the row back to idle: stops the animation, ends the countdown and restores the
	/// localized button text.
	/// </summary>
	public void Reset()
	{
		
		myButtonLabel.transform.parent.animation.Stop();
		myIsPlayingAnimation=false;
		myIsShowingTime=false;
		myButtonLabel.text=Localization.instance.Get("Accept_and_Send");
		

	}
	private void RecieveMessage(EventMessage aMessage)
	{
		if(aMessage.PMMessageType==PMMessageType.PM_FACEBOOK_ACCEPT_REQUEST)
		{
			// UserData names the targeted row; a null row is ignored.
			FacebookRequestEntry fbEntry=(FacebookRequestEntry)aMessage.UserData;
			if(fbEntry!=null)
			{
				if(fbEntry==this)
				{
					int currentTimeStamp=CustomUtility.GetTimeStamp();
										
					// Age of the request in seconds, then whole minutes. For example, diff 3000
					// gives 50 minutes and waits; diff 3660 gives 61 and accepts.
					int diff=currentTimeStamp- myFBRequest.myTimeStamp;
					int min=diff/60;
					
					
					
					Debug.Log("Accept and send, TimeDiff: "+min);
	
					
					if(min>=60)
					{
						AddCallbacks();
						AcceptAndSendHeart();
						
					}
					else
					{
						// What is left of the hour, e.g. 3600 - 3000 = 600 seconds.
						myTimeLeftToAccept=3600-diff;
							
							// A row that is already counting only gets its remaining time
							// refreshed; the animation is not restarted.
							if(!myIsShowingTime)
							{
								myIsPlayingAnimation=true;
							
								myButtonLabel.transform.parent.animation.Play();
							}
					}
					
				}
			}
		}
		else if(aMessage.PMMessageType==PMMessageType.PM_FACEBOOK_DECLINED_REQUEST)
		{
			FacebookRequestEntry fbEntry=(FacebookRequestEntry)aMessage.UserData;
			if(fbEntry!=null)
			{
				if(fbEntry==this)
				{
					
					
					
					// Decline removes the row without a heart and passes 1 for the server-side
					// removal flag.
					myRequestManager.RemoveEntry(this,false,1);
					
				}
			}
		}	
		else if(aMessage.PMMessageType==PMMessageType.PM_FACEBOOK_ACCEPT_SEND_BUTTON_ANIM_START)
		{
			
			// Only a row whose animation was started by an early accept switches to the countdown.
			// Any other row, including one already counting, is reset to the idle label.
			if(!myIsShowingTime&& myIsPlayingAnimation)
			{
				myIsShowingTime=true;
				myButtonLabel.text=CustomUtility.SecondsToMinutes((int)myTimeLeftToAccept);
			}
			else
			{
				myIsPlayingAnimation=false;
				myIsShowingTime=false;
				myButtonLabel.text=Localization.instance.Get("Accept_and_Send");
				
			}
		}
	}
	private void AcceptAndSendHeart()
	{
		
		
		// Dialog parameters addressed to the sender's ID, with a message chosen by request type.
		string recieveIDs=myFBRequest.mySender.myID.ToString();
		Dictionary<string,string> lDialogParams=new Dictionary<string,string>();
		lDialogParams.Add("frictionless","1"); 
		if(myFBRequest.myType==(int)Facebook_RequestType.FBRQT_ACCEPT)
		{
			lDialogParams.Add("message","Thank's for the Heart, here's one from me!");
		}
		else if(myFBRequest.myType==(int)Facebook_RequestType.FBRQT_SEND)
		{
			lDialogParams.Add("message","Here's a Heart, can you send one back to me?");
		}
		lDialogParams.Add("to",recieveIDs);
	}
	private void AddCallbacks()
	{
	}
	private void RemoveCallbacks()
	{
	}
	/// <summary>
	/// The request id is the text after the first '=' up to the next '&amp;'; for example
	/// "a=123&amp;b=4" gives "123". A result with no '=' returns early and leaves the row in place.
	/// Accept-type rows are then removed with a heart and send-type rows without one.
	/// </summary>
	public void FacebookDialogDidCompleteWithUrl(string url)
	{
		RemoveCallbacks();
		
		string[] lUrlParts=url.Split('=');
		if(lUrlParts.Length<2)
		{
			return;
		}
		string requestURL=lUrlParts[1];
		string reqID=requestURL.Split('&')[0];
		Debug.Log("Request ID: "+reqID);
		long recieverID=myFBRequest.myReciever.myID;
		long senderID=myFBRequest.mySender.myID;
		
		if(myFBRequest.myType==(int)Facebook_RequestType.FBRQT_ACCEPT)
		{
			myRequestManager.RemoveEntry(this,true,0);
		}
		else if(myFBRequest.myType==(int)Facebook_RequestType.FBRQT_SEND)
		{
			myRequestManager.RemoveEntry(this,false,0);
		}
		Debug.Log("FacebookDialogDidCompleteWithUrl:"+url);
	}
	public void FacebookDialogDidNotComplete()
	{	
		RemoveCallbacks();
		Debug.Log("FacebookDialogDidNotComplete: Removing Callbacks");
	}
	public void FacebookDialogDidFailWithError(string error)
	{	
		RemoveCallbacks();
		Debug.Log("FacebookDialogDidFailWithError: "+error);
	}
		
}
