/*
 * Plain data holder: a countdown, a collected-shape count and a position.
 */
using UnityEngine;
internal class AweseomeTextCollector
{
	public float myTimeLeftToCollect;
	public int myNrOfCollectedShapes;
	public Vector3 myPosition;
}
