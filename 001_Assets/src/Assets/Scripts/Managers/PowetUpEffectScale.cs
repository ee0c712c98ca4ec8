/*
 * Picks this object's local scale on Awake from the current FOV platform. Any other platform keeps
 * the scale it already has.
 */
using UnityEngine;

public class PowetUpEffectScale : MonoBehaviour
{
    public Vector3 myIphone5Scale;
    public Vector3 myIpadScale;

    void Awake()
    {
        if (CustomUtility.CurrentFovPlatform == FOVPlatform.FOVP_IPHONE5)
        {
            transform.localScale = myIphone5Scale;
        }
        else if (CustomUtility.CurrentFovPlatform == FOVPlatform.FOVP_IPAD)
        {
            transform.localScale = myIpadScale;
        }
    }
}
