/*
 * Drops seven rocks in a row at y 6, with x running from -1.5 to 1.5 in steps of 0.5, each turned
 * randomly about z, then plays the sad mystery-box sound.
 */
using UnityEngine;


public class MysteryBoxAddRocks : PowerUp
{
	#region Overrides
	
	public override void Execute()
	{
		Vector3 rockPos = new Vector3(-1.5f, 6.0f, 0.0f);
		//Roughly the maximum number of shapes before the game isn't won.
		for(int x = 0; x < 7; x++)
		{
			GameObject rock = MainSingleton.GetInstance().ShapeManager.GetShape((int)GameShape.SHAPE_TYPE.ST_ROCK);
			rock.transform.position = rockPos;
			rock.transform.Rotate(0.0f, 0.0f, Random.Range(0, 360));
			rockPos.x += 0.5f;
		}
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_MYSTERYBOX_SAD);
	}

	#endregion
}
