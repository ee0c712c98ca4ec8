/*
 * An x-ray power-up that fades out every shape that is not of the best type, so the player can
 * spot that type. Execute asks the PowerUp base for the best type and its count. It activates only
 * when at least three such shapes exist. It then hides its own sprite, announces the activation,
 * makes the other active shapes transparent and plays a sound. A chain explosion, stage-transition
 * start, failed level or won round calls Finish while active. Finish makes all active shapes
 * opaque again, announces the end and destroys the power-up unless myIsInTutorial is set. The
 * BoxCollider is off from transition start until transition done.
 */
using UnityEngine;

public class XRayPowerUp : PowerUp
{
	private bool myActive;
	private bool myIsInTutorial;
	private BoxCollider myColider;
	private void Awake()
	{
		this.myColider = base.GetComponent<BoxCollider>();
		Postmaster.GetInstance().AddSubsriber(this.RecieveMessage, PMMessageType.PM_GAME_CHAIN_EXPLODED);
		Postmaster.GetInstance().AddSubsriber(this.RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED);
		Postmaster.GetInstance().AddSubsriber(this.RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE);
		Postmaster.GetInstance().AddSubsriber(this.RecieveMessage, PMMessageType.PM_GAME_LEVEL_FAILED);
		Postmaster.GetInstance().AddSubsriber(this.RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE);
		Postmaster.GetInstance().AddSubsriber(this.RecieveMessage, PMMessageType.PM_MOVE_AWAY_SLOTS);
	}
	private void OnDestroy()
	{
		Postmaster.GetInstance().RemoveSubscriber(this.RecieveMessage, PMMessageType.PM_GAME_CHAIN_EXPLODED);
		Postmaster.GetInstance().RemoveSubscriber(this.RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED);
		Postmaster.GetInstance().RemoveSubscriber(this.RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE);
		Postmaster.GetInstance().RemoveSubscriber(this.RecieveMessage, PMMessageType.PM_GAME_LEVEL_FAILED);
		Postmaster.GetInstance().RemoveSubscriber(this.RecieveMessage, PMMessageType.PM_GAME_WINCONDITION_COMPLETE);
		Postmaster.GetInstance().RemoveSubscriber(this.RecieveMessage, PMMessageType.PM_MOVE_AWAY_SLOTS);
	}
	public override void Execute()
	{
		int shapeCount;
		GameShape.SHAPE_TYPE bestShapeType = base.CalculateBestShapeType(true, out shapeCount);
		// With, for example, only 2 shapes of the best type, nothing changes: myActive goes back
		// to false and the sprite stays visible, so the power-up can be clicked again.
		if (shapeCount < 3)
		{
			this.myActive = false;
			return;
		}
		this.myActive = true;
		// The sprite is hidden rather than the object destroyed, because the object must stay
		// alive to receive the message that ends the effect.
		base.gameObject.GetComponentInChildren<UISprite>().alpha = 0f;
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_PUP_XRAY_ACTIVATED);
		System.Collections.Generic.List<GameObject> activeShapes = MainSingleton.GetInstance().ShapeContainer.GetActiveShapes;
		// Null entries are skipped; only shapes whose type differs from the best type turn
		// transparent.
		for (int i = activeShapes.Count - 1; i >= 0; i--)
		{
			if (!(activeShapes[i] == null))
			{
				GameShape component = activeShapes[i].GetComponent<GameShape>();
				if (component.myShapeType != bestShapeType)
				{
					component.SwitchToTransparentMaterial();
				}
			}
		}
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_X_RAY);
	}
	/// <summary>
	/// The myActive check stops a second Execute while the effect is running; Execute clears the
	/// flag again when it declines.
	/// </summary>
	private void OnClick()
	{
		this.myIsInTutorial = false;
		if (!this.myActive)
		{
			this.myActive = true;
			this.Execute();
		}
		if (this.myIsInTutorial)
		{
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_MOVE_AWAY_SLOTS);
		}
	}
	/// <summary>
	/// Each ending message calls Finish only while the effect is active, so a power-up that was
	/// never used is left in place.
	/// </summary>
	public void RecieveMessage(EventMessage aMessage)
	{
		if (aMessage.PMMessageType == PMMessageType.PM_GAME_CHAIN_EXPLODED)
		{
			if (this.myActive)
			{
				this.Finish();
			}
		}
		else if (aMessage.PMMessageType == PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED)
		{
			// The collider stays disabled for the whole transition and is enabled again only by
			// the transition-done message.
			this.myColider.enabled = false;
			if (this.myActive)
			{
				this.Finish();
			}
		}
		else if (aMessage.PMMessageType == PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE)
		{
			this.myColider.enabled = true;
		}
		else if (aMessage.PMMessageType == PMMessageType.PM_GAME_LEVEL_FAILED)
		{
			if (this.myActive)
			{
				this.Finish();
			}
		}
		else if (aMessage.PMMessageType == PMMessageType.PM_GAME_WINCONDITION_COMPLETE && this.myActive)
		{
			this.Finish();
		}
	}
	private void Finish()
	{
		// Every active shape is made opaque, including those of the best type that Execute never
		// changed.
		System.Collections.Generic.List<GameObject> activeShapes = MainSingleton.GetInstance().ShapeContainer.GetActiveShapes;
		for (int i = activeShapes.Count - 1; i >= 0; i--)
		{
			GameShape component = activeShapes[i].GetComponent<GameShape>();
			if (component != null)
			{
				component.SwitchToOpaqueMaterial();
			}
		}
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_PUP_XRAY_DONE);
		if (!this.myIsInTutorial)
		{
			// Destroying the object runs OnDestroy, which removes all six subscriptions.
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
