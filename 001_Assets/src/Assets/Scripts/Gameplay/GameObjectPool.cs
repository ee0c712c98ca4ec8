using System;
using System.Collections.Generic;

using UnityEngine;

// A pool of copies of one prefab. Get() hands out an inactive pooled copy (activated), Destroy() deactivates a copy
// and puts it back, UnspawnAll() puts back every copy that is out. The pool grows when it runs dry.
public class GameObjectPool
{
	private GameObject myPrefab;
	private Action<GameObject> myInitAction;
	private Action<GameObject> myDestroyAction;
	private bool myDontDestroyOnLoad;

	private List<GameObject> myFreeObjects;
	private List<GameObject> myUsedObjects;

	public GameObjectPool(GameObject aPrefab, uint aInitialCapacity, Action<GameObject> aInitAction)
		: this(aPrefab, aInitialCapacity, aInitAction, null, false)
	{
	}

	// aInitAction runs on a copy each time Get() hands it out, fresh or reused (ShapeManager's ReinitShape resets the
	// position, scale and velocity a copy had when it was put back); aDestroyAction runs each time a copy is put back.
	public GameObjectPool(GameObject aPrefab, uint aInitialCapacity, Action<GameObject> aInitAction, Action<GameObject> aDestroyAction, bool aDontDestroyOnLoad)
	{
		myPrefab = aPrefab;
		myInitAction = aInitAction;
		myDestroyAction = aDestroyAction;
		myDontDestroyOnLoad = aDontDestroyOnLoad;

		// The uint capacity is cast to int. Values above int.MaxValue turn negative and the List
		// constructor throws.
		myFreeObjects = new List<GameObject>((int)aInitialCapacity);
		myUsedObjects = new List<GameObject>((int)aInitialCapacity);

		if (myPrefab == null)
		{
			Debug.LogError("GameObjectPool: no prefab");
			return;
		}

		for (uint i = 0; i < aInitialCapacity; i++)
		{
			GameObject lObject = CreateObject();
			lObject.SetActive(false);
			myFreeObjects.Add(lObject);
		}
	}

	// An active copy of the prefab, or null when the pool has no prefab.
	public GameObject Get()
	{
		GameObject lObject = null;
		while (lObject == null && myFreeObjects.Count > 0)
		{
			// copies destroyed with their scene are skipped
			lObject = myFreeObjects[myFreeObjects.Count - 1];
			myFreeObjects.RemoveAt(myFreeObjects.Count - 1);
		}

		if (lObject == null)
		{
			if (myPrefab == null)
			{
				return null;
			}
			lObject = CreateObject();
		}

		if (myInitAction != null)
		{
			myInitAction(lObject);
		}
		// The init action runs before SetActive(true), so a copy's own OnEnable sees the state the
		// action set.
		myUsedObjects.Add(lObject);
		lObject.SetActive(true);
		return lObject;
	}

	// Deactivates aObject and puts it back into the pool.
	public void Destroy(GameObject aObject)
	{
		if (aObject == null)
		{
			return;
		}

		myUsedObjects.Remove(aObject);
		// A copy that is already free returns early. It is then not added twice and the destroy
		// action does not run again.
		if (myFreeObjects.Contains(aObject))
		{
			return;
		}

		if (myDestroyAction != null)
		{
			// The destroy action runs while the copy is still active.
			myDestroyAction(aObject);
		}
		aObject.SetActive(false);
		myFreeObjects.Add(aObject);
	}

	// Puts back every copy that is out.
	public void UnspawnAll()
	{
		// Iterates a snapshot because Destroy removes entries from myUsedObjects.
		List<GameObject> lUsedObjects = new List<GameObject>(myUsedObjects);
		for (int i = 0; i < lUsedObjects.Count; i++)
		{
			Destroy(lUsedObjects[i]);
		}
		myUsedObjects.Clear();
	}

	private GameObject CreateObject()
	{
		GameObject lObject = (GameObject)UnityEngine.Object.Instantiate(myPrefab);
		if (myDontDestroyOnLoad)
		{
			// Copies created here survive scene loads. Free copies destroyed anyway are skipped by
			// Get.
			UnityEngine.Object.DontDestroyOnLoad(lObject);
		}
		return lObject;
	}
}
