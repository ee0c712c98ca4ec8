// Host (example/): the power-up parts of a level scene ("Level1".."Level70"), with blank placeholder art: ShapeManager's
// power-up pieces (five per colour: 0 bomb, 1 Magic Arrow, 2 Sleepy Hourglass, 3 Electric Butterfly, 4 mystery box),
// PowerUpManager's prefabs (cluster projectile, Tezla spawner and arm, colour-pick updater, the A-bomb, slow-motion,
// X-ray and fever effects with their clips) and the component names of myPowerUpNames. Which piece carries which
// power-up is the designer's choice: the bomb of a hexagon is the cluster bomb, of a triangle the tap bomb; the
// butterfly of a cube or sphere picks a colour, of a hexagon or triangle sends Tezla zaps.
using System.Collections.Generic;
using UnityEngine;

public static class PowerUpScene
{
	static readonly string[] ourShapeNames = { "Cube", "Hexagon", "Sphere", "Triangle" };

	public static void Create(ShapeManager aManager, PowerUpManager aPowerUps, WinCondition aWinCondition)
	{
		aManager.myCubePowerUps = Pieces(0);
		aManager.myHexagonPowerUps = Pieces(1);
		aManager.mySpherePowerUps = Pieces(2);
		aManager.myPentagonPowerUps = Pieces(3);

		// Added by name: [4] and [5] are the bad mystery boxes.
		aPowerUps.myPowerUpNames = Build.List("ExplosivePowerUp", "XRayPowerUp", "SlowmoPowerUp", "ColorPickPowerUp", "MysteryBoxAddRocks", "MysteryBoxSwitchToRocks");
		aPowerUps.myClusterProjectile = ClusterProjectile();
		aPowerUps.myTezlaSpawner = TezlaSpawner();
		GameObject lUpdater = Build.Inactive("ColorPickUpdater", null);
		lUpdater.AddComponent<ColorPickPowerUpUpdater>();
		aPowerUps.myColorpickUpdater = Prefab(lUpdater);
		aPowerUps.myABombEffect = ABombEffect();
		aPowerUps.mySlowmoEffect = Prefab(FullScreenEffect("SlowmoEffect", "Sound_SlowMotion"));
		aPowerUps.myXRayEffect = Prefab(FullScreenEffect("XRayEffect", "Sound_XRay"));
		aPowerUps.myFeverEffect = Prefab(FeverEffect());
		// One mystery box in 20 spawned shapes.
		aWinCondition.myNrOfPackagesToSpawn = 1;
		aWinCondition.myOutOf = 20;
	}

	// The five power-up pieces of one colour. Finished as prefabs, so their copies in ShapeManager's pools wake at once.
	static GameObject[] Pieces(int aType)
	{
		GameObject[] lPieces = new GameObject[5];
		lPieces[0] = aType == 1 ? Piece(aType, "ClusterBomb").AddComponent<ClusterExplosivePowerUp>().gameObject
			: aType == 3 ? Piece(aType, "TapBomb").AddComponent<BombPowerUp>().gameObject
			: Piece(aType, "Bomb").AddComponent<ExplosivePowerUp>().gameObject;
		// X-ray turns its own collider off during a stage change: a box collider.
		GameObject lArrow = Piece(aType, "XRay");
		Object.DestroyImmediate(lArrow.GetComponent<SphereCollider>());
		Build.Collider(lArrow, Vector3.one);
		lPieces[1] = lArrow.AddComponent<XRayPowerUp>().gameObject;
		lPieces[2] = Piece(aType, "SlowMotion").AddComponent<SlowmoPowerUp>().gameObject;
		lPieces[3] = aType % 2 == 0 ? Piece(aType, "ColorBomb").AddComponent<ColorPickPowerUp>().gameObject
			: Piece(aType, "Tezla").AddComponent<TezlaPowerUp>().gameObject;
		// The box gets its power-up when it spawns (PowerUpManager.SpawnPackageAt).
		lPieces[4] = Piece(aType, "MysteryBox");
		for (int i = 0; i < lPieces.Length; i++)
		{
			Host.MakePrefab(lPieces[i]);
		}
		return lPieces;
	}

