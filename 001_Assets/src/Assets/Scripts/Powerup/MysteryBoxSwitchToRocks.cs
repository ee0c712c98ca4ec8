/*
 * Turns up to six random active shapes into rocks. Rocks, static shapes, key shapes and shapes
 * that are already scaling are left out. Each pick is removed from the candidate list, so no shape
 * is chosen twice. The transition manager scales each old shape into a fresh rock from the shape
 * manager.
 */
using UnityEngine;
using System.Collections.Generic;


public class MysteryBoxSwitchToRocks : PowerUp
{
	private List<GameObject> myShapesToSwitch;

	#region Overriden
	public override void Execute()
	{
		List<GameObject> shapes = MainSingleton.GetInstance().ShapeContainer.GetActiveShapes;
		myShapesToSwitch = new List<GameObject>(shapes.Count);

		for(int x = 0; x < shapes.Count; x++)
		{
			if(shapes[x] == null)
			{
				continue;
			}

			GameShape gShape = shapes[x].GetComponent<GameShape>();
			if(gShape.myShapeType == GameShape.SHAPE_TYPE.ST_ROCK ||
			   	gShape.myIsStatic == true ||
			   	gShape.myIsKey == true ||
			   	gShape.IsScaling == true)
			{
				continue;
			}
			
			myShapesToSwitch.Add(shapes[x]);
		}
		
		// With fewer than six candidates all of them switch; for example, four candidates give
		// four rocks.
		int count = 6;
		if(myShapesToSwitch.Count < count)
		{
			count = myShapesToSwitch.Count;
		}

		for(int y = count-1; y >= 0; y--)
		{
			int random = Random.Range(0, myShapesToSwitch.Count);
			GameObject shape = myShapesToSwitch[random];
			GameObject newShape = MainSingleton.GetInstance().ShapeManager.GetShape((int)GameShape.SHAPE_TYPE.ST_ROCK);
			MainSingleton.GetInstance().ShapeTransitionManager.AddScaleTransition(shape, newShape, 10);
			myShapesToSwitch.RemoveAt(random);
		}	
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_MYSTERYBOX_SAD);
	}
	#endregion
}
