/*
 * Adds the shared FOV offset to this camera once on wake, and forceFov reapplies that result every
 * frame.
 */
using UnityEngine;

public class CameraFOVChanger : MonoBehaviour {
	
	public bool forceFov = false;
	
	private float myFov;
	
	void Awake()
	{	
		camera.fov += CustomUtility.CurrentFOV;
		myFov = camera.fov;
	}
	
	void Update()
	{
		if(forceFov)
		{
			camera.fov = myFov;
		}
	}
}
