using System;
using System.Collections.Generic;

using UnityEngine;

// The sound system, on a GameObject of the "Sounds" scene; registers itself as RootSingleton's MusicManager.
// - PM_PLAY_SOUND / PM_PLAY_SOUND_NOW (an AudioType): plays the sound effect of mySounds whose GameObject is named
//   after the AudioType (e.g. "AT_ZOOM"); unknown names play nothing.
// - Music: myMenuMusic plays on the map and in the menus; the level music myInGameMusic is started (and paused and
//   resumed) by the level's PauseButton, and the menu music stops while it plays. PM_SWITCH_MUSIC (leaving a level
//   for the map, the level select or the lose screen) stops the level music and starts the menu music again.
// - PM_CROSSFADE_HIGH_SHAPE_COUNT (an int, the number of layers: 1 when the board is crowded or time runs out, 0 when
//   it is over) fades myInGameMusicLayers in over the level music or out again.
// - PM_MUTE_MUSIC / PM_MUTE_SOUND (a bool, true = muted; AudioButton sends them and keeps the state in its
//   PlayerPrefs key): music silences all music; sound stops the effects and sets mySoundVolume, by which other
//   scripts scale their own AudioSources, to 0. The saved states (myMuteMusicKey, myMuteSoundKey) apply at start.
public class MusicManager : MonoBehaviour
{
	// volume of sound effects: 0 when the sound is muted
	public float mySoundVolume = 1f;
	public float myMusicVolume = 1f;
	// seconds a music layer takes to fade fully in or out
	public float myCrossFadeTime = 1f;
	public string myMuteMusicKey = "Mute_Music";
	public string myMuteSoundKey = "Mute_Sound";

	public AudioSource myMenuMusic;
	public AudioSource myInGameMusic;
	public List<AudioSource> myInGameMusicLayers = new List<AudioSource>();
	public List<AudioSource> mySounds = new List<AudioSource>();

	/// <summary>
	/// Keyed by the GameObject name of each sound; with duplicate names the later list entry wins.
	/// </summary>
	private Dictionary<string, AudioSource> mySoundsByName;
	/// <summary>
	/// The inspector volume, restored when the sound is unmuted.
	/// </summary>
	private float myMaxSoundVolume;
	private bool myIsMusicMuted;
	/// <summary>
	/// Layers with an index below this fade towards the music volume, the rest fade to 0; e.g. 1
	/// fades in only layer 0.
	/// </summary>
	private int myActiveLayers;
	/// <summary>
	/// Real time of the previous Update, so fade steps keep running while timeScale is 0.
	/// </summary>
	private float myLastRealTime;

