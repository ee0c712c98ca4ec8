// Host (example/): the start. Builds the first scene, then runs frames only as the commands on standard input ask.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Reads one command per line from standard input; frames advance only inside the commands.
/// </summary>
public static class Program
{
	const string Usage = "commands: wait S | frames N | click NAME | drag NAME|X,Y NAME|X,Y... [hold] | key escape | pause | resume | screen | seed N | resolution W H | quit";

	public static int Main(string[] someArgs)
	{
		// The loader is set before the first scene is built, so scenes the game loads later go
		// through the same builder.
		Host.SceneLoader = SceneBuilder.Build;
		SceneBuilder.Build("GUI_SPLASH");

		TextReader lInput = Console.In;
		string lLine;
		while ((lLine = lInput.ReadLine()) != null)
		{
			lLine = lLine.Trim();
			// Blank lines and lines starting with '#' are skipped without being echoed.
			if (lLine.Length == 0 || lLine.StartsWith("#"))
			{
				continue;
			}
			Console.WriteLine("> " + lLine);
			// A null separator splits on any whitespace; the trimmed line is not empty, so there
			// is always a first word.
			string[] lWords = lLine.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (lWords[0] == "quit")
			{
				break;
			}
			// A failing command is printed and the loop goes on with the next line.
			try
			{
				Run(lWords);
			}
			catch (Exception lException)
			{
				Console.WriteLine("error: " + lException.GetType().Name + ": " + lException.Message);
			}
		}
		// Unity sends OnApplicationQuit and saves PlayerPrefs when the player quits.
		Host.Quit();
		Console.Out.Flush();
		return 0;
	}

	public static void Run(string[] someWords)
	{
		switch (someWords[0])
		{
			case "wait":
				Host.Run(ParseFloat(someWords, 1f));
				break;
			case "frames":
				// Without a number one frame runs; a fraction is truncated ("frames 2.9" runs 2),
				// and zero or less runs none.
				int lCount = (int)ParseFloat(someWords, 1f);
				for (int i = 0; i < lCount; i++)
				{
					Host.Frame();
				}
				break;
			case "click":
				Click(Argument(someWords));
				break;
			case "drag":
				Drag(someWords);
				break;
			case "key":
				if (someWords.Length > 1 && someWords[1] == "escape")
				{
					// The key press is seen only in the frame that follows.
					Input.PressKey(KeyCode.Escape);
					Host.Frame();
				}
				else
				{
					Console.WriteLine(Usage);
				}
				break;
			case "pause":
				Host.Pause(true);
				Host.Frame();
				break;
			case "resume":
				Host.Pause(false);
				Host.Frame();
				break;
			case "screen":
				PrintScreen();
				break;
			case "resolution":
				// The device's screen, typed before the scenes that fit themselves to it load.
				UnityEngine.Screen.SetResolution((int)ParseFloat(someWords, 960f), someWords.Length > 2 ? int.Parse(someWords[2]) : 640, true);
				break;
			case "seed":
				// A repeatable run: Unity's Random starts again from this seed.
				UnityEngine.Random.seed = (int)ParseFloat(someWords, 0f);
				break;
			default:
				Console.WriteLine(Usage);
				break;
		}
	}

	static float ParseFloat(string[] someWords, float aDefault)
	{
		float lValue;
		// Invariant culture, so "0.5" parses the same under every system locale.
		if (someWords.Length > 1 && float.TryParse(someWords[1], NumberStyles.Float, CultureInfo.InvariantCulture, out lValue))
		{
			return lValue;
		}
		return aDefault;
	}

	static string Argument(string[] someWords)
	{
		if (someWords.Length < 2)
		{
			throw new ArgumentException("a name is needed");
		}
		// The words after the command are rejoined with single spaces, so a name with a run of
		// spaces cannot be matched.
		return string.Join(" ", someWords, 1, someWords.Length - 1);
	}

	// The object's path from its root, "A/B/C".
	public static string PathOf(GameObject aObject)
	{
		string lPath = aObject.name;
		Transform lParent = aObject.transform.parent;
		while (lParent != null)
		{
			lPath = lParent.gameObject.name + "/" + lPath;
			lParent = lParent.parent;
		}
		return lPath;
	}

