/*
 * At Start, static-batches the meshes under this object.
 */
using UnityEngine;

public class StaticRuntime : MonoBehaviour
{
	void Start()
	{
		StaticBatchingUtility.Combine(gameObject);
	}
}
