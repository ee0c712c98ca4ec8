/*
 * Implements a grenade that hits the most valuable spot on the board. Awake builds a fixed 4×4
 * grid of candidate centres. Execute then checks a sphere at each centre, keeps the one whose
 * shapes add up to the highest ShapeValue, plays the explosion there and queues those shapes for
 * removal. Re-enabling the collider and the sprite depends on the move-away-slots message, which
 * the object is subscribed to only while enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class BombPowerUp : PowerUp
	{
	public float myExplosionRadius = 1.0f;
	private List<Vector3> myGridPositions;
	private bool myIsInTutorial;

	void Awake()
		{
		// Initialize avaliable slots
		myGridPositions = new List<Vector3>(4 * 4);
		// The grid covers x from -1.5 to 1.5 in steps of 1 and y at 2, 0.8, -0.4 and -1.6, all at
		// z 0.
		Vector3 pos = new Vector3(-1.5f, 2f, 0);
		const float xOffset = 1f;
		const float yOffset = -1.2f;
		for(int y = 0; y < 4; y++)
			{
			for(int x = 0; x < 4; x++)
				{
				myGridPositions.Add(pos);
				pos.x += xOffset;
				}
			pos.y += yOffset;
			pos.x = -1.5f;
			}
		}

	void OnEnable()
		{
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_MOVE_AWAY_SLOTS);
		}

	void OnDisable()
		{
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_MOVE_AWAY_SLOTS);
		}

	void RecieveMessage(EventMessage aMessage)
		{
		if(aMessage.PMMessageType == PMMessageType.PM_MOVE_AWAY_SLOTS)
			{
			collider.enabled = true;
			gameObject.GetComponentInChildren<UISprite>().alpha = 1f;
			}
		}

	public override void Execute()
		{
		Vector3 closestExplosionPos = Vector3.zero;
		Collider[] col = GetCollidersToExplode(out closestExplosionPos);
		
		// The explosion effect is drawn at z -0.35, while the overlap test used the grid's z of 0.
		closestExplosionPos.z = -0.35f;
		MainSingleton.GetInstance().ParticleSystemFactory.ExecuteSystemAt(closestExplosionPos, 15);
		for(int i = 0; i < col.Length; i++)
			{
			// When no grid position scored above zero, col is the unfilled array of 10 entries, so
			// every entry is null. This check then skips them all.
			if(col[i] != null)
				{
				GameShape shape = col[i].GetComponent<GameShape>();
				if(shape != null)
					{
					shape.RemovedByPowerUp = true;
					// RemovedByPowerUp is set before queuing so the shape's removal is marked as
					// caused by a power-up.
					shape.AddToRemoveQueue();
					}

				}
			}

		MainSingleton.GetInstance().ShapeContainer.StartCollectDestroyedShapes(0.2f, transform.position);
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_GRENADE_POWER_UP);
		}

	Collider[] GetCollidersToExplode(out Vector3 aExplosionPosition)
		{
		Collider[] col;
		Collider[] colReturn = new Collider[10];
		int score = 0;
		aExplosionPosition = Vector3.zero;

		for(int i = 0; i < myGridPositions.Count; i++)
			{
			col = Physics.OverlapSphere(myGridPositions[i], myExplosionRadius);

			int lScore = CalculateScore(ref col);
			// Uses a strict comparison, so on a tie the earlier grid position wins. A score of 0
			// everywhere leaves the explosion at Vector3.zero.
			if(lScore > score)
				{
				score = lScore;
				colReturn = col;
				aExplosionPosition = myGridPositions[i];
				}
			}
		return colReturn;
		}

	int CalculateScore(ref Collider[] someColliders)
		{
		int score = 0;
		for(int i = someColliders.Length - 1; i >= 0; i--)
			{
			GameShape shape = someColliders[i].GetComponent<GameShape>();
			if(shape != null)
				{
				// A collider without a GameShape adds nothing to the score. For example, two
				// shapes with values 3 and 4 inside the sphere give a score of 7.
				score += shape.ShapeValue;
				}
			}
		return score;
		}

	void OnClick()
		{
		myIsInTutorial = false;
		Execute();

		if(myIsInTutorial)
			{
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_MOVE_AWAY_SLOTS);
			}
		else
			{
			Destroy(gameObject);
			}
		}	
	}
