// Stand-in for the Unity engine (UnityEngine): legacy Animation with named clips, states, queues and AnimationEvents sent
// to the GameObject while a clip plays; curves evaluate; nothing is sampled onto transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}

	public enum QueueMode
	{
		CompleteOthers = 0,
		PlayNow = 2
	}

	public enum AnimationBlendMode
	{
		Blend = 0,
		Additive = 1
	}

	public sealed class AnimationEvent
	{
		public AnimationEvent()
		{
			stringParameter = "";
			functionName = "";
		}

		public string stringParameter { get; set; }
		public float floatParameter { get; set; }
		public int intParameter { get; set; }
		public Object objectReferenceParameter { get; set; }
		public string functionName { get; set; }
		public float time { get; set; }
		public SendMessageOptions messageOptions { get; set; }
		public AnimationState animationState { get; internal set; }
	}

	public sealed class AnimationClip : Object
	{
		private float myLength;
		private List<AnimationEvent> myEvents = new List<AnimationEvent>();

		public AnimationClip()
		{
			frameRate = 30f;
			wrapMode = WrapMode.Default;
			legacy = true;
		}

		// Read-only in Unity; settable here because clips are built in code.
		public float length { get { return myLength; } set { myLength = Math.Max(0f, value); } }
		public float frameRate { get; set; }
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; }
		public Bounds localBounds { get; set; }

		public AnimationEvent[] events
		{
			get { return myEvents.ToArray(); }
			set { myEvents = new List<AnimationEvent>(value ?? new AnimationEvent[0]); SortEvents(); }
		}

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

		internal override Object CloneAsset()
		{
			AnimationClip lCopy = (AnimationClip)base.CloneAsset();
			lCopy.myEvents = new List<AnimationEvent>(myEvents);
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
		public float weight { get; set; }
		public WrapMode wrapMode { get; set; }
		public float time { get { return myTime; } set { myTime = value; } }
		public float normalizedTime
		{
			get { float lLength = length; return lLength > 0f ? myTime / lLength : 0f; }
			set { myTime = value * length; }
		}
		public float speed { get; set; }
		public float normalizedSpeed
		{
			get { float lLength = length; return lLength > 0f ? speed / lLength : 0f; }
			set { speed = value * length; }
		}
		public float length { get { return myClip == null ? 0f : myClip.length; } }
		public int layer { get; set; }
		public AnimationClip clip { get { return myClip; } }
		public string name { get { return myName; } set { myName = value; } }
		public AnimationBlendMode blendMode { get; set; }

		public void AddMixingTransform(Transform mix) { }
		public void AddMixingTransform(Transform mix, bool recursive) { }
		public void RemoveMixingTransform(Transform mix) { }

		internal WrapMode EffectiveWrapMode
		{
			get
			{
				WrapMode lMode = wrapMode;
				if (lMode == WrapMode.Default && myAnimation != null) lMode = myAnimation.wrapMode;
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
			lCopy.layer = layer;
			lCopy.blendMode = blendMode;
			return lCopy;
		}

		// Moves time on by aDelta * speed, fires the clip's events passed over, stops a finished Once clip.
		internal void Advance(float aDelta)
		{
			float lStep = aDelta * speed;
			if (lStep == 0f || !enabled) return;
			float lLength = length;
			float lPrevious = myTime;
			myTime += lStep;
			WrapMode lMode = EffectiveWrapMode;
			bool lRepeats = lMode == WrapMode.Loop || lMode == WrapMode.PingPong;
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
				if (lEvent.time >= aFrom && (lEvent.time < aTo || (aIncludeEnd && lEvent.time <= aTo))) myAnimation.FireEvent(lEvent, this);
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
				if (lEvent.time <= aFrom && (lEvent.time > aTo || (aIncludeEnd && lEvent.time >= aTo))) myAnimation.FireEvent(lEvent, this);
			}
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		private AnimationClip myClip;
		private bool myPlayAutomatically = true;
		private WrapMode myWrapMode = WrapMode.Default;
		[NonSerialized] private List<AnimationState> myStates = new List<AnimationState>();
		[NonSerialized] private List<AnimationState> myQueue = new List<AnimationState>();

		public AnimationClip clip { get { return myClip; } set { myClip = value; } }
		public bool playAutomatically { get { return myPlayAutomatically; } set { myPlayAutomatically = value; } }
		public WrapMode wrapMode { get { return myWrapMode; } set { myWrapMode = value; } }
		public bool animatePhysics { get; set; }
		public bool animateOnlyIfVisible { get; set; }
		public Bounds localBounds { get; set; }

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

		public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame) { AddClip(clip, newName); }
		public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame, bool addLoopFrame) { AddClip(clip, newName); }

		public void RemoveClip(string clipName)
		{
			AnimationState lState = FindState(clipName);
			if (lState != null) myStates.Remove(lState);
		}

		public void RemoveClip(AnimationClip clip) { myStates.RemoveAll(s => s.clip == clip); }

		public int GetClipCount() { return myStates.Count; }

		public AnimationClip GetClip(string name)
		{
			AnimationState lState = FindState(name);
			return lState == null ? null : lState.clip;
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

		public bool Play() { return Play(PlayMode.StopSameLayer); }

		public bool Play(PlayMode mode)
		{
			AnimationState lState = DefaultState();
			return lState != null && PlayState(lState, mode);
		}

		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		public bool Play(string animation, PlayMode mode)
		{
			AnimationState lState = this[animation];
			if (lState == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!\nPlease attach an animation clip with the name '" + animation + "' or call this function only for existing animations.");
				return false;
			}
			return PlayState(lState, mode);
		}

		private bool PlayState(AnimationState aState, PlayMode aMode)
		{
			if (myGameObject == null || !myGameObject.activeInHierarchy) return false;
			foreach (AnimationState lOther in myStates)
			{
				if (lOther != aState && (aMode == PlayMode.StopAll || lOther.layer == aState.layer))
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

		public void CrossFade(string animation) { CrossFade(animation, 0.3f, PlayMode.StopSameLayer); }
		public void CrossFade(string animation, float fadeLength) { CrossFade(animation, fadeLength, PlayMode.StopSameLayer); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }

		public void Blend(string animation) { Blend(animation, 1f, 0.3f); }
		public void Blend(string animation, float targetWeight) { Blend(animation, targetWeight, 0.3f); }

		public void Blend(string animation, float targetWeight, float fadeLength)
		{
			AnimationState lState = this[animation];
			if (lState == null || myGameObject == null || !myGameObject.activeInHierarchy) return;
			if (!lState.enabled) lState.time = 0f;
			lState.enabled = true;
			lState.weight = targetWeight;
		}

		public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers, PlayMode.StopSameLayer); }
		public AnimationState PlayQueued(string animation, QueueMode queue) { return PlayQueued(animation, queue, PlayMode.StopSameLayer); }

		public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
		{
			AnimationState lState = this[animation];
			if (lState == null || myGameObject == null || !myGameObject.activeInHierarchy) return null;
			if (queue == QueueMode.PlayNow || !isPlaying)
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

		public AnimationState CrossFadeQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers, PlayMode.StopSameLayer); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength) { return PlayQueued(animation, QueueMode.CompleteOthers, PlayMode.StopSameLayer); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return PlayQueued(animation, queue, PlayMode.StopSameLayer); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode) { return PlayQueued(animation, queue, mode); }

		public void Stop()
		{
			myQueue.Clear();
			foreach (AnimationState lState in myStates)
			{
				lState.enabled = false;
				lState.time = 0f;
			}
		}

		public void Stop(string name)
		{
			AnimationState lState = FindState(name);
			if (lState == null) return;
			lState.enabled = false;
			lState.time = 0f;
			myQueue.Remove(lState);
		}

		public void Rewind() { foreach (AnimationState lState in myStates) lState.time = 0f; }

		public void Rewind(string name)
		{
			AnimationState lState = FindState(name);
			if (lState != null) lState.time = 0f;
		}

		public void Sample() { }
		public void SyncLayer(int layer) { }

		public IEnumerator GetEnumerator() { return myStates.ToArray().GetEnumerator(); }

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
		internal void FireEvent(AnimationEvent aEvent, AnimationState aState)
		{
			aEvent.animationState = aState;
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
					if (lType == typeof(string)) lArgument = aEvent.stringParameter;
					else if (lType == typeof(int)) lArgument = aEvent.intParameter;
					else if (lType == typeof(float)) lArgument = aEvent.floatParameter;
					else if (lType.IsEnum) lArgument = Enum.ToObject(lType, aEvent.intParameter);
					else if (lType == typeof(AnimationEvent)) lArgument = aEvent;
					else if (typeof(Object).IsAssignableFrom(lType)) lArgument = lType.IsInstanceOfType(aEvent.objectReferenceParameter) ? aEvent.objectReferenceParameter : null;
					else continue;
					lMethod = lCandidate;
					break;
				}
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
		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
			tangentMode = 0;
		}

		public float time { get; set; }
		public float value { get; set; }
		public float inTangent { get; set; }
		public float outTangent { get; set; }
		public int tangentMode { get; set; }
	}

	[Serializable]
	public sealed class AnimationCurve
	{
		private List<Keyframe> myKeys = new List<Keyframe>();

		public AnimationCurve() { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public WrapMode preWrapMode { get; set; }
		public WrapMode postWrapMode { get; set; }

		public Keyframe[] keys
		{
			get { return myKeys.ToArray(); }
			set
			{
				myKeys = new List<Keyframe>(value ?? new Keyframe[0]);
				myKeys.Sort((a, b) => a.time.CompareTo(b.time));
			}
		}

		public int length { get { return myKeys.Count; } }
		public Keyframe this[int index] { get { return myKeys[index]; } }

		public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }

		public int AddKey(Keyframe key)
		{
			int lIndex = 0;
			while (lIndex < myKeys.Count && myKeys[lIndex].time < key.time) lIndex++;
			myKeys.Insert(lIndex, key);
			return lIndex;
		}

		public void RemoveKey(int index) { myKeys.RemoveAt(index); }

		public int MoveKey(int index, Keyframe key)
		{
			myKeys.RemoveAt(index);
			return AddKey(key);
		}

		// Hermite interpolation between keys (Unity's curve evaluation); clamped outside the keys.
		public float Evaluate(float time)
		{
			if (myKeys.Count == 0) return 0f;
			if (time <= myKeys[0].time) return myKeys[0].value;
			Keyframe lLast = myKeys[myKeys.Count - 1];
			if (time >= lLast.time) return lLast.value;
			for (int i = 0; i < myKeys.Count - 1; i++)
			{
				Keyframe lA = myKeys[i];
				Keyframe lB = myKeys[i + 1];
				if (time > lB.time) continue;
				float lDt = lB.time - lA.time;
				if (lDt <= 0f) return lB.value;
				float t = (time - lA.time) / lDt;
				float t2 = t * t;
				float t3 = t2 * t;
				float lH00 = 2f * t3 - 3f * t2 + 1f;
				float lH10 = t3 - 2f * t2 + t;
				float lH01 = -2f * t3 + 3f * t2;
				float lH11 = t3 - t2;
				return lH00 * lA.value + lH10 * lDt * lA.outTangent + lH01 * lB.value + lH11 * lDt * lB.inTangent;
			}
			return lLast.value;
		}

		public void SmoothTangents(int index, float weight) { }

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float lTangent = timeEnd == timeStart ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, lTangent), new Keyframe(timeEnd, valueEnd, lTangent, 0f));
		}

		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
		}
	}
}
