/*************************************************
 * File: CheckForceUpdate
 *
 * Deactivate all script that shouls only run online when oudated.
 *************************************************/

using UnityEngine;

public class CheckForceUpdate : MonoBehaviour {

	void OnEnable () {
		// While the stored flag is 1, this deactivates the object and all of its children.
		if (PlayerPrefs.GetInt("FORCE_UPDATE") == 1) {
			gameObject.SetActiveRecursively(false);
		}
	}
}
