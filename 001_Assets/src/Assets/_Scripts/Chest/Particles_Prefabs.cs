// Particle ids: indexes into ParticleSystemFactory.myParticleSystems (a scene list, pooled per entry).
// SYSTEM_TYPE, EParticleSystemPayload, FileName and RootSingleton.ESystem are other names for these values.
// Index -> purpose: 0-4 shape destroyed, by GameShape.SHAPE_TYPE (cube, hexagon, sphere, triangle, rock; 4 also the
// ClusterExplosivePowerUp blast), 5 cluster projectile trail (2 projectiles), 6 chest tile removed, 7 daily reward
// checked, 8 start button "Go", 9 Tezla trigger (the Tezla shape), 10 Tezla execution (each target), 11 cluster
// projectile trail (4 projectiles), 12 level unlocked on the map, 13 best score (win panel), 14 colour-pick shape,
// 15 BombPowerUp blast, 16 ExplosivePowerUp blast, 17 mystery-box power-up shape, 18 happy mystery box,
// 19 star shown (win panel), 20 star level complete (win panel), 25 level-up chest, 29 score/fever particles,
// 30 long chain ("Wow"), 31 power-up count; 21-24 and 26-28 unused. PlayParticle.ShowParticle takes any index.
public enum Particles_Prefabs
{
	PARTICLE_TILE_REMOVED = 6,
	PARTICLE_DAILY_REWARD_CHECKED = 7,
	PARTICLE_GO = 8,
	PARTICLE_TEZLA_TRIGGER = 9,
	PARTICLE_TEZLA_EXECUTION = 10,
	PARTICLE_LEVEL_UNLOCK = 12,
	PARTICLE_BEST_SCORE = 13,
	PARTICLE_STAR = 19,
	PARTICLE_STAR_LEVEL_COMPLETE = 20
}
