// Stand-in for the Unity engine (UnityEngine): GameObject with components, active state, tag, Find and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> myComponents = new List<Component>();
		[NonSerialized] internal Transform myTransform;
		[NonSerialized] internal bool myActiveSelf = true;
		[NonSerialized] internal bool myDontDestroyOnLoad;
		[NonSerialized] internal bool myHidden;           // a prefab asset or an object being built by Instantiate: not in the scene
		[NonSerialized] private string myTag = "Untagged";

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string aName, bool aHidden)
		{
			this.name = aName;
			myHidden = aHidden;
			myTransform = new Transform();
			myTransform.myGameObject = this;
			myComponents.Add(myTransform);
			Engine.RegisterGameObject(this);
		}

		public Transform transform { get { return myTransform; } }

		public string tag { get { return myTag; } set { myTag = value ?? "Untagged"; } }

		public bool CompareTag(string tag) { return myTag == tag; }

		// -- Active state --------------------------------------------------------------------------

		public bool activeInHierarchy
		{
			get
			{
				if (myDestroyed || !myActiveSelf) return false;
				Transform lParent = myTransform.myParent;
				if (lParent == null) return !myHidden;
				return lParent.myGameObject.activeInHierarchy;
			}
		}

		// Unity 3.x/4.x: reads the state in the hierarchy, writes this object's own state.
		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (myDestroyed || myActiveSelf == value) return;
			Engine.ChangeActive(this, value, false);
		}

		public void SetActiveRecursively(bool state)
		{
			if (myDestroyed) return;
			Engine.ChangeActive(this, state, true);
		}

		internal bool InScene
		{
			get
			{
				if (myDestroyed) return false;
				Transform lRoot = myTransform.root;
				return !lRoot.myGameObject.myHidden;
			}
		}

		// -- Components ----------------------------------------------------------------------------

		public T AddComponent<T>() where T : Component
		{
			return (T)Engine.AddComponent(this, typeof(T));
		}

		public Component AddComponent(string className)
		{
			Type lType = Engine.FindComponentType(className);
			if (lType == null)
			{
				Debug.LogError("AddComponent: class '" + className + "' not found.");
				return null;
			}
			return Engine.AddComponent(this, lType);
		}

		public Component GetComponent(Type type)
		{
			if (type == null) return null;
			foreach (Component lComponent in myComponents)
			{
				if (!lComponent.myDestroyed && type.IsInstanceOfType(lComponent)) return lComponent;
			}
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public T GetComponentInChildren<T>()
		{
			return (T)(object)Engine.GetComponentInChildren(this, typeof(T));
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> lResult = new List<Component>();
			Engine.CollectComponentsInChildren(this, type, includeInactive, lResult);
			return lResult.ToArray();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return Engine.Cast<T>(GetComponentsInChildren(typeof(T), includeInactive));
		}

		// Unity 4 shortcut properties.
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		// -- Messages ------------------------------------------------------------------------------

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false); }
		/// <summary>
		/// No error is logged when no component on the object has the method, unlike Unity, whose
		/// default SendMessageOptions.RequireReceiver logs one; BroadcastMessage below behaves the
		/// same way here.
		/// </summary>
		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true); }

		public void BroadcastMessage(string methodName) { Engine.BroadcastMessage(this, methodName, null, false); }

		// -- Find ----------------------------------------------------------------------------------

		// Only active objects. "a/b" finds child b of an active object a; "/a/b" starts at a root object.
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			if (name.IndexOf('/') < 0)
			{
				foreach (GameObject lGo in Engine.SceneObjects())
				{
					if (lGo.name == name && lGo.activeInHierarchy) return lGo;
				}
				return null;
			}
			bool lFromRoot = name[0] == '/';
			string lPath = lFromRoot ? name.Substring(1) : name;
			int lSlash = lPath.IndexOf('/');
			string lFirst = lSlash < 0 ? lPath : lPath.Substring(0, lSlash);
			string lRest = lSlash < 0 ? null : lPath.Substring(lSlash + 1);
			foreach (GameObject lGo in Engine.SceneObjects())
			{
				if (lGo.name != lFirst) continue;
				if (lFromRoot && lGo.myTransform.myParent != null) continue;
				Transform lFound = lRest == null ? lGo.myTransform : lGo.myTransform.Find(lRest);
				if (lFound != null && lFound.myGameObject.activeInHierarchy) return lFound.myGameObject;
			}
			return null;
		}
	}
}
