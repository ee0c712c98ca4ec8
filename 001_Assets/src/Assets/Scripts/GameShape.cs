/*
 * Gives each playable shape its state for chains, power-ups, packages and removal, and reports to
 * the level's managers when it dies. On Awake it caches two UV sets so that SetInChain can switch
 * the highlight on and off by swapping UV arrays. Removal runs in steps: AddToRemoveQueue hands
 * the object to the ShapeContainer once and sets IsDying, and Die then plays the death particle,
 * reports the score to WinCondition and may emit a score particle. Reset and OnEnable clear the
 * per-life flags so that the same object can be used again.
 */
using UnityEngine;

public class GameShape : MonoBehaviour
{
public enum SHAPE_TYPE
	{
	ST_CUBE = 0,
	ST_HEXAGON = 1,
	ST_SPHERE = 2,
	ST_TRIANGLE = 3,
	ST_ROCK = 4,
	ST_NR_TYPES = 5,
	SHIELD = 6
	}
public SHAPE_TYPE myShapeType;
public bool myIsStatic;
public bool myIsKey;
public bool myAddToContainerOnStart;
public bool mySetAsPowerUpOnStart;
public int myPowerUpTypeAtStart = -1;
public int myShapeValue;
public int myScoreValue;
public Vector3 myParticleSystemOffset;
bool myIsInChain;
Vector2[] myDefaultUVSet;
Vector2[] myHighlightUVSet;
int myParticleSystemType;
bool myIsPackage = false;
int myOriginalShapeValue;
bool myPlayHappyPackageSound = false;
bool myWasConverted = false;
bool myIsScaling = false;

// power up specific variables
bool myIsPowerUp;

// shape changer specific variables
bool myIsUsingTransparentMaterial = false;
bool myWasScaledFromShapeChanger = false;

// new chain specific variables
bool myRemovedByPowerUp;
bool myRemoveState;
bool myRemovedOnGameOver;
	
	public bool IsPowerUp
		{
		set{myIsPowerUp = value;}
		get{return myIsPowerUp;}
		}

	/// <summary>
	/// Returns the PowerUp component's type when this shape is flagged as a power-up, 4 when it is
	/// flagged but has no PowerUp component, and -1 when it is not a power-up at all.
	/// </summary>
	public int PowerUpType()
		{
		if(IsPowerUp)
			{
			var powerUpComponent = GetComponent<PowerUp>();
			if(powerUpComponent != null)
				{
				return powerUpComponent.PoweUpType;
				}
			return 4;
			}
		return -1;
		}
	
	void Awake()
		{
		// MeshFilter.mesh gives this object its own mesh instance, so the UV swaps below change
		// only this shape.
		myDefaultUVSet = gameObject.GetComponent<MeshFilter>().mesh.uv;
		myHighlightUVSet = new Vector2[gameObject.GetComponent<MeshFilter>().mesh.uv.GetLength(0)];
		for(int i = 0; i < myDefaultUVSet.GetLength(0); i++)
			{
			myHighlightUVSet[i] = myDefaultUVSet[i];
			// The highlight set is the default set moved up a quarter of the texture height. For
			// example, UV (0.1, 0.5) becomes (0.1, 0.75).
			myHighlightUVSet[i].y += 0.25f;
			}

		if(mySetAsPowerUpOnStart)
			{
			if(myPowerUpTypeAtStart != (int)PowerUp.PowerUpTypes.PowerUpType_BombWithCluster)
				{
				SetAsPowerUp(myPowerUpTypeAtStart, false, false);
				}
			else
				{
				// A start-up power-up of the BombWithCluster type becomes a package that plays the
				// happy sound on its first ExecutePowerUp. Every other type gets neither flag.
				SetAsPowerUp(myPowerUpTypeAtStart, true, true);
				}
			}

		if(myIsStatic)
			{
			rigidbody.isKinematic = true;
			}

		if(myAddToContainerOnStart)
			{
			}

		if(myIsKey)
			{
			// Key shapes always score 5000, whatever score value was set in the inspector.
			myScoreValue = 5000;
			}

		myParticleSystemType = (int)myShapeType;
		// Reset restores the shape value from this saved copy.
		myOriginalShapeValue = myShapeValue;

		}

	void OnEnable()
		{
		// A re-enabled shape starts with no pending removal, so AddToRemoveQueue will accept it
		// again.
		ResetParticleSystemType();
		myRemoveState = false;
		myRemovedByPowerUp = false;
		myIsDying = false;
		}

	private void OnDisable()
		{
		
		}

