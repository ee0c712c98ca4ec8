/*
 * Keeps this world root alive across scene loads, starting in Awake.
 */
using UnityEngine;

public class WorldRoot : MonoBehaviour {
	
	Transform myTransform;
	
	void Awake()
	{
		GameObject.DontDestroyOnLoad(this);
	}
}
