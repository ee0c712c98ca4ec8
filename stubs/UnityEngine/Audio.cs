// Stand-in for the Unity engine (UnityEngine): audio sources and clips that hold their state (clip, volume, playing); nothing is heard.
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		// Read-only in Unity; settable here because clips are built in code.
		public float length { get; set; }
		public int samples { get { return (int)(length * frequency); } }
		public int frequency { get; set; } = 44100;
		public int channels { get; set; } = 1;
		public bool isReadyToPlay { get { return true; } }
	}

	// Playing lasts clip.length unscaled seconds unless loop (a clip of length 0 ends at once).
	public sealed class AudioSource : Behaviour
	{
		private AudioClip myClip;
		private float myVolume = 1f;
		private float myPitch = 1f;
		private bool myLoop;
		private bool myMute;
		private bool myPlayOnAwake = true;
		[NonSerialized] private bool myPlaying;
		[NonSerialized] private bool myPaused;
		[NonSerialized] private float myStartTime;
		[NonSerialized] private float myPausedAt;

		public AudioClip clip { get { return myClip; } set { myClip = value; } }
		public float volume { get { return myVolume; } set { myVolume = Mathf.Clamp01(value); } }
		public float pitch { get { return myPitch; } set { myPitch = value; } }
		public bool loop { get { return myLoop; } set { myLoop = value; } }
		public bool mute { get { return myMute; } set { myMute = value; } }
		public bool playOnAwake { get { return myPlayOnAwake; } set { myPlayOnAwake = value; } }
		public int priority { get; set; } = 128;
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public float panLevel { get; set; } = 1f;
		public bool ignoreListenerVolume { get; set; }
		public bool ignoreListenerPause { get; set; }
		public bool bypassEffects { get; set; }

		private float Elapsed { get { return (myPaused ? myPausedAt : Engine.sRealtime) - myStartTime; } }

		public float time
		{
			get { return isPlaying || myPaused ? Elapsed * Math.Abs(myPitch) : 0f; }
			set { myStartTime = (myPaused ? myPausedAt : Engine.sRealtime) - value / Math.Max(0.0001f, Math.Abs(myPitch)); }
		}

		public bool isPlaying
		{
			get
			{
				if (!myPlaying || myPaused || myClip == null) return false;
				if (myLoop) return true;
				return Elapsed * Math.Abs(myPitch) < myClip.length;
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

		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); }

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

		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }

		internal override void EngineEnable()
		{
			if (myPlayOnAwake && myClip != null) Play();
		}

		internal override void EngineDisable() { Stop(); }
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
