/*
 * Adds the shared FOV offset to this camera on wake, except on the iPad platform.
 */
using UnityEngine;

public class CameraFOVChangerBackground : MonoBehaviour {
	
	private float myFov;
	
	void Awake()
	{	
		if(CustomUtility.CurrentFovPlatform != FOVPlatform.FOVP_IPAD)
		{
			camera.fov += CustomUtility.CurrentFOV;
			myFov = camera.fov;
		}
	}
}
