/*
 * Wraps one RaycastHit so that lists of results sort by ascending hit distance.
 */
using System;
using UnityEngine;
public class RaycastResult : IComparable
{
	private RaycastHit myHit;
	public RaycastResult(RaycastHit aHit)
	{
		this.myHit = aHit;
	}
	public int CompareTo(object obj)
	{
		// Comparing against anything other than a RaycastResult throws InvalidCastException.
		RaycastResult raycastResult = (RaycastResult)obj;
		return this.myHit.distance.CompareTo(raycastResult.myHit.distance);
	}
}
