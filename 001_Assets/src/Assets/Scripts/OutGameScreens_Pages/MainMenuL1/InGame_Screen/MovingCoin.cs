/*
 * A coin sprite that starts invisible is placed at a start position and scale. A GoKit tween then
 * moves and scales it to a target over 0.3 s. The coin becomes visible when the tween starts,
 * after the optional delay, and destroys its own GameObject when the tween completes.
 */
using UnityEngine;

public class MovingCoin : MonoBehaviour
{
    private Vector3 myTargetPosition;
    private Vector3 myStartPosition;
    private Transform myTransform;
    private UISprite mySprite;

    private AbstractTween myTween;

    // Use this for initialization
    void Awake()
    {
        myTransform = transform;
        mySprite = GetComponent<UISprite>();
        mySprite.alpha = 0;
    }

	public void SetScale(ref Vector3 aStartPosition, ref Vector3 aTargetPosition, ref Vector3 aStartScale, ref Vector3 aTargetScale, float aDelay, bool useStartZ)
	{
		myStartPosition = aStartPosition;
		myTargetPosition = aTargetPosition;
        float someZ = myStartPosition.z;
        if(!useStartZ)
        {
                someZ=myTargetPosition.z;
        }
        // Start and target share one z, taken from the start or the target position according to
        // useStartZ and lowered by 0.01, so the tween moves the coin only in x and y.
        myTargetPosition.z = someZ-0.01f;
        myStartPosition.z = someZ-0.01f;
		myTransform.position = myStartPosition;
        myTransform.localScale = aStartScale;


		TweenConfig scaleConfig = new TweenConfig();
        scaleConfig.position(myTargetPosition, false);
		scaleConfig.scale(aTargetScale, false);
		scaleConfig.setIterations(1, LoopType.None);
        scaleConfig.onComplete(DestoryObject);
        scaleConfig.propertyUpdateType = UpdateType.TimeScaleIndependentUpdate;
        scaleConfig.setDelay(aDelay);
        scaleConfig.onStart(ShowSprite);

        myTween = Go.to(myTransform, 0.3f, scaleConfig);
	}

    private void ShowSprite(AbstractTween aTween)
    {
        mySprite.alpha = 1;
    }

    private void DestoryObject(AbstractTween aTween)
    {
        Destroy(gameObject);
    }
}
