using UnityEngine;

/*
 * Note: Add this script to the object that wants this behaviour
*/
public class ActivateOnAwake : MonoBehaviour
{ 
	public bool		myStayActiveOnAwake;										//The Switch to keep the object active the first time it is enabled
	
	//is called when the object is enabled.
	private void OnEnable() {
		// With the flag set, only the first enable survives; later enables deactivate the whole
		// hierarchy.
		if(!myStayActiveOnAwake)
		{
			gameObject.SetActiveRecursively(false);
		}else if(myStayActiveOnAwake)
		{
			myStayActiveOnAwake = false;
		}
	}
} // End of Class ActivateOnAwake
