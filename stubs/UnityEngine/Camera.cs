// Stand-in for the Unity engine (UnityEngine): Camera projection (perspective) between screen and world; nothing rendered.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		private float myFieldOfView = 60f;
		/// <summary>
		/// The near plane stays at Unity's default 0.3 here, while Unity also lets it be set
		/// through nearClipPlane.
		/// </summary>
		private float myNear = 0.3f;
		private float myDepth;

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

		public float fieldOfView { get { return myFieldOfView; } set { myFieldOfView = value; } }
		public float fov { get { return myFieldOfView; } set { myFieldOfView = value; } }
		public float depth { get { return myDepth; } set { myDepth = value; } }

		// The camera covers the whole screen.
		public float aspect
		{
			// This is always the screen width over the height, while Unity uses the camera's own
			// pixel rect and lets aspect be set.
			get
			{
				float lWidth = Screen.width, lHeight = Screen.height;
				return lHeight > 0f ? lWidth / lHeight : 1f;
			}
		}

		// -- Projection ----------------------------------------------------------------------------

		private float HalfHeightAt(float aDepth)
		{
			// The projection is always perspective here, unlike Unity, which also projects
			// orthographic cameras.
			return aDepth * (float)Math.Tan(myFieldOfView * 0.5f * Mathf.Deg2Rad);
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
			// This maps to the whole screen rather than to the camera's pixel rect, as Unity does.
			float lWidth = Screen.width, lHeight = Screen.height;
			return new Vector3(position.x * lWidth, position.y * lHeight, position.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			float lWidth = Screen.width, lHeight = Screen.height;
			return new Vector3(lWidth == 0f ? 0f : position.x / lWidth, lHeight == 0f ? 0f : position.y / lHeight, position.z);
		}

		// Screen pixels (x right, y up from the bottom) and z = distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 lOrigin = ViewportToWorldPoint(new Vector3(position.x, position.y, myNear));
			Vector3 lDirection = lOrigin - transform.position;
			return new Ray(lOrigin, lDirection);
		}

		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
	}
}
