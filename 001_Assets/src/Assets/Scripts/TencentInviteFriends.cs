/*
 * On enable, disable and click, sets ButtonSinaFriendsInvite to its pressed sprite and
 * ButtonTencentFriendsInvite to its normal sprite. This is the reverse of SinaInviteFriends, so
 * whichever of the two scripts ran last decides which invite button appears selected.
 */
using UnityEngine;

public class TencentInviteFriends : MonoBehaviour {
	public GameObject ButtonTencentFriendsInvite;
	public GameObject ButtonSinaFriendsInvite;
	
	UIImageButton buttonSinaInvite;
	UIImageButton buttonTencentInvite;
	
	bool isPressedButton;
	// Use this for initialization
	void Start () {
	}
	
	void OnEnable(){
	   EnableTencentInvite();
	}
	
	void OnDisable(){
	   EnableTencentInvite();
	}
	
	void OnClick () {
	  EnableTencentInvite();
	}
	
	void OnPress(bool isPressed)
	{
	   isPressedButton = true;
	}
	
	void OnDrag(Vector2 delta)
	{
	   isPressedButton = true;
	}
	
	
	void EnableTencentInvite(){
	      buttonSinaInvite = ButtonSinaFriendsInvite.GetComponent<UIImageButton>();
	      buttonSinaInvite.target.spriteName = buttonSinaInvite.pressedSprite;
		  
		  buttonTencentInvite = ButtonTencentFriendsInvite.GetComponent<UIImageButton>();
	      buttonTencentInvite.target.spriteName = buttonTencentInvite.normalSprite;
	}
}
