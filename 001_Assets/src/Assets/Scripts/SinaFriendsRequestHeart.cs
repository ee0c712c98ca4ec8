/*
 * Keeps the ButtonSinaFriendsRequest sprite in its normal image and the
 * ButtonTencentFriendsRequest sprite in its pressed image. Every enable, disable and click
 * reapplies this. Any press or drag sets a flag, and Update consumes that flag on the next frame
 * to reapply the sprites one frame after the input.
 */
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
	   EnableSinaFriendsRequest();
	}
	
	void OnDisable(){
	   EnableSinaFriendsRequest();
	}
	
	void OnClick () {
	  EnableSinaFriendsRequest();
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
		   EnableSinaFriendsRequest();
		   isPressedButton = false;
		}
	}
	
	void EnableSinaFriendsRequest(){
	      buttonSinaFriendsRequest = ButtonSinaFriendsRequest.GetComponent<UIImageButton>();
	      buttonSinaFriendsRequest.target.spriteName = buttonSinaFriendsRequest.normalSprite;
		  
		  buttonTencentFriendsRequest = ButtonTencentFriendsRequest.GetComponent<UIImageButton>();
	      buttonTencentFriendsRequest.target.spriteName = buttonTencentFriendsRequest.pressedSprite;
	}
}
