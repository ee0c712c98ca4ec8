using UnityEngine;

// Added by ParticleSystemFactory to each pooled particle system so it outlives level loads.
public class GUIDDontDestroy : MonoBehaviour
{
	void Awake()
	{
		// Marks the whole GameObject, not only this component, to survive scene loads.
		DontDestroyOnLoad(gameObject);
	}
}
