/*
 * After myDelay seconds, and then myTimeToChange more, swaps this shape for a static shape of
 * another type through a scale transition. The new shape keeps the parent and gets myTimeToChange,
 * so it changes again in turn. This component destroys itself at the swap.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangeShapeOnTime : MonoBehaviour 
{
    public float myDelay;
    public float myTimeToChange;
    private float myElapsedTime;
    private float myElapsedTimeToDelay;
    private List<int> myTypes;

    // Use this for initialization
    void Start()
    {
        myElapsedTime = 0;
        myTypes = new List<int>(4);
        for(int i = 0; i< 4; i++)
        {
            myTypes.Add(i);
        }
    }

    // Update is called once per frame
    void Update()
    {
        myElapsedTimeToDelay += Time.deltaTime;
        if(myElapsedTimeToDelay >= myDelay)
        {
            // The change timer only counts once the delay has run out.
            myElapsedTime += Time.deltaTime;
            if (myElapsedTime >= myTimeToChange)
            {
                // While the shape is scaling or in a chain, the swap waits. The timer stays past
                // its limit, so the swap is retried every frame.
                if (gameObject.GetComponent<GameShape>().IsScaling)
                {
                    return;
                }
                if (gameObject.GetComponent<GameShape>().IsInChain())
                {
                    return;
                }
                int type = (int)gameObject.GetComponent<GameShape>().myShapeType;
                myTypes.Remove(type);

                // Three type indices remain after the removal, and integer Random.Range excludes
                // its maximum, so 0 to 2 picks any of them.
                GameObject shape = MainSingleton.GetInstance().ShapeManager.GetStaticShape(myTypes[Random.Range(0, 3)]);
                if(transform.parent != null)
                {
                    shape.transform.parent = transform.parent;
                }
                if(shape.GetComponent<ChangeShapeOnTime>() == null)
                {
                    shape.AddComponent("ChangeShapeOnTime");
                }
                Destroy(gameObject.GetComponent<ChangeShapeOnTime>());
                // Only myTimeToChange is copied; the new component keeps its own myDelay.
                shape.GetComponent<ChangeShapeOnTime>().myTimeToChange = myTimeToChange;
                MainSingleton.GetInstance().ShapeTransitionManager.AddScaleTransition(gameObject, shape, 15);
            }
        }
    }
}