	void Update()
		{
		// Each frame, while a container is registered, this shape hands itself to that container.
		if(MainSingleton.GetInstance().ShapeContainer != null)
			MainSingleton.GetInstance().ShapeContainer.AddGameShape(gameObject);
		}

	public void SetAsPowerUp(int aType, bool isPackage, bool playHappySound)
		{
		myPlayHappyPackageSound = playHappySound;
		myIsPowerUp = true;
		// Needs a PowerUp component on the same object. Without one, this line throws a
		// NullReferenceException.
		GetComponent<PowerUp>().PoweUpType = aType;
		myIsPackage = isPackage;
		}

	public void SetInChain(bool aState)
		{
		myIsInChain = aState;

		// Power-ups and rocks record the chain state but never change their UVs.
		if(myIsPowerUp || myShapeType == SHAPE_TYPE.ST_ROCK)
			return;

		if(myIsInChain)
			{
			gameObject.GetComponent<MeshFilter>().mesh.uv = myHighlightUVSet;
			}
		else
			{
			gameObject.GetComponent<MeshFilter>().mesh.uv = myDefaultUVSet;
			}
		}

	public bool IsInChain()
		{
		return myIsInChain;
		}

	public void Reset()
		{
		myIsInChain = false;
		myIsPackage = false;
		myPlayHappyPackageSound = false;
		myShapeValue = myOriginalShapeValue;
		myParticleSystemType = (int)myShapeType;
		// Unlike SetInChain, this writes to sharedMesh rather than to the per-object mesh.
		gameObject.GetComponent<MeshFilter>().sharedMesh.uv = myDefaultUVSet;
		myWasConverted = false;
		myIsScaling = false;
		myRemovedByPowerUp = false;
		myRemoveState = false;
		myRemovedOnGameOver = false;
		if(gameObject.GetComponent<ChangeShapeOnTime>() != null)
			{
			// DestroyImmediate removes the component at once instead of at the end of the frame,
			// so it cannot act again on the reset shape.
			DestroyImmediate(gameObject.GetComponent<ChangeShapeOnTime>());
			}
		myIsDying = false;
		}

	public void Die()
		{
		if (gameObject.GetComponent<ChangeShapeOnTime>() != null)
		{
			DestroyImmediate(gameObject.GetComponent<ChangeShapeOnTime>());
		}


		Vector3 particleSystemPosition = transform.position + myParticleSystemOffset;
		// Uses the current particle type, which other code may have changed through
		// ParticleSystemType. The next line then sets it back to the shape's own type for the next
		// death.
		MainSingleton.GetInstance().ParticleSystemFactory.ExecuteSystemAt(particleSystemPosition, myParticleSystemType);
		myParticleSystemType = (int)myShapeType;
		if (myIsPackage)
		{
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_GAME_PACKAGE_NOT_ON_LEVEL);
		}
		// The score and key flag go to WinCondition before the optional score particle is emitted.
		MainSingleton.GetInstance().WinCondition.ReportShape(GetScoreToAdd(), myIsKey);

