/*
 * When CustomUtility reports FOVP_IPHONE5, Awake replaces the local scale with mySacle; otherwise
 * the scale stays.
 */
using UnityEngine;


///Scale versions:

public class ScaleSplash : MonoBehaviour {

	public Vector3 mySacle = new Vector3(1143, 1143, 1);

	private void Awake()
	{
		if(CustomUtility.CurrentFovPlatform == FOVPlatform.FOVP_IPHONE5)
		{
			transform.localScale = mySacle;
		}
	}
}
