using UnityEngine;

public class SinaFriendsRequestHeart : MonoBehaviour {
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
	
	void Update () {
		if(isPressedButton) {
		   EnableSinaRanking();
		   isPressedButton = false;
		}
	}
	
	void EnableSinaRanking(){
	      buttonSinaFriendsRequest = ButtonSinaFriendsRequest.GetComponent<UIImageButton>();
	      buttonSinaFriendsRequest.target.spriteName = buttonSinaFriendsRequest.normalSprite;
		  
		  buttonTencentFriendsRequest = ButtonTencentFriendsRequest.GetComponent<UIImageButton>();
	      buttonTencentFriendsRequest.target.spriteName = buttonTencentFriendsRequest.pressedSprite;
	}
}
