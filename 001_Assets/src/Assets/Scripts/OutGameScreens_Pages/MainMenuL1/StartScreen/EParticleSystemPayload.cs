// Particle id of the start button's burst (see Particles_Prefabs).
public static class EParticleSystemPayload
{
	public const int Go = (int)Particles_Prefabs.PARTICLE_GO;
}
