using System;
using UnityEngine;

// Sits on an animated object; its animation events name an AudioType, played through PM_PLAY_SOUND.
// RemoveOnEnd stops that animation when the shape below it goes.
public class SendAudioEvent : MonoBehaviour
{
	public void SendAudio(string aAudioType)
	{
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, Enum.Parse(typeof(AudioType), aAudioType));
	}
}
