/*
 * Selects the Tencent side of the ranking toggle on click. It hides buttionSinaLoggedOut, shows
 * buttionTencentLoggedOut and sets the ranking sprites the reverse way from SinaRanking.
 */
using UnityEngine;

public class TencentRanking : MonoBehaviour {
	public GameObject buttionTencentRanking;
	public GameObject buttionSinaRanking;
	public GameObject buttionSinaLoggedOut;
	public GameObject buttionTencentLoggedOut;
	
	UIImageButton buttonSinaRanking;
	UIImageButton buttonTencentRanking;
	
	bool isPressedButton;
	
	/// <summary>
	/// Enabling restores the Sina logged-out state without touching the sprites, so the Tencent
	/// look appears only after a click.
	/// </summary>
	void OnEnable(){
	   buttionSinaLoggedOut.SetActiveRecursively(true);
	   buttionTencentLoggedOut.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Nothing is hidden on disable, unlike SinaRanking.
	/// </summary>
	void OnDisable(){
	}
	
	void OnClick () {
	  buttionSinaLoggedOut.SetActiveRecursively(false);
	  buttionTencentLoggedOut.SetActiveRecursively(true);
      EnableTencentRanking();
	}
	
	void OnPress(bool isPressed)
	{
	   isPressedButton = true;
	}
	
	void OnDrag(Vector2 delta)
	{
	   isPressedButton = true;
	}
	
	void EnableTencentRanking(){
	      buttonSinaRanking = buttionSinaRanking.GetComponent<UIImageButton>();
	      buttonSinaRanking.target.spriteName = buttonSinaRanking.pressedSprite;
		  
		  buttonTencentRanking = buttionTencentRanking.GetComponent<UIImageButton>();
	      buttonTencentRanking.target.spriteName = buttonTencentRanking.normalSprite;
	}
}
