using System;
using System.Collections.Generic;

using UnityEngine;

// Stand-in for the Unity-wiki Spline Controller's SplineInterpolator: a Hermite (Catmull-Rom) spline through timed points.
// Use: Reset(), AddPoint() for each point with increasing times, SetAddMode(), then GetHermiteAtTime(t).
// The chain lines are drawn with it.
public class SplineInterpolator
{
	private class SplineNode
	{
		public Vector3 myPoint;
		public float myTime;
		public Vector2 myEaseInOut;

		public SplineNode(Vector3 aPoint, float aTime, Vector2 aEaseInOut)
		{
			myPoint = aPoint;
			myTime = aTime;
			myEaseInOut = aEaseInOut;
		}
	}

	// Catmull-Rom tangents
	private const float TENSION = 0.5f;

	private List<SplineNode> myNodes = new List<SplineNode>();
	private eEndPointsMode myEndPointsMode = eEndPointsMode.AUTO;

	public void Reset()
	{
		myNodes.Clear();
		myEndPointsMode = eEndPointsMode.AUTO;
	}

	// aEaseInOut eases the segment that starts at this point (x: ease-in part, y: ease-out part, 0..1).
	public void AddPoint(Vector3 aPosition, Quaternion aRotation, float aTimeInSeconds, Vector2 aEaseInOut)
	{
		if (myEndPointsMode == eEndPointsMode.ADD)
		{
			Debug.LogError("SplineInterpolator: Reset() before adding points again");
			return;
		}
		myNodes.Add(new SplineNode(aPosition, aTimeInSeconds, aEaseInOut));
	}

	// Ends the adding: repeats the first and the last point as the outer control points, so the curve runs through
	// every added point from the first to the last.
	public void SetAddMode()
	{
		if (myEndPointsMode == eEndPointsMode.ADD || myNodes.Count == 0)
		{
			return;
		}
		myNodes.Insert(0, myNodes[0]);
		myNodes.Add(myNodes[myNodes.Count - 1]);
		myEndPointsMode = eEndPointsMode.ADD;
	}

	// The point of the curve at aTime (the times given to AddPoint); before the first point it is the first point,
	// after the last point the last point.
	public Vector3 GetHermiteAtTime(float aTime)
	{
		if (myEndPointsMode != eEndPointsMode.ADD)
		{
			SetAddMode();
		}
		if (myNodes.Count == 0)
		{
			return Vector3.zero;
		}
		if (myNodes.Count < 4 || aTime <= myNodes[1].myTime)
		{
			return myNodes[1 < myNodes.Count ? 1 : 0].myPoint;
		}
		if (aTime >= myNodes[myNodes.Count - 2].myTime)
		{
			return myNodes[myNodes.Count - 2].myPoint;
		}

		// the segment from node lIndex to node lIndex + 1 holds aTime
		int lIndex = 1;
		while (lIndex < myNodes.Count - 3 && myNodes[lIndex + 1].myTime <= aTime)
		{
			lIndex++;
		}

		SplineNode lNode = myNodes[lIndex];
		float lDuration = myNodes[lIndex + 1].myTime - lNode.myTime;
		float lParam = lDuration > 0f ? (aTime - lNode.myTime) / lDuration : 1f;
		lParam = Ease(lParam, lNode.myEaseInOut.x, lNode.myEaseInOut.y);

		return GetHermiteInternal(lIndex, lParam);
	}

	// The Hermite curve between node aIndex and node aIndex + 1 at aParam (0..1).
	private Vector3 GetHermiteInternal(int aIndex, float aParam)
	{
		float lT2 = aParam * aParam;
		float lT3 = lT2 * aParam;

		Vector3 lP0 = myNodes[aIndex - 1].myPoint;
		Vector3 lP1 = myNodes[aIndex].myPoint;
		Vector3 lP2 = myNodes[aIndex + 1].myPoint;
		Vector3 lP3 = myNodes[aIndex + 2].myPoint;

		Vector3 lTangent1 = (lP2 - lP0) * TENSION;
		Vector3 lTangent2 = (lP3 - lP1) * TENSION;

		float lBlend1 = 2f * lT3 - 3f * lT2 + 1f;
		float lBlend2 = -2f * lT3 + 3f * lT2;
		float lBlend3 = lT3 - 2f * lT2 + aParam;
		float lBlend4 = lT3 - lT2;

		return lP1 * lBlend1 + lP2 * lBlend2 + lTangent1 * lBlend3 + lTangent2 * lBlend4;
	}

	// The wiki's sine ease: a sine ease-in over [0, aEaseIn], linear in between, a sine ease-out over [aEaseOut, 1].
	private static float Ease(float aParam, float aEaseIn, float aEaseOut)
	{
		if (aParam <= 0f)
		{
			return 0f;
		}
		if (aParam >= 1f)
		{
			return 1f;
		}

		const double lTwoByPi = 2.0 / Math.PI;
		double lTotal = aEaseIn * lTwoByPi + aEaseOut - aEaseIn + (1.0 - aEaseOut) * lTwoByPi;
		double lValue;

		if (aParam < aEaseIn)
		{
			lValue = aEaseIn * lTwoByPi * (Math.Sin((aParam / aEaseIn) * Math.PI / 2.0 - Math.PI / 2.0) + 1.0);
		}
		else if (aParam < aEaseOut)
		{
			lValue = 2.0 * aEaseIn / Math.PI + aParam - aEaseIn;
		}
		else
		{
			lValue = 2.0 * aEaseIn / Math.PI + aEaseOut - aEaseIn + ((1.0 - aEaseOut) * lTwoByPi) * Math.Sin(((aParam - aEaseOut) / (1.0 - aEaseOut)) * Math.PI / 2.0);
		}

		return (float)(lValue / lTotal);
	}
}
