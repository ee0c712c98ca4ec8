/*
 * Mirror of SinaFriendsRequestHeart without its Update step. On enable, disable and click it shows
 * ButtonSinaFriendsRequest in its pressed sprite and ButtonTencentFriendsRequest in its normal
 * one, marking the Tencent side as selected.
 */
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
	   EnableTencentFriendsRequest();
	}
	
	void OnDisable(){
	   EnableTencentFriendsRequest();
	}
	
	void OnClick () {
	  EnableTencentFriendsRequest();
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
	/// Looks each UIImageButton up again on every call, so both referenced objects must carry one.
	/// </summary>
	void EnableTencentFriendsRequest(){
	      buttonSinaFriendsRequest = ButtonSinaFriendsRequest.GetComponent<UIImageButton>();
	      buttonSinaFriendsRequest.target.spriteName = buttonSinaFriendsRequest.pressedSprite;
		  
		  buttonTencentFriendsRequest = ButtonTencentFriendsRequest.GetComponent<UIImageButton>();
	      buttonTencentFriendsRequest.target.spriteName = buttonTencentFriendsRequest.normalSprite;
	}
}
