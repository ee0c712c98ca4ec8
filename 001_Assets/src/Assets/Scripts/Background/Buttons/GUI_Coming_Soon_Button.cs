using UnityEngine;

/* 
* Forwards press and drag events on the gui controllers to the world map camera
*/

public class GUI_Coming_Soon_Button : MonoBehaviour {
	
	private CameraController myCameraController;
	
	void Start()
	{
		GameObject tempCamera = GameObject.Find("WorldMap_Camera");
		if (tempCamera == null)
		{
			Debug.LogError("WorldMap_Camera not found in GUI_Coming_Soon_Button");
			return;
		}
		myCameraController = tempCamera.GetComponent<CameraController>();
	}
	
	/// <summary>
	/// If the camera was not found, myCameraController stays null and presses and drags are
	/// dropped.
	/// </summary>
	void OnPress(bool isPressed)
	{
		if (myCameraController != null)
		{
			myCameraController.OnPress(isPressed);
		}
	}
	
	void OnDrag (Vector2 delta)
	{
		if (myCameraController != null)
		{
			myCameraController.OnDrag(delta);
		}
	}
}
