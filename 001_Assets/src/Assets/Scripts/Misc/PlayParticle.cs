/*
 * Plays particles in two ways. ShowParticle asks the shared factory on RootSingleton to spawn an
 * effect at an offset from a transform. The other methods play, stop or clear a list of
 * ParticleSystems assigned in the Inspector.
 */
using System.Collections.Generic;

using UnityEngine;

public class PlayParticle : MonoBehaviour
{
	public Transform myParticleTransform;
	public Vector3 myOffset;
	public string myGameObjectName = string.Empty;
	public List<ParticleSystem> myParticles;

	void Awake()
	{
		// Find only runs when a name is given and no transform was assigned. It looks among child
		// transforms and yields null if no match exists.
		if (myGameObjectName != string.Empty && myParticleTransform == null)
		{
			myParticleTransform = transform.Find(myGameObjectName); 
		}
	}
	
	public void ShowParticle(int aIndex)
	{
		// ShowParticle needs a non-null transform. The spawn point is its world position plus
		// myOffset, for example (1,2,0) + (0,0.5,0) = (1,2.5,0).
		Vector3 position = myParticleTransform.position;
		position += myOffset;
		RootSingleton.GetInstance().ParticleSystemFactory.ExecuteSystemAt(position, aIndex);
	}

	public void PlayParticleFromList(int aIndex)
	{
		myParticles[aIndex].Play(true);
	}

	public void PlayAllParticleList()
	{
		for (int i = 0; i < myParticles.Count; ++i)
		{
			myParticles[i].Play(true);
		}
	}

	public void StopParticleFromList(int aIndex)
	{
		myParticles[aIndex].Stop(true);
	}

	public void StopAllParticleList()
	{
		for (int i = 0; i < myParticles.Count; ++i)
		{
			myParticles[i].Stop(true);
		}
	}

	public void ClearAllParticleList()
	{
		for (int i = 0; i < myParticles.Count; ++i)
		{
			// Clear removes the particles currently alive, then Stop halts emission; the true
			// argument applies both calls to child systems as well.
			myParticles[i].Clear(true);
			myParticles[i].Stop(true);
		}
	}
}
