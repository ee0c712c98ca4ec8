/*
 * Moves the object to a stored local position chosen by list index.
 */
using UnityEngine;
using System.Collections.Generic;

public class PositionList : MonoBehaviour {

	public List<Vector3> myPositions;

	public void SetPositionByIndex(int index)
	{
		transform.localPosition = myPositions[index];
	}

}
