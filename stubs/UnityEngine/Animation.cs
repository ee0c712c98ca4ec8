// Stand-in for the Unity engine (UnityEngine): legacy Animation with named clips, states, queues and AnimationEvents sent
// to the GameObject while a clip plays; AnimationCurve keys (Hermite); clip curves move transforms' local positions.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Mimics Unity's legacy Animation. Each Animation keeps named AnimationStates over clips. On
	/// every frame, the engine's Advance moves each enabled state, samples its clip's localPosition
	/// curves and calls the AnimationEvents it passes on the GameObject's MonoBehaviours through
	/// reflection. Once no state plays, Advance starts the next queued state.
	/// </summary>
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2,
		ClampForever = 8
	}

	public enum PlayMode
	{
		StopAll = 4
	}

	public enum QueueMode
	{
		CompleteOthers = 0
	}

	public enum AnimationBlendMode
	{
		Blend = 0,
	}

	public sealed class AnimationEvent
	{
		public AnimationEvent()
		{
			stringParameter = "";
			functionName = "";
		}

		public string stringParameter { get; set; }
		public int intParameter { get; set; }
		public string functionName { get; set; }
		public float time { get; set; }
	}

	public sealed class AnimationClip : Object
	{
		private float myLength;
		private List<AnimationEvent> myEvents = new List<AnimationEvent>();

		public AnimationClip()
		{
			wrapMode = WrapMode.Default;
		}

		// Read-only in Unity; settable here because clips are built in code.
		public float length { get { return myLength; } set { myLength = Math.Max(0f, value); } }
		public WrapMode wrapMode { get; set; }

		public void AddEvent(AnimationEvent evt)
		{
			if (evt == null) return;
			myEvents.Add(evt);
			SortEvents();
		}

		private void SortEvents()
		{
			List<AnimationEvent> lSorted = new List<AnimationEvent>(myEvents);
			lSorted.Sort((a, b) => a.time.CompareTo(b.time));
			myEvents = lSorted;
		}

		internal List<AnimationEvent> EventList { get { return myEvents; } }

		// Transform curves only ("localPosition.x/y/z" of the object at relativePath, "" = the animated object itself).
		private List<(string Path, string Property, AnimationCurve Curve)> myCurves = new List<(string Path, string Property, AnimationCurve Curve)>();

		/// <summary>
		/// The type argument is ignored. A second curve for the same path and property is added
		/// next to the first, and both are applied in order, whereas Unity replaces the existing
		/// curve.
		/// </summary>
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			myCurves.Add((relativePath, propertyName, curve));
		}

		internal void Sample(GameObject aRoot, float aTime)
		{
			foreach ((string Path, string Property, AnimationCurve Curve) lCurve in myCurves)
			{
				Transform lTarget = lCurve.Path.Length == 0 ? aRoot.transform : aRoot.transform.Find(lCurve.Path);
				if (lTarget == null || !lCurve.Property.StartsWith("localPosition.")) continue;
				Vector3 lPosition = lTarget.localPosition;
				lPosition["xyz".IndexOf(lCurve.Property[lCurve.Property.Length - 1])] = lCurve.Curve.Evaluate(aTime);
				lTarget.localPosition = lPosition;
			}
		}

		internal override Object CloneAsset()
		{
			AnimationClip lCopy = (AnimationClip)base.CloneAsset();
			lCopy.myEvents = new List<AnimationEvent>(myEvents);
			lCopy.myCurves = new List<(string Path, string Property, AnimationCurve Curve)>(myCurves);
			return lCopy;
		}
	}

	public sealed class AnimationState
	{
		internal Animation myAnimation;
		private AnimationClip myClip;
		private string myName;
		private float myTime;

		internal AnimationState(Animation aAnimation, AnimationClip aClip, string aName)
		{
			myAnimation = aAnimation;
			myClip = aClip;
			myName = aName;
			speed = 1f;
			weight = 1f;
			wrapMode = aClip != null ? aClip.wrapMode : WrapMode.Default;
			blendMode = AnimationBlendMode.Blend;
		}

		public bool enabled { get; set; }
		/// <summary>
		/// Stored only: Advance samples each enabled state in full, with no blending by weight as
		/// Unity does.
		/// </summary>
		public float weight { get; set; }
		public WrapMode wrapMode { get; set; }
		public float time { get { return myTime; } set { myTime = value; } }
		public float normalizedTime
		{
			get { float lLength = length; return lLength > 0f ? myTime / lLength : 0f; }
			set { myTime = value * length; }
		}
		public float speed { get; set; }
		public float length { get { return myClip == null ? 0f : myClip.length; } }
		public AnimationClip clip { get { return myClip; } }
		public string name { get { return myName; } set { myName = value; } }
		public AnimationBlendMode blendMode { get; set; }

		internal WrapMode EffectiveWrapMode
		{
			get
			{
				WrapMode lMode = wrapMode;
				if (lMode == WrapMode.Default) lMode = WrapMode.Once;
				return lMode;
			}
		}

		internal AnimationState CopySettingsFor(Animation aAnimation)
		{
			AnimationState lCopy = new AnimationState(aAnimation, myClip, myName);
			lCopy.speed = speed;
			lCopy.weight = weight;
			lCopy.wrapMode = wrapMode;
			lCopy.blendMode = blendMode;
			return lCopy;
		}

		// Moves time on by aDelta * speed, fires the clip's events passed over, stops a finished Once clip.
		internal void Advance(float aDelta)
		{
			float lStep = aDelta * speed;
			if (!enabled) return;
			float lLength = length;
			float lPrevious = myTime;
			myTime += lStep;
			WrapMode lMode = EffectiveWrapMode;
			bool lRepeats = lMode == WrapMode.Loop;
			// An enabled state is sampled each frame at its time, also when the time does not move (set by a script).
			if (myClip != null) myClip.Sample(myAnimation.gameObject, lRepeats && lLength > 0f ? myTime % lLength : Math.Max(0f, Math.Min(myTime, lLength)));
			if (lStep == 0f) return;
			if (lRepeats && lLength > 0f)
			{
				FireRepeating(lPrevious, myTime, lLength);
				return;
			}
			if (lStep > 0f)
			{
				float lFrom = lPrevious;
				float lTo = Math.Min(myTime, lLength);
				bool lReachedEnd = myTime >= lLength;
				if (lFrom <= lLength) FireForward(lFrom, lTo, lReachedEnd && lPrevious < lLength || lLength == 0f);
				if (lReachedEnd && lMode == WrapMode.Once && enabled)
				{
					enabled = false;
					myTime = 0f;
				}
			}
			else
			{
				float lFrom = Math.Min(lPrevious, lLength);
				float lTo = Math.Max(myTime, 0f);
				FireBackward(lFrom, lTo, myTime <= 0f && lPrevious > 0f);
				if (myTime <= 0f && lMode == WrapMode.Once && enabled)
				{
					enabled = false;
					myTime = 0f;
				}
			}
		}

		private void FireRepeating(float aFrom, float aTo, float aLength)
		{
			if (aTo >= aFrom)
			{
				float lCycleStart = (float)Math.Floor(aFrom / aLength) * aLength;
				for (int lCycle = 0; lCycle < 100 && lCycleStart < aTo && enabled; lCycle++)
				{
					float lFrom = Math.Max(aFrom - lCycleStart, 0f);
					float lTo = Math.Min(aTo - lCycleStart, aLength);
					FireForward(lFrom, lTo, lTo >= aLength && lFrom < aLength);
					lCycleStart += aLength;
				}
			}
			else
			{
				float lCycleStart = (float)Math.Floor(aFrom / aLength) * aLength;
				for (int lCycle = 0; lCycle < 100 && lCycleStart + aLength > aTo && enabled; lCycle++)
				{
					float lFrom = Math.Min(aFrom - lCycleStart, aLength);
					float lTo = Math.Max(aTo - lCycleStart, 0f);
					FireBackward(lFrom, lTo, lTo <= 0f && lFrom > 0f);
					lCycleStart -= aLength;
				}
			}
		}

		// Events with aFrom <= time < aTo (time == aTo too when aIncludeEnd).
		private void FireForward(float aFrom, float aTo, bool aIncludeEnd)
		{
			if (myClip == null) return;
			foreach (AnimationEvent lEvent in myClip.EventList.ToArray())
			{
				if (!enabled) return;
				if (lEvent.time >= aFrom && (lEvent.time < aTo || (aIncludeEnd && lEvent.time <= aTo))) myAnimation.FireEvent(lEvent);
			}
		}

		private void FireBackward(float aFrom, float aTo, bool aIncludeEnd)
		{
			if (myClip == null) return;
			AnimationEvent[] lEvents = myClip.EventList.ToArray();
			for (int i = lEvents.Length - 1; i >= 0; i--)
			{
				if (!enabled) return;
				AnimationEvent lEvent = lEvents[i];
				if (lEvent.time <= aFrom && (lEvent.time > aTo || (aIncludeEnd && lEvent.time >= aTo))) myAnimation.FireEvent(lEvent);
			}
		}
	}

	public sealed class Animation : Behaviour
	{
		private AnimationClip myClip;
		private bool myPlayAutomatically = true;
		[NonSerialized] private List<AnimationState> myStates = new List<AnimationState>();
		[NonSerialized] private List<AnimationState> myQueue = new List<AnimationState>();

		public AnimationClip clip { get { return myClip; } set { myClip = value; } }
		public bool playAutomatically { get { return myPlayAutomatically; } set { myPlayAutomatically = value; } }

		// The state of that name; the default clip counts as added (as a clip set in the inspector is).
		public AnimationState this[string name]
		{
			get
			{
				AnimationState lState = FindState(name);
				if (lState == null && myClip != null && myClip.name == name) lState = DefaultState();
				return lState;
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState lState in myStates) if (lState.enabled) return true;
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			foreach (AnimationState lState in myStates) if (lState.enabled && lState.name == name) return true;
			return false;
		}

		private AnimationState FindState(string aName)
		{
			foreach (AnimationState lState in myStates) if (lState.name == aName) return lState;
			return null;
		}

		// -- Clips ---------------------------------------------------------------------------------

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null) return;
			AnimationState lOld = FindState(newName);
			if (lOld != null) myStates.Remove(lOld);
			myStates.Add(new AnimationState(this, clip, newName));
		}

		private AnimationState DefaultState()
		{
			if (myClip == null) return null;
			foreach (AnimationState lState in myStates) if (lState.clip == myClip) return lState;
			AnimationState lNew = new AnimationState(this, myClip, myClip.name);
			myStates.Add(lNew);
			return lNew;
		}

		// -- Playing -------------------------------------------------------------------------------

		public bool Play()
		{
			AnimationState lState = DefaultState();
			return lState != null && PlayState(lState);
		}

		public bool Play(string animation)
		{
			AnimationState lState = this[animation];
			if (lState == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!\nPlease attach an animation clip with the name '" + animation + "' or call this function only for existing animations.");
				return false;
			}
			return PlayState(lState);
		}

		// Stops the other states (there are no layers here: every state is on layer 0).
		private bool PlayState(AnimationState aState)
		{
			if (myGameObject == null || !myGameObject.activeInHierarchy) return false;
			foreach (AnimationState lOther in myStates)
			{
				if (lOther != aState)
				{
					lOther.enabled = false;
					lOther.time = 0f;
				}
			}
			myQueue.Clear();
			if (!aState.enabled) aState.time = aState.speed < 0f ? aState.length : 0f;
			aState.enabled = true;
			aState.weight = 1f;
			return true;
		}

		/// <summary>
		/// Plays at once and ignores fadeLength and mode, whereas Unity fades between the states
		/// over fadeLength seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation); }

		public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers); }

		public AnimationState PlayQueued(string animation, QueueMode queue)
		{
			AnimationState lState = this[animation];
			if (lState == null || myGameObject == null || !myGameObject.activeInHierarchy) return null;
			if (!isPlaying)
			{
				lState.time = lState.speed < 0f ? lState.length : 0f;
				lState.enabled = true;
				lState.weight = 1f;
			}
			else
			{
				myQueue.Add(lState);
			}
			return lState;
		}

		/// <summary>
		/// Queues a plain play and ignores fadeLength, whereas Unity fades into the queued state.
		/// </summary>
		public AnimationState CrossFadeQueued(string animation, float fadeLength) { return PlayQueued(animation, QueueMode.CompleteOthers); }

		public void Stop()
		{
			myQueue.Clear();
			foreach (AnimationState lState in myStates)
			{
				lState.enabled = false;
				lState.time = 0f;
			}
		}

		// -- Engine --------------------------------------------------------------------------------

		internal void Advance(float aDelta)
		{
			foreach (AnimationState lState in myStates.ToArray())
			{
				if (lState.enabled) lState.Advance(aDelta);
				if (myDestroyed || !myEnableCalled) return;
			}
			if (myQueue.Count > 0 && !isPlaying)
			{
				AnimationState lNext = myQueue[0];
				myQueue.RemoveAt(0);
				lNext.time = lNext.speed < 0f ? lNext.length : 0f;
				lNext.enabled = true;
				lNext.weight = 1f;
			}
		}

		// Calls the event's function on the GameObject's scripts with the argument that its parameter takes.
		internal void FireEvent(AnimationEvent aEvent)
		{
			if (myGameObject == null || string.IsNullOrEmpty(aEvent.functionName)) return;
			foreach (Component lComponent in myGameObject.myComponents.ToArray())
			{
				if (!(lComponent is MonoBehaviour) || lComponent.myDestroyed) continue;
				MethodInfo lMethod = null;
				object lArgument = null;
				foreach (MethodInfo lCandidate in Engine.FindMethods(lComponent.GetType(), aEvent.functionName))
				{
					ParameterInfo[] lParams = lCandidate.GetParameters();
					if (lParams.Length == 0) { lMethod = lCandidate; lArgument = null; break; }
					if (lParams.Length != 1) continue;
					Type lType = lParams[0].ParameterType;
					// Here a float parameter gets 0 and an Object parameter gets null, whereas
					// Unity passes the event's floatParameter and objectReferenceParameter.
					if (lType == typeof(string)) lArgument = aEvent.stringParameter;
					else if (lType == typeof(int)) lArgument = aEvent.intParameter;
					else if (lType == typeof(float)) lArgument = 0f;
					else if (lType.IsEnum) lArgument = Enum.ToObject(lType, aEvent.intParameter);
					else if (lType == typeof(AnimationEvent)) lArgument = aEvent;
					else if (typeof(Object).IsAssignableFrom(lType)) lArgument = null;
					else continue;
					lMethod = lCandidate;
					break;
				}
				// An event that no script receives is dropped silently here, whereas Unity logs an
				// error for it.
				if (lMethod != null) Engine.InvokeMethod(lComponent, lMethod, lArgument);
			}
		}

		internal override void EngineEnable()
		{
			if (myPlayAutomatically && myClip != null) Play();
		}

		internal override void EngineDisable() { Stop(); }

		internal override void EngineCopyFrom(Component aSource, Func<object, object> aRemap)
		{
			Animation lSource = (Animation)aSource;
			myStates = new List<AnimationState>();
			foreach (AnimationState lState in lSource.myStates) myStates.Add(lState.CopySettingsFor(this));
			myQueue = new List<AnimationState>();
		}
	}

	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; }
	}

	// Keys joined by cubic Hermite segments with the keys' tangents; clamped before the first and after the last key.
	[Serializable]
	public sealed class AnimationCurve
	{
		private Keyframe[] myKeys;

		public AnimationCurve(params Keyframe[] keys)
		{
			myKeys = (Keyframe[])keys.Clone();
			Array.Sort(myKeys, (a, b) => a.time.CompareTo(b.time));
		}

		public Keyframe[] keys { get { return (Keyframe[])myKeys.Clone(); } }

		public float Evaluate(float time)
		{
			if (myKeys.Length == 0) return 0f;
			if (time <= myKeys[0].time) return myKeys[0].value;
			for (int i = 1; i < myKeys.Length; i++)
			{
				Keyframe lA = myKeys[i - 1];
				Keyframe lB = myKeys[i];
				if (time > lB.time) continue;
				float lSpan = lB.time - lA.time;
				if (lSpan <= 0f) return lB.value;
				float lT = (time - lA.time) / lSpan;
				float lT2 = lT * lT;
				float lT3 = lT2 * lT;
				return (2f * lT3 - 3f * lT2 + 1f) * lA.value + (lT3 - 2f * lT2 + lT) * lSpan * lA.outTangent
					+ (-2f * lT3 + 3f * lT2) * lB.value + (lT3 - lT2) * lSpan * lB.inTangent;
			}
			return myKeys[myKeys.Length - 1].value;
		}
	}
}
