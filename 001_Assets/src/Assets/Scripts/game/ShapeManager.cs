/*
 * Keeps pools of every playable shape, hands shapes out and takes them back. Awake creates pools
 * of 20 for moving, static and rock shapes, and pools of 3 for each of 20 power-up prefabs, all
 * using ReinitShape as their reset callback. The Get methods map an integer or a shape type to a
 * pool. DestroyShape reads the object's GameShape component and returns the object to the matching
 * pool, or destroys it outright. Spawn positions come from the assigned ShapePositionManager,
 * offset by the spawner's position.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShapeManager : MonoBehaviour 
{
	public GameObject myCubeShape;
	public GameObject myHexagonShape;
	public GameObject myTriangleShape;
	public GameObject mySphereShape;
	
	public GameObject myCubeShape_Static;
	public GameObject myHexagonShape_Static;
	public GameObject myTriangleShape_Static;
	public GameObject mySphereShape_Static;
	
	public GameObject myRockShape;
	
	public GameObject[] myCubePowerUps;
	public GameObject[] mySpherePowerUps;
	public GameObject[] myHexagonPowerUps;
	public GameObject[] myPentagonPowerUps;
	
	public ShapePositionManager myShapePositionManager;
	
	private GameObjectPool myCubeShapes = null;
	private GameObjectPool myHexagonShapes = null;
	private GameObjectPool myTriangleShapes = null;
	private GameObjectPool mySphereShapes = null;
	private GameObjectPool myRockShapes = null;

	private GameObjectPool myCubeShapes_Static = null;
	private GameObjectPool myHexagonShapes_Static = null;
	private GameObjectPool myTriangleShapes_Static = null;
	private GameObjectPool mySphereShapes_Static = null;

	/// <summary>
	/// Four blocks of five pools, in the order cube, hexagon, sphere, pentagon. A shape type value
	/// k selects block k, and the power-up level selects the slot within it.
	/// </summary>
	private List<GameObjectPool> myPowerUpShapePools = null;
	
	public Material myOpaqueMaterial;
	public Material myTransperantMaterial;
	
	/// <summary>
	/// Fourteen local offsets in two rows of seven: x from -1.5 to 1.5 in steps of 0.5, at y 0 and
	/// y 1. mySpawnPositionIndexData holds the matching indices 0 to 13.
	/// </summary>
	private List<Vector3> mySpawnPositions = null;
	private List<int> mySpawnPositionIndexData = null;
	
	void Awake () 
	{
		myCubeShapes = new GameObjectPool(myCubeShape, 20, ReinitShape);
		myHexagonShapes = new GameObjectPool(myHexagonShape, 20, ReinitShape);
		myTriangleShapes = new GameObjectPool(myTriangleShape, 20, ReinitShape);
		mySphereShapes = new GameObjectPool(mySphereShape, 20, ReinitShape);
		myRockShapes = new GameObjectPool(myRockShape, 20, ReinitShape);
		
		myCubeShapes_Static = new GameObjectPool(myCubeShape_Static, 20, ReinitShape);
		myHexagonShapes_Static = new GameObjectPool(myHexagonShape_Static, 20, ReinitShape);
		myTriangleShapes_Static = new GameObjectPool(myTriangleShape_Static, 20, ReinitShape);
		mySphereShapes_Static = new GameObjectPool(mySphereShape_Static, 20, ReinitShape);
		
		SetupPowerUpShapes();
		
		SetupSpawnPositions();
		
		//let the shape manager recieve the message about game over
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE);
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_LEVEL_FAILED);

		// Changes the assigned material itself, so every renderer sharing it draws white at half
		// opacity.
		myTransperantMaterial.color = new Color(1.0f,1.0f,1.0f,0.5f);
	}
	
	private void SetupSpawnPositions()
	{
		mySpawnPositions = new List<Vector3>(14);
		mySpawnPositions.Add(new Vector3(-1.5f, 0.0f, 0.0f));
		mySpawnPositions.Add(new Vector3(-1.0f, 0.0f, 0.0f));
		mySpawnPositions.Add(new Vector3(-0.5f, 0.0f, 0.0f));
		mySpawnPositions.Add(new Vector3(0.0f, 0.0f, 0.0f));
		mySpawnPositions.Add(new Vector3(0.5f, 0.0f, 0.0f));
		mySpawnPositions.Add(new Vector3(1.0f, 0.0f, 0.0f));
		mySpawnPositions.Add(new Vector3(1.5f, 0.0f, 0.0f));
		
		mySpawnPositions.Add(new Vector3(-1.5f, 1.0f, 0.0f));
		mySpawnPositions.Add(new Vector3(-1.0f, 1.0f, 0.0f));
		mySpawnPositions.Add(new Vector3(-0.5f, 1.0f, 0.0f));
		mySpawnPositions.Add(new Vector3(0.0f, 1.0f, 0.0f));
		mySpawnPositions.Add(new Vector3(0.5f, 1.0f, 0.0f));
		mySpawnPositions.Add(new Vector3(1.0f, 1.0f, 0.0f));
		mySpawnPositions.Add(new Vector3(1.5f, 1.0f, 0.0f));
		
		mySpawnPositionIndexData = new List<int>(14);
		for(int i = 0; i < 14; ++i)
		{
			mySpawnPositionIndexData.Add(i);
		}
	}
	
	private void SetupPowerUpShapes()
	{
		// Each array needs at least five prefabs, one per power-up level from 0 to 4; the block
		// order here fixes the index used by GetPowerUpShape and DestroyShape.
		List<GameObject[]> lPowerUpList = new List<GameObject[]>(4);
		lPowerUpList.Add(myCubePowerUps);
		lPowerUpList.Add(myHexagonPowerUps);
		lPowerUpList.Add(mySpherePowerUps);
		lPowerUpList.Add(myPentagonPowerUps);
		
		myPowerUpShapePools = new List<GameObjectPool>(20);
		
		for(int j = 0; j < 4; ++j)
		{
			for(int i = 0; i < 5; ++i)
			{
				GameObjectPool lPowerUpShape = new GameObjectPool(lPowerUpList[j][i], 3, ReinitShape);
				myPowerUpShapePools.Add(lPowerUpShape);
			}
		}
	}
	
	private void OnDestroy() 
	{
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE);
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_LEVEL_FAILED);
	}
	
	/// <summary>
	/// Mapping: 0 cube, 1 hexagon, 2 sphere, 3 triangle, 4 rock. Any other value returns null.
	/// </summary>
	public GameObject GetShape(int aType)
	{
		if( aType == 0 )
		{
			return myCubeShapes.Get();
		}
		else if( aType == 1 )
		{
			return myHexagonShapes.Get();
		}
		else if( aType == 2 )
		{
			return mySphereShapes.Get();
		}
		else if( aType == 3 )
		{
			return myTriangleShapes.Get();
		}
		else if( aType == 4 )
		{
			return myRockShapes.Get();
		}
		return null;
	}
	
	/// <summary>
	/// Only the five moving pools are emptied; static and power-up shapes stay out.
	/// </summary>
	public void ReturnAllActiveShapesToPool()
	{
		myCubeShapes.UnspawnAll();
		myHexagonShapes.UnspawnAll();
		mySphereShapes.UnspawnAll();
		myTriangleShapes.UnspawnAll();
		myRockShapes.UnspawnAll();
	}
	
	/// <summary>
	/// Same mapping as GetShape but without rocks, so 4 and above return null.
	/// </summary>
	public GameObject GetStaticShape(int aType)
	{
		if( aType == 0 )
		{
			return myCubeShapes_Static.Get();
		}
		else if( aType == 1 )
		{
			return myHexagonShapes_Static.Get();
		}
		else if( aType == 2 )
		{
			return mySphereShapes_Static.Get();
		}
		else if( aType == 3 )
		{
			return myTriangleShapes_Static.Get();
		}
		return null;
	}
	
	public GameObject GetPowerUpShape(GameShape.SHAPE_TYPE aShapeType, int aPowerUpLevel)
	{
		// For example, shape type 2 at level 3 gives 2 * 5 + 3 = 13, the fourth pool of the sphere
		// block.
		int lIndex = (int)aShapeType * 5 + aPowerUpLevel;
		return myPowerUpShapePools[lIndex].Get();
	}
	
	/// <summary>
	/// Objects without a rigidbody, or marked myAddToContainerOnStart, are destroyed outright
	/// instead of pooled. Other shapes are reset first. Power-ups then go back to their power-up
	/// pool by the same index GetPowerUpShape uses, and plain shapes go to the moving or static
	/// pool of their type.
	/// </summary>
	public void DestroyShape( GameObject aObject)
	{
		GameShape lGameShape = aObject.GetComponent<GameShape>();
		
		if(aObject.rigidbody == null || lGameShape.myAddToContainerOnStart)
		{
			Destroy(aObject);
			return; 
		}
		
		lGameShape.Reset();
		
		
		int lShapeType = (int)lGameShape.myShapeType;
		if(lGameShape.IsPowerUp)
		{
			int lPowerUpLevel = lGameShape.PowerUpType();
			int lIndex = lShapeType * 5 + lPowerUpLevel;
			// Level 4 power-ups lose their PowerUp component before returning to the pool.
			if(lPowerUpLevel == 4)
			{
				Destroy(aObject.GetComponent<PowerUp>());
			}
			myPowerUpShapePools[lIndex].Destroy(aObject);
			return;
		}
		
		if( lShapeType == 0 )
		{
			if(!lGameShape.myIsStatic)
			{
				myCubeShapes.Destroy(aObject);
			}
			else
			{
				myCubeShapes_Static.Destroy(aObject);
			}
		}
		else if( lShapeType == 1 )
		{
			if(!lGameShape.myIsStatic)
			{
				myHexagonShapes.Destroy(aObject);
			}
			else
			{
				myHexagonShapes_Static.Destroy(aObject);
			}
		}
		else if( lShapeType == 2 )
		{
			if(!lGameShape.myIsStatic)
			{
				mySphereShapes.Destroy(aObject);
			}
			else
			{
				mySphereShapes_Static.Destroy(aObject);
			}
		}
		else if( lShapeType == 3 )
		{
			if(!lGameShape.myIsStatic)
			{
				myTriangleShapes.Destroy(aObject);
			}
			else
			{
				myTriangleShapes_Static.Destroy(aObject);
			}
		}
		else if( lShapeType == 4 )
		{
			myRockShapes.Destroy(aObject);
		}
		
	}
	
	/// <summary>
	/// Moves the object to the origin at scale 1. A non-kinematic rigidbody also has its position
	/// and velocity zeroed, so the shape keeps none of its old motion.
	/// </summary>
	private void ReinitShape( GameObject aObject )
	{
		Vector3 lZero = new Vector3(0.0f,0.0f,0.0f);
		aObject.transform.position = lZero;
		aObject.transform.localScale = new Vector3(1,1,1);
		if(aObject.rigidbody != null && !aObject.rigidbody.isKinematic)
		{
			aObject.rigidbody.position = lZero;
			aObject.rigidbody.velocity = lZero;
		}
	}
	
	/// <summary>
	/// Random or sequenced offsets from ShapePositionManager are added to the spawner's world
	/// position.
	/// </summary>
	public Vector3 GetSpawnPosition(Vector3 aSpawnerPosition, bool inSequence)
	{
	    if(!inSequence)
	    {
	      return myShapePositionManager.GetRandomPosition() + aSpawnerPosition;
	    }
		else
		{
	      return myShapePositionManager.GetSequencePosition() + aSpawnerPosition;
	    }
	}
	
	public void RecieveMessage( EventMessage aMessage )
	{
		
	}
}
