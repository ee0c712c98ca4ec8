/*
 * Keeps this object at the world position of the first enabled camera found at Start that carries
 * a SplineController, copying it on every frame.
 */
using UnityEngine;

public class GUICameraFollow : MonoBehaviour {

	private Transform myBackgroundCamera;

	private Transform myTransform;

	private float myScale;

	void Start () {

		Camera[] getAllCameras = Camera.allCameras;

		for(int i=0; i<getAllCameras.Length; ++i)
		{
			if(getAllCameras[i].GetComponent<SplineController>() != null)
			{
				myBackgroundCamera = getAllCameras[i].transform;
				break;
			}
		}

		myTransform = transform;
	
	}
	
	// Update is called once per frame
	void Update () {

		myTransform.position = myBackgroundCamera.position;

	
	}
}
