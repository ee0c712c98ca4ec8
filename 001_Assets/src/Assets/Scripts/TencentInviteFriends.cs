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
	   EnableSinaRanking();
	}
	
	void OnDisable(){
	   EnableSinaRanking();
	}
	
	void OnClick () {
	  EnableSinaRanking();
	}
	
	void OnPress(bool isPressed)
	{
	   isPressedButton = true;
	}
	
	void OnDrag(Vector2 delta)
	{
	   isPressedButton = true;
	}
	
	
	void EnableSinaRanking(){
	      buttonSinaInvite = ButtonSinaFriendsInvite.GetComponent<UIImageButton>();
	      buttonSinaInvite.target.spriteName = buttonSinaInvite.pressedSprite;
		  
		  buttonTencentInvite = ButtonTencentFriendsInvite.GetComponent<UIImageButton>();
	      buttonTencentInvite.target.spriteName = buttonTencentInvite.normalSprite;
	}
}
