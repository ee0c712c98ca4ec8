/*
 * Moves the object to an inspector-set local position on the iPhone5 or iPad platform; on any
 * other platform it keeps its scene position.
 */
using UnityEngine;

public class CameraFOVPosition : MonoBehaviour {
	
	public Vector3 myIphone5Position;
	public Vector3 myIpadPosition;
	
	void Awake()
	{
		if( CustomUtility.CurrentFovPlatform == FOVPlatform.FOVP_IPHONE5)
		{
			transform.localPosition = myIphone5Position;
		}
		else if( CustomUtility.CurrentFovPlatform == FOVPlatform.FOVP_IPAD )
		{
			transform.localPosition = myIpadPosition;
		}
	}
}
