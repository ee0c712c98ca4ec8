// Stand-in for the Unity engine (UnityEngine): Time, advanced by Host.Frame (scaled and unscaled).
using System;

namespace UnityEngine
{
	public sealed class Time
	{
		// Scaled seconds since the start.
		public static float time { get { return Engine.sInFixedUpdate ? Engine.sFixedTime : Engine.sTime; } }

		// Scaled seconds of this frame (fixedDeltaTime inside FixedUpdate).
		public static float deltaTime { get { return Engine.sInFixedUpdate ? Engine.sFixedDeltaTime : Engine.sDeltaTime; } }

		public static float realtimeSinceStartup { get { return Engine.sRealtime; } }

		public static float fixedDeltaTime
		{
			get { return Engine.sFixedDeltaTime; }
			set { Engine.sFixedDeltaTime = Math.Max(0.0001f, value); }
		}

		public static float timeScale
		{
			get { return Engine.sTimeScale; }
			// Negative values give 0 here; Unity rejects them.
			set { Engine.sTimeScale = Math.Max(0f, value); }
		}
	}
}