	// The active object of that name, or whose path ends with the given path ("Menu/Play"); one that is shrunk to
	// nothing (a pop-up hidden by its ScaleScreen) only when no other has that name.
	public static GameObject Find(string aName)
	{
		foreach (GameObject lObject in Host.AllObjects)
		{
			// First pass: an exact name that is visible relative to its GUI root. Second pass: the
			// same name even when shrunk. Third pass: a path match. Among several matches, the
			// order of Host.AllObjects decides.
			if (lObject != null && lObject.activeInHierarchy && lObject.name == aName && Math.Abs(ScaleOnScreen(lObject.transform).x) >= 0.01f)
			{
				return lObject;
			}
		}
		string lPath = aName.TrimStart('/');
		foreach (GameObject lObject in Host.AllObjects)
		{
			if (lObject == null || !lObject.activeInHierarchy)
			{
				continue;
			}
			if (lObject.name == aName)
			{
				return lObject;
			}
		}
		// Only a name that contains '/' is tried as a path; the leading "/" is dropped, and the
		// "/" + lPath suffix keeps "Menu/Play" from matching "MyMenu/Play".
		if (lPath.Contains("/"))
		{
			foreach (GameObject lObject in Host.AllObjects)
			{
				if (lObject == null || !lObject.activeInHierarchy)
				{
					continue;
				}
				string lObjectPath = PathOf(lObject);
				if (lObjectPath == lPath || lObjectPath.EndsWith("/" + lPath))
				{
					return lObject;
				}
			}
		}
		throw new ArgumentException("no active object named " + aName);
	}

	// NGUI's touch on a widget: press, release, click.
	static void Click(string aName)
	{
		GameObject lObject = Find(aName);
		Collider lCollider = lObject.GetComponent<Collider>();
		// An object without any collider is still clicked.
		if (lCollider != null && !lCollider.enabled)
		{
			// NGUI sends touches only to enabled colliders.
			Console.WriteLine("not clickable: " + aName);
			return;
		}
		lObject.SendMessage("OnPress", true);
		Host.Frame();
		// The press frame may destroy the object; Unity's null check then skips the release and
		// the click.
		if (lObject != null)
		{
			lObject.SendMessage("OnPress", false);
			lObject.SendMessage("OnClick");
		}
		Host.Frame();
	}

	// The camera a touch on aObject goes through: the GUI camera the object is below (in a level too, where the main
	// camera is the level's), else the main camera, else (the world map's camera is untagged) the camera that shows the
	// object on screen with the highest depth, then the nearest along its view.
	static Camera TouchCamera(GameObject aObject)
	{
		Transform lGuiCamera = GuiCamera(aObject.transform);
		if (lGuiCamera != null)
		{
			return lGuiCamera.GetComponent<Camera>();
		}
		if (Camera.main != null)
		{
			return Camera.main;
		}
		Camera lBest = null;
		float lBestDistance = 0f;
		foreach (Camera lCamera in Camera.allCameras)
		{
			Vector3 lPoint = lCamera.WorldToScreenPoint(aObject.transform.position);
			// Points behind the camera (z <= 0) or off the screen are skipped; with no camera left
			// this returns null and ScreenPoint uses the screen centre.
			if (lPoint.z <= 0f || lPoint.x < 0f || lPoint.y < 0f || lPoint.x > UnityEngine.Screen.width || lPoint.y > UnityEngine.Screen.height)
			{
				continue;
			}
			// Higher depth wins; on equal depth the point nearer the camera wins.
			if (lBest == null || lCamera.depth > lBest.depth || (lCamera.depth == lBest.depth && lPoint.z < lBestDistance))
			{
				lBest = lCamera;
				lBestDistance = lPoint.z;
			}
		}
		return lBest;
	}

	static Vector3? BoardPoint(string aWord)
	{
		string[] lParts = aWord.Split(',');
		float lX, lY;
		// Only exactly two numbers separated by a comma are a point; "1,2,3" or a name is looked
		// up as an object instead.
		if (lParts.Length == 2 && float.TryParse(lParts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out lX)
			&& float.TryParse(lParts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out lY))
		{
			return new Vector3(lX, lY, 0f);
		}
		return null;
	}

