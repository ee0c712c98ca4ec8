/*
 * A shape that can be chained: being in a chain is shown by swapping its mesh UVs to a highlight
 * set, and Die hides the shape and spawns a particle effect at its position plus an offset.
 */
using UnityEngine;

public class ChestShape : MonoBehaviour
{
	public Vector3 myParticleSystemOffset;

	private bool myIsInChain;
	
	private Vector2[] myDefaultUVSet;
	private Vector2[] myHighlightUVSet;
	
	private int myParticleSystemType;
	
	private void Awake() 
	{	
		myDefaultUVSet =   gameObject.GetComponent<MeshFilter>().mesh.uv;
		// The highlight set copies every default UV and moves it up by 0.25 in v, so (0.1, 0.2)
		// becomes (0.1, 0.45).
		myHighlightUVSet = new Vector2[gameObject.GetComponent<MeshFilter>().mesh.uv.GetLength(0)];
		for (int i = 0; i < myDefaultUVSet.GetLength(0); i++)
		{
			myHighlightUVSet[i] = myDefaultUVSet[i];
			myHighlightUVSet[i].y += 0.25f;
		}
		
		// Die uses this particle type unless ParticleSystemType is changed.
		myParticleSystemType = (int)Particles_Prefabs.PARTICLE_TILE_REMOVED;
	}
	
	void OnEnable()
	{
		Reset();
	}
	
	public void SetInChain(bool aState)
	{
		myIsInChain = aState;
		
		if (myIsInChain)
		{
			gameObject.GetComponent<MeshFilter>().mesh.uv = myHighlightUVSet;	
		}
		else
		{
			gameObject.GetComponent<MeshFilter>().mesh.uv = myDefaultUVSet;
		}
	}
	
	public bool IsInChain()
	{
		return myIsInChain;
	}
	
	/// <summary>
	/// Called from OnEnable, so a reused shape comes back unhighlighted and out of any chain.
	/// </summary>
	public void Reset()
	{
		myIsInChain = false;
		gameObject.GetComponent<MeshFilter>().sharedMesh.uv = myDefaultUVSet;
	}
	
	public void Die()
	{
		Vector3 particlePos = transform.position + myParticleSystemOffset;
		
		gameObject.active = false;
		RootSingleton.GetInstance().ParticleSystemFactory.ExecuteSystemAt(particlePos, myParticleSystemType);
	}
    
    public void SetStatic(bool aState)
    {
        rigidbody.isKinematic = aState;
    }
	
	public int ParticleSystemType
	{
		get{return myParticleSystemType;}
		set{myParticleSystemType = value;}
	}
}
