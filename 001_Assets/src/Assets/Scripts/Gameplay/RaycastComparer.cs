/*
 * Orders boxed RaycastHit values by ascending hit distance, for non-generic sorts such as
 * Array.Sort.
 */
using System;
using System.Collections;
using UnityEngine;
public class RaycastComparer : IComparer
{
	public int Compare(object x, object y)
	{
		RaycastHit raycastHit = (RaycastHit)x;
		RaycastHit raycastHit2 = (RaycastHit)y;
		return raycastHit.distance.CompareTo(raycastHit2.distance);
	}
}
