/*
 * Shows this popup: ShowPopUp activates the object and its children and runs ScaleScreen.Activate
 * with the given position; the description argument is not used.
 */
using UnityEngine;

public class AwallPopUp : MonoBehaviour {

	private ScaleScreen myScaleScreen;
    private GameObject myGameObject;

	// Use this for initialization
	void Awake () 
	{
       	myScaleScreen = GetComponent<ScaleScreen>();	
        myGameObject = gameObject;
	}
	
    public void ShowPopUp(Vector3 aPosition, string aDesc)
    {
        myGameObject.SetActiveRecursively(true);
        myScaleScreen.Activate(aPosition);
    }
}
