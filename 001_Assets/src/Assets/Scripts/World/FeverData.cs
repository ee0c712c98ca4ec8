using UnityEngine;

// PM_UPDATE_FEVER user data. myID: 0 score particles to pull into the bar (mySystem), 1 start fever,
// 2 a particle reached the bar (myValue fills it).
public class FeverData
{
	public int myID;
	public float myValue;
	/// <summary>
	/// Set only with myID 0.
	/// </summary>
	public ParticleSystem mySystem;
}
