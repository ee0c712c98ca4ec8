// Stand-in for the Unity engine (UnityEngine): Camera projection (perspective or orthographic) between screen and world; nothing rendered.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		Color = 2,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4
	}

	public sealed class Camera : Behaviour
	{
		private float myFieldOfView = 60f;
		private float myNear = 0.3f;
		private float myFar = 1000f;
		private bool myOrthographic;
		private float myOrthographicSize = 5f;
		private float myAspect = -1f;
		private float myDepth;
		private int myCullingMask = -1;
		private Rect myRect = new Rect(0f, 0f, 1f, 1f);
		private CameraClearFlags myClearFlags = CameraClearFlags.Skybox;
		private Color myBackgroundColor = new Color(0.192f, 0.302f, 0.475f, 0f);

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Camera lCamera in Engine.sCameras)
				{
					if (!lCamera.myDestroyed && lCamera.myEnableCalled && lCamera.gameObject.CompareTag("MainCamera")) return lCamera;
				}
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }
		public static Camera current { get { return null; } }

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> lResult = new List<Camera>();
				foreach (Camera lCamera in Engine.sCameras)
				{
					if (!lCamera.myDestroyed && lCamera.myEnableCalled) lResult.Add(lCamera);
				}
				return lResult.ToArray();
			}
		}

		public static int allCamerasCount { get { return allCameras.Length; } }

		public float fieldOfView { get { return myFieldOfView; } set { myFieldOfView = value; } }
		public float fov { get { return myFieldOfView; } set { myFieldOfView = value; } }
		public float nearClipPlane { get { return myNear; } set { myNear = value; } }
		public float near { get { return myNear; } set { myNear = value; } }
		public float farClipPlane { get { return myFar; } set { myFar = value; } }
		public float far { get { return myFar; } set { myFar = value; } }
		public bool orthographic { get { return myOrthographic; } set { myOrthographic = value; } }
		public bool isOrthoGraphic { get { return myOrthographic; } set { myOrthographic = value; } }
		public float orthographicSize { get { return myOrthographicSize; } set { myOrthographicSize = value; } }
		public float depth { get { return myDepth; } set { myDepth = value; } }
		public int cullingMask { get { return myCullingMask; } set { myCullingMask = value; } }
		public int eventMask { get; set; } = -1;
		public Rect rect { get { return myRect; } set { myRect = value; } }
		public CameraClearFlags clearFlags { get { return myClearFlags; } set { myClearFlags = value; } }
		public Color backgroundColor { get { return myBackgroundColor; } set { myBackgroundColor = value; } }

		public Rect pixelRect
		{
			get { return new Rect(myRect.x * Screen.width, myRect.y * Screen.height, myRect.width * Screen.width, myRect.height * Screen.height); }
			set { myRect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		}

		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }

		public float aspect
		{
			get
			{
				if (myAspect > 0f) return myAspect;
				Rect lPixels = pixelRect;
				return lPixels.height > 0f ? lPixels.width / lPixels.height : 1f;
			}
			set { myAspect = value; }
		}

		public void ResetAspect() { myAspect = -1f; }
		public void Render() { }

		// -- Projection ----------------------------------------------------------------------------

		private float HalfHeightAt(float aDepth)
		{
			return myOrthographic ? myOrthographicSize : aDepth * (float)Math.Tan(myFieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Transform lT = transform;
			Vector3 lLocal = Quaternion.Inverse(lT.rotation) * (position - lT.position);
			float lHalfH = HalfHeightAt(lLocal.z);
			float lHalfW = lHalfH * aspect;
			float lX = lHalfW == 0f ? 0f : lLocal.x / lHalfW;
			float lY = lHalfH == 0f ? 0f : lLocal.y / lHalfH;
			return new Vector3((lX + 1f) * 0.5f, (lY + 1f) * 0.5f, lLocal.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float lHalfH = HalfHeightAt(position.z);
			float lHalfW = lHalfH * aspect;
			Vector3 lLocal = new Vector3((position.x * 2f - 1f) * lHalfW, (position.y * 2f - 1f) * lHalfH, position.z);
			Transform lT = transform;
			return lT.position + lT.rotation * lLocal;
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect lPixels = pixelRect;
			return new Vector3(lPixels.x + position.x * lPixels.width, lPixels.y + position.y * lPixels.height, position.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect lPixels = pixelRect;
			return new Vector3(lPixels.width == 0f ? 0f : (position.x - lPixels.x) / lPixels.width, lPixels.height == 0f ? 0f : (position.y - lPixels.y) / lPixels.height, position.z);
		}

		// Screen pixels (x right, y up from the bottom) and z = distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 lOrigin = ViewportToWorldPoint(new Vector3(position.x, position.y, myNear));
			Vector3 lDirection = myOrthographic ? transform.forward : lOrigin - transform.position;
			return new Ray(lOrigin, lDirection);
		}

		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
	}
}
