// Stand-in for the Unity engine (UnityEngine): audio sources and clips that hold their state (clip, volume, playing); nothing is heard.
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		// Read-only in Unity; settable here because clips are built in code.
		public float length { get; set; }
	}

	// Playing lasts clip.length unscaled seconds unless loop (a clip of length 0 ends at once).
	public sealed class AudioSource : Behaviour
	{
		private AudioClip myClip;
		private float myVolume = 1f;
		private bool myLoop;
		private bool myPlayOnAwake = true;
		[NonSerialized] private bool myPlaying;
		[NonSerialized] private bool myPaused;
		[NonSerialized] private float myStartTime;
		[NonSerialized] private float myPausedAt;

		public AudioClip clip { get { return myClip; } set { myClip = value; } }
		public float volume { get { return myVolume; } set { myVolume = Mathf.Clamp01(value); } }
		public bool loop { get { return myLoop; } set { myLoop = value; } }
		public bool playOnAwake { get { return myPlayOnAwake; } set { myPlayOnAwake = value; } }

		private float Elapsed { get { return (myPaused ? myPausedAt : Engine.sRealtime) - myStartTime; } }

		public bool isPlaying
		{
			get
			{
				if (!myPlaying || myPaused || myClip == null) return false;
				if (myLoop) return true;
				return Elapsed < myClip.length;
			}
		}

		public void Play()
		{
			if (myPaused)
			{
				myStartTime += Engine.sRealtime - myPausedAt;
				myPaused = false;
				myPlaying = true;
				return;
			}
			myPlaying = true;
			myStartTime = Engine.sRealtime;
		}

		public void Pause()
		{
			if (!isPlaying) return;
			myPaused = true;
			myPausedAt = Engine.sRealtime;
		}

		public void Stop()
		{
			myPlaying = false;
			myPaused = false;
		}

		internal override void EngineEnable()
		{
			if (myPlayOnAwake && myClip != null) Play();
		}

		internal override void EngineDisable() { Stop(); }
	}
}
