// Stand-in for the Unity engine (UnityEngine): the player loop. Host is what the console start and the tests call;
// Engine keeps the objects and runs the life cycle, messages, Invoke, coroutines, destroys and level loads in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		// Builds the named scene's objects; called by Application.LoadLevel*.
		public static Action<string> SceneLoader;

		// Unscaled seconds per frame.
		public static float FrameTime = 1f / 30f;

		// Every live GameObject in the scene (active or not; prefab assets excluded).
		public static IEnumerable<GameObject> AllObjects { get { return Engine.SceneObjects(); } }

		// One frame: time, async loads, Start, FixedUpdate, Update, Invoke, coroutines, animations,
		// LateUpdate, triggers, end of frame (destroys, level loads).
		public static void Frame() { Engine.Frame(); }

		// Frames until aSeconds of unscaled time have passed.
		public static void Run(float aSeconds)
		{
			int lFrames = (int)Math.Ceiling(aSeconds / FrameTime - 1E-4);
			for (int i = 0; i < lFrames; i++) Engine.Frame();
		}

		// OnApplicationPause(aPaused) to every MonoBehaviour on an active object.
		public static void Pause(bool aPaused) { Engine.SendToAll("OnApplicationPause", aPaused, true); }

		// OnApplicationQuit to every MonoBehaviour on an active object, then PlayerPrefs.Save() (as Unity does on quit).
		public static void Quit()
		{
			Engine.SendToAll("OnApplicationQuit", null, false);
			PlayerPrefs.Save();
		}

		// Turns a GameObject built by the host into a prefab asset: out of the scene (no life cycle, not found,
		// kept across level loads), activeSelf true; Object.Instantiate(prefab) gives active copies in the scene.
		// Build it inactive (SetActive(false) before AddComponent) so that no Awake runs on the template itself.
		public static void MakePrefab(GameObject aTemplate) { Engine.MakePrefab(aTemplate); }
	}

	internal static class Engine
	{
		private const BindingFlags kInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static readonly List<GameObject> sObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
		internal static readonly List<Animation> sAnimations = new List<Animation>();
		internal static readonly List<Collider> sColliders = new List<Collider>();
		internal static readonly List<Rigidbody> sRigidbodies = new List<Rigidbody>();
		internal static readonly List<Camera> sCameras = new List<Camera>();
		internal static readonly List<ParticleSystem> sParticleSystems = new List<ParticleSystem>();
		internal static readonly List<ScriptableObject> sScriptableObjects = new List<ScriptableObject>();
		private static readonly List<MonoBehaviour> sStartQueue = new List<MonoBehaviour>();
		private static readonly List<InvokeEntry> sInvokes = new List<InvokeEntry>();
		private static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		private static readonly List<DestroyEntry> sDestroyQueue = new List<DestroyEntry>();
		private static List<LoadRequest> sLoads = new List<LoadRequest>();
		private static List<LoadRequest> sAsyncLoads = new List<LoadRequest>();
		internal static readonly List<string> sLevelNames = new List<string>();

		internal static int sFrameCount;
		internal static float sTime;
		internal static float sDeltaTime;
		internal static float sRealtime;
		internal static float sFixedTime;
		internal static bool sInFixedUpdate;
		internal static float sTimeScale = 1f;
		internal static float sFixedDeltaTime = 0.02f;

		private static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> sMethodCache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
		private static readonly Dictionary<string, Type> sTypeCache = new Dictionary<string, Type>();

		private sealed class InvokeEntry
		{
			public MonoBehaviour Owner;
			public string Method;
			public float Due;
		}

		private struct DestroyEntry
		{
			public Object Target;
			public float Due;
		}

		private sealed class LoadRequest
		{
			public string Name;
			public bool Additive;
			public AsyncOperation Operation;
		}

		// -- Registry ------------------------------------------------------------------------------

		internal static void RegisterGameObject(GameObject aObject) { sObjects.Add(aObject); }

		private static void RegisterComponent(Component aComponent)
		{
			if (aComponent is MonoBehaviour) sBehaviours.Add((MonoBehaviour)aComponent);
			else if (aComponent is Animation) sAnimations.Add((Animation)aComponent);
			else if (aComponent is Collider) sColliders.Add((Collider)aComponent);
			else if (aComponent is Rigidbody) sRigidbodies.Add((Rigidbody)aComponent);
			else if (aComponent is Camera) sCameras.Add((Camera)aComponent);
			else if (aComponent is ParticleSystem) sParticleSystems.Add((ParticleSystem)aComponent);
		}

		internal static void RegisterScriptableObject(ScriptableObject aObject)
		{
			sScriptableObjects.Add(aObject);
			CallMessage(aObject, "Awake", null, false);
			if (!aObject.myDestroyed)
			{
				aObject.myEnableCalled = true;
				CallMessage(aObject, "OnEnable", null, false);
			}
		}

		internal static IEnumerable<GameObject> SceneObjects()
		{
			GameObject[] lAll = sObjects.ToArray();
			foreach (GameObject lGo in lAll)
			{
				if (lGo.InScene) yield return lGo;
			}
		}

		internal static T[] Cast<T>(Component[] aComponents)
		{
			T[] lResult = new T[aComponents.Length];
			for (int i = 0; i < aComponents.Length; i++) lResult[i] = (T)(object)aComponents[i];
			return lResult;
		}

		internal static Type FindComponentType(string aName) { return FindType(aName, typeof(Component)); }

		internal static Type FindType(string aName, Type aBase)
		{
			if (string.IsNullOrEmpty(aName)) return null;
			string lKey = aBase.Name + ":" + aName;
			Type lFound;
			if (sTypeCache.TryGetValue(lKey, out lFound)) return lFound;
			foreach (Assembly lAssembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] lTypes;
				try { lTypes = lAssembly.GetTypes(); }
				catch (ReflectionTypeLoadException e) { lTypes = e.Types; }
				foreach (Type lType in lTypes)
				{
					if (lType != null && (lType.Name == aName || lType.FullName == aName) && aBase.IsAssignableFrom(lType) && !lType.IsAbstract)
					{
						sTypeCache[lKey] = lType;
						return lType;
					}
				}
			}
			sTypeCache[lKey] = null;
			return null;
		}

		internal static List<Object> FindObjects(Type aType)
		{
			List<Object> lResult = new List<Object>();
			if (aType == null) return lResult;
			foreach (GameObject lGo in SceneObjects())
			{
				if (!lGo.activeInHierarchy) continue;
				if (aType.IsInstanceOfType(lGo)) lResult.Add(lGo);
				foreach (Component lComponent in lGo.myComponents)
				{
					if (!lComponent.myDestroyed && aType.IsInstanceOfType(lComponent)) lResult.Add(lComponent);
				}
			}
			foreach (ScriptableObject lObject in sScriptableObjects)
			{
				if (!lObject.myDestroyed && aType.IsInstanceOfType(lObject)) lResult.Add(lObject);
			}
			return lResult;
		}

		// -- Components and activation -------------------------------------------------------------

		internal static Component AddComponent(GameObject aObject, Type aType)
		{
			if (aObject == null || aType == null) return null;
			if (!typeof(Component).IsAssignableFrom(aType) || aType.IsAbstract || aType == typeof(Transform))
			{
				Debug.LogError("AddComponent: '" + aType.Name + "' is not a component that can be added.");
				return null;
			}
			Component lComponent = (Component)Activator.CreateInstance(aType, true);
			lComponent.myGameObject = aObject;
			aObject.myComponents.Add(lComponent);
			RegisterComponent(lComponent);
			if (aObject.activeInHierarchy) Activate(lComponent);
			return lComponent;
		}

		// Awake (once) then OnEnable if the component is enabled and its object active.
		internal static void Activate(Component aComponent)
		{
			if (aComponent.myDestroyed) return;
			if (!aComponent.myAwoken)
			{
				aComponent.myAwoken = true;
				Safe(aComponent.EngineAwake);
			}
			if (aComponent.myDestroyed || !aComponent.myGameObject.activeInHierarchy) return;
			if (aComponent.EnabledForLifeCycle && !aComponent.myEnableCalled)
			{
				aComponent.myEnableCalled = true;
				Safe(aComponent.EngineEnable);
			}
		}

		internal static void Deactivate(Component aComponent)
		{
			if (!aComponent.myEnableCalled) return;
			aComponent.myEnableCalled = false;
			Safe(aComponent.EngineDisable);
		}

		internal static void EnabledChanged(Behaviour aBehaviour)
		{
			if (aBehaviour.myDestroyed || aBehaviour.myGameObject == null || !aBehaviour.myAwoken) return;
			if (aBehaviour.myEnabled && aBehaviour.myGameObject.activeInHierarchy) Activate(aBehaviour);
			else if (!aBehaviour.myEnabled) Deactivate(aBehaviour);
		}

		internal static List<GameObject> Subtree(GameObject aRoot)
		{
			List<GameObject> lResult = new List<GameObject>();
			CollectSubtree(aRoot.myTransform, lResult);
			return lResult;
		}

		private static void CollectSubtree(Transform aTransform, List<GameObject> aResult)
		{
			if (aTransform.myDestroyed) return;
			aResult.Add(aTransform.myGameObject);
			foreach (Transform lChild in aTransform.myChildren.ToArray()) CollectSubtree(lChild, aResult);
		}

		private static bool[] ActiveStates(List<GameObject> aObjects)
		{
			bool[] lStates = new bool[aObjects.Count];
			for (int i = 0; i < aObjects.Count; i++) lStates[i] = aObjects[i].activeInHierarchy;
			return lStates;
		}

		// Calls Awake/OnEnable or OnDisable on the objects whose activeInHierarchy changed (parents first).
		private static void ApplyActivation(List<GameObject> aObjects, bool[] aBefore)
		{
			for (int i = 0; i < aObjects.Count; i++)
			{
				GameObject lGo = aObjects[i];
				if (lGo.myDestroyed) continue;
				bool lNow = lGo.activeInHierarchy;
				if (lNow == aBefore[i]) continue;
				foreach (Component lComponent in lGo.myComponents.ToArray())
				{
					if (lNow)
					{
						if (lGo.activeInHierarchy) Activate(lComponent);
					}
					else
					{
						Deactivate(lComponent);
						if (lComponent is MonoBehaviour) StopCoroutines((MonoBehaviour)lComponent);
					}
				}
			}
		}

		internal static void ChangeActive(GameObject aObject, bool aValue, bool aRecursive)
		{
			List<GameObject> lObjects = Subtree(aObject);
			bool[] lBefore = ActiveStates(lObjects);
			if (aRecursive)
			{
				foreach (GameObject lGo in lObjects) lGo.myActiveSelf = aValue;
			}
			else
			{
				aObject.myActiveSelf = aValue;
			}
			ApplyActivation(lObjects, lBefore);
		}

		internal static void Reparent(Transform aChild, Transform aParent)
		{
			List<GameObject> lObjects = Subtree(aChild.myGameObject);
			bool[] lBefore = ActiveStates(lObjects);
			if (aChild.myParent != null) RemoveRef(aChild.myParent.myChildren, aChild);
			aChild.myParent = aParent;
			if (aParent != null) aParent.myChildren.Add(aChild);
			ApplyActivation(lObjects, lBefore);
		}

		internal static void MakePrefab(GameObject aTemplate)
		{
			if (aTemplate == null) return;
			if (aTemplate.myTransform.myParent != null) Reparent(aTemplate.myTransform, null);
			List<GameObject> lObjects = Subtree(aTemplate);
			bool[] lBefore = ActiveStates(lObjects);
			aTemplate.myHidden = true;
			ApplyActivation(lObjects, lBefore);
			aTemplate.myActiveSelf = true;
		}

		internal static Component GetComponentInChildren(GameObject aObject, Type aType)
		{
			if (aObject.myDestroyed || !aObject.activeInHierarchy) return null;
			Component lFound = aObject.GetComponent(aType);
			if (lFound != null) return lFound;
			foreach (Transform lChild in aObject.myTransform.myChildren)
			{
				lFound = GetComponentInChildren(lChild.myGameObject, aType);
				if (lFound != null) return lFound;
			}
			return null;
		}

		internal static void CollectComponentsInChildren(GameObject aObject, Type aType, bool aIncludeInactive, List<Component> aResult)
		{
			if (aObject.myDestroyed) return;
			if (!aIncludeInactive && !aObject.activeInHierarchy) return;
			foreach (Component lComponent in aObject.myComponents)
			{
				if (!lComponent.myDestroyed && aType.IsInstanceOfType(lComponent)) aResult.Add(lComponent);
			}
			foreach (Transform lChild in aObject.myTransform.myChildren) CollectComponentsInChildren(lChild.myGameObject, aType, aIncludeInactive, aResult);
		}

		// -- Methods by name -----------------------------------------------------------------------

		// Methods of that name on the type and its bases (private ones too), most derived first.
		internal static MethodInfo[] FindMethods(Type aType, string aName)
		{
			Dictionary<string, MethodInfo[]> lByName;
			if (!sMethodCache.TryGetValue(aType, out lByName))
			{
				lByName = new Dictionary<string, MethodInfo[]>();
				sMethodCache[aType] = lByName;
			}
			MethodInfo[] lMethods;
			if (lByName.TryGetValue(aName, out lMethods)) return lMethods;
			List<MethodInfo> lFound = new List<MethodInfo>();
			for (Type lType = aType; lType != null && lType != typeof(MonoBehaviour) && lType != typeof(ScriptableObject) && lType != typeof(object); lType = lType.BaseType)
			{
				foreach (MethodInfo lMethod in lType.GetMethods(kInstance))
				{
					if (lMethod.Name != aName || lMethod.IsGenericMethodDefinition) continue;
					bool lOverridden = false;
					foreach (MethodInfo lKnown in lFound)
					{
						if (SameParameters(lKnown, lMethod)) { lOverridden = true; break; }
					}
					if (!lOverridden) lFound.Add(lMethod);
				}
			}
			lMethods = lFound.ToArray();
			lByName[aName] = lMethods;
			return lMethods;
		}

		private static bool SameParameters(MethodInfo a, MethodInfo b)
		{
			ParameterInfo[] lA = a.GetParameters();
			ParameterInfo[] lB = b.GetParameters();
			if (lA.Length != lB.Length) return false;
			for (int i = 0; i < lA.Length; i++) if (lA[i].ParameterType != lB[i].ParameterType) return false;
			return true;
		}

		// The method that takes no argument, or one that accepts aValue when aHasValue.
		internal static MethodInfo FindMessageMethod(Type aType, string aName, object aValue, bool aHasValue)
		{
			MethodInfo[] lMethods = FindMethods(aType, aName);
			if (lMethods.Length == 0) return null;
			if (aHasValue)
			{
				foreach (MethodInfo lMethod in lMethods)
				{
					ParameterInfo[] lParams = lMethod.GetParameters();
					if (lParams.Length != 1) continue;
					Type lParamType = lParams[0].ParameterType;
					if (aValue == null ? !lParamType.IsValueType || Nullable.GetUnderlyingType(lParamType) != null : lParamType.IsInstanceOfType(aValue)) return lMethod;
				}
			}
			foreach (MethodInfo lMethod in lMethods)
			{
				if (lMethod.GetParameters().Length == 0) return lMethod;
			}
			return null;
		}

		// Calls the method; exceptions are logged as Unity does. A returned IEnumerator runs as a coroutine.
		internal static void InvokeMethod(object aTarget, MethodInfo aMethod, object aValue)
		{
			object[] lArgs = aMethod.GetParameters().Length == 0 ? null : new object[] { aValue };
			object lResult;
			try
			{
				lResult = aMethod.Invoke(aTarget, BindingFlags.DoNotWrapExceptions, null, lArgs, null);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return;
			}
			IEnumerator lRoutine = lResult as IEnumerator;
			if (lRoutine != null && aTarget is MonoBehaviour) StartCoroutine((MonoBehaviour)aTarget, lRoutine);
		}

		internal static bool CallMessage(object aTarget, string aName, object aValue, bool aHasValue)
		{
			MethodInfo lMethod = FindMessageMethod(aTarget.GetType(), aName, aValue, aHasValue);
			if (lMethod == null) return false;
			InvokeMethod(aTarget, lMethod, aValue);
			return true;
		}

		internal static void CallMessage(MonoBehaviour aTarget, string aName) { CallMessage(aTarget, aName, null, false); }

		internal static void Safe(Action aAction)
		{
			try { aAction(); }
			catch (Exception e) { Debug.LogException(e); }
		}

		internal static void SendMessage(GameObject aObject, string aName, object aValue, bool aHasValue)
		{
			if (aObject == null || aObject.myDestroyed) return;
			foreach (Component lComponent in aObject.myComponents.ToArray())
			{
				if (lComponent is MonoBehaviour && !lComponent.myDestroyed) CallMessage(lComponent, aName, aValue, aHasValue);
			}
		}

		internal static void BroadcastMessage(GameObject aObject, string aName, object aValue, bool aHasValue)
		{
			foreach (GameObject lGo in Subtree(aObject)) SendMessage(lGo, aName, aValue, aHasValue);
		}

		// A message to every MonoBehaviour on an active object in the scene.
		internal static void SendToAll(string aName, object aValue, bool aHasValue)
		{
			foreach (MonoBehaviour lBehaviour in sBehaviours.ToArray())
			{
				if (!lBehaviour.myDestroyed && lBehaviour.myGameObject.activeInHierarchy) CallMessage(lBehaviour, aName, aValue, aHasValue);
			}
		}

		// -- Start and update phases ---------------------------------------------------------------

		internal static void QueueStart(MonoBehaviour aBehaviour)
		{
			if (aBehaviour.myStartPending) return;
			aBehaviour.myStartPending = true;
			sStartQueue.Add(aBehaviour);
		}

		private static void RunStarts()
		{
			for (int lRound = 0; lRound < 100 && sStartQueue.Count > 0; lRound++)
			{
				MonoBehaviour[] lQueue = sStartQueue.ToArray();
				sStartQueue.Clear();
				foreach (MonoBehaviour lBehaviour in lQueue)
				{
					lBehaviour.myStartPending = false;
					if (lBehaviour.myDestroyed || lBehaviour.myStarted || !lBehaviour.myEnableCalled) continue;
					lBehaviour.myStarted = true;
					CallMessage(lBehaviour, "Start");
				}
			}
		}

		private static void RunPhase(string aName)
		{
			foreach (MonoBehaviour lBehaviour in sBehaviours.ToArray())
			{
				if (lBehaviour.myDestroyed || !lBehaviour.myStarted || !lBehaviour.myEnableCalled) continue;
				MethodInfo lMethod = FindMessageMethod(lBehaviour.GetType(), aName, null, false);
				if (lMethod != null) InvokeMethod(lBehaviour, lMethod, null);
			}
		}

		private static void RunFixedSteps()
		{
			int lSteps = 0;
			// Catching up stops after 20 steps in one frame and the rest of the time is dropped,
			// while Unity bounds it through Time.maximumDeltaTime instead.
			while (sFixedTime + sFixedDeltaTime <= sTime + 1E-5f)
			{
				sFixedTime += sFixedDeltaTime;
				sInFixedUpdate = true;
				try
				{
					RunPhase("FixedUpdate");
					foreach (Rigidbody lBody in sRigidbodies.ToArray())
					{
						if (!lBody.myDestroyed && lBody.myGameObject.activeInHierarchy) lBody.Step(sFixedDeltaTime);
					}
				}
				finally
				{
					sInFixedUpdate = false;
				}
				if (++lSteps >= 20)
				{
					sFixedTime = sTime;
					break;
				}
			}
		}

		// -- Frame ---------------------------------------------------------------------------------

		internal static void Frame()
		{
			Input.BeginFrame();
			sFrameCount++;
			sDeltaTime = Host.FrameTime * sTimeScale;
			sTime += sDeltaTime;
			sRealtime += Host.FrameTime;

			ProcessAsyncLoads();
			RunStarts();
			RunFixedSteps();
			RunPhase("Update");
			RunInvokes();
			RunCoroutines();
			foreach (Animation lAnimation in sAnimations.ToArray())
			{
				if (!lAnimation.myDestroyed && lAnimation.myEnableCalled) Safe(() => lAnimation.Advance(sDeltaTime));
			}
			foreach (ParticleSystem lSystem in sParticleSystems.ToArray())
			{
				if (!lSystem.myDestroyed && lSystem.myGameObject.activeInHierarchy) lSystem.Advance(sDeltaTime);
			}
			RunPhase("LateUpdate");
			// Triggers are checked once per frame after LateUpdate in this stub, whereas Unity
			// sends its trigger messages inside each fixed physics step, after FixedUpdate.
			Physics.CheckTriggers();
			ProcessDestroys();
			ProcessLoads();
			Compact();
		}

		private static void Compact()
		{
			sObjects.RemoveAll(o => o.myDestroyed);
			sBehaviours.RemoveAll(o => o.myDestroyed);
			sAnimations.RemoveAll(o => o.myDestroyed);
			sColliders.RemoveAll(o => o.myDestroyed);
			sRigidbodies.RemoveAll(o => o.myDestroyed);
			sCameras.RemoveAll(o => o.myDestroyed);
			sParticleSystems.RemoveAll(o => o.myDestroyed);
			sScriptableObjects.RemoveAll(o => o.myDestroyed);
		}

		// -- Invoke --------------------------------------------------------------------------------

		internal static void AddInvoke(MonoBehaviour aOwner, string aMethod, float aTime)
		{
			if (aOwner == null || aOwner.myDestroyed) return;
			sInvokes.Add(new InvokeEntry { Owner = aOwner, Method = aMethod, Due = sTime + Math.Max(0f, aTime) });
		}

		internal static void CancelInvoke(MonoBehaviour aOwner, string aMethod)
		{
			sInvokes.RemoveAll(e => ReferenceEquals(e.Owner, aOwner) && (aMethod == null || e.Method == aMethod));
		}

		private static void RunInvokes()
		{
			foreach (InvokeEntry lEntry in sInvokes.ToArray())
			{
				if (!sInvokes.Contains(lEntry)) continue;
				if (lEntry.Owner.myDestroyed)
				{
					sInvokes.Remove(lEntry);
					continue;
				}
				if (lEntry.Due > sTime + 1E-6f) continue;
				sInvokes.Remove(lEntry);
				MethodInfo lMethod = FindMessageMethod(lEntry.Owner.GetType(), lEntry.Method, null, false);
				if (lMethod == null)
				{
					Debug.LogError("Trying to Invoke method: " + lEntry.Owner.GetType().Name + "." + lEntry.Method + " couldn't be called.");
					continue;
				}
				InvokeMethod(lEntry.Owner, lMethod, null);
			}
		}

		// -- Coroutines ----------------------------------------------------------------------------

		internal static Coroutine StartCoroutine(MonoBehaviour aOwner, IEnumerator aRoutine)
		{
			if (aRoutine == null) return null;
			if (aOwner.myDestroyed || aOwner.myGameObject == null || !aOwner.myGameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + (aOwner.myGameObject == null ? "" : aOwner.myGameObject.name) + "' is inactive!");
				return null;
			}
			Coroutine lCoroutine = new Coroutine();
			lCoroutine.myOwner = aOwner;
			lCoroutine.myRoutine = aRoutine;
			sCoroutines.Add(lCoroutine);
			Step(lCoroutine);
			return lCoroutine;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour aOwner, string aMethod)
		{
			MethodInfo lMethod = FindMessageMethod(aOwner.GetType(), aMethod, null, false);
			if (lMethod == null || !typeof(IEnumerator).IsAssignableFrom(lMethod.ReturnType))
			{
				Debug.LogError("Coroutine '" + aMethod + "' couldn't be started!");
				return null;
			}
			IEnumerator lRoutine;
			try
			{
				lRoutine = (IEnumerator)lMethod.Invoke(aOwner, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return null;
			}
			return StartCoroutine(aOwner, lRoutine);
		}

		private static void Step(Coroutine aCoroutine)
		{
			aCoroutine.myLastStepFrame = sFrameCount;
			bool lMoved;
			try
			{
				lMoved = aCoroutine.myRoutine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				lMoved = false;
			}
			if (aCoroutine.myDone) return;   // stopped from inside
			if (!lMoved)
			{
				StopCoroutine(aCoroutine);
				return;
			}
			aCoroutine.myWaitFor = aCoroutine.myRoutine.Current;
		}

		// The game yields null, numbers (a frame) and WWW (until done, which is never here).
		private static bool IsReady(Coroutine aCoroutine)
		{
			object lWait = aCoroutine.myWaitFor;
			if (lWait is WWW) return ((WWW)lWait).isDone;
			// Any other yielded value, such as a WaitForSeconds or another Coroutine, resumes the
			// routine on the next frame here, whereas Unity waits for that time to pass or for
			// that coroutine to end.
			return true;
		}

		private static void RunCoroutines()
		{
			foreach (Coroutine lCoroutine in sCoroutines.ToArray())
			{
				if (lCoroutine.myDone) continue;
				if (lCoroutine.myOwner.myDestroyed)
				{
					lCoroutine.myDone = true;
					RemoveRef(sCoroutines, lCoroutine);
					continue;
				}
				if (lCoroutine.myLastStepFrame != sFrameCount && IsReady(lCoroutine))
				{
					Step(lCoroutine);
				}
			}
		}

		internal static void StopCoroutine(Coroutine aCoroutine)
		{
			aCoroutine.myDone = true;
			RemoveRef(sCoroutines, aCoroutine);
		}

		internal static void StopCoroutines(MonoBehaviour aOwner)
		{
			foreach (Coroutine lCoroutine in sCoroutines.ToArray())
			{
				if (!ReferenceEquals(lCoroutine.myOwner, aOwner)) continue;
				StopCoroutine(lCoroutine);
			}
		}

		// -- Destroy -------------------------------------------------------------------------------

		internal static void RequestDestroy(Object aObject, float aDelay)
		{
			if ((object)aObject == null || aObject.myDestroyed) return;
			sDestroyQueue.Add(new DestroyEntry { Target = aObject, Due = sTime + Math.Max(0f, aDelay) });
		}

		private static void ProcessDestroys()
		{
			if (sDestroyQueue.Count == 0) return;
			DestroyEntry[] lEntries = sDestroyQueue.ToArray();
			sDestroyQueue.Clear();
			foreach (DestroyEntry lEntry in lEntries)
			{
				if (lEntry.Due <= sTime + 1E-6f) DestroyNow(lEntry.Target);
				else if (!lEntry.Target.myDestroyed) sDestroyQueue.Add(lEntry);
			}
		}

		internal static void DestroyNow(Object aObject)
		{
			if ((object)aObject == null || aObject.myDestroyed) return;
			if (aObject is GameObject) DestroyGameObject((GameObject)aObject);
			else if (aObject is Transform) Debug.LogError("Can't destroy Transform component of '" + aObject.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
			else if (aObject is Component) DestroyComponent((Component)aObject);
			else if (aObject is ScriptableObject)
			{
				ScriptableObject lObject = (ScriptableObject)aObject;
				if (lObject.myEnableCalled)
				{
					lObject.myEnableCalled = false;
					CallMessage(lObject, "OnDisable", null, false);
				}
				CallMessage(lObject, "OnDestroy", null, false);
				lObject.myDestroyed = true;
			}
			else aObject.myDestroyed = true;
		}

		private static void DestroyGameObject(GameObject aObject)
		{
			List<GameObject> lObjects = Subtree(aObject);
			foreach (GameObject lGo in lObjects)
			{
				foreach (Component lComponent in lGo.myComponents.ToArray())
				{
					Deactivate(lComponent);
					if (lComponent is MonoBehaviour)
					{
						StopCoroutines((MonoBehaviour)lComponent);
						CancelInvoke((MonoBehaviour)lComponent, null);
					}
				}
			}
			foreach (GameObject lGo in lObjects)
			{
				foreach (Component lComponent in lGo.myComponents.ToArray())
				{
					if (lComponent.myAwoken && !lComponent.myDestroyed) Safe(lComponent.EngineDestroy);
				}
			}
			if (aObject.myTransform.myParent != null) RemoveRef(aObject.myTransform.myParent.myChildren, aObject.myTransform);
			foreach (GameObject lGo in lObjects)
			{
				foreach (Component lComponent in lGo.myComponents)
				{
					lComponent.myDestroyed = true;
					if (lComponent is MonoBehaviour)
					{
						StopCoroutines((MonoBehaviour)lComponent);
						CancelInvoke((MonoBehaviour)lComponent, null);
					}
				}
				lGo.myDestroyed = true;
			}
		}

		private static void DestroyComponent(Component aComponent)
		{
			Deactivate(aComponent);
			MonoBehaviour lBehaviour = aComponent as MonoBehaviour;
			if (lBehaviour != null)
			{
				StopCoroutines(lBehaviour);
				CancelInvoke(lBehaviour, null);
			}
			if (aComponent.myAwoken && !aComponent.myDestroyed) Safe(aComponent.EngineDestroy);
			if (lBehaviour != null)
			{
				StopCoroutines(lBehaviour);
				CancelInvoke(lBehaviour, null);
			}
			if (aComponent.myGameObject != null) RemoveRef(aComponent.myGameObject.myComponents, aComponent);
			aComponent.myDestroyed = true;
		}

		internal static void RemoveRef<T>(List<T> aList, T aItem) where T : class
		{
			for (int i = 0; i < aList.Count; i++)
			{
				if (ReferenceEquals(aList[i], aItem))
				{
					aList.RemoveAt(i);
					return;
				}
			}
		}

		// -- Levels --------------------------------------------------------------------------------

		internal static void RequestLoad(string aName, bool aAdditive)
		{
			sLoads.Add(new LoadRequest { Name = aName, Additive = aAdditive });
		}

		internal static AsyncOperation RequestAsyncLoad(string aName, bool aAdditive)
		{
			AsyncOperation lOperation = new AsyncOperation();
			sAsyncLoads.Add(new LoadRequest { Name = aName, Additive = aAdditive, Operation = lOperation });
			return lOperation;
		}

		private static void ProcessAsyncLoads()
		{
			if (sAsyncLoads.Count == 0) return;
			List<LoadRequest> lLoads = sAsyncLoads;
			sAsyncLoads = new List<LoadRequest>();
			foreach (LoadRequest lLoad in lLoads)
			{
				// An async load completes at the start of the next frame in this stub, where Unity
				// loads in the background over as many frames as it needs, so isDone turns true
				// later there.
				DoLoad(lLoad.Name, lLoad.Additive);
				lLoad.Operation.myDone = true;
			}
		}

		private static void ProcessLoads()
		{
			if (sLoads.Count == 0) return;
			List<LoadRequest> lLoads = sLoads;
			sLoads = new List<LoadRequest>();
			foreach (LoadRequest lLoad in lLoads) DoLoad(lLoad.Name, lLoad.Additive);
		}

		internal static void DoLoad(string aName, bool aAdditive)
		{
			// The index passed to OnLevelWasLoaded follows the order in which names are first
			// loaded here, while Unity passes the scene's index in the build settings.
			int lIndex = sLevelNames.IndexOf(aName);
			if (lIndex < 0)
			{
				sLevelNames.Add(aName);
				lIndex = sLevelNames.Count - 1;
			}
			if (!aAdditive)
			{
				foreach (GameObject lGo in sObjects.ToArray())
				{
					if (!lGo.myDestroyed && lGo.myTransform.myParent == null && !lGo.myHidden && !lGo.myDontDestroyOnLoad) DestroyNow(lGo);
				}
			}
			if (Host.SceneLoader != null)
			{
				try { Host.SceneLoader(aName); }
				catch (Exception e) { Debug.LogException(e); }
			}
			else
			{
				Debug.LogError("Level '" + aName + "' couldn't be loaded: no Host.SceneLoader.");
			}
			if (!aAdditive) SendToAll("OnLevelWasLoaded", lIndex, true);
		}

		// -- Instantiate ---------------------------------------------------------------------------

		internal static Object Instantiate(Object aOriginal, bool aHasPose, Vector3 aPosition, Quaternion aRotation)
		{
			if (!aOriginal) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject lSourceRoot = aOriginal as GameObject;
			if (lSourceRoot == null && aOriginal is Component) lSourceRoot = ((Component)aOriginal).myGameObject;
			if (lSourceRoot != null)
			{
				Dictionary<object, object> lMap = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
				List<KeyValuePair<Component, Component>> lPairs = new List<KeyValuePair<Component, Component>>();
				GameObject lCopyRoot = CloneTree(lSourceRoot, null, lMap, lPairs);
				Func<object, object> lRemap = v =>
				{
					object lMapped;
					return v != null && lMap.TryGetValue(v, out lMapped) ? lMapped : v;
				};
				foreach (KeyValuePair<Component, Component> lPair in lPairs) CopyComponent(lPair.Key, lPair.Value, lRemap);
				lCopyRoot.name = lSourceRoot.name + "(Clone)";
				Transform lRootTransform = lCopyRoot.myTransform;
				lRootTransform.myLocalPosition = aHasPose ? aPosition : lSourceRoot.myTransform.position;
				lRootTransform.myLocalRotation = aHasPose ? aRotation : lSourceRoot.myTransform.rotation;
				List<GameObject> lObjects = Subtree(lCopyRoot);
				bool[] lBefore = ActiveStates(lObjects);
				lCopyRoot.myHidden = false;
				ApplyActivation(lObjects, lBefore);
				return (Object)lMap[aOriginal];
			}
			if (aOriginal is ScriptableObject)
			{
				ScriptableObject lCopy = (ScriptableObject)Activator.CreateInstance(aOriginal.GetType(), true);
				CopySerializedFields(aOriginal, lCopy, aOriginal.GetType(), typeof(ScriptableObject), v => v);
				lCopy.name = aOriginal.name + "(Clone)";
				RegisterScriptableObject(lCopy);
				return lCopy;
			}
			Object lAsset = aOriginal.CloneAsset();
			lAsset.name = aOriginal.name + "(Clone)";
			return lAsset;
		}

		private static GameObject CloneTree(GameObject aSource, GameObject aParentCopy, Dictionary<object, object> aMap, List<KeyValuePair<Component, Component>> aPairs)
		{
			GameObject lCopy = new GameObject(aSource.name, true);
			lCopy.tag = aSource.tag;
			lCopy.myActiveSelf = aSource.myActiveSelf;
			aMap[aSource] = lCopy;
			aMap[aSource.myTransform] = lCopy.myTransform;
			lCopy.myTransform.EngineCopyFrom(aSource.myTransform, null);
			if (aParentCopy != null)
			{
				lCopy.myTransform.myParent = aParentCopy.myTransform;
				aParentCopy.myTransform.myChildren.Add(lCopy.myTransform);
				lCopy.myHidden = false;
			}
			foreach (Component lComponent in aSource.myComponents)
			{
				if (lComponent is Transform || lComponent.myDestroyed) continue;
				Component lNew = (Component)Activator.CreateInstance(lComponent.GetType(), true);
				lNew.myGameObject = lCopy;
				lCopy.myComponents.Add(lNew);
				RegisterComponent(lNew);
				aMap[lComponent] = lNew;
				aPairs.Add(new KeyValuePair<Component, Component>(lComponent, lNew));
			}
			foreach (Transform lChild in aSource.myTransform.myChildren)
			{
				if (!lChild.myDestroyed) CloneTree(lChild.myGameObject, lCopy, aMap, aPairs);
			}
			return lCopy;
		}

		private static void CopyComponent(Component aSource, Component aCopy, Func<object, object> aRemap)
		{
			if (aSource is Behaviour) ((Behaviour)aCopy).myEnabled = ((Behaviour)aSource).myEnabled;
			Type lType = aSource.GetType();
			if (lType.Assembly == typeof(Engine).Assembly)
			{
				// Engine components: all their own state except [NonSerialized] run-time fields.
				for (Type lT = lType; lT != typeof(Component) && lT != typeof(Behaviour); lT = lT.BaseType)
				{
					foreach (FieldInfo lField in lT.GetFields(kInstance))
					{
						if ((lField.Attributes & FieldAttributes.NotSerialized) != 0 || lField.IsInitOnly || lField.IsLiteral) continue;
						lField.SetValue(aCopy, CopyValue(lField.GetValue(aSource), aRemap, 0));
					}
				}
				aCopy.EngineCopyFrom(aSource, aRemap);
			}
			else
			{
				Type lStop = aSource is MonoBehaviour ? typeof(MonoBehaviour) : typeof(Component);
				CopySerializedFields(aSource, aCopy, lType, lStop, aRemap);
			}
		}

		// Copies the fields Unity serialises: public or [SerializeField], not static/readonly/[NonSerialized], of a serialisable type.
		private static void CopySerializedFields(object aSource, object aCopy, Type aType, Type aStop, Func<object, object> aRemap)
		{
			for (Type lT = aType; lT != null && lT != aStop && lT != typeof(object); lT = lT.BaseType)
			{
				foreach (FieldInfo lField in lT.GetFields(kInstance))
				{
					if (!IsSerializedField(lField)) continue;
					try
					{
						lField.SetValue(aCopy, CopyValue(lField.GetValue(aSource), aRemap, 0));
					}
					catch (Exception e)
					{
						Debug.LogException(e);
					}
				}
			}
		}

		private static bool IsSerializedField(FieldInfo aField)
		{
			if (aField.IsStatic || aField.IsInitOnly || aField.IsLiteral || (aField.Attributes & FieldAttributes.NotSerialized) != 0) return false;
			if (!aField.IsPublic && !aField.IsDefined(typeof(SerializeField), true)) return false;
			return IsSerializableType(aField.FieldType, 0);
		}

		private static bool IsSerializableType(Type aType, int aDepth)
		{
			if (aType.IsPrimitive || aType.IsEnum || aType == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(aType)) return true;
			if (typeof(Delegate).IsAssignableFrom(aType)) return false;
			if (aType.Assembly == typeof(Engine).Assembly) return aType.IsValueType || aType == typeof(AnimationCurve);
			if (aType.IsArray) return aType.GetArrayRank() == 1 && !aType.GetElementType().IsArray && aDepth == 0 && IsSerializableType(aType.GetElementType(), aDepth + 1);
			if (aType.IsGenericType)
			{
				return aType.GetGenericTypeDefinition() == typeof(List<>) && aDepth == 0 && IsSerializableType(aType.GetGenericArguments()[0], aDepth + 1);
			}
			if (aType.Namespace != null && aType.Namespace.StartsWith("System")) return false;
			if (aType.IsInterface || aType.IsAbstract) return false;
			return (aType.Attributes & TypeAttributes.Serializable) != 0;
		}

		private static object CopyValue(object aValue, Func<object, object> aRemap, int aDepth)
		{
			if (aValue == null) return null;
			if (aValue is Object) return aRemap(aValue);
			Type lType = aValue.GetType();
			if (lType.IsPrimitive || lType.IsEnum || aValue is string) return aValue;
			Array lArray = aValue as Array;
			if (lArray != null)
			{
				Array lNew = Array.CreateInstance(lType.GetElementType(), lArray.Length);
				for (int i = 0; i < lArray.Length; i++) lNew.SetValue(CopyValue(lArray.GetValue(i), aRemap, aDepth + 1), i);
				return lNew;
			}
			if (lType.IsGenericType && lType.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList lList = (IList)aValue;
				IList lNew = (IList)Activator.CreateInstance(lType);
				foreach (object lItem in lList) lNew.Add(CopyValue(lItem, aRemap, aDepth + 1));
				return lNew;
			}
			if (lType.IsValueType || lType.Assembly == typeof(Engine).Assembly || aDepth > 7) return aValue;
			if ((lType.Attributes & TypeAttributes.Serializable) == 0 || typeof(Delegate).IsAssignableFrom(lType) || (lType.Namespace != null && lType.Namespace.StartsWith("System"))) return aValue;
			object lCopy;
			try
			{
				lCopy = Activator.CreateInstance(lType, true);
			}
			catch (MissingMethodException)
			{
				lCopy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(lType);
			}
			for (Type lT = lType; lT != null && lT != typeof(object); lT = lT.BaseType)
			{
				foreach (FieldInfo lField in lT.GetFields(kInstance))
				{
					if (IsSerializedField(lField)) lField.SetValue(lCopy, CopyValue(lField.GetValue(aValue), aRemap, aDepth + 1));
				}
			}
			return lCopy;
		}
	}
}
