/*
 * Disables this object's UIAnchor once, when the component starts.
 */
using UnityEngine;

public class TurnOffGUIAnchor : MonoBehaviour 
{
	void Start ()
	{
		GetComponent<UIAnchor>().enabled = false;
		return;
	}
}
