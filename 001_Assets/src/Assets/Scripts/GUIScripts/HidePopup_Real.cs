/*
 * Posts PM_HIDE_POP_UP at most once per enable, so repeated clicks send only one hide request.
 */
using UnityEngine;

public class HidePopup_Real : MonoBehaviour {
	private bool myIsClicked;
	private void OnEnable()
	{
		myIsClicked = false;
	}
	
	private void OnClick()
	{
		if(myIsClicked)
			return;
		myIsClicked = true;
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_POP_UP);
	}
}
