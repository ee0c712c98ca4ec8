// Stand-in for the Unity engine (UnityEngine): Component, Behaviour, MonoBehaviour (messages, Invoke, coroutines), ScriptableObject, Coroutine.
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

		// Unity 4 shortcut properties.
		public Rigidbody rigidbody { get { return myGameObject.GetComponent<Rigidbody>(); } }
		public Camera camera { get { return myGameObject.GetComponent<Camera>(); } }
		public Animation animation { get { return myGameObject.GetComponent<Animation>(); } }
		public Renderer renderer { get { return myGameObject.GetComponent<Renderer>(); } }
		public AudioSource audio { get { return myGameObject.GetComponent<AudioSource>(); } }
		public Collider collider { get { return myGameObject.GetComponent<Collider>(); } }

		public T GetComponent<T>() { return myGameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return myGameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return myGameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return myGameObject.GetComponentsInChildren<T>(includeInactive); }

		public void BroadcastMessage(string methodName) { myGameObject.BroadcastMessage(methodName); }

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

		internal override void EngineAwake() { Engine.CallMessage(this, "Awake"); }

		internal override void EngineEnable()
		{
			Engine.CallMessage(this, "OnEnable");
			if (!myStarted) Engine.QueueStart(this);
		}

		internal override void EngineDisable() { Engine.CallMessage(this, "OnDisable"); }
		internal override void EngineDestroy() { Engine.CallMessage(this, "OnDestroy"); }

		// -- Invoke --------------------------------------------------------------------------------

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

		// -- Coroutines ----------------------------------------------------------------------------

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return Engine.StartCoroutine(this, methodName); }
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
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour myOwner;
		internal IEnumerator myRoutine;
		internal bool myDone;
		internal object myWaitFor;        // what the last yield returned
		internal int myLastStepFrame = -1;

		internal Coroutine() { }
	}
}
