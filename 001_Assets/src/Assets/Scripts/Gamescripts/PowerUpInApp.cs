/*
 * Purchase button inside a power-up popup that passes the purchase to the PowerUpButton given
 * through SetButton, which must be called before any click. A normal click calls valdedor_pay on
 * that button and hides the popup. StartTutorial switches to free mode, showing the clicked sprite
 * with Button_Wq disabled. A click in that mode sends tutorial step 2, grants through the button's
 * InAppSuccess and restores the normal sprite. OnEnable leaves tutorial mode.
 */
using System;
using UnityEngine;

public class PowerUpInApp : MonoBehaviour
{
	public UILabel myPriceLabel;

	public GameObject myTutorialObj;

	private InAppData_World myInAppData;

	private bool myIsTutorial;

	private PowerUpButton myButton;

	public UISlicedSprite myBG;

	public BoxCollider Button_Wq;

	private void Awake()
	{
		this.myInAppData = default(InAppData_World);
		this.myInAppData.myFunction = new Action(this.InAppSuccess);
	}

	private void OnEnable()
	{
		this.myIsTutorial = false;
	}

	protected void OnClick()
	{
		if (this.myIsTutorial)
		{
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_NEXT_STEP_IN_TUTORIAL, 2);
			this.myButton.InAppSuccess();
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_POP_UP);
			this.myTutorialObj.SetActiveRecursively(false);
			this.myBG.spriteName = "BUTTON_Purchase";
			this.Button_Wq.enabled = true;
			return;
		}
		this.InAppSuccess();
	}

	public void SetButton(PowerUpButton aButton)
	{
		this.myButton = aButton;
	}

	public void InAppSuccess()
	{
		this.myButton.valdedor_pay();
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_POP_UP);
	}

	public void StartTutorial()
	{
		this.myIsTutorial = true;
		this.myBG.spriteName = "BUTTON_Purchase_Clicked";
		this.Button_Wq.enabled = false;
		this.myPriceLabel.text = Localization.instance.Get("FreeThisTime");
	}
}