	private void Awake()
	{
		RootSingleton.GetInstance().MusicManager = this;
		// Survives scene loads so the music keeps playing between the map and levels.
		DontDestroyOnLoad(gameObject);

		mySoundsByName = new Dictionary<string, AudioSource>();
		for (int i = 0; i < mySounds.Count; i++)
		{
			if (mySounds[i] != null)
			{
				mySoundsByName[mySounds[i].gameObject.name] = mySounds[i];
			}
		}
		for (int i = 0; i < myInGameMusicLayers.Count; i++)
		{
			if (myInGameMusicLayers[i] != null)
			{
				// Layers start silent and only gain volume through the fade in UpdateMusicVolumes.
				myInGameMusicLayers[i].volume = 0f;
			}
		}

		// Taken before the saved mute is applied, otherwise a muted start would make 0 the volume
		// to restore.
		myMaxSoundVolume = mySoundVolume;
		// A missing PlayerPrefs key reads as 0, so music and sound start unmuted.
		myIsMusicMuted = PlayerPrefs.GetInt(myMuteMusicKey) == 1;
		mySoundVolume = PlayerPrefs.GetInt(myMuteSoundKey) == 1 ? 0f : myMaxSoundVolume;

		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PLAY_SOUND);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_PLAY_SOUND_NOW);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_SWITCH_MUSIC);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_CROSSFADE_HIGH_SHAPE_COUNT);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_MUTE_MUSIC);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_MUTE_SOUND);
	}

	private void Start()
	{
		myLastRealTime = Time.realtimeSinceStartup;
		UpdateMusicVolumes(0f);
		// The menu music does not start when the level music is already playing.
		if (myMenuMusic != null && (myInGameMusic == null || !myInGameMusic.isPlaying))
		{
			myMenuMusic.Play();
		}
	}

	private void OnDestroy()
	{
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_PLAY_SOUND);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_PLAY_SOUND_NOW);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_SWITCH_MUSIC);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_CROSSFADE_HIGH_SHAPE_COUNT);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_MUTE_MUSIC);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_MUTE_SOUND);

		// Another instance may have registered in its Awake since, so only clear the entry that
		// still points here.
		if (RootSingleton.GetInstance().MusicManager == this)
		{
			RootSingleton.GetInstance().MusicManager = null;
		}
	}

	// A scene loaded without the level's pause button (the level is gone): the level music ends with the level, also
	// when the pause button restarted it after PM_SWITCH_MUSIC in the frames before a paused level unloaded.
	private void OnLevelWasLoaded(int aLevel)
	{
		if (FindObjectOfType(typeof(PauseButton)) == null && myInGameMusic != null && myInGameMusic.isPlaying)
		{
			SwitchToMenuMusic();
		}
	}

	private void Update()
	{
		// real time: the music fades on while the game is paused (timeScale 0)
		float lNow = Time.realtimeSinceStartup;
		float lDelta = lNow - myLastRealTime;
		myLastRealTime = lNow;

		bool lInGameMusicPlays = myInGameMusic != null && myInGameMusic.isPlaying;
		// The level music may be started elsewhere without touching the menu music, so the menu
		// music is stopped here every frame.
		if (lInGameMusicPlays && myMenuMusic != null && myMenuMusic.isPlaying)
		{
			myMenuMusic.Stop();
		}

		// the layers play and pause with the level music
		for (int i = 0; i < myInGameMusicLayers.Count; i++)
		{
			AudioSource lLayer = myInGameMusicLayers[i];
			if (lLayer == null)
			{
				continue;
			}
			if (lInGameMusicPlays && !lLayer.isPlaying)
			{
				lLayer.Play();
			}
			else if (!lInGameMusicPlays && lLayer.isPlaying)
			{
				lLayer.Pause();
			}
		}

		UpdateMusicVolumes(lDelta);
	}

	private void RecieveMessage(EventMessage aMessage)
	{
		switch (aMessage.PMMessageType)
		{
			case PMMessageType.PM_PLAY_SOUND:
			case PMMessageType.PM_PLAY_SOUND_NOW:
				PlaySound(aMessage.UserData);
				break;
			case PMMessageType.PM_SWITCH_MUSIC:
				SwitchToMenuMusic();
				break;
			case PMMessageType.PM_CROSSFADE_HIGH_SHAPE_COUNT:
				// Data that is not an int counts as 0 layers, so every layer fades out.
				myActiveLayers = aMessage.UserData is int ? (int)aMessage.UserData : 0;
				break;
			case PMMessageType.PM_MUTE_MUSIC:
				myIsMusicMuted = aMessage.UserData is bool && (bool)aMessage.UserData;
				// The new mute state takes effect at once instead of waiting for the next Update.
				UpdateMusicVolumes(0f);
				break;
			case PMMessageType.PM_MUTE_SOUND:
				bool lIsSoundMuted = aMessage.UserData is bool && (bool)aMessage.UserData;
				// Unmuting only restores the volume; sounds stopped by the mute are not replayed.
				mySoundVolume = lIsSoundMuted ? 0f : myMaxSoundVolume;
				if (lIsSoundMuted)
				{
					StopSounds();
				}
				break;
		}
	}

	private void PlaySound(object aAudioType)
	{
		if (aAudioType == null || mySoundVolume <= 0f)
		{
			return;
		}

		// An int is cast to AudioType first, so both an int and an AudioType resolve to the enum
		// name, e.g. "AT_ZOOM".
		string lName = aAudioType is int ? ((AudioType)(int)aAudioType).ToString() : aAudioType.ToString();
		AudioSource lSound;
		if (mySoundsByName.TryGetValue(lName, out lSound) && lSound != null)
		{
			lSound.Play();
		}
	}

	private void StopSounds()
	{
		foreach (AudioSource lSound in mySoundsByName.Values)
		{
			if (lSound != null && lSound.isPlaying)
			{
				lSound.Stop();
			}
		}
	}

	private void SwitchToMenuMusic()
	{
		if (myInGameMusic != null)
		{
			myInGameMusic.Stop();
		}
		for (int i = 0; i < myInGameMusicLayers.Count; i++)
		{
			if (myInGameMusicLayers[i] != null)
			{
				myInGameMusicLayers[i].Stop();
				// Layers restart silent, so the next level begins without them.
				myInGameMusicLayers[i].volume = 0f;
			}
		}
		myActiveLayers = 0;

		if (myMenuMusic != null && !myMenuMusic.isPlaying)
		{
			myMenuMusic.Play();
		}
	}

	// Sets the music volumes for the mute state, and moves each layer aDelta seconds further in its fade.
	private void UpdateMusicVolumes(float aDelta)
	{
		float lVolume = myIsMusicMuted ? 0f : myMusicVolume;
		if (myMenuMusic != null)
		{
			myMenuMusic.volume = lVolume;
		}
		if (myInGameMusic != null)
		{
			myInGameMusic.volume = lVolume;
		}

		// Step per call: music volume 1, fade time 1 s and 0.02 s since the last frame give 0.02,
		// a full fade in 1 s at any music volume. A fade time of 0 jumps straight to the target.
		float lStep = myCrossFadeTime > 0f ? myMusicVolume * aDelta / myCrossFadeTime : float.MaxValue;
		for (int i = 0; i < myInGameMusicLayers.Count; i++)
		{
			AudioSource lLayer = myInGameMusicLayers[i];
			if (lLayer == null)
			{
				continue;
			}
			float lTarget = i < myActiveLayers ? lVolume : 0f;
			if (myIsMusicMuted)
			{
				// Muted layers drop to 0 without fading and fade back in after unmuting.
				lLayer.volume = 0f;
			}
			else if (lLayer.volume < lTarget)
			{
				lLayer.volume = Math.Min(lTarget, lLayer.volume + lStep);
			}
			else if (lLayer.volume > lTarget)
			{
				lLayer.volume = Math.Max(lTarget, lLayer.volume - lStep);
			}
		}
	}
}
