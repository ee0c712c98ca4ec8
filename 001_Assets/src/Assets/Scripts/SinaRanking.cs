/*
 * Selects the Sina side of a paired ranking toggle. Start, OnEnable and OnClick show
 * buttionSinaLoggedOut and hide buttionTencentLoggedOut. OnEnable and OnClick also set
 * buttionSinaRanking's sprite to normal and buttionTencentRanking's sprite to pressed.
 */
using UnityEngine;

public class SinaRanking : MonoBehaviour {
	public GameObject buttionTencentRanking;
	public GameObject buttionSinaRanking;
	public GameObject buttionSinaLoggedOut;
	public GameObject buttionTencentLoggedOut;
	
	UIImageButton buttonSinaRanking;
	UIImageButton buttonTencentRanking;
	
	bool isPressedButton;
	// Use this for initialization
	void Start () {
	    buttionSinaLoggedOut.SetActiveRecursively(true);
	    buttionTencentLoggedOut.SetActiveRecursively(false);
	}
	
	void OnEnable(){
	   buttionSinaLoggedOut.SetActiveRecursively(true);
	   buttionTencentLoggedOut.SetActiveRecursively(false);
	   EnableSinaRanking();
	}
	
	void OnDisable(){
	   // On disable both logged-out objects are hidden, yet the sprite pair is still set to the
	   // Sina-selected look.
	   buttionSinaLoggedOut.SetActiveRecursively(false);
	   buttionTencentLoggedOut.SetActiveRecursively(false);
	   EnableSinaRanking();
	}
	
	void OnClick () {
	  buttionSinaLoggedOut.SetActiveRecursively(true);
	  buttionTencentLoggedOut.SetActiveRecursively(false);
      EnableSinaRanking();
	}
	
	void OnPress(bool isPressed)
	{
	   isPressedButton = true;
	   Debug.Log("----SinaRanking---OnPress......");
	}
	
	void OnDrag(Vector2 delta)
	{
	   isPressedButton = true;
	}
	
	/// <summary>
	/// Mirror of TencentRanking.EnableTencentRanking with normal and pressed swapped, so whichever
	/// of the two scripts ran last decides which ranking button looks selected.
	/// </summary>
	void EnableSinaRanking(){
	      buttonSinaRanking = buttionSinaRanking.GetComponent<UIImageButton>();
	      buttonSinaRanking.target.spriteName = buttonSinaRanking.normalSprite;
		  
		  buttonTencentRanking = buttionTencentRanking.GetComponent<UIImageButton>();
	      buttonTencentRanking.target.spriteName = buttonTencentRanking.pressedSprite;
	}
}
