/*
 * Zaps a random set of active shapes with line-renderer arms. After more than 0.5 seconds, the
 * first Update picks up to 15 shapes that are not in a chain. Each gets an arm from myTezlaArm, a
 * random delay of 0 to 0.3 seconds and the execution particle system. When an arm's delay passes,
 * its line stretches to the target, animates and plays a zap, and the arm moves to the remove
 * queue. Once no arms are waiting, each queued arm whose animation has ended queues its target for
 * removal, unless the target was chained or destroyed. The spawner destroys itself when the queue
 * is empty.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds one arm's target shape, its line, and its random delay along with the time counted toward
/// it.
/// </summary>
internal class TezlaArm
{
	public GameObject myTarget;
	public LineRenderer myLine;
	public float myTimeToExecute;
	public float myElapsedTime;
}

public class TezlaSpawner : MonoBehaviour
{
	public LineRenderer myTezlaArm;

	private List<TezlaArm> myArms;
	private List<TezlaArm> myRemoveQueue;
	private float myElapsedTime;

	void Update ()
	{
		myElapsedTime += Time.deltaTime;

		if(myElapsedTime > 0.5f)
		{
			if(myArms == null)
			{
				List<GameObject> shapes = MainSingleton.GetInstance().ShapeContainer.GetActiveShapes;
				int count = 15;
				// count is capped by the raw shape count, null entries included; the loop below
				// also stops when the filtered list runs out.
				if(count >= shapes.Count)
				{
					count = shapes.Count;
				}

				myArms = new List<TezlaArm>(shapes.Count);
				myRemoveQueue = new List<TezlaArm>(shapes.Count);
				List<GameObject> listShapes = new List<GameObject>(shapes.Count);

				for(int i = 0; i < shapes.Count; i++)
				{
					if(shapes[i] == null)
					{
						continue;
					}

					if(shapes[i].GetComponent<GameShape>().IsInChain() == true)
					{
						continue;
					}

					listShapes.Add(shapes[i]);
				}
				for(int i = count-1; i >= 0; i--)
				{
					if(listShapes.Count == 0)
					{
						break;
					}
					LineRenderer line = Instantiate(myTezlaArm) as LineRenderer;
					line.SetVertexCount(2);
					Vector3 pos = this.transform.position;
					pos.z -= 0.5f;
					line.SetPosition(0, pos);
					line.SetPosition(1, pos);
					TezlaArm tezlaArm = new TezlaArm();
					tezlaArm.myLine = line;
					int randomPos = Random.Range(0, listShapes.Count);
					if(listShapes[randomPos] == null)
					{
						tezlaArm = null;
						Destroy(line);
						Destroy(this.gameObject);
					}
					else
					{
						tezlaArm.myTarget = listShapes[randomPos];
						tezlaArm.myTarget.GetComponent<GameShape>().ParticleSystemType = SYSTEM_TYPE.ST_TEZLA_EXECUTION;
						listShapes.RemoveAt(randomPos);
						tezlaArm.myTimeToExecute = Random.Range(0.0f, 0.3f);
						tezlaArm.myElapsedTime = 0.0f;
						myArms.Add(tezlaArm);
					}
				}
			}

			for(int i = myArms.Count-1; i >= 0; i--)
			{
				// Arms whose target has vanished or joined a chain are dropped with no zap and no
				// removal.
				if(myArms[i] == null || myArms[i].myTarget == null || myArms[i].myTarget.GetComponent<GameShape>().IsInChain() == true)
				{
					myArms.RemoveAt(i);
					continue;
				}
				myArms[i].myElapsedTime += Time.deltaTime;
			
				if(myArms[i].myElapsedTime >= myArms[i].myTimeToExecute)
				{
					Vector3 pos = myArms[i].myTarget.transform.position;
					pos.z -= 0.5f;
					myArms[i].myLine.SetPosition(1, pos);
					myArms[i].myLine.animation.Play();
	
					Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_CHAIN_POWER_UP_3_ZAPPER);

					myRemoveQueue.Add(myArms[i]);
					myArms.RemoveAt(i);
				}
			}

			if(myArms.Count <= 0)
			{
				for(int i = myRemoveQueue.Count-1; i >= 0; i--)
				{
					if(myRemoveQueue[i].myLine.animation.isPlaying == false)
					{
						if(myRemoveQueue[i].myTarget == null || myRemoveQueue[i].myTarget.GetComponent<GameShape>().IsInChain() == true)
						{
							Destroy(myRemoveQueue[i].myLine.gameObject);
							myRemoveQueue.RemoveAt(i);
						}
						else
						{
							GameShape shape = myRemoveQueue[i].myTarget.GetComponent<GameShape>();
							shape.RemovedByPowerUp = true;
							shape.AddToRemoveQueue();

							Destroy(myRemoveQueue[i].myLine.gameObject);
							myRemoveQueue.RemoveAt(i);
						}
					}
				}
				if(myRemoveQueue.Count <= 0)
				{
					Destroy(this.gameObject);
				}
			}
		}

	}
}
