/*
 * Nudges the camera once in Awake by a platform offset added to its scene position: +0.5 y on
 * iPhone 5, +0.2 y on iPad, otherwise +0.2 y and -1 z.
 */
using UnityEngine;

public class LevelCameraPosition : MonoBehaviour
{
	private void Awake()
	{
		if (CustomUtility.CurrentFovPlatform == FOVPlatform.FOVP_IPHONE5)
		{
			base.transform.localPosition += new Vector3(0f, 0.5f, 0f);
		}
		else if (CustomUtility.CurrentFovPlatform == FOVPlatform.FOVP_IPAD)
		{
			base.transform.localPosition += new Vector3(0f, 0.2f, 0f);
		}
		else
		{
			base.transform.localPosition += new Vector3(0f, 0.2f, -1f);
		}
	}
}
