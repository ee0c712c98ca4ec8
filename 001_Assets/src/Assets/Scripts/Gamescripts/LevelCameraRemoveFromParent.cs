/*
 * Detaches the object to the scene root in Awake, so the localPosition set next, (0, 0, -9.15) by
 * default, is its world position.
 */
using UnityEngine;

public class LevelCameraRemoveFromParent : MonoBehaviour
{
	public Vector3 myPosition = new Vector3(0f, 0f, -9.15f);

	private void Awake()
	{
		base.transform.parent = null;
		base.transform.localPosition = this.myPosition;
	}
}
