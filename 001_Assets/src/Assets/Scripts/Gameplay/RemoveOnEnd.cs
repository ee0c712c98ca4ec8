/*
 * Ends the life of a small gameplay object when the round ends or certain game events arrive.
 * Awake gives it a small trigger collider if it has none and subscribes one handler to six
 * Postmaster message types, which OnDestroy removes again. A won round stops the animation of a
 * nearby SendAudioEvent, while a failed level or an A-bomb activation stops it and deactivates the
 * whole object tree. The end-states message with user data 1, or a trigger hit from an object with
 * AnimationPMEvent, sets a flag that makes Update shrink the object until it is deactivated.
 */
using UnityEngine;


public class RemoveOnEnd : MonoBehaviour
{
	private bool myScaleDown;
	private void Awake()
	{
		// The trigger collider is what lets OnTriggerEnter fire; extents of 0.05 give a 0.1-unit
		// cube centred on the object.
		if (this.gameObject.collider == null)
		{
			BoxCollider boxCollider = this.gameObject.AddComponent<BoxCollider>();
			boxCollider.center = new Vector3(0f, 0f, 0f);
			boxCollider.extents = new Vector3(0.05f, 0.05f, 0.05f);
			boxCollider.isTrigger = true;
		}
		// Every type subscribed here is removed in OnDestroy with the same handler, so the two
		// lists must be kept in step.
		Postmaster.GetInstance().AddSubsriber(this.RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE);
		Postmaster.GetInstance().AddSubsriber(this.RecieveMessage, PMMessageType.PM_GAME_LEVEL_FAILED);
		Postmaster.GetInstance().AddSubsriber(this.RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED);
		Postmaster.GetInstance().AddSubsriber(this.RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE);
		Postmaster.GetInstance().AddSubsriber(this.RecieveMessage, PMMessageType.PM_PUP_ABOMB_ACTIVATED);
		Postmaster.GetInstance().AddSubsriber(this.RecieveMessage, PMMessageType.PM_PRESENTATION_END_STATES);
	}
	private void OnDestroy()
	{
		Postmaster.GetInstance().RemoveSubscriber(this.RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE);
		Postmaster.GetInstance().RemoveSubscriber(this.RecieveMessage, PMMessageType.PM_GAME_LEVEL_FAILED);
		Postmaster.GetInstance().RemoveSubscriber(this.RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED);
		Postmaster.GetInstance().RemoveSubscriber(this.RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE);
		Postmaster.GetInstance().RemoveSubscriber(this.RecieveMessage, PMMessageType.PM_PUP_ABOMB_ACTIVATED);
		Postmaster.GetInstance().RemoveSubscriber(this.RecieveMessage, PMMessageType.PM_PRESENTATION_END_STATES);
	}
	/// <summary>
	/// Looks for a SendAudioEvent on the parent first and, only when the parent has none, on the
	/// grandparent; the first one found has its Animation stopped. With no parent nothing happens.
	/// </summary>
	private void StopAudioEvent(GameObject aGameObject)
	{
		if (base.gameObject.transform.parent != null)
		{
			SendAudioEvent sendAudioEvent = base.gameObject.transform.parent.GetComponent<SendAudioEvent>();
			if (sendAudioEvent != null)
			{
				sendAudioEvent.gameObject.animation.Stop();
			}
			else if (base.gameObject.transform.parent.transform.parent != null)
			{
				sendAudioEvent = base.gameObject.transform.parent.transform.parent.gameObject.GetComponent<SendAudioEvent>();
				if (sendAudioEvent != null)
				{
					sendAudioEvent.gameObject.animation.Stop();
				}
			}
		}
	}
	private void RecieveMessage(EventMessage aMessage)
	{
		if (aMessage.PMMessageType == PMMessageType.PM_GAME_WINCONDITION_COMPLETE)
		{
			// On a win the object stays active; only its animation is stopped.
			if (base.gameObject.active)
			{
				this.StopAudioEvent(base.gameObject);
			}
		}
		else if (aMessage.PMMessageType == PMMessageType.PM_GAME_LEVEL_FAILED)
		{
			if (base.gameObject.active)
			{
				this.StopAudioEvent(base.gameObject);
				base.gameObject.SetActiveRecursively(false);
			}
		}
		else if (aMessage.PMMessageType == PMMessageType.PM_PUP_ABOMB_ACTIVATED)
		{
			if (base.gameObject.active)
			{
				this.StopAudioEvent(base.gameObject);
				base.gameObject.SetActiveRecursively(false);
			}
		}
		else if (aMessage.PMMessageType == PMMessageType.PM_PRESENTATION_END_STATES && (int)aMessage.UserData == 1)
		{
			this.myScaleDown = true;
		}
	}
	private void Update()
	{
		// Shrinks all three axes by 10 units per second; from scale 1 at about 60 frames per
		// second each frame removes about 0.167, so the object is gone in roughly 6 frames.
		if (this.myScaleDown)
		{
			Vector3 localScale = base.transform.localScale;
			localScale.x += -10f * Time.deltaTime;
			localScale.y += -10f * Time.deltaTime;
			localScale.z += -10f * Time.deltaTime;
			// The step that would reach zero or below is never applied; the object is deactivated
			// at its last positive scale, and myScaleDown stays true.
			if (localScale.x <= 0f)
			{
				if (base.gameObject.active)
				{
					base.gameObject.SetActiveRecursively(false);
				}
			}
			else
			{
				base.transform.localScale = localScale;
			}
		}
	}
	private void OnTriggerEnter(Collider aCollider)
	{
		// Any collider whose object carries AnimationPMEvent starts the shrink.
		if (aCollider.GetComponent<AnimationPMEvent>() != null)
		{
			this.myScaleDown = true;
		}
	}
}
