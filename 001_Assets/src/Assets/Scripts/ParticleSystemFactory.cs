/*
 * Keeps one object pool per particle prefab and gives out systems by their index in the inspector
 * list. Each play method takes a pooled system, places it, and puts it on three parallel lists:
 * the system, its pool index and its remaining time. Update counts down that time and hands each
 * system back to its pool when it runs out. GetSystem bypasses that timer, so systems fetched
 * through it must be returned with DestroySystem.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleSystemFactory : MonoBehaviour {
	private List<GameObjectPool> myParticleSystemPools;
	/// <summary>
	/// Entry i is how many instances to pre-create for myParticleSystems[i], so both lists must be
	/// the same length.
	/// </summary>
	public List<int> myNrOfSystemsToInitialize;
	public List<GameObject> myParticleSystems;
	private List<float> myElapsedTimes;
	private List<ParticleSystem> myRemoveQueue;
	private List<int> myTypes;

	void Awake()
		{
		DontDestroyOnLoad(this);
		// Registers itself in RootSingleton and survives scene loads. GameStartup reads the
		// factory from RootSingleton, so this Awake has to run first.
		RootSingleton.GetInstance().ParticleSystemFactory = this;
		DebugUtils.Assert(myParticleSystems.Count == myNrOfSystemsToInitialize.Count, "ParticleSystemFactory: Count must match");

		myElapsedTimes = null;
		myRemoveQueue = null;
		myTypes = null;
		myParticleSystemPools = null;

		myElapsedTimes = new List<float>(10);
		myRemoveQueue = new List<ParticleSystem>(10);
		myTypes = new List<int>(10);
		myParticleSystemPools = new List<GameObjectPool>(myParticleSystems.Count);

		for(int i = 0; i < myParticleSystems.Count; i++)
			{
			GameObjectPool pool = new GameObjectPool(myParticleSystems[i], (uint)myNrOfSystemsToInitialize[i], AddDontDestroyScript, null, true);
			myParticleSystemPools.Add(pool);
			}
		}

	private void AddDontDestroyScript(GameObject aGameobject)
		{
		// Callback for each pooled object. It adds GUIDDontDestroy only when the object has none,
		// so the component is never duplicated.
		if(aGameobject.GetComponent<GUIDDontDestroy>() == null)
			{
			aGameobject.AddComponent<GUIDDontDestroy>();
			}
		}

	public void DestroySystem(GameObject aSystem, int aType)
		{
		myParticleSystemPools[aType].Destroy(aSystem);
		}
	
	void Update()
		{
		// Walks backwards so that RemoveAt does not shift entries not yet visited. The three lists
		// share one index per system.
		for(int i = myRemoveQueue.Count - 1; i >= 0; i--)
			{
			myElapsedTimes[i] -= Time.deltaTime;
			// For example, a system with a duration of 1.5 s goes back to its pool after about 90
			// frames at 60 fps.
			if(myElapsedTimes[i] <= 0.0f)
				{
				myParticleSystemPools[myTypes[i]].Destroy(myRemoveQueue[i].gameObject);
				myElapsedTimes.RemoveAt(i);
				myRemoveQueue.RemoveAt(i);
				myTypes.RemoveAt(i);
				}
			}
		}
	
	public void ExecuteSystemAt(Vector3 aPosition, int aType)
		{
		// aType indexes the pool list, and an out-of-range type throws
		// ArgumentOutOfRangeException.
		ParticleSystem system = myParticleSystemPools[aType].Get().GetComponent<ParticleSystem>();
			system.transform.position = aPosition;
			myElapsedTimes.Add(system.duration);
			myRemoveQueue.Add(system);
			myTypes.Add(aType);
			system.Play();
		}

	public ParticleSystem ExecuteSystemAt(Vector3 aPosition, Quaternion aRotation, int aType)
		{
		ParticleSystem system = myParticleSystemPools[aType].Get().GetComponent<ParticleSystem>();
		system.transform.position = aPosition;
		system.transform.rotation = aRotation;
		myElapsedTimes.Add(system.duration);
		myRemoveQueue.Add(system);
		myTypes.Add(aType);
		system.Play();

		return system;
		}

	public ParticleSystem ExecuteSystemAtNoPlay(Vector3 aPosition, Quaternion aRotation, int aType)
		{
		ParticleSystem system = myParticleSystemPools[aType].Get().GetComponent<ParticleSystem>();
		system.transform.position = aPosition;
		system.transform.rotation = aRotation;
		// The system is timed for removal even though it is not started here. The caller plays it
		// or emits into it before the duration runs out.
		myElapsedTimes.Add(system.duration);
		myRemoveQueue.Add(system);
		myTypes.Add(aType);

		return system;
		}

	public void ExecuteSystemAt(Transform aTransform, bool addAsChild, int aType)
		{
		ParticleSystem system = myParticleSystemPools[aType].Get().GetComponent<ParticleSystem>();
		system.transform.position = aTransform.position;
		system.transform.rotation = aTransform.rotation;
		// When parented, the system follows aTransform until its timer returns it to the pool.
		if(addAsChild)
			system.transform.parent = aTransform;
		myElapsedTimes.Add(system.duration);
		myRemoveQueue.Add(system);
		myTypes.Add(aType);
		system.Play();
		}

	public ParticleSystem GetSystem(Vector3 aPosition, Quaternion aRotation, int aType)
		{
		// This system is not queued, so Update never returns it. Give it back with DestroySystem
		// and the same type.
		ParticleSystem system = myParticleSystemPools[aType].Get().GetComponent<ParticleSystem>();
		system.transform.position = aPosition;
		system.transform.rotation = aRotation;
		return system;
		}

	public ParticleSystem GetSystem(int aType)
		{
		return myParticleSystemPools[aType].Get().GetComponent<ParticleSystem>();
		}
	}