		ScoreParticle();
		}
	
	private void ScoreParticle()
		{
		bool showScoreParticle = false;
		// The score particle is shown only in the highscore and static win-condition modes.
		if (MainSingleton.GetInstance().myCurrentWincondition == WIN_CONDITION_MODE.WC_HIGHSCORE || MainSingleton.GetInstance().myCurrentWincondition == WIN_CONDITION_MODE.WC_STATIC)
			{
			showScoreParticle = true;
			}

		if (showScoreParticle)
			{
			FeverData data = new FeverData();
			data.myID = 0;
			// The system is fetched without playing and cleared. It then emits one particle for a
			// normal shape or ten for a key, and the fever update message carries it.
			data.mySystem = RootSingleton.GetInstance().ParticleSystemFactory.ExecuteSystemAtNoPlay(transform.position, Quaternion.identity, 29);
			data.mySystem.Clear();

			if (!myIsKey)
				{
				data.mySystem.Emit(1);
				}
			else
				{
				data.mySystem.Emit(10);
				}

			Postmaster.GetInstance().SendMessage(PMMessageType.PM_UPDATE_FEVER, data);
			}
		}

	public void DieTutorial()
		{
		// The tutorial death plays the shape type's particle through RootSingleton's factory. It
		// skips the win-condition report and the package message.
		Vector3 particleSystemPosition = transform.position + myParticleSystemOffset;
		RootSingleton.GetInstance().ParticleSystemFactory.ExecuteSystemAt(particleSystemPosition, (int)myShapeType);

		ScoreParticle();
		}

	public int GetScoreToAdd()
		{
		return myScoreValue;
		}

	private bool myIsDying = false;
	public bool IsDying
		{
		get{return myIsDying;}
		}

	public void AddToRemoveQueue()
		{
		// The IsDying guard makes removal happen only once per life. Later calls, including calls
		// during the cannonball delay, return here.
		if (myIsDying)
		{
			return;
		}
		if(!IsPowerUp)
			{
			MainSingleton.GetInstance().ShapeContainer.AddToRemoveQueue(gameObject);
			}
		else if(PowerUpType() == (int)PowerUp.PowerUpTypes.PowerUpType_CannonBall)
			{
			// Cannonball power-ups join the queue 0.1 s later through RemoveFromQueue. IsDying is
			// set at once below, so calls made during the delay are ignored.
			Invoke("RemoveFromQueue", 0.1f);
			}
		else
			{
			MainSingleton.GetInstance().ShapeContainer.AddToRemoveQueue(gameObject);
			}
		myIsDying = true;
		}

	public void RemoveFromQueue()
	{
		myIsDying = true;
		MainSingleton.GetInstance().ShapeContainer.AddToRemoveQueue(gameObject);

	}

	void OnTriggerEnter(Collider aCollider)
		{
		if(aCollider.GetComponent<ClusterProjectile>() != null)
			{
			myRemovedByPowerUp = true;
			// A shape hit by a cluster projectile is marked as removed by a power-up before it is
			// queued.
			AddToRemoveQueue();
			}
		else if(aCollider.GetComponent<AnimationPMEvent>() != null)
			{
			MainSingleton.GetInstance().ShapeTransitionManager.AddScaleTransition(gameObject, null, 10f);
			if(myIsPackage)
				{
				Postmaster.GetInstance().SendMessage(PMMessageType.PM_GAME_PACKAGE_NOT_ON_LEVEL);
				}
			}
		}

	public void ExecutePowerUp()
		{
		if(myIsPowerUp)
			{
			var powerUpComponent = GetComponent<PowerUp>();
			if(powerUpComponent != null)
				{
				powerUpComponent.Execute();
				}

			if(myIsPackage)
				{
				Vector3 particleSystemPosition = transform.position + myParticleSystemOffset;

				if(myPlayHappyPackageSound)
					{
					// The flag is cleared first, so the happy particle and sound play only on the
					// first execution of a package.
					myPlayHappyPackageSound = false;
					MainSingleton.GetInstance().ParticleSystemFactory.ExecuteSystemAt(particleSystemPosition, 18);
					Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_MYSTERYBOX_HAPPY);
					}
				}
			}
		}

	public void SetStatic(bool aState)
		{
		rigidbody.isKinematic = aState;
		}

	/// <summary>
	/// Lets other code pick a different death effect for the next Die. ResetParticleSystemType and
	/// Die set it back to the shape type.
	/// </summary>
	public int ParticleSystemType 
		{
		set{myParticleSystemType = value;}
		get{return myParticleSystemType;}
		}

	public void ResetParticleSystemType()
		{
		myParticleSystemType = (int)myShapeType;
		}

	public int ShapeValue
		{
		get{return myShapeValue;}
		}

	public bool IsPackage
		{
		get{return myIsPackage;}
		}

	public void NoPackage()
		{
		myIsPackage = false;
		}

	// For Shape Changer Power up
	public void SwitchToTransparentMaterial()
		{
		myIsUsingTransparentMaterial = true;
		gameObject.renderer.material = MainSingleton.GetInstance().ShapeManager.myTransperantMaterial;
		}

	public void SwitchToOpaqueMaterial()
		{
		myIsUsingTransparentMaterial = false;
		gameObject.renderer.material = MainSingleton.GetInstance().ShapeManager.myOpaqueMaterial;
		}

	public bool WasConverted
		{
		set{myWasConverted = value;}
		get{return myWasConverted;}
		}

	public bool IsScaling
		{
		set{myIsScaling = value;}
		get{return myIsScaling;}
		}

	public bool IsTransparent
		{
		get{return myIsUsingTransparentMaterial;}
		}

	public bool ScaledFromShapeChanger
		{
		set{myWasScaledFromShapeChanger = value;}
		get{return myWasScaledFromShapeChanger;}
		}



	public bool RemovedByPowerUp
		{
		set{myRemovedByPowerUp = value;}
		get{return myRemovedByPowerUp;}
		}

	public bool RemoveMe
		{
		set{myRemoveState = value;}
		get{return myRemoveState;}
		}
	
	public bool RemovedOnGameOver
		{
		set{myRemovedOnGameOver = value;}
		get{return myRemovedOnGameOver;}
		}	
	}
