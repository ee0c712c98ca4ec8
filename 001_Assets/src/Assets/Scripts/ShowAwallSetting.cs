/*
 * On click, opens the linked AwallPopUp at this object's world position, using the transform
 * cached in Awake.
 */
using UnityEngine;

public class ShowAwallSetting : MonoBehaviour {

	public AwallPopUp myAwallPopUp;
	Transform myTransform;
	
	void Awake()
	{
		myTransform = transform;
		Debug.Log("ShowAwallSetting-----x:"+transform.position.x+",y:"+transform.position.y+",z:"+transform.position.z);
	}

	void OnClick(){
	    myAwallPopUp.ShowPopUp(myTransform.position, null);
	}
}
