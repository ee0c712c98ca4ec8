/*
 * Sets ButtonSinaFriendsInvite to its normal sprite and ButtonTencentFriendsInvite to its pressed
 * sprite whenever this object is enabled, disabled or clicked.
 */
using UnityEngine;

public class SinaInviteFriends : MonoBehaviour {
	public GameObject ButtonTencentFriendsInvite;
	public GameObject ButtonSinaFriendsInvite;
	
	UIImageButton buttonSinaInvite;
	UIImageButton buttonTencentInvite;
	
	bool isPressedButton;
	// Use this for initialization
	void Start () {
	}
	
	void OnEnable(){
	   EnableSinaInvite();
	}
	
	void OnDisable(){
	   EnableSinaInvite();
	}
	
	void OnClick () {
	  EnableSinaInvite();
	}
	
	void OnPress(bool isPressed)
	{
	   isPressedButton = true;
	}
	
	void OnDrag(Vector2 delta)
	{
	   isPressedButton = true;
	}
	
	
	/// <summary>
	/// Both referenced objects need a UIImageButton with a target sprite. If either component is
	/// missing, the .target access throws on whichever lifecycle event made the call.
	/// </summary>
	void EnableSinaInvite(){
	      buttonSinaInvite = ButtonSinaFriendsInvite.GetComponent<UIImageButton>();
	      buttonSinaInvite.target.spriteName = buttonSinaInvite.normalSprite;
		  
		  buttonTencentInvite = ButtonTencentFriendsInvite.GetComponent<UIImageButton>();
	      buttonTencentInvite.target.spriteName = buttonTencentInvite.pressedSprite;
	}
}
