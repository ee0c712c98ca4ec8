// Stand-in for the Unity engine (UnityEngine): GameObject with components, active state, tag/layer, Find and messages.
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
		[NonSerialized] private int myLayer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type lType in components) AddComponent(lType);
		}

		internal GameObject(string aName, bool aHidden)
		{
			this.name = aName;
			myHidden = aHidden;
			myTransform = new Transform();
			myTransform.myGameObject = this;
			myComponents.Add(myTransform);
			Engine.RegisterGameObject(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return myTransform; } }

		public string tag { get { return myTag; } set { myTag = value ?? "Untagged"; } }
		public int layer { get { return myLayer; } set { myLayer = value; } }
		public bool isStatic { get; set; }

		public bool CompareTag(string tag) { return myTag == tag; }

		// -- Active state --------------------------------------------------------------------------

		public bool activeSelf { get { return myActiveSelf; } }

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

		public Component AddComponent(Type componentType)
		{
			return Engine.AddComponent(this, componentType);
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

		public Component GetComponent(string type)
		{
			Type lType = Engine.FindComponentType(type);
			return lType == null ? null : GetComponent(lType);
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> lResult = new List<Component>();
			foreach (Component lComponent in myComponents)
			{
				if (!lComponent.myDestroyed && type.IsInstanceOfType(lComponent)) lResult.Add(lComponent);
			}
			return lResult.ToArray();
		}

		public T[] GetComponents<T>()
		{
			return Engine.Cast<T>(GetComponents(typeof(T)));
		}

		public Component GetComponentInChildren(Type type)
		{
			return Engine.GetComponentInChildren(this, type);
		}

		public T GetComponentInChildren<T>()
		{
			return (T)(object)Engine.GetComponentInChildren(this, typeof(T));
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			return GetComponentsInChildren(type, false);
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

		public Component GetComponentInParent(Type type)
		{
			for (Transform lT = myTransform; lT != null; lT = lT.myParent)
			{
				if (!lT.myGameObject.activeInHierarchy) continue;
				Component lFound = lT.myGameObject.GetComponent(type);
				if (lFound != null) return lFound;
			}
			return null;
		}

		public T GetComponentInParent<T>()
		{
			return (T)(object)GetComponentInParent(typeof(T));
		}

		// Unity 4 shortcut properties.
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		// -- Messages ------------------------------------------------------------------------------

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true); }
		public void SendMessage(string methodName, SendMessageOptions options) { Engine.SendMessage(this, methodName, null, false); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.SendMessage(this, methodName, value, true); }

		public void BroadcastMessage(string methodName) { Engine.BroadcastMessage(this, methodName, null, false); }
		public void BroadcastMessage(string methodName, object parameter) { Engine.BroadcastMessage(this, methodName, parameter, true); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { Engine.BroadcastMessage(this, methodName, null, false); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { Engine.BroadcastMessage(this, methodName, parameter, true); }

		public void SendMessageUpwards(string methodName) { Engine.SendMessageUpwards(this, methodName, null, false); }
		public void SendMessageUpwards(string methodName, object value) { Engine.SendMessageUpwards(this, methodName, value, true); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { Engine.SendMessageUpwards(this, methodName, null, false); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { Engine.SendMessageUpwards(this, methodName, value, true); }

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

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject lGo in Engine.SceneObjects())
			{
				if (lGo.tag == tag && lGo.activeInHierarchy) return lGo;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> lResult = new List<GameObject>();
			foreach (GameObject lGo in Engine.SceneObjects())
			{
				if (lGo.tag == tag && lGo.activeInHierarchy) lResult.Add(lGo);
			}
			return lResult.ToArray();
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject lGo = new GameObject(type.ToString());
			lGo.AddComponent<MeshFilter>();
			lGo.AddComponent<MeshRenderer>();
			if (type == PrimitiveType.Sphere) lGo.AddComponent<SphereCollider>();
			else lGo.AddComponent<BoxCollider>();
			return lGo;
		}
	}
}
