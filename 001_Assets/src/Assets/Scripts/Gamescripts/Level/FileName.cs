// Particle id of a level unlocking on the map (see Particles_Prefabs).
public static class FileName
{
	public const int FILE_GUI_LEVEL_UNLOCK_PARTICLE = (int)Particles_Prefabs.PARTICLE_LEVEL_UNLOCK;
}
