using UnityEngine;
using System.Collections.Generic;


public class ColorPickPowerUp : PowerUp
{
	private List<GameObject> myShapesToExplode;

	/// <summary>
	/// Sorts in ascending x, so shapes run left to right.
	/// </summary>
	private static int XPositionComparer(GameObject gameObjectA, GameObject gameObjectB)
	{
		float lXPositionA = gameObjectA.transform.position.x;
		float lXPositionB = gameObjectB.transform.position.x;
		return lXPositionA.CompareTo(lXPositionB);
	}
	
	public override void Execute()
	{
		List<GameObject> shapes = MainSingleton.GetInstance().ShapeContainer.GetActiveShapes;
		int shapesRemoved = 0;
		// Picks the type with the highest summed value. Rocks are included because skipStone is
		// false. shapesRemoved is that type's count and is only used as the list capacity.
		GameShape.SHAPE_TYPE targetShapeType = CalculateBestShapeType(false, out shapesRemoved);

		// Justification: Maximum number of shapes.
		myShapesToExplode = new List<GameObject>(shapesRemoved);
	
		for(int i = shapes.Count-1; i >=0; i--)
		{
			if(shapes[i] == null)
			{
				continue;
			}

			GameShape shape = shapes[i].GetComponent<GameShape>();
	
			if(shape.myShapeType == targetShapeType)
			{
				// This is set before the shapes are handed to the updater, which removes them
				// later.
				shape.ParticleSystemType = 14;
				myShapesToExplode.Add(shapes[i]);
			}
		}
		// Shapes are sorted in the array from right to left, here we need to sort them left to right, because of the visual effect wanted.
		myShapesToExplode.Sort(XPositionComparer);

		// From here the updater owns the list and explodes one shape per step.
		GameObject colorPickUpdater = Instantiate(MainSingleton.GetInstance().PowerUpManager.myColorpickUpdater) as GameObject;
		colorPickUpdater.GetComponent<ColorPickPowerUpUpdater>().SetShapesToExplode(myShapesToExplode);

		Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_COLOR_PICK);
	}
}
