/*
 * When CustomUtility reports FOVP_IPHONE5, Awake moves the object to myPosition locally.
 */
using UnityEngine;

public class SetPosOnIphone5 : MonoBehaviour {

	public Vector3 myPosition;

	void Awake()
	{
		if(CustomUtility.CurrentFovPlatform == FOVPlatform.FOVP_IPHONE5)
		{
			transform.localPosition = myPosition;
		}
	}
}
