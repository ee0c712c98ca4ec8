/*
 * Caches the screen width and height in pixels when the component starts.
 */
using UnityEngine;

public class ScalePic : MonoBehaviour
{
	private float screen_width, screen_height;

	private void Awake()
	{
	}

	// Use this for initialization
	void Start ()
	{
		screen_width = Screen.width;
		screen_height = Screen.height;
	}
}