	// A shape of the colour with its power-up's icon (a sprite child, which X-ray hides while it is on).
	static GameObject Piece(int aType, string aPowerUp)
	{
		GameObject lPiece = Build.Inactive(ourShapeNames[aType] + "_" + aPowerUp, null);
		LevelScene.Piece(lPiece, aType, false);
		Build.Sprite(lPiece, "Icon", "POWER_" + aPowerUp);
		return lPiece;
	}

	static GameObject Prefab(GameObject aObject)
	{
		Host.MakePrefab(aObject);
		return aObject;
	}

	// A projectile a shape wide that flies with its trail particle; shapes it touches are removed.
	static GameObject ClusterProjectile()
	{
		GameObject lObject = Build.Inactive("ClusterProjectile", null);
		Build.Sprite(lObject, "Sprite", "EFFECT_ClusterProjectile");
		Build.Collider(lObject, Vector3.one).isTrigger = true;
		lObject.AddComponent<Rigidbody>().isKinematic = true;
		Sound(lObject, "Sound_ClusterProjectile", 1f);
		lObject.AddComponent<ClusterProjectile>();
		return Prefab(lObject);
	}

	// The spawner of the zaps.
	static GameObject TezlaSpawner()
	{
		GameObject lObject = Build.Inactive("TezlaSpawner", null);
		lObject.AddComponent<TezlaSpawner>().myTezlaArm = TezlaArm();
		return Prefab(lObject);
	}

	// A zap's arm: a line that flashes once (its clip) before its shape goes.
	public static LineRenderer TezlaArm()
	{
		GameObject lArm = Build.Inactive("TezlaArm", null);
		lArm.AddComponent<LineRenderer>();
		Build.AddClip(lArm, Build.Clip("Anim_TezlaArm", 0.3f));
		return Prefab(lArm).GetComponent<LineRenderer>();
	}

	// The giant mushroom's blast: its clip plays when it appears, and its end tells that the A-bomb is done.
	static GameObject ABombEffect()
	{
		GameObject lObject = Build.Inactive("ABombEffect", null);
		Build.Sprite(lObject, "Blast", "EFFECT_ABomb");
		AnimationClip lClip = Build.Event(Build.Clip("Anim_ABomb", 2f), 2f, "SendEvent", (int)PMMessageType.PM_PUP_ABOMB_DONE);
		Build.AddClip(lObject, lClip).playAutomatically = true;
		lObject.AddComponent<AnimationPMEvent>();
		return Prefab(lObject);
	}

	// A full-screen overlay with its sound and its start and end clips.
	static GameObject FullScreenEffect(string aName, string aSound)
	{
		GameObject lObject = Build.Inactive(aName, null);
		Build.Sprite(lObject, "Overlay", "EFFECT_" + aName);
		Build.Animation(lObject, 0.4f, "Anim_Effect_FullScreen_Start", "Anim_Effect_FullScreen_End");
		Sound(lObject, aSound, 10f);
		return lObject;
	}

	// The fever overlay with its particles (PlayParticle starts and stops them).
	static GameObject FeverEffect()
	{
		GameObject lObject = FullScreenEffect("FeverEffect", "Sound_Fever");
		PlayParticle lParticles = lObject.AddComponent<PlayParticle>();
		lParticles.myParticles = new List<ParticleSystem> { Build.Child<ParticleSystem>(lObject, "FeverParticles") };
		return lObject;
	}

	static void Sound(GameObject aObject, string aName, float aLength)
	{
		AudioClip lClip = new AudioClip();
		lClip.name = aName;
		lClip.length = aLength;
		AudioSource lSource = aObject.AddComponent<AudioSource>();
		lSource.clip = lClip;
		lSource.playOnAwake = false;
		lSource.loop = true;
	}
}
