/*
 * On click, calls the web page's JavaScript function named by myCallString.
 */
using UnityEngine;

public class FacebookCallButton : MonoBehaviour 
{
	public string myCallString;

	void OnClick()
	{
		Application.ExternalCall(myCallString);
	}

}
