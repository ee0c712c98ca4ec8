/*
 * Tweens the object's scale to 1 over 0.3 s as soon as it wakes. BeginScaleDown plays that tween
 * in reverse, and Update destroys the object once the tween component is no longer enabled.
 */
using UnityEngine;

public class PropScaler : MonoBehaviour
{
    private TweenScale myTweenScale;
    private bool myScaleDown;

    void Awake()
    {
        myTweenScale = TweenScale.Begin(gameObject, 0.3f, new Vector3(1.0f, 1.0f,1.0f));
    }

    void Update()
    {
        if (myScaleDown)
        {
            if (!myTweenScale.enabled)
            {
                myScaleDown = false;
                Destroy(gameObject);
            }
        }
    }

    public void BeginScaleDown()
    {
        myTweenScale.Play(false);
        myScaleDown = true;
    }
}
