/*
 * Heart-refill purchase button that grants a batch of hearts and flies them to a target on screen.
 * It extends PurchaseItemInAppWorld, whose Awake calls Init to build the two message payloads
 * reused for every grant. OnEnable picks the heart count and sets the button to one of three
 * states: buyable, greyed out, or free tutorial mode. A grant is InAppSuccess followed by
 * GiveInapp. The two run together on a tutorial click or on VALDEDOR_REFILLHEART. After a
 * successful payment, which only sets myHasBought, GiveInapp waits for PM_CLOSED_INAPPSCREEN.
 */
using System;
using UnityEngine;

public class HeartInApp : PurchaseItemInAppWorld
{
	private int myHearts;

	public Transform myTargetTransform;

	private MovingCoinData myData;

	private HeartDataStruct myHeartDataStruct;

	public UIImageButton myImageButton;

	public GameObject myHighlight;

	public bool myIsTutorial;

	public ParticleSystem mySystem;

	private bool myHasBought;

	public GameObject myTutorialRoot;

	/// <summary>
	/// Tweened only in GiveInapp, where it times the 0.25 s delay before the popup is hidden.
	/// </summary>
	public float myDelayTimer
	{
		get;
		set;
	}

	/// <summary>
	/// Called from the base Awake, so both payloads exist before the first OnEnable fills in their
	/// counts.
	/// </summary>
	protected override void Init()
	{
		this.myHeartDataStruct = default(HeartDataStruct);
		this.myHeartDataStruct.myIndex = 0;
		this.myData = new MovingCoinData();
		this.myData.myReverse = true;
		this.myData.myStartScale = new Vector3(124f, 118f, 1f);
		this.myData.myTargetScale = new Vector3(76f, 72f, 1f);
	}

	private void Update()
	{
		// Hides the tutorial visuals again every frame while not in tutorial mode.
		if (!this.myIsTutorial)
		{
			this.myTutorialRoot.SetActiveRecursively(false);
		}
	}

	private void OnEnable()
	{
		this.myHasBought = false;
		Postmaster.GetInstance().AddSubsriber(new Action<EventMessage>(this.RecieveMessage), PMMessageType.PM_CLOSED_INAPPSCREEN);
		Postmaster.GetInstance().AddSubsriber(new Action<EventMessage>(this.RecieveMessage), PMMessageType.VALDEDOR_REFILLHEART);
		// base.OnEnable sets the buy label first, so the tutorial branch below can replace it with
		// the thank-you text.
		base.OnEnable();
		// Eight hearts when the huge-heart flag is 1, otherwise five; the same count goes into
		// both payloads.
		if (PlayerPrefs.GetInt("AT_HUGE_HEART") == 1)
		{
			this.myHearts = 8;
		}
		else
		{
			this.myHearts = 5;
		}
		this.myHeartDataStruct.myCount = this.myHearts;
		this.myData.myCount = this.myHearts;
		if (this.myIsTutorial)
		{
			this.myPriceLabel.text = Localization.instance.Get("Thank_You");
			this.myTutorialRoot.SetActiveRecursively(true);
			this.SetupCanBuy();
		}
		else if (PlayerPrefs.GetInt("Current_Number_Hearts") > 0)
		{
			this.DisableBuy();
		}
		else
		{
			this.SetupCanBuy();
		}
	}

	private void SetupCanBuy()
	{
		this.myPriceLabel.color = new Color(1f, 1f, 1f, 1f);
		// Leaves the thank-you text in place during the tutorial.
		if (!this.myIsTutorial)
		{
			this.myPriceLabel.text = Localization.instance.Get("Valdedor_Buy");
		}
		this.myImageButton.enabled = true;
		this.myImageButton.target.color = new Color(1f, 1f, 1f, 1f);
		this.myImageButton.target.spriteName = this.myImageButton.normalSprite;
		base.GetComponent<BoxCollider>().enabled = true;
		this.mySystem.Play(true);
	}

	private void DisableBuy()
	{
		this.myPriceLabel.color = new Color(0.7f, 0.7f, 0.7f, 1f);
		this.myPriceLabel.text = Localization.instance.Get("Valdedor_Buy");
		this.myHighlight.active = false;
		this.myImageButton.enabled = false;
		this.myImageButton.target.color = new Color(0.7f, 0.7f, 0.7f, 1f);
		this.myImageButton.target.spriteName = this.myImageButton.hoverSprite;
		// With the collider off, further clicks no longer reach OnClick.
		base.GetComponent<BoxCollider>().enabled = false;
	}

	private void OnDisable()
	{
		// Cleared so the next enable is a paid purchase unless IsTutorial is called again first.
		this.myIsTutorial = false;
		Postmaster.GetInstance().RemoveSubscriber(new Action<EventMessage>(this.RecieveMessage), PMMessageType.PM_CLOSED_INAPPSCREEN);
		Postmaster.GetInstance().RemoveSubscriber(new Action<EventMessage>(this.RecieveMessage), PMMessageType.VALDEDOR_REFILLHEART);
		this.mySystem.Clear();
		this.mySystem.Stop();
	}

	public void IsTutorial()
	{
		this.myIsTutorial = true;
		this.myPriceLabel.text = Localization.instance.Get("Thank_You");
	}

	/// <summary>
	/// A tutorial click grants the hearts for free and stores tutorial state 2. Any other click
	/// sets isAddHearts and starts the refill-heart payment, granting nothing here.
	/// </summary>
	private void OnClick()
	{
		if (this.myIsTutorial)
		{
			this.InAppSuccess();
			this.GiveInapp();
			PlayerPrefs.SetInt("Heart_Tutorial_State", 2);
			PlayerPrefs.Save();
			return;
		}
		RootSingleton.GetInstance().isAddHearts = true;
		Yodo1PayRefill_Hearts.pay_product(AmuletInApp.product_refill_heart);
	}

	public override void InAppSuccess()
	{
		this.myHasBought = true;
		this.myHeartDataStruct.myIndex = 1;
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_ADD_HEARTS, this.myHeartDataStruct);
	}

	private void GiveInapp()
	{
		// Sends index 2 and the fly animation toward myTargetTransform. It then hides the popup
		// after a 0.25 s tween that ignores Time.timeScale, so the hide still happens when
		// timeScale is 0.
		this.myData.myPosition = this.myTargetTransform.position;
		this.myHeartDataStruct.myIndex = 2;
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_ADD_HEARTS, this.myHeartDataStruct);
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_MOVE_HEARTS, this.myData);
		this.myDelayTimer = 0f;
		Go.to(this, 0.25f, new TweenConfig().setUpdateType(UpdateType.TimeScaleIndependentUpdate).floatProp("myDelayTimer", 0.25f, false).onComplete(new Action<AbstractTween>(this.OnTweenComplete)));
		this.DisableBuy();
	}

	private void OnTweenComplete(AbstractTween aTween)
	{
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_POP_UP);
	}

	private void RecieveMessage(EventMessage aMessage)
	{
		if (aMessage.PMMessageType == PMMessageType.PM_CLOSED_INAPPSCREEN)
		{
			// The flag is cleared before granting, so a second close of the in-app screen does not
			// grant again.
			if (this.myHasBought)
			{
				this.myHasBought = false;
				this.GiveInapp();
			}
		}
		else if (aMessage.PMMessageType == PMMessageType.VALDEDOR_REFILLHEART)
		{
			this.InAppSuccess();
			this.GiveInapp();
		}
	}
}
