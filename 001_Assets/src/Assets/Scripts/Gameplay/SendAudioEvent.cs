using UnityEngine;

// Sits on an animated object whose animation events play its sounds; RemoveOnEnd stops that animation when the
// shape below it goes. Nothing calls a member of it.
public class SendAudioEvent : MonoBehaviour
{
}
