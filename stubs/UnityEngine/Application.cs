// Stand-in for the Unity engine (UnityEngine): Application (level loads through Host.SceneLoader), Debug, Gizmos, Screen, Input
// fed by the host, WWW (offline), lightmaps and static batching (state only).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public enum ThreadPriority
	{
		Low = 0,
		BelowNormal = 1,
		Normal = 2,
		High = 4
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public enum LogType
	{
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool myDone;
		internal float myProgress;

		public bool isDone { get { return myDone; } }
		public float progress { get { return myProgress; } }
		public int priority { get; set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	public sealed class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		private static LogCallback sLogCallback;
		private static ThreadPriority sBackgroundLoadingPriority = ThreadPriority.BelowNormal;

		// Level loads: at the end of this frame (LoadLevel*) or at the start of the next frame (…Async).
		public static void LoadLevel(string name) { Engine.RequestLoad(name, false); }
		public static void LoadLevelAdditive(string name) { Engine.RequestLoad(name, true); }
		public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.RequestAsyncLoad(levelName, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { return Engine.RequestAsyncLoad(levelName, true); }

		public static string loadedLevelName { get { return Engine.sLoadedLevelName; } }
		public static int loadedLevel { get { return Engine.sLoadedLevel; } }
		public static bool isLoadingLevel { get { return Engine.IsLoading; } }
		public static int levelCount { get { return Engine.sLevelNames.Count; } }

		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		public static void ExternalCall(string functionName, params object[] args)
		{
			Debug.Log("ExternalCall: " + functionName + "(" + string.Join(", ", Array.ConvertAll(args ?? new object[0], a => Convert.ToString(a))) + ")");
		}

		public static void ExternalEval(string script) { Debug.Log("ExternalEval: " + script); }

		public static void Quit() { Host.QuitRequested = true; }

		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static ThreadPriority backgroundLoadingPriority { get { return sBackgroundLoadingPriority; } set { sBackgroundLoadingPriority = value; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return true; } }
		public static bool isWebPlayer { get { return false; } }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string persistentDataPath { get { return Directory.GetCurrentDirectory(); } }
		public static string temporaryCachePath { get { return Path.GetTempPath(); } }
		public static string streamingAssetsPath { get { return AppContext.BaseDirectory; } }
		public static string unityVersion { get { return "4.6.0f3"; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

		public static void RegisterLogCallback(LogCallback handler) { sLogCallback = handler; }
		public static void RegisterLogCallbackThreaded(LogCallback handler) { sLogCallback = handler; }

		internal static void NotifyLog(string aCondition, string aStackTrace, LogType aType)
		{
			LogCallback lCallback = sLogCallback;
			if (lCallback != null) lCallback(aCondition, aStackTrace, aType);
		}
	}

	public enum SystemLanguage
	{
		Chinese = 6,
		English = 10,
		German = 15,
		French = 14,
		Unknown = 42
	}

	// Writes every message on a line to standard output.
	public sealed class Debug
	{
		public static bool isDebugBuild { get { return true; } }

		private static void Write(object aMessage, LogType aType, string aStackTrace)
		{
			string lText = aMessage == null ? "Null" : aMessage.ToString();
			Console.Out.WriteLine(lText);
			Application.NotifyLog(lText, aStackTrace ?? "", aType);
		}

		public static void Log(object message) { Write(message, LogType.Log, null); }
		public static void Log(object message, Object context) { Write(message, LogType.Log, null); }
		public static void LogWarning(object message) { Write(message, LogType.Warning, null); }
		public static void LogWarning(object message, Object context) { Write(message, LogType.Warning, null); }
		public static void LogError(object message) { Write(message, LogType.Error, null); }
		public static void LogError(object message, Object context) { Write(message, LogType.Error, null); }

		public static void LogException(Exception exception)
		{
			Write(exception.GetType().FullName + ": " + exception.Message, LogType.Exception, exception.StackTrace);
			if (exception.StackTrace != null) Console.Out.WriteLine(exception.StackTrace);
		}

		public static void LogException(Exception exception, Object context) { LogException(exception); }

		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void Break() { }
	}

	// Editor drawing: nothing to do here.
	public sealed class Gizmos
	{
		public static Color color { get; set; }
		public static Matrix4x4 matrix { get; set; }
		public static void DrawIcon(Vector3 center, string name) { }
		public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawRay(Ray r) { }
	}

	public enum ScreenOrientation
	{
		Unknown = 0,
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3,
		LandscapeRight = 4,
		AutoRotation = 5,
		Landscape = 3
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public sealed class Screen
	{
		private static int sWidth = 960;
		private static int sHeight = 640;

		public static int width { get { return sWidth; } }
		public static int height { get { return sHeight; } }
		public static bool fullScreen { get; set; } = true;
		public static float dpi { get { return 160f; } }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
		public static bool showCursor { get; set; } = true;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			sWidth = width;
			sHeight = height;
			fullScreen = fullscreen;
		}

		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) { SetResolution(width, height, fullscreen); }
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	// Mouse and keys, set by the host before a frame: SetMouse(position, down), PressKey(key). No touches (touchCount 0).
	public sealed class Input
	{
		private static Vector3 sPendingMouse;
		private static bool sPendingDown;
		private static readonly List<KeyCode> sPendingKeys = new List<KeyCode>();
		private static Vector3 sMouse;
		private static Vector3 sLastMouse;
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
			sLastMouse = sMouse;
			sMouse = sPendingMouse;
			sKeysDown.Clear();
			sKeysDown.AddRange(sPendingKeys);
			sPendingKeys.Clear();
		}

		internal static void Clear()
		{
			sPendingMouse = Vector3.zero;
			sPendingDown = false;
			sPendingKeys.Clear();
			sMouse = Vector3.zero;
			sLastMouse = Vector3.zero;
			sDown = false;
			sWasDown = false;
			sKeysDown.Clear();
		}

		public static Vector3 mousePosition { get { return sMouse; } }
		public static bool GetMouseButton(int button) { return button == 0 && sDown; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && sDown && !sWasDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !sDown && sWasDown; }
		public static bool GetKeyDown(KeyCode key) { return sKeysDown.Contains(key); }
		public static bool GetKey(KeyCode key) { return sKeysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool GetKeyDown(string name) { return GetKeyDown(KeyFromName(name)); }
		public static bool GetKey(string name) { return GetKey(KeyFromName(name)); }
		public static bool GetKeyUp(string name) { return false; }
		public static bool GetButton(string buttonName) { return false; }
		public static bool GetButtonDown(string buttonName) { return false; }
		public static bool GetButtonUp(string buttonName) { return false; }
		public static bool anyKey { get { return sKeysDown.Count > 0 || sDown; } }
		public static bool anyKeyDown { get { return sKeysDown.Count > 0 || (sDown && !sWasDown); } }
		public static string inputString { get { return ""; } }
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException("index", "Index out of bounds."); }
		public static bool multiTouchEnabled { get; set; }
		public static Vector3 acceleration { get { return Vector3.zero; } }

		public static float GetAxis(string axisName)
		{
			if (axisName == "Mouse X") return (sMouse.x - sLastMouse.x) * 0.1f;
			if (axisName == "Mouse Y") return (sMouse.y - sLastMouse.y) * 0.1f;
			return 0f;
		}

		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }

		private static KeyCode KeyFromName(string aName)
		{
			if (aName == "escape") return KeyCode.Escape;
			if (aName == "return" || aName == "enter") return KeyCode.Return;
			if (aName == "space") return KeyCode.Space;
			KeyCode lKey;
			return Enum.TryParse(aName, true, out lKey) ? lKey : KeyCode.None;
		}
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Clear = 12,
		Return = 13,
		Pause = 19,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		Delete = 127,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Insert = 277,
		Home = 278,
		End = 279,
		PageUp = 280,
		PageDown = 281,
		F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306,
		RightAlt = 307,
		LeftAlt = 308,
		Menu = 319,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325
	}

	// A download that never completes here (no network): isDone false, error "offline".
	public sealed class WWW : IDisposable
	{
		private readonly string myUrl;

		public WWW(string url) { myUrl = url; }
		public WWW(string url, WWWForm form) { myUrl = url; }
		public WWW(string url, byte[] postData) { myUrl = url; }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) { myUrl = url; }

		public string url { get { return myUrl; } }
		public bool isDone { get { return false; } }
		public float progress { get { return 0f; } }
		public string error { get { return "offline"; } }
		public string text { get { return ""; } }
		public byte[] bytes { get { return new byte[0]; } }
		public Texture2D texture { get { return null; } }
		public Dictionary<string, string> responseHeaders { get { return new Dictionary<string, string>(); } }
		public void LoadImageIntoTexture(Texture2D tex) { }
		public void Dispose() { }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? ""); }
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s ?? ""); }
	}

	public sealed class WWWForm
	{
		private readonly Dictionary<string, string> myFields = new Dictionary<string, string>();
		public void AddField(string fieldName, string value) { myFields[fieldName] = value; }
		public void AddField(string fieldName, int i) { myFields[fieldName] = i.ToString(); }
		public void AddBinaryData(string fieldName, byte[] contents) { }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { }
		public byte[] data { get { return new byte[0]; } }
		public Dictionary<string, string> headers { get { return new Dictionary<string, string>(); } }
	}

	public sealed class LightmapData
	{
		public Texture2D lightmapFar { get; set; }
		public Texture2D lightmapNear { get; set; }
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
		public static void Combine(GameObject[] gos, GameObject staticBatchRoot) { }
	}
}
