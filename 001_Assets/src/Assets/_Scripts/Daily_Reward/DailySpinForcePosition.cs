/*
 * Pins this object to the world position myPosition every frame.
 */
using UnityEngine;

public class DailySpinForcePosition : MonoBehaviour 
{
	public Vector3 myPosition;
	
	Transform myTransform;

	private void Awake() 
	{
		myTransform = transform;
	}
	
	void Update()
	{
		myTransform.position = myPosition;
	}
}
