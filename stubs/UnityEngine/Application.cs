// Stand-in for the Unity engine (UnityEngine): Application (level loads through Host.SceneLoader), Debug, Gizmos, Screen, Input
// fed by the host, WWW (offline), lightmaps and static batching (state only).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ThreadPriority
	{
		BelowNormal = 1,
		Normal = 2,
		High = 4
	}

	public class AsyncOperation
	{
		internal bool myDone;

		public bool isDone { get { return myDone; } }
	}

	public sealed class Application
	{
		private static ThreadPriority sBackgroundLoadingPriority = ThreadPriority.BelowNormal;

		// Level loads: at the end of this frame (LoadLevel*) or at the start of the next frame (…Async).
		public static void LoadLevel(string name) { Engine.RequestLoad(name, false); }
		public static void LoadLevelAdditive(string name) { Engine.RequestLoad(name, true); }
		public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.RequestAsyncLoad(levelName, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { return Engine.RequestAsyncLoad(levelName, true); }

		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		public static void ExternalCall(string functionName, params object[] args)
		{
			Debug.Log("ExternalCall: " + functionName + "(" + string.Join(", ", Array.ConvertAll(args ?? new object[0], a => Convert.ToString(a))) + ")");
		}

		public static int targetFrameRate { get; set; } = -1;
		public static ThreadPriority backgroundLoadingPriority { get { return sBackgroundLoadingPriority; } set { sBackgroundLoadingPriority = value; } }
	}

	// Writes every message on a line to standard output.
	public sealed class Debug
	{
		private static void Write(object aMessage)
		{
			string lText = aMessage == null ? "Null" : aMessage.ToString();
			Console.Out.WriteLine(lText);
		}

		public static void Log(object message) { Write(message); }
		public static void LogWarning(object message) { Write(message); }
		public static void LogError(object message) { Write(message); }

		public static void LogException(Exception exception)
		{
			Write(exception.GetType().FullName + ": " + exception.Message);
			if (exception.StackTrace != null) Console.Out.WriteLine(exception.StackTrace);
		}

		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}

	// Editor drawing: nothing to do here.
	public sealed class Gizmos
	{
		public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public sealed class Screen
	{
		private static int sWidth = 960;
		private static int sHeight = 640;

		public static int width { get { return sWidth; } }
		public static int height { get { return sHeight; } }

		// Host: the device's screen (the start's `resolution` command).
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			sWidth = width;
			sHeight = height;
		}
	}

	// Mouse and keys, set by the host before a frame: SetMouse(position, down), PressKey(key).
	public sealed class Input
	{
		private static Vector3 sPendingMouse;
		private static bool sPendingDown;
		private static readonly List<KeyCode> sPendingKeys = new List<KeyCode>();
		private static Vector3 sMouse;
		private static bool sDown;
		private static bool sWasDown;
		private static readonly List<KeyCode> sKeysDown = new List<KeyCode>();

		// Host: where the mouse (finger) is and whether button 0 is held, from the next frame on.
		public static void SetMouse(Vector3 aScreenPosition, bool aDown)
		{
			sPendingMouse = aScreenPosition;
			sPendingDown = aDown;
		}

		// Host: the key is pressed in the next frame only (GetKeyDown/GetKey true during that frame).
		public static void PressKey(KeyCode aKey) { sPendingKeys.Add(aKey); }

		internal static void BeginFrame()
		{
			sWasDown = sDown;
			sDown = sPendingDown;
			sMouse = sPendingMouse;
			sKeysDown.Clear();
			sKeysDown.AddRange(sPendingKeys);
			sPendingKeys.Clear();
		}

		public static Vector3 mousePosition { get { return sMouse; } }
		public static bool GetMouseButton(int button) { return button == 0 && sDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !sDown && sWasDown; }
		public static bool GetKeyDown(KeyCode key) { return sKeysDown.Contains(key); }
	}

	public enum KeyCode
	{
		Escape = 27
	}

	// A download that never completes here (no network): isDone false, error "offline".
	public sealed class WWW : IDisposable
	{
		public WWW(string url) { }

		public bool isDone { get { return false; } }
		public string error { get { return "offline"; } }
		public Texture2D texture { get { return null; } }
		public void Dispose() { }
	}

	public sealed class LightmapData
	{
	}

	public sealed class LightmapSettings
	{
		private static LightmapData[] sLightmaps = new LightmapData[0];
		public static LightmapData[] lightmaps { get { return sLightmaps; } set { sLightmaps = value ?? new LightmapData[0]; } }
	}

	// Static batching only changes how things are drawn: nothing to do here.
	public sealed class StaticBatchingUtility
	{
		public static void Combine(GameObject staticBatchRoot) { }
	}
}
