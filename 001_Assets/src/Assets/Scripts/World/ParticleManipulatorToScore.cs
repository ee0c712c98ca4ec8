/*
 * Pulls the particles of one assigned, playing system toward myTarget, speeding them up as their
 * lifetime runs out. It kills each particle that comes within about 0.07 units of the target
 * (squared distance below 0.005).
 */
using UnityEngine;

public class ParticleManipulatorToScore : MonoBehaviour
{
    public Transform myTarget;

    private ParticleSystem.Particle[] particles;

    public ParticleSystem myParticleSystem { get; set; }

    void Awake()
    {
        // Particles beyond the first 100 are not read or moved.
        particles = new ParticleSystem.Particle[100];
    }

    void Update()
    {
        if( myParticleSystem == null || myParticleSystem.isPlaying == false )
            return;

        int count = myParticleSystem.GetParticles( particles );
        
        for( int i = 0; i < count; i++ )
        {
            float lengthToTravel = 2.7f;
            if( particles[ i ].lifetime < lengthToTravel )
            {
                float distanceLeft = ( lengthToTravel - particles[ i ].lifetime );
                float speed = distanceLeft / lengthToTravel;
                // Top speed here is 10 units per second, against 45 in ParticleManipulator. For
                // example, 1.35 seconds left gives 5.
                speed *= 10f;
                Vector3 targetPosition = myParticleSystem.transform.worldToLocalMatrix.MultiplyPoint( myTarget.position );
                particles[ i ].position = Vector3.MoveTowards( particles[ i ].position, targetPosition, speed * Time.deltaTime );

                Vector3 difference = ( particles[ i ].position - targetPosition );
                if( difference.sqrMagnitude < .005f )
                {
                    particles[ i ].lifetime = -1f;
                }
            }
        }

        myParticleSystem.SetParticles( particles, count );
    }
}
