/*
 * Moves this transform to myTarget's local position while scaling it to 0.4 over 0.3 s and starts
 * the particle effect. When that tween completes, a second tween waits 0.1 s and then scales the
 * transform to 0.28.
 */
using UnityEngine;

public class StarSuccessTween : MonoBehaviour 
{
    public Transform myTarget;
    public ParticleSystem myParticle;

    public void Play()
    {
        Go.to(transform, 0.3f, 
        new TweenConfig().
        setUpdateType(UpdateType.LateUpdate).
        localPosition(myTarget.localPosition, false).
        scale(new Vector3(0.4f, 0.4f, 1), false).
        setEaseType(EaseType.BackIn).
        onComplete(OnTweenComplete));
    
        myParticle.Play();
    }

    private void OnTweenComplete(AbstractTween aTween)
    {
        Go.to(transform, 0.3f,
        new TweenConfig().
        setUpdateType(UpdateType.LateUpdate).setDelay(0.1f).
        scale(new Vector3(0.28f, 0.28f, 1), false).
        setEaseType(EaseType.BackIn));

    }
}
