// Stand-in for the Unity engine (UnityEngine): Component, Behaviour, MonoBehaviour (messages, Invoke, coroutines), ScriptableObject, yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject myGameObject;
		[NonSerialized] internal bool myAwoken;          // Awake (or the engine's own start-up) done
		[NonSerialized] internal bool myEnableCalled;    // OnEnable done and no OnDisable since

		public GameObject gameObject { get { return myGameObject; } }
		public Transform transform { get { return myGameObject == null ? null : myGameObject.myTransform; } }

		public override string name
		{
			get { return myGameObject == null ? base.name : myGameObject.name; }
			set { if (myGameObject != null) myGameObject.name = value; else base.name = value; }
		}

		public string tag
		{
			get { return myGameObject.tag; }
			set { myGameObject.tag = value; }
		}

		public bool CompareTag(string tag) { return myGameObject.tag == tag; }

		// Unity 4 shortcut properties.
		public Rigidbody rigidbody { get { return myGameObject.GetComponent<Rigidbody>(); } }
		public Camera camera { get { return myGameObject.GetComponent<Camera>(); } }
		public Animation animation { get { return myGameObject.GetComponent<Animation>(); } }
		public Renderer renderer { get { return myGameObject.GetComponent<Renderer>(); } }
		public AudioSource audio { get { return myGameObject.GetComponent<AudioSource>(); } }
		public Collider collider { get { return myGameObject.GetComponent<Collider>(); } }
		public ParticleSystem particleSystem { get { return myGameObject.GetComponent<ParticleSystem>(); } }

		public Component GetComponent(Type type) { return myGameObject.GetComponent(type); }
		public T GetComponent<T>() { return myGameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return myGameObject.GetComponent(type); }
		public Component[] GetComponents(Type type) { return myGameObject.GetComponents(type); }
		public T[] GetComponents<T>() { return myGameObject.GetComponents<T>(); }
		public Component GetComponentInChildren(Type t) { return myGameObject.GetComponentInChildren(t); }
		public T GetComponentInChildren<T>() { return myGameObject.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type t) { return myGameObject.GetComponentsInChildren(t); }
		public Component[] GetComponentsInChildren(Type t, bool includeInactive) { return myGameObject.GetComponentsInChildren(t, includeInactive); }
		public T[] GetComponentsInChildren<T>() { return myGameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return myGameObject.GetComponentsInChildren<T>(includeInactive); }
		public Component GetComponentInParent(Type t) { return myGameObject.GetComponentInParent(t); }
		public T GetComponentInParent<T>() { return myGameObject.GetComponentInParent<T>(); }

		public void SendMessage(string methodName) { myGameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { myGameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { myGameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { myGameObject.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { myGameObject.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter) { myGameObject.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { myGameObject.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { myGameObject.BroadcastMessage(methodName, parameter, options); }
		public void SendMessageUpwards(string methodName) { myGameObject.SendMessageUpwards(methodName); }
		public void SendMessageUpwards(string methodName, object value) { myGameObject.SendMessageUpwards(methodName, value); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { myGameObject.SendMessageUpwards(methodName, options); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { myGameObject.SendMessageUpwards(methodName, value, options); }

		// Whether the component counts as enabled for OnEnable/OnDisable (Behaviour: its enabled flag).
		internal virtual bool EnabledForLifeCycle { get { return true; } }

		// Engine hooks, called by Engine in Unity's order; MonoBehaviour turns them into the script messages.
		internal virtual void EngineAwake() { }
		internal virtual void EngineEnable() { }
		internal virtual void EngineDisable() { }
		internal virtual void EngineDestroy() { }

		// Copy the engine component's own state from the original (Instantiate); aRemap maps references into the copy.
		internal virtual void EngineCopyFrom(Component aSource, Func<object, object> aRemap) { }
	}

	public class Behaviour : Component
	{
		[NonSerialized] internal bool myEnabled = true;

		public bool enabled
		{
			get { return myEnabled; }
			set
			{
				if (myEnabled == value) return;
				myEnabled = value;
				Engine.EnabledChanged(this);
			}
		}

		internal override bool EnabledForLifeCycle { get { return myEnabled; } }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool myStarted;
		[NonSerialized] internal bool myStartPending;

		public bool useGUILayout { get; set; }

		internal override void EngineAwake() { Engine.CallMessage(this, "Awake"); }

		internal override void EngineEnable()
		{
			Engine.CallMessage(this, "OnEnable");
			if (!myStarted) Engine.QueueStart(this);
		}

		internal override void EngineDisable() { Engine.CallMessage(this, "OnDisable"); }
		internal override void EngineDestroy() { Engine.CallMessage(this, "OnDestroy"); }

		// -- Invoke --------------------------------------------------------------------------------

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
		public bool IsInvoking() { return Engine.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }

		// -- Coroutines ----------------------------------------------------------------------------

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return Engine.StartCoroutine(this, methodName, null, false); }
		public Coroutine StartCoroutine(string methodName, object value) { return Engine.StartCoroutine(this, methodName, value, true); }
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName, null); }
		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, null, routine); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) Engine.StopCoroutine(routine); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this, null, null); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class ScriptableObject : Object
	{
		[NonSerialized] internal bool myEnableCalled;

		public ScriptableObject()
		{
		}

		public static ScriptableObject CreateInstance(string className)
		{
			Type lType = Engine.FindType(className, typeof(ScriptableObject));
			if (lType == null)
			{
				Debug.LogError("Instance of " + className + " couldn't be created because there is no script with that name.");
				return null;
			}
			return CreateInstance(lType);
		}

		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject lObject = (ScriptableObject)Activator.CreateInstance(type, true);
			Engine.RegisterScriptableObject(lObject);
			return lObject;
		}

		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		public void SetDirty() { }
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour myOwner;
		internal IEnumerator myRoutine;
		internal string myMethodName;
		internal bool myDone;
		internal object myWaitFor;        // what the last yield returned
		internal float myResumeTime;      // for WaitForSeconds (scaled time)
		internal int myLastStepFrame = -1;

		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float mySeconds;
		public WaitForSeconds(float seconds) { mySeconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}
}
