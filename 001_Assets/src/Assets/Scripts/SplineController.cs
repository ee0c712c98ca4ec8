using UnityEngine;

// Moves the menu background camera along a spline through the children of mySplineRoot (the nodes, in hierarchy
// order), after the Unity-wiki Spline Controller. Registers itself as RootSingleton's SplineController.
public class SplineController : MonoBehaviour
{
	public GameObject mySplineRoot;

	private SplineInterpolator myInterpolator = new SplineInterpolator();
	private eSplineMode myMode = eSplineMode.STOPPED;
	private float myTime;
	private float myDuration;

	private void Awake()
	{
		RootSingleton.GetInstance().SplineController = this;
	}

	private void OnDestroy()
	{
		// The registration is cleared only if another controller has not replaced this one since.
		if (RootSingleton.GetInstance().SplineController == this)
		{
			RootSingleton.GetInstance().SplineController = null;
		}
	}

	// Moves this transform from node aFromNode to node aToNode (through the nodes between them, backwards when
	// aToNode is the smaller) in aDuration seconds.
	public void PlayMovement(int aFromNode, int aToNode, float aDuration)
	{
		if (mySplineRoot == null)
		{
			Debug.LogError("SplineController: no spline root on " + name);
			return;
		}

		Transform lRoot = mySplineRoot.transform;
		// With no child nodes there is nothing to follow, and the current mode is left as it was.
		int lLast = lRoot.childCount - 1;
		if (lLast < 0)
		{
			return;
		}
		aFromNode = ClampNode(aFromNode, lLast);
		aToNode = ClampNode(aToNode, lLast);

		// lCount includes both ends. From node 3 to node 1 the step is -1 and the count is 3
		// (nodes 3, 2, 1).
		int lStep = aToNode >= aFromNode ? 1 : -1;
		int lCount = (aToNode - aFromNode) * lStep + 1;

		// A negative duration becomes 0, so Update stops on its first frame.
		myDuration = aDuration > 0f ? aDuration : 0f;
		myTime = 0f;
		myInterpolator.Reset();
		for (int i = 0; i < lCount; i++)
		{
			Transform lNode = lRoot.GetChild(aFromNode + i * lStep);
			// Node times are spaced evenly: 3 nodes over 2 s get 0, 1 and 2 s. A single node gets
			// time 0.
			float lTime = lCount > 1 ? myDuration * i / (lCount - 1) : 0f;
			myInterpolator.AddPoint(lNode.position, lNode.rotation, lTime, Vector2.zero);
		}
		myInterpolator.SetAddMode();

		// Snaps to the start node at once, so the first frame does not begin from the old
		// position.
		transform.position = myInterpolator.GetHermiteAtTime(0f);
		myMode = eSplineMode.PLAY;
	}

	private static int ClampNode(int aNode, int aLast)
	{
		if (aNode < 0)
		{
			return 0;
		}
		return aNode > aLast ? aLast : aNode;
	}

	private void Update()
	{
		if (myMode != eSplineMode.PLAY)
		{
			return;
		}

		myTime += Time.deltaTime;
		transform.position = myInterpolator.GetHermiteAtTime(myTime);

		// myTime can pass myDuration by up to one frame before the mode switches to STOPPED.
		if (myTime >= myDuration)
		{
			myMode = eSplineMode.STOPPED;
		}
	}
}
