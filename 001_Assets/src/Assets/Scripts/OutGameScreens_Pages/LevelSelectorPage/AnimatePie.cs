using UnityEngine;

/// <summary>
/// Scrolls the main texture sideways at `speed` texture widths per second.
/// </summary>
public class AnimatePie : MonoBehaviour 
{
    public float speed = 1.0f;
    private float myOffset;

	// Use this for initialization
	void Awake () 
    {
        myOffset = 0;
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        myOffset += speed * Time.deltaTime;
        // Wrapping back by one keeps the offset in a small range without changing what is drawn,
        // because the texture repeats every 1.0 units.
        if (myOffset > 1.0f)
        {
            myOffset--;
        }
        renderer.material.SetTextureOffset("_MainTex", new Vector2(myOffset,0));
	}
}
