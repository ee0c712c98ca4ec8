using UnityEngine;

public class TencentFriendsRequestHeart : MonoBehaviour {
	public GameObject ButtonTencentFriendsRequest;
	public GameObject ButtonSinaFriendsRequest;
	
	UIImageButton buttonSinaFriendsRequest;
	UIImageButton buttonTencentFriendsRequest;
	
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
	      buttonSinaFriendsRequest = ButtonSinaFriendsRequest.GetComponent<UIImageButton>();
	      buttonSinaFriendsRequest.target.spriteName = buttonSinaFriendsRequest.pressedSprite;
		  
		  buttonTencentFriendsRequest = ButtonTencentFriendsRequest.GetComponent<UIImageButton>();
	      buttonTencentFriendsRequest.target.spriteName = buttonTencentFriendsRequest.normalSprite;
	}
}
