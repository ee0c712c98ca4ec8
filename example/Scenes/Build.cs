// Host (example/): small helpers that make scene objects in code, as the Unity editor would have saved them.
// NGUI convention of the scenes: a GUI root at scale 1 (one unit a pixel) with its camera, every widget below that
// camera, so that the `screen` command can tell which widgets are on the screen.
using System.Collections.Generic;
using UnityEngine;

public static class Build
{
	// A blank placeholder material: the art is not shipped, nothing is drawn.
	public static Material BlankMaterial()
	{
		Material lMaterial = new Material(Shader.Find("Diffuse"));
		lMaterial.name = "Blank";
		return lMaterial;
	}

	// A GameObject under aParent (null = scene root), at local position zero.
	public static GameObject Object(string aName, GameObject aParent)
	{
		GameObject lObject = new GameObject(aName);
		if (aParent != null)
		{
			lObject.transform.parent = aParent.transform;
			lObject.transform.localPosition = Vector3.zero;
			lObject.transform.localScale = Vector3.one;
		}
		return lObject;
	}

	public static GameObject Object(string aName, GameObject aParent, Vector3 aLocalPosition)
	{
		GameObject lObject = Object(aName, aParent);
		lObject.transform.localPosition = aLocalPosition;
		return lObject;
	}

	// An object saved inactive: switched off before any component is added, so its scripts wake only when it is
	// first activated (as in Unity).
	public static GameObject Inactive(string aName, GameObject aParent)
	{
		GameObject lObject = Object(aName, aParent);
		lObject.SetActive(false);
		return lObject;
	}

	// A chain's line: a prefab (inactive, with a LineRenderer) that the chain's manager copies.
	public static GameObject LinePrefab(string aName)
	{
		GameObject lLine = Inactive(aName, null);
		lLine.AddComponent<LineRenderer>();
		Host.MakePrefab(lLine);
		return lLine;
	}

	// A named child object carrying a component, returning the component.
	public static T Child<T>(GameObject aParent, string aName) where T : Component
	{
		return Object(aName, aParent).AddComponent<T>();
	}

	public static UILabel Label(GameObject aParent, string aName, string aText)
	{
		UILabel lLabel = Object(aName, aParent).AddComponent<UILabel>();
		lLabel.text = aText;
		return lLabel;
	}

	public static UISprite Sprite(GameObject aParent, string aName, string aSpriteName)
	{
		UISprite lSprite = Object(aName, aParent).AddComponent<UISprite>();
		lSprite.spriteName = aSpriteName;
		return lSprite;
	}

	public static UISlicedSprite SlicedSprite(GameObject aParent, string aName, string aSpriteName)
	{
		UISlicedSprite lSprite = Object(aName, aParent).AddComponent<UISlicedSprite>();
		lSprite.spriteName = aSpriteName;
		return lSprite;
	}

	// A collider so that a touch ray can hit the object (NGUI buttons have one).
	public static BoxCollider Collider(GameObject aObject, Vector3 aSize)
	{
		BoxCollider lCollider = aObject.AddComponent<BoxCollider>();
		lCollider.size = aSize;
		return lCollider;
	}

	// A button: an object with a BoxCollider (NGUI sends touches to colliders) and a "Background" sprite child.
	public static GameObject Button(GameObject aParent, string aName, string aSpriteName)
	{
		GameObject lObject = Object(aName, aParent);
		Collider(lObject, new Vector3(100f, 60f, 1f));
		if (aSpriteName != null)
		{
			Sprite(lObject, "Background", aSpriteName);
		}
		return lObject;
	}

	public static GameObject Button(GameObject aParent, string aName, string aSpriteName, Vector3 aLocalPosition)
	{
		GameObject lObject = Button(aParent, aName, aSpriteName);
		lObject.transform.localPosition = aLocalPosition;
		return lObject;
	}

	// A camera object; aMain tags it MainCamera (Camera.main).
	public static Camera Camera(string aName, GameObject aParent, Vector3 aPosition, bool aMain)
	{
		GameObject lObject = Object(aName, aParent);
		lObject.transform.position = aPosition;
		if (aMain)
		{
			lObject.tag = "MainCamera";
		}
		return lObject.AddComponent<Camera>();
	}

	// A renderer with a blank material (a quad in the editor).
	public static Renderer Quad(GameObject aParent, string aName)
	{
		GameObject lObject = Object(aName, aParent);
		lObject.AddComponent<MeshFilter>();
		Renderer lRenderer = lObject.AddComponent<MeshRenderer>();
		lRenderer.sharedMaterial = BlankMaterial();
		return lRenderer;
	}

	// An animation clip of aLength seconds with optional events (functionName at time).
	public static AnimationClip Clip(string aName, float aLength)
	{
		AnimationClip lClip = new AnimationClip();
		lClip.name = aName;
		lClip.length = aLength;
		return lClip;
	}

	public static AnimationClip Event(AnimationClip aClip, float aTime, string aFunction, int aInt = 0)
	{
		AnimationEvent lEvent = new AnimationEvent();
		lEvent.time = aTime;
		lEvent.functionName = aFunction;
		lEvent.intParameter = aInt;
		aClip.AddEvent(lEvent);
		return aClip;
	}

	// An Animation component (or the existing one) holding clips of the given names and length; the first is the
	// default clip. Extra clips can be added with AddClip.
	public static Animation Animation(GameObject aObject, float aLength, params string[] aClipNames)
	{
		Animation lAnimation = aObject.GetComponent<Animation>();
		if (lAnimation == null)
		{
			lAnimation = aObject.AddComponent<Animation>();
			lAnimation.playAutomatically = false;
		}
		for (int i = 0; i < aClipNames.Length; i++)
		{
			AnimationClip lClip = Clip(aClipNames[i], aLength);
			lAnimation.AddClip(lClip, aClipNames[i]);
			if (i == 0 && lAnimation.clip == null)
			{
				lAnimation.clip = lClip;
			}
		}
		return lAnimation;
	}

	public static Animation AddClip(GameObject aObject, AnimationClip aClip)
	{
		Animation lAnimation = aObject.GetComponent<Animation>();
		if (lAnimation == null)
		{
			lAnimation = aObject.AddComponent<Animation>();
			lAnimation.playAutomatically = false;
		}
		lAnimation.AddClip(aClip, aClip.name);
		if (lAnimation.clip == null)
		{
			lAnimation.clip = aClip;
		}
		return lAnimation;
	}

	// A list from items.
	public static List<T> List<T>(params T[] aItems)
	{
		return new List<T>(aItems);
	}

	// Finds a child by path (including inactive), for wiring inspector fields.
	public static GameObject Find(GameObject aRoot, string aPath)
	{
		Transform lChild = aRoot.transform.Find(aPath);
		return lChild != null ? lChild.gameObject : null;
	}
}
