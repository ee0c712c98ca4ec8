/*
 * Switches listed renderers between a default and a highlighted look by shifting both the material
 * texture offset and the mesh UVs by 0.25 in y. The first OnEnable caches the mesh filters and
 * both UV sets. Every OnEnable resets all renderers to default, and ToggleOffset flips a single
 * renderer.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialSelect : MonoBehaviour 
{
    public List<Renderer> myRenderers;

    Vector2[] myDefaultUVSet = null;
    Vector2[] myHighlightUVSet = null;
    List<MeshFilter> myMeshFilters;

	void Awake () 
    {
        
	}

    void OnEnable()
    {
        if (myMeshFilters == null)
        {
            myMeshFilters = new List<MeshFilter>(myRenderers.Count);
            for (int i = 0; i < myRenderers.Count; i++)
            {
                myMeshFilters.Add(myRenderers[i].GetComponent<MeshFilter>());
            }

            // Both UV sets are copied from the first mesh and shared by all meshes, so every mesh
            // needs that same vertex count.
            myDefaultUVSet = myMeshFilters[0].mesh.uv;
            myHighlightUVSet = new Vector2[myMeshFilters[0].mesh.uv.GetLength(0)];

            for (int i = 0; i < myDefaultUVSet.GetLength(0); i++)
            {
                myHighlightUVSet[i] = myDefaultUVSet[i];
                myHighlightUVSet[i].y += 0.25f;
            }
        }


        for (int i = 0; i < myMeshFilters.Count; i++)
        {
            myMeshFilters[i].mesh.uv = myDefaultUVSet;
            myRenderers[i].material.mainTextureOffset = Vector2.zero;
        }
    }

    public void ToggleOffset(int aIndex)
    {
        Renderer rend = myRenderers[aIndex];

        // The offset is compared exactly, so any value other than 0 or 0.25 leaves the renderer
        // unchanged.
        if (rend.material.mainTextureOffset.y == 0.0f)
        {
            rend.material.mainTextureOffset = new Vector2(0, 0.25f);
            myMeshFilters[aIndex].mesh.uv = myHighlightUVSet;
        }
        else if (rend.material.mainTextureOffset.y == 0.25f)
        {
            rend.material.mainTextureOffset = Vector2.zero;
            myMeshFilters[aIndex].mesh.uv = myDefaultUVSet;
        }
    }
}
