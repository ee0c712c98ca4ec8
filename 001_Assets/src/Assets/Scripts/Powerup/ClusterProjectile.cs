/*
 * Moves a projectile in a straight line at mySpeed once Launch has set its direction and spawned a
 * trail particle system through the particle factory; until then Update returns at once. Each
 * frame the trail is placed at the projectile's position plus myParticleEffectOffset and given the
 * projectile's rotation. The collider is removed once the projectile rises above y 3.5, and the
 * projectile destroys itself when the trail's game object goes inactive. Its audio pauses and
 * resumes on the pause-menu messages, which are subscribed in Awake and unsubscribed in OnDestroy.
 */
using UnityEngine;

public class ClusterProjectile : MonoBehaviour
{
	private Transform       myTransform;
	private Vector3         myDirection;
	private ParticleSystem  myTrailParticleEffect;
	public  Vector3         myParticleEffectOffset;
    private AudioSource     myAudio;

	public float mySpeed = 10.0f;

	void Awake()
	{
        myAudio = audio;
		myTransform = transform;
		//An arbitrary initial vector
		myDirection = new Vector3(1.0f,0.0f,0.0f);

        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_SHOW_PAUSE_MENU);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_HIDE_PAUSE_MENU);
	}

    void OnDestroy()
    {
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_SHOW_PAUSE_MENU);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_HIDE_PAUSE_MENU);
    }

	// Update is called once per frame
	void Update () 
	{
		// The trail stays null until Launch assigns it, so a projectile that was never launched
		// stays still.
		if(myTrailParticleEffect == null)
		{
			return;
		}
		// Once the collider is destroyed the collider test is false, so the removal runs at most
		// once.
		if(myTransform.position.y > 3.5f && collider)
		{
			Destroy(collider);
		}
		myTransform.position += myDirection * mySpeed * Time.deltaTime;

		myTrailParticleEffect.transform.position = myTransform.position + myParticleEffectOffset;
		myTrailParticleEffect.transform.rotation = myTransform.rotation;

		//Suicide on particle end
		if(myTrailParticleEffect.gameObject.active == false)
		{
			Destroy(this.gameObject);
		}
	}

	public void Launch(Vector3 aDirection, int aParticleID)
	{
		myDirection = aDirection;
		Vector3 point = myDirection * 100;
		myTransform.LookAt(-point);
		myTrailParticleEffect = MainSingleton.GetInstance().ParticleSystemFactory.ExecuteSystemAt(this.transform.position, Quaternion.identity, aParticleID);
	}

    private void RecieveMessage(EventMessage aMessage)
    {
        if (aMessage.PMMessageType == PMMessageType.PM_SHOW_PAUSE_MENU)
        {
            myAudio.Pause();
        }
        else if (aMessage.PMMessageType == PMMessageType.PM_HIDE_PAUSE_MENU)
        {
            myAudio.Play();
        }
    }
}
