/*
 * Keeps a fixed pool of request rows, cloned from a template under a draggable panel, and removes
 * rows when asked. Awake builds ten rows, each linked to this manager and with a close button that
 * posts a decline message carrying the row, then deactivates the whole object. OnEnable and
 * OnDisable hide every row and move the draggable camera back to its starting position.
 * RemoveEntry drops the request through FacebookOrganizer, destroys the row and can post a
 * one-heart reward. GetFacebookPic loads a profile picture into a row texture.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FacebookRequestManager : MonoBehaviour 
{
	
	public Facebook_RequestType myRequestType;
	
	public GameObject myDragablePanel;
	public GameObject myRequestObject;
	public GameObject myNoRequestsObject;
	/// <summary>
	/// The row pool; Awake's null check keeps it from being built twice.
	/// </summary>
	private List<FacebookRequestEntry> myEntries;
	
	public Transform myDragableCamera;
	public BoxCollider myCameraCollider;
	
	private Vector3 myDragCameraStartPos;
	
	
	
	public int myFontSize=34;
	public int myMaxWidth=427;
	public int myMaxHeight=45;
	/// <summary>
	/// Vertical spacing between rows: row i sits at the template's y minus 140 * i.
	/// </summary>
	private float myYWidth=140;
	
	
	private void Awake()
	{
		if(myDragableCamera!=null)
		{
			// Captured once so OnEnable and OnDisable can restore the scroll position.
			myDragCameraStartPos=myDragableCamera.localPosition;
		}
		
		if(myEntries==null)
		{
			
			myEntries=new List<FacebookRequestEntry>();
			Setup();
			
			this.gameObject.SetActiveRecursively(false);
		}
	}

	private void OnEnable()
	{
		ResetEntries();
		// The template stays hidden so only the clones appear.
		myRequestObject.SetActiveRecursively(false);
		UpdateEntries(true);
		
		
		
		
		
		myDragableCamera.localPosition=myDragCameraStartPos;
	}
	
	private void OnDisable()
	{
		ResetEntries();
		
		myDragableCamera.localPosition=myDragCameraStartPos;
	}
	
	/// <summary>
	/// Drops the row's request in FacebookOrganizer, then removes and destroys the row. The request
	/// is read from aEntry before the destroy, and DestroyImmediate takes the row away before
	/// UpdateEntries runs.
	/// </summary>
	public void RemoveEntry(FacebookRequestEntry aEntry,bool addHeart,int removeAllOnServer)
	{
		
		FacebookOrganizer.instance.RemoveFBRequest(aEntry.myFBRequest,removeAllOnServer);
		
		myEntries.Remove(aEntry);
		
		
		
		DestroyImmediate(aEntry.gameObject);
		// This only clears the local parameter.
		aEntry=null;
		
		UpdateEntries(true);
		if(addHeart)
		{
				// Reward of one heart at index 0.
				HeartDataStruct lHeartData=new HeartDataStruct();
				lHeartData.myCount=1;
				lHeartData.myIndex=0;
				Postmaster.GetInstance().SendMessage(PMMessageType.PM_ADD_HEARTS,lHeartData);
		}
		
		
		// Sends the draggable camera a press followed by a release, in that order.
		myDragableCamera.GetComponent<UIDraggableCamera>().Press(true);
		myDragableCamera.GetComponent<UIDraggableCamera>().Press(false);
	}

	private void Setup()
	{
		
		Vector3 newLocalPos=myRequestObject.transform.localPosition;
		
		
		// Ten rows at y0, y0 - 140, ..., y0 - 1260.
		for(int i=0;i<10;i++)
		{
			CreateNewEntry(newLocalPos);
			newLocalPos.y -=myYWidth;
		}
		
	}
	/// <summary>
	/// Expects the template to have children named NameLabel, ProfilePicture,
	/// AcceptSendButton/ButtonTitle and CloseButton. Each missing child causes a
	/// NullReferenceException.
	/// </summary>
	private void CreateNewEntry(Vector3 aPosition)
	{
		GameObject clone = Instantiate(myRequestObject) as GameObject;
		clone.transform.parent=myDragablePanel.transform;
		// Reparenting keeps the world scale, so the local scale is reset to 1 after setting the
		// parent.
		clone.transform.localScale=new Vector3(1,1,1);
		clone.transform.localPosition=aPosition;
		FacebookRequestEntry entry=clone.AddComponent<FacebookRequestEntry>();
		
		entry.myNameLabel=clone.transform.FindChild("NameLabel").gameObject.GetComponent<UILabel>();
		entry.myFBTexture = clone.transform.FindChild("ProfilePicture").GetComponent<UITexture>();
			
		entry.myButtonLabel=clone.transform.FindChild("AcceptSendButton").FindChild("ButtonTitle").GetComponent<UILabel>();
		entry.myRequestManager=this;
			
			
		GUI_PM_Button_With_Data pmButton = clone.transform.FindChild("CloseButton").gameObject.AddComponent<GUI_PM_Button_With_Data>();
		// The close button posts the decline message once, with this row as user data, which the
		// row's RecieveMessage matches against itself.
		pmButton.myEventMessage=PMMessageType.PM_FACEBOOK_DECLINED_REQUEST;
		pmButton.myOnlyOnce=true;
		pmButton.myUserData=entry;	
	
		clone.SetActiveRecursively(false);
	
		myEntries.Add(entry);
	

	}
	
	
	
	private void ResetEntries()
	{
		for(int i=0;i<myEntries.Count;i++)
		{
			
			
			myEntries[i].gameObject.SetActiveRecursively(false);
		}
		
	}
	
	private void UpdateEntries(bool activate)
	{
		
		
	
	}
	
	private void RecieveMessage(EventMessage aMessage)
	{		
		if(!gameObject.active)
		{
			return;
		}
		
	}
	
	/// <summary>
	/// With allEntries set, every row is stacked; otherwise only active rows are stacked, so hidden
	/// rows leave no gaps. The panel position is reset before and after.
	/// </summary>
	private void RecalculateEntryPositions(bool allEntries)
	{
		
		
		UIDraggablePanel dp = myDragablePanel.GetComponent<UIDraggablePanel>();
		if(dp!=null)
		{
			dp.ResetPosition();
		}
		else
		{
			
		}
		

		Vector3 newLocalPos=myRequestObject.transform.localPosition;
		
		
		for(int i=0;i<myEntries.Count;i++)
		{
			if(myEntries[i].gameObject.active && !allEntries)
			{
				myEntries[i].transform.localPosition=newLocalPos;
				newLocalPos.y -=myYWidth;
			}
			else if(allEntries)
			{
				myEntries[i].transform.localPosition=newLocalPos;
				newLocalPos.y -=myYWidth;
			}
		}
		
		if(dp!=null)
		{
			dp.ResetPosition();
		}
		
	}
	
	
	
	/// <summary>
	/// Coroutine. On a download error or a missing texture it logs and stops, leaving the texture
	/// unchanged. Otherwise it stores a new unlit transparent material on the user and assigns it
	/// to the texture.
	/// </summary>
	IEnumerator GetFacebookPic(Facebook_User aFBUser,UITexture aTexture)
	{
		
		Debug.Log("RequestManager - GettinFBPic for: "+aFBUser.myName);
		WWW profilePic=new WWW(aFBUser.myPictureURL);
		yield return profilePic;
		if(profilePic.error!=null || profilePic.texture==null)
		{
			Debug.Log("Error retrieving profile picture:"+profilePic.error);
			profilePic.Dispose();
			yield break;	
		}
		
		Shader shader=Shader.Find("Unlit/Transparent Colored");
		aFBUser.myProfileMaterial=new Material(shader);
		aFBUser.myProfileMaterial.name="FBProfilePic";
		aFBUser.myProfileMaterial.mainTexture=profilePic.texture;
		
		aTexture.material=aFBUser.myProfileMaterial;
		profilePic.Dispose();
	}
}
