/*
 * Keeps this component's object alive across scene loads.
 */
using UnityEngine;

public class WeeklyTournament : MonoBehaviour {
	private void Awake()
	{
		DontDestroyOnLoad(this);
	}
}
