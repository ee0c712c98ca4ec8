// Particle ids of the Tezla power-up (see Particles_Prefabs).
public static class SYSTEM_TYPE
{
	/// <summary>
	/// Ids handed to ParticleSystemFactory.ExecuteSystemAt.
	/// </summary>
	public const int ST_TEZLA_TRIGGER = (int)Particles_Prefabs.PARTICLE_TEZLA_TRIGGER;
	public const int ST_TEZLA_EXECUTION = (int)Particles_Prefabs.PARTICLE_TEZLA_EXECUTION;
}
