using UnityEngine;
using System.Collections.Generic;

public class PowerUp : MonoBehaviour 
{
	// Power-up ids (PoweUpType) are the E_PowerUps values 0-3, plus 4 for the mystery package.
	public enum PowerUpTypes
	{
		PowerUpType_CannonBall = 1,		// E_PowerUps.EPU_MAGIC_ARROW: ClusterExplosivePowerUp fires projectiles
		PowerUpType_BombWithCluster = 4	// the package that PowerUpManager.SpawnPackageAt sets up as SetAsPowerUp(4, true, true)
	}

	protected int myType;

	public int PoweUpType
	{
		get{ return myType; }
		set{ myType = value; }
	}

	void Awake()
	{
	}

	public virtual void Execute()
	{

	}

	/// <summary>
	/// Clears only the first slot holding aType. Later duplicates stay.
	/// </summary>
	public void RemovePowerUpFromSlot(E_ShopItems aType)
	{
		Player player = RootSingleton.GetInstance().Player;
		for(int i = 0; i < player.Inventory.Count; i++)
		{
			if(player.Inventory[i].ID == aType)
			{
				player.Inventory[i].ID = E_ShopItems.SI_NONE;
				break;
			}
		}
	}

	/// <summary>
	/// Sums ShapeValue per type over the active shapes and returns the type with the highest total,
	/// with nrShapes set to its count. A tie goes to the lower type. If every total is zero, it
	/// returns type 0. Every counted type value must be below the array size, or the indexing
	/// throws.
	/// </summary>
	protected GameShape.SHAPE_TYPE CalculateBestShapeType(bool skipStone, out int nrShapes)
	{
		int lShapeTypeCount = 5;
		if(skipStone == true)
		{
			lShapeTypeCount = 4;
		}

		int[] lValuePerType = new int[lShapeTypeCount];
		int[] lCountPerType = new int[lShapeTypeCount];
		
		List<GameObject> shapes = MainSingleton.GetInstance().ShapeContainer.GetActiveShapes;
		
		//Justification: Array sized to the number of shape types possible with the current game iteration.
		for(int i = shapes.Count-1; i >=0; i--)
		{
			if(shapes[i] == null)
			{
				continue;
			}

			GameShape shape = shapes[i].GetComponent<GameShape>();
			if(shape.myShapeType == GameShape.SHAPE_TYPE.ST_ROCK && skipStone == true)
			{
				continue;
			}

			lCountPerType[(int)shape.myShapeType]++;
			lValuePerType[(int)shape.myShapeType] += shape.ShapeValue;
		}
		
		
		int mostPointsCollected = 0;
		int colorWithMostPoints = 0;
		
		for(int i = 0; i < lShapeTypeCount; i++)
		{
			if(lValuePerType[i] > mostPointsCollected)
			{
				mostPointsCollected = lValuePerType[i];
				colorWithMostPoints = i;
			}
		}
		
		nrShapes = lCountPerType[colorWithMostPoints];
		return (GameShape.SHAPE_TYPE)colorWithMostPoints;
	}
}
