/*
 * Resets a challenge button each time it is enabled without a picture. A material with the
 * end-screen name is destroyed along with its texture and replaced by the default, and the accept
 * and frame objects are hidden.
 */
using UnityEngine;

public class ChallangeButton : MonoBehaviour
{
	#region members
	public bool myGotPic;
	public GameObject myAccept;
	public GameObject myFrame;
	public Material myDefaultMaterial;

	private FBChallageState myChallangeState;
	private string myFriendFBID = string.Empty;
	private bool myHaveClicked;
	private UITexture myTexture;
	private GameObject myGameObject;

	#endregion members

	public FBChallageState ChallangeState { set { myChallangeState = value; } }
	public string FriendFBID { set { myFriendFBID = value; } }

	private void Awake()
	{
		myTexture = GetComponent<UITexture>();
		myGameObject = gameObject;
	}

	void OnEnable()
	{
		if (myGotPic == false)
		{
			if (myTexture.material.name == "newMatEndscreen")
			{
				Destroy(myTexture.material.mainTexture);
				Destroy(myTexture.material);
				myTexture.material = myDefaultMaterial;
			}
			myAccept.active = false;
			myHaveClicked = false;
			myFrame.active = false;
			// Deactivating its own object here means a button without a picture turns itself
			// straight back off.
			myGameObject.active = false;
		}
	}

	public void ActivateFrame()
	{
		myFrame.active = true;
	}
}
