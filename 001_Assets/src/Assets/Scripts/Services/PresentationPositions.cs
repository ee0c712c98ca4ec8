/*
 * Groups a Vector3 score position with a list of star positions.
 */
using UnityEngine;

internal struct PresentationPositions 
{
	public Vector3 myScorePosition;
	/// <summary>
	/// A default struct value leaves this list null until it is assigned.
	/// </summary>
	public System.Collections.Generic.List<Vector3> myStarsPositions;
}
