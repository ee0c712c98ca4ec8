/*
 * Buy button for extra time, built on PurchaseItemInAppWorld with product_dealy_clock_time set in
 * Init. A click stops myInAppCountDown and starts the payment; success only stores TIME_BONUS=1
 * and sets myHasBought. When PM_CLOSED_INAPPSCREEN arrives and myHasBought is set, it hides the
 * popup, sets Time.timeScale to 1 and sends PM_GAME_LEVEL_FAILED. Otherwise it restarts the
 * countdown.
 */
using System;
using UnityEngine;

public class TimeBonusPurchaseButton : PurchaseItemInAppWorld
{
	public InAppCountDown myInAppCountDown;

	private bool myHasBought;

	private void OnEnable()
	{
		base.OnEnable();
		Postmaster.GetInstance().AddSubsriber(new Action<EventMessage>(this.RecieveMessage), PMMessageType.PM_CLOSED_INAPPSCREEN);
		this.myHasBought = false;
	}

	private void OnDisable()
	{
		Postmaster.GetInstance().RemoveSubscriber(new Action<EventMessage>(this.RecieveMessage), PMMessageType.PM_CLOSED_INAPPSCREEN);
	}

	private void RecieveMessage(EventMessage aMessage)
	{
		if (aMessage.PMMessageType == PMMessageType.PM_CLOSED_INAPPSCREEN)
		{
			if (this.myHasBought)
			{
				Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_POP_UP);
				Time.timeScale = 1f;
				Postmaster.GetInstance().SendMessage(PMMessageType.PM_GAME_LEVEL_FAILED);
			}
			else
			{
				this.myInAppCountDown.Restart();
			}
		}
	}

	protected override void Init()
	{
		this.myInAppData.myProductIdentifier = AmuletInApp.product_dealy_clock_time;
	}

	private void OnClick()
	{
		this.myInAppCountDown.Stop();
		base.OnClick();
	}

	public override void InAppSuccess()
	{
		this.myHasBought = true;
		PlayerPrefs.SetInt("TIME_BONUS", 1);
		PlayerPrefs.Save();
	}
}
