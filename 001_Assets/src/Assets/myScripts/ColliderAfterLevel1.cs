/*
 * Deactivates itself on every enable unless Show activated it, and each enable consumes the Show
 * flag.
 */
using UnityEngine;

public class ColliderAfterLevel1 : MonoBehaviour {
	
	bool myShow = false;
	
	void OnEnable()
	{
		if(myShow == false)
		{
			gameObject.active = false;
		}
		myShow = false;
	}
	
	public void Show()
	{
		myShow = true;
		gameObject.active = true;
	}
}
