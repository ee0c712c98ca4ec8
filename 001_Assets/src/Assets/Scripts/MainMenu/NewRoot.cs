/*
 * Caches this object's transform on Awake and sets a uniform local scale taken from
 * myIphone5Scale.
 */
using UnityEngine;

public class NewRoot : MonoBehaviour
{
	private Transform myTransform;

    public float myIphoneScale = 0.002083333f;
    public float myIpadScale = 0.001953125f;
    public float myIphone5Scale = 0.001760563f;


	void Awake()
    {
		myTransform = transform;
        float aCurrentRatio = CustomUtility.CurrentAspectRatio;

		myTransform.localScale = new Vector3(myIphone5Scale, myIphone5Scale, myIphone5Scale);
    }
}
