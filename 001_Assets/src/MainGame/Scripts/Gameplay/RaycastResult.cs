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
		RaycastHit raycastHit = (RaycastHit)obj;
		return this.myHit.distance.CompareTo(raycastHit.distance);
	}
}