	static Vector3 ScreenPoint(Camera aCamera, Vector3 aPosition)
	{
		if (aCamera == null)
		{
			return new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f, 0f);
		}
		Vector3 lPoint = aCamera.WorldToScreenPoint(aPosition);
		// z is cleared so the mouse gets a plain screen position.
		lPoint.z = 0f;
		return lPoint;
	}

	// A finger still down after `drag ... hold`, and the widget it started on (null on the board).
	static bool ourHeld;
	static GameObject ourHeldFirst;

	// A finger pressed on the first object, moved over each next one, released (kept down if the last word is "hold":
	// it leaves the screen at the start of the next drag). The first object also gets NGUI's OnPress/OnDrag(delta), as
	// NGUI sends them to the widget the touch started on.
	static void Drag(string[] someWords)
	{
		// "hold" is removed before the count check, so "drag A B hold" still needs two targets.
		bool lHold = someWords[someWords.Length - 1] == "hold";
		if (lHold)
		{
			Array.Resize(ref someWords, someWords.Length - 1);
		}
		if (someWords.Length < 3)
		{
			throw new ArgumentException("drag needs two names or more");
		}
		// A finger still held from the last drag is lifted first, which costs one frame.
		if (ourHeld)
		{
			ourHeld = false;
			Lift(ourHeldFirst);
		}
		const int lStepsPerMove = 5;
		// A word "X,Y" is a point of the level's board (z = 0) seen through the main camera: where `screen` lists a shape.
		GameObject lFirst = BoardPoint(someWords[1]) == null ? Find(someWords[1]) : null;
		// The camera is picked once from the first word and is used for every later point, even
		// when an object is below another camera.
		Camera lCamera = lFirst == null ? Camera.main : TouchCamera(lFirst);
		List<Vector3> lPoints = new List<Vector3>();
		for (int i = 1; i < someWords.Length; i++)
		{
			Vector3? lBoardPoint = BoardPoint(someWords[i]);
			lPoints.Add(lBoardPoint != null ? ScreenPoint(lCamera, lBoardPoint.Value) : ScreenPoint(lCamera, Find(someWords[i]).transform.position));
		}

		Vector3 lCurrent = lPoints[0];
		Input.SetMouse(lCurrent, true);
		if (lFirst != null)
		{
			lFirst.SendMessage("OnPress", true);
		}
		Host.Frame();
		Host.Frame();
		for (int i = 1; i < lPoints.Count; i++)
		{
			Vector3 lFrom = lPoints[i - 1];
			Vector3 lTo = lPoints[i];
			for (int lStep = 1; lStep <= lStepsPerMove; lStep++)
			{
				// Each segment takes 5 frames. From (0,0) to (100,50) the mouse visits (20,10),
				// (40,20) … (100,50), and each OnDrag gets (20,10), so the deltas add up to the
				// whole move.
				Vector3 lNext = lFrom + (lTo - lFrom) * ((float)lStep / lStepsPerMove);
				Vector3 lDelta = lNext - lCurrent;
				lCurrent = lNext;
				Input.SetMouse(lCurrent, true);
				if (lFirst != null)
				{
					lFirst.SendMessage("OnDrag", new Vector2(lDelta.x, lDelta.y));
				}
				Host.Frame();
			}
		}
		if (lHold)
		{
			ourHeld = true;
			ourHeldFirst = lFirst;
			return;
		}
		Lift(lFirst);
		Host.Frame();
	}

	// The finger leaves the screen where it is; the widget it started on (aFirst, null on the board) gets OnPress(false).
	static void Lift(GameObject aFirst)
	{
		// The finger is released at the last mouse position, not at a target.
		Input.SetMouse(Input.mousePosition, false);
		if (aFirst != null)
		{
			aFirst.SendMessage("OnPress", false);
		}
		Host.Frame();
	}

	// Every active label's text and active sprite's name that can be seen, and every sound that plays, with the object's path.
	static void PrintScreen()
	{
		List<string> lLines = new List<string>();
		foreach (GameObject lObject in Host.AllObjects)
		{
			if (lObject == null || !lObject.activeInHierarchy)
			{
				continue;
			}
			UILabel lLabel = lObject.GetComponent<UILabel>();
			// Empty labels are left out.
			if (lLabel != null && lLabel.enabled && lLabel.text.Length > 0 && IsShown(lLabel))
			{
				lLines.Add(PathOf(lObject) + "  label \"" + lLabel.text.Replace("\n", "\\n") + "\"");
			}
			UISprite lSprite = lObject.GetComponent<UISprite>();
			if (lSprite != null && lSprite.enabled && IsShown(lSprite))
			{
				lLines.Add(PathOf(lObject) + "  sprite " + lSprite.spriteName);
			}
			AudioSource lSound = lObject.GetComponent<AudioSource>();
			if (lSound != null && lSound.isPlaying)
			{
				lLines.Add(PathOf(lObject) + "  plays " + lSound.clip.name + " at volume " + lSound.volume.ToString(CultureInfo.InvariantCulture));
			}
			Camera lCamera = lObject.GetComponent<Camera>();
			if (lCamera != null && lCamera.enabled)
			{
				Vector3 lAt = lObject.transform.position;
				lLines.Add(PathOf(lObject) + "  camera fov " + Math.Round(lCamera.fieldOfView, 2).ToString(CultureInfo.InvariantCulture) + " at "
					+ string.Join(",", new[] { lAt.x, lAt.y, lAt.z }.Select(v => Math.Round(v, 2).ToString(CultureInfo.InvariantCulture))));
			}
			// A piece of the board: its kind, its material (colour) and its cell, as `drag` takes it.
			GameShape lShape = lObject.GetComponent<GameShape>();
			// Shapes scaled to 0.5 or less are left out.
			if (lShape != null && lObject.transform.localScale.x > 0.5f)
			{
				Vector3 lAt = lObject.transform.position;
				lLines.Add(PathOf(lObject) + "  shape " + lShape.myShapeType + " " + lObject.GetComponent<Renderer>().sharedMaterial.name
					+ (lShape.myIsKey ? " key" : "") + (lShape.myIsStatic ? " static" : "")
					+ " at " + (Math.Round(lAt.x) + 0.0).ToString(CultureInfo.InvariantCulture) + "," + (Math.Round(lAt.y) + 0.0).ToString(CultureInfo.InvariantCulture));
			}
		}
		foreach (string lLine in lLines)
		{
			Console.WriteLine(lLine);
		}
	}

	// A widget shows unless it is fully transparent, shrunk to nothing or, under a GUI camera (NGUI: the widgets are below the camera,
	// one unit a pixel), outside that camera's screen.
	static bool IsShown(UIWidget aWidget)
	{
		Vector3 lScale = ScaleOnScreen(aWidget.transform);
		// Scale is taken relative to the GUI root, so a widget scaled under 0.01 counts as hidden
		// even when the root scales the whole GUI.
		if (aWidget.alpha <= 0f || Math.Abs(lScale.x) < 0.01f || Math.Abs(lScale.y) < 0.01f)
		{
			return false;
		}
		Transform lCamera = GuiCamera(aWidget.transform);
		if (lCamera != null)
		{
			// In the camera's units: pixels, also under a root that scales the whole GUI (NewRoot).
			Vector3 lOffset = lCamera.InverseTransformPoint(aWidget.transform.position);
			// Half the screen on each side of the camera: on a 960-wide screen, x must lie within
			// ±480.
			return Math.Abs(lOffset.x) <= UnityEngine.Screen.width / 2f && Math.Abs(lOffset.y) <= UnityEngine.Screen.height / 2f;
		}
		return true;
	}

	// The GUI camera the object is below, if any.
	static Transform GuiCamera(Transform aObject)
	{
		// The search starts at the parent, so a camera on the object itself does not count.
		for (Transform lParent = aObject.parent; lParent != null; lParent = lParent.parent)
		{
			if (lParent.GetComponent<Camera>() != null)
			{
				return lParent;
			}
		}
		return null;
	}

	// The object's scale relative to its GUI camera's (the GUI root's scale), else its world scale.
	static Vector3 ScaleOnScreen(Transform aObject)
	{
		Vector3 lScale = aObject.lossyScale;
		Transform lCamera = GuiCamera(aObject);
		// A root with a zero scale on any axis is not divided by; the world scale is used instead.
		if (lCamera != null && lCamera.lossyScale.x * lCamera.lossyScale.y * lCamera.lossyScale.z != 0f)
		{
			Vector3 lRoot = lCamera.lossyScale;
			lScale = new Vector3(lScale.x / lRoot.x, lScale.y / lRoot.y, lScale.z / lRoot.z);
		}
		return lScale;
	}
}
