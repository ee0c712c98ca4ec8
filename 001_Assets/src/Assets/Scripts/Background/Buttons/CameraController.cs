using System;

using UnityEngine;

// The world-map camera (on "WorldMap_Camera"): the map buttons forward their presses and drags to pan it, and
// WorldController moves it to a world with MoveTo. The zoom is the distance to the map: the camera (looking along +z)
// stands myZoomDistance * zoom before the point it looks at; zoom 1 is close on a world, myDefaultZoom shows the map. While it pans or moves, RootSingleton.GameCameraIsMoving is true, so the
// button under the finger ignores the click that ends a drag.
public class CameraController : MonoBehaviour
{
	public float myDefaultZoom = 2f;
	public float myZoomDistance = 10f;
	public float myMoveDuration = 1f;
	// screen pixels a press has to move before it counts as a drag
	public float myDragThreshold = 10f;
	// the area (x, y) the map can be panned in; no limit when the two are equal
	public Vector2 myPanMin;
	public Vector2 myPanMax;

	private Transform myTransform;
	private Tween myTween;
	private Action<AbstractTween> myOnComplete;
	private float myZoom;
	private float myDragDistance;
	private bool myIsDragging;

	private void Awake()
	{
		myTransform = transform;
		myZoom = myDefaultZoom;
	}

	private void OnDestroy()
	{
		StopTween();
	}

	// A press on a map button starts (true) or ends (false).
	public void OnPress(bool aIsPressed)
	{
		myDragDistance = 0f;
		myIsDragging = false;
		// Each press start or end resets the drag. The camera counts as moving only while a MoveTo
		// tween runs.
		RootSingleton.GetInstance().GameCameraIsMoving = myTween != null;
	}

	// A press on a map button moved aDelta screen pixels: the map follows the finger.
	public void OnDrag(Vector2 aDelta)
	{
		// Drags are ignored during a MoveTo, so the finger never fights the tween.
		if (myTween != null)
		{
			return;
		}

		if (!myIsDragging)
		{
			// Pixels add up per axis, so deltas (4,3) then (2,2) total 11 and the drag starts on
			// the second call.
			myDragDistance += Math.Abs(aDelta.x) + Math.Abs(aDelta.y);
			if (myDragDistance < myDragThreshold)
			{
				return;
			}
			myIsDragging = true;
			RootSingleton.GetInstance().GameCameraIsMoving = true;
		}

		float lUnitsPerPixel = WorldUnitsPerPixel();
		Vector3 lPosition = myTransform.position;
		// Subtracted, so the map moves with the finger while the camera moves the other way.
		lPosition.x -= aDelta.x * lUnitsPerPixel;
		lPosition.y -= aDelta.y * lUnitsPerPixel;

		if (myPanMin.x != myPanMax.x || myPanMin.y != myPanMax.y)
		{
			lPosition.x = Clamp(lPosition.x, myPanMin.x, myPanMax.x);
			lPosition.y = Clamp(lPosition.y, myPanMin.y, myPanMax.y);
		}
		myTransform.position = lPosition;
	}

	// Moves the camera after aDelay seconds to look at aPosition (the world aWorldIndex) from aZoom. The tween carries
	// aId and hands itself to aOnComplete at the end. It runs in real time: the map is shown from a paused level too.
	public void MoveTo(Vector3 aPosition, int aWorldIndex, float aZoom, float aDelay, Action<AbstractTween> aOnComplete, int aId)
	{
		StopTween();

		myZoom = aZoom;
		myOnComplete = aOnComplete;
		myIsDragging = false;

		// With zoom 2 and distance 10, the camera stands 20 units before aPosition along -z.
		Vector3 lTarget = new Vector3(aPosition.x, aPosition.y, aPosition.z - myZoomDistance * aZoom);
		RootSingleton.GetInstance().GameCameraIsMoving = true;

		myTween = Go.to(myTransform, myMoveDuration, new TweenConfig()
			.position(lTarget, false)
			.setDelay(aDelay > 0f ? aDelay : 0f)
			.setEaseType(EaseType.QuadInOut)
			.setUpdateType(UpdateType.TimeScaleIndependentUpdate)
			.setId(aId)
			.onComplete(OnMoveComplete));
	}

	private void OnMoveComplete(AbstractTween aTween)
	{
		myTween = null;
		RootSingleton.GetInstance().GameCameraIsMoving = myIsDragging;

		// The callback is cleared before it is called, so a MoveTo started inside it keeps its own
		// callback.
		Action<AbstractTween> lOnComplete = myOnComplete;
		myOnComplete = null;
		if (lOnComplete != null)
		{
			lOnComplete(aTween);
		}
	}

	private void StopTween()
	{
		if (myTween != null)
		{
			myTween.destroy();
			myTween = null;
		}
		// A stopped tween drops its callback without calling it.
		myOnComplete = null;
	}

	// The size of a screen pixel on the map plane at the current zoom.
	private float WorldUnitsPerPixel()
	{
		float lDistance = myZoomDistance * myZoom;
		Camera lCamera = camera;
		if (lCamera == null || Screen.height <= 0)
		{
			return lDistance * 0.001f;
		}
		double lHalfFov = lCamera.fieldOfView * 0.5 * Math.PI / 180.0;
		// For example, fov 60, distance 20 and a 1000 px screen give 2·20·tan 30° / 1000 ≈ 0.0231
		// units per pixel.
		return (float)(2.0 * lDistance * Math.Tan(lHalfFov) / Screen.height);
	}

	private static float Clamp(float aValue, float aMin, float aMax)
	{
		if (aValue < aMin)
		{
			return aMin;
		}
		return aValue > aMax ? aMax : aValue;
	}
}
