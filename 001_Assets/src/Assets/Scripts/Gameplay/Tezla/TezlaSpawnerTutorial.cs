/*
 * Plays a tutorial chain-lightning effect from one spawner point to a fixed list of targets.
 * PlayTezla resets the timer, turns Update on and fires a trigger particle effect at the spawner.
 * After half a second Update builds one arm per target, each a clone of myTezlaArm with a random
 * delay. When its delay has passed, an arm's line is stretched to its target, animated and voiced,
 * then queued. Once every arm has fired, each queued arm whose animation has stopped explodes its
 * target, hides it and destroys its line. Update switches itself off when the queue is empty, and
 * ActivateTargets can show the targets again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TezlaSpawnerTutorial : MonoBehaviour
{
	/// <summary>
	/// Added to particle positions, moving them by -0.35 on z.
	/// </summary>
	private Vector3 myParticleSystemOffset = new Vector3(0f, 0f, -0.35f);
	public LineRenderer myTezlaArm;
	public Transform SpawnerPoint;
	public List<GameObject> myTargets;
	private List<TezlaArm> myArms;
	private List<TezlaArm> myRemoveQueue;
	private float myElapsedTime;
	private bool isActive;
	private bool myOnce;
	/// <summary>
	/// The 15 is replaced in Awake by the real size of myTargets.
	/// </summary>
	private int nrTargets = 15;
	private void Awake()
	{
		this.nrTargets = this.myTargets.Count;
		this.myArms = new List<TezlaArm>(this.myTargets.Count);
		this.myRemoveQueue = new List<TezlaArm>(this.myTargets.Count);
	}
	public void PlayTezla()
	{
		this.myElapsedTime = 0f;
		this.isActive = true;
		// Clearing myOnce allows a new set of arms to be built on the next play.
		this.myOnce = false;
		Vector3 position = this.SpawnerPoint.position + this.myParticleSystemOffset;
		RootSingleton.GetInstance().ParticleSystemFactory.ExecuteSystemAt(position, SYSTEM_TYPE.ST_TEZLA_TRIGGER);
	}
	public void ActivateTargets()
	{
		for (int i = 0; i < this.myTargets.Count; i++)
		{
			this.myTargets[i].active = true;
		}
	}
	private void Update()
	{
		if (!this.isActive)
		{
			return;
		}
		this.myElapsedTime += Time.deltaTime;
		// Arms are built and fired only after 0.5 seconds have passed since PlayTezla.
		if (this.myElapsedTime > 0.5f)
		{
			if (this.myArms.Count == 0 && !this.myOnce)
			{
				this.myOnce = true;
				// For 3 targets this builds 3 arms, each starting as a zero-length line at the
				// spawner point moved -0.5 on z.
				for (int i = this.nrTargets - 1; i >= 0; i--)
				{
					LineRenderer lineRenderer = UnityEngine.Object.Instantiate(this.myTezlaArm) as LineRenderer;
					lineRenderer.SetVertexCount(2);
					Vector3 position = this.SpawnerPoint.position;
					position.z -= 0.5f;
					lineRenderer.SetPosition(0, position);
					lineRenderer.SetPosition(1, position);
					TezlaArm tezlaArm = new TezlaArm();
					tezlaArm.myLine = lineRenderer;
					tezlaArm.myTarget = this.myTargets[i];
					// A random delay of 0 to 0.3 seconds spreads the zaps out instead of firing
					// them all in one frame.
					tezlaArm.myTimeToExecute = UnityEngine.Random.Range(0f, 0.3f);
					tezlaArm.myElapsedTime = 0f;
					this.myArms.Add(tezlaArm);
				}
			}
			// Walking backwards lets RemoveAt(j) drop a fired arm without skipping the next one.
			for (int j = this.myArms.Count - 1; j >= 0; j--)
			{
				this.myArms[j].myElapsedTime += Time.deltaTime;
				if (this.myArms[j].myElapsedTime >= this.myArms[j].myTimeToExecute)
				{
					Vector3 lTargetPosition = this.myArms[j].myTarget.transform.position;
					lTargetPosition.z -= 0.5f;
					this.myArms[j].myLine.SetPosition(1, lTargetPosition);
					this.myArms[j].myLine.animation.Play();
					Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_CHAIN_POWER_UP_3_ZAPPER);
					this.myRemoveQueue.Add(this.myArms[j]);
					this.myArms.RemoveAt(j);
				}
			}
			// Cleanup starts only after every arm has fired.
			if (this.myArms.Count <= 0)
			{
				for (int k = this.myRemoveQueue.Count - 1; k >= 0; k--)
				{
					// Waiting for the line's animation to finish keeps the explosion from showing
					// before the zap has played.
					if (!this.myRemoveQueue[k].myLine.animation.isPlaying)
					{
						Vector3 lExecutionPosition = this.myRemoveQueue[k].myTarget.transform.position + this.myParticleSystemOffset;
						RootSingleton.GetInstance().ParticleSystemFactory.ExecuteSystemAt(lExecutionPosition, SYSTEM_TYPE.ST_TEZLA_EXECUTION);
						this.myRemoveQueue[k].myTarget.active = false;
						UnityEngine.Object.Destroy(this.myRemoveQueue[k].myLine.gameObject);
						this.myRemoveQueue.RemoveAt(k);
					}
				}
				if (this.myRemoveQueue.Count <= 0)
				{
					// Nothing more runs until PlayTezla is called again.
					this.isActive = false;
				}
			}
		}
	}
}
