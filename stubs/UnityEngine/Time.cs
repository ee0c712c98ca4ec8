// Stand-in for the Unity engine (UnityEngine): Time, advanced by Host.Frame (scaled and unscaled).
using System;

namespace UnityEngine
{
	public sealed class Time
	{
		// Scaled seconds since the start (or the last Host.Reset).
		public static float time { get { return Engine.sInFixedUpdate ? Engine.sFixedTime : Engine.sTime; } }

		// Scaled seconds of this frame (fixedDeltaTime inside FixedUpdate).
		public static float deltaTime { get { return Engine.sInFixedUpdate ? Engine.sFixedDeltaTime : Engine.sDeltaTime; } }

		public static float smoothDeltaTime { get { return Engine.sDeltaTime; } }
		public static float unscaledDeltaTime { get { return Engine.sUnscaledDeltaTime; } }
		public static float unscaledTime { get { return Engine.sRealtime; } }
		public static float realtimeSinceStartup { get { return Engine.sRealtime; } }
		public static float fixedTime { get { return Engine.sFixedTime; } }
		public static float timeSinceLevelLoad { get { return Engine.sTime - Engine.sLevelLoadTime; } }
		public static int frameCount { get { return Engine.sFrameCount; } }
		public static float maximumDeltaTime { get; set; } = 0.3333333f;

		public static float fixedDeltaTime
		{
			get { return Engine.sFixedDeltaTime; }
			set { Engine.sFixedDeltaTime = Math.Max(0.0001f, value); }
		}

		public static float timeScale
		{
			get { return Engine.sTimeScale; }
			set { Engine.sTimeScale = Math.Max(0f, value); }
		}
	}
}
