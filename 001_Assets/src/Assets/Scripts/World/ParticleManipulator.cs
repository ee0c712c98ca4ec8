/*
 * Pulls the particles of registered systems toward myTarget and reports each arrival as an ID 2
 * fever update. Each frame it reads every system into a shared 40-slot buffer. It moves the
 * particles whose remaining lifetime is under 2.7 seconds, writes them back, and drops systems
 * whose GameObject has gone inactive.
 */
using UnityEngine;

public class ParticleManipulator : MonoBehaviour
{
    public Transform myTarget;

    private ParticleSystem.Particle[] particles;
    private System.Collections.Generic.List<ParticleSystem> myParticleSystems;

    void Awake()
    {
        particles = new ParticleSystem.Particle[40];
        myParticleSystems = new System.Collections.Generic.List<ParticleSystem>( 30 );
    }

    void Update()
    {
        // Iterates backwards so that RemoveAt does not skip the next system.
        for( int i = myParticleSystems.Count - 1; i >= 0; i-- )
        {
            int count = myParticleSystems[ i ].GetParticles( particles );

            for( int j = 0; j < count; j++ )
            {
                float lengthToTravel = 2.7f;
                if( particles[ j ].lifetime < lengthToTravel )
                {
                    float distanceLeft = ( lengthToTravel - particles[ j ].lifetime );
                    // Speed grows as lifetime runs out: 0 at 2.7 seconds left and 45 units per
                    // second at 0. For example, 0.9 seconds left gives 30.
                    float speed = distanceLeft / lengthToTravel;
                    speed *= 45f;
                    // Positions are compared in the system's local space.
                    Vector3 targetPosition = myParticleSystems[ i ].transform.worldToLocalMatrix.MultiplyPoint( myTarget.position );
                    particles[ j ].position = Vector3.MoveTowards( particles[ j ].position, targetPosition, speed * Time.deltaTime );

                    Vector3 difference = ( particles[ j ].position - targetPosition );
                    if( difference.sqrMagnitude < .05f )
                    {
                        // A negative lifetime removes the particle when SetParticles runs, so each
                        // arrival is reported only once.
                        particles[ j ].lifetime = -1f;

                        FeverData data = new FeverData();
                        data.myID = 2;
                        data.myValue = .02f;

                        Postmaster.GetInstance().SendMessage( PMMessageType.PM_UPDATE_FEVER, data );
                    }
                }
            }

            myParticleSystems[ i ].SetParticles( particles, count );

            if( myParticleSystems[ i ].gameObject.active == false )
                myParticleSystems.RemoveAt( i );
        }
    }

    public void AddParticle( ParticleSystem aParticleSystem )
    {
        myParticleSystems.Add( aParticleSystem );
    }
}
