/*
 * Drives one power-up slot in the shop. It shows whether the power-up is locked, unbought, bought,
 * active or infinite, and lets a click toggle activation or open the purchase popup. The
 * PowerUpData it edits is the Player's own entry, so counts and IsActive changes are seen
 * elsewhere, and each count change is mirrored to the "BuyNums_" key in PlayerPrefs. A purchase
 * can arrive two ways: through the pay SDK callback into InAppSuccess, or through the
 * VALDEDOR_PAY_ARROW_WQ message followed by PM_CLOSED_INAPPSCREEN. Either way, a chained tween
 * then counts the label up from 0 to 3.
 */
using System.Collections.Generic;
using UnityEngine;

public class PowerUpButton : MonoBehaviour
{
    public E_PowerUps myID;
    public AmuletType myAmuletID;
    public PowerupTipState myTipState;
    public GameObject myBestBoosterObj;

    public PowerUpButtonManager myManager;
    /// <summary>
    /// State roots are used by index. Entry 1 is left visible for unbought and tutorial slots, and
    /// entry 2 for bought ones. Entry 0 is only ever hidden here, so the list needs at least three
    /// entries.
    /// </summary>
    public List<GameObject> myStateList;
    public GameObject myInfiniteIcon;
    public UILabel myCountLabel;
    public GameObject myChecked;
    public GameObject myUnChecked;
    public UISprite myNotActiveDot;
    public UISprite myCountFrame;
    public string myPowerUpSpriteName;

    public UILabel PowerUp1_Labels;
    public UILabel PowerUp2_Labels;
    public UILabel PowerUp3_Labels;

	private Transform myTransform;
	/// <summary>
	/// Set when the amulet message arrives. It is consumed on the next PM_CLOSED_INAPPSCREEN to
	/// start the count-up animation.
	/// </summary>
	private bool myHasBought;
	private PopUpStruct myStruct;
	private Player myPlayer;
	private BoxCollider myCollider;
	/// <summary>
	/// True only while this slot is the current tutorial target. It lets ShowLockedPop pass even if
	/// the data is still flagged locked.
	/// </summary>
	private bool mySkipLocked;

    public PowerUpData myPowerUpData { get; set; }
    /// <summary>
    /// Animated by the tween through the name string "myPowerCount". Renaming it or making it
    /// non-public would stop the count-up.
    /// </summary>
    public int myPowerCount { get; set; }

	void Awake()
	{
        myTransform = transform;
        myStruct = new PopUpStruct();
        myStruct.myScreen = PopUpScreens.PUS_POWERUP_PURCHASE_SCREEN;
        myStruct.myIsSmal = false;

		myCollider = GetComponent<BoxCollider>();

		myPlayer = RootSingleton.GetInstance().Player;
		// The enum value is used directly as the index into the player's power-up array.
		myPowerUpData = myPlayer.PowerUps[(int)myID];

		// Unlocks once progress reaches the unlock level, unless this slot is the tutorial target.
		// If the tutorial points here but the level is not reached yet, the tutorial key is
		// cleared to -1.
		if (PlayerPrefs.GetInt("Player_Progress") >= myPowerUpData.myUnlockLevel && PlayerPrefs.GetInt("ChainTutorial_To_Show") != (int)myID)
		{
			myPowerUpData.Locked = false;
		}
		else if (PlayerPrefs.GetInt("ChainTutorial_To_Show") == (int)myID && PlayerPrefs.GetInt("Player_Progress") < myPowerUpData.myUnlockLevel)
		{
                PlayerPrefs.SetInt("ChainTutorial_To_Show",-1);
		}
	}

    bool myIsBought
    {
        get
        {
			// Owning the matching amulet (pref value 1) counts as bought even when the count is 0.
			return myPowerUpData.myCount > 0 || PlayerPrefs.GetInt(myAmuletID.ToString()) == 1;
        }
    }

	void OnEnable()
	{
        int aState = PlayerPrefs.GetInt(RootSingleton.GetInstance().CurrentLevelInfo.LevelName + "_Powerup_Tip");

        // The "best booster" badge is shown only when the level's stored tip state equals this
        // slot's myTipState.
        if ((int)myTipState == aState)
        {
            myBestBoosterObj.SetActiveRecursively(true);
        }
        else
        {
            myBestBoosterObj.SetActiveRecursively(false);
        }
   
		myHasBought = false;

		// These subscriptions are removed in OnDisable, so messages are handled only while the
		// slot is enabled.
		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_CLOSED_INAPPSCREEN);   
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.VALDEDOR_PAY_ARROW_WQ); 

		// An unowned power-up can't stay active, e.g. after its last charge was used.
		if (!myIsBought)
		{
			myPowerUpData.IsActive = false;
		}

        myCollider.enabled = true;

		mySkipLocked = false;

		// Check if locked
		if (PlayerPrefs.GetInt("Player_Progress") >= myPowerUpData.myUnlockLevel || !myPowerUpData.Locked)
		{
			// During the shop tutorial, the target slot is forced into the purchase state and
			// announces itself to the tutorial. Other unbought slots lose their collider so they
			// can't be clicked.
			if (RootSingleton.GetInstance().IsTutorialShopOn)
			{
				if (PlayerPrefs.GetInt("ChainTutorial_To_Show") == (int)myID)
				{
					mySkipLocked = true;
					myInfiniteIcon.active = false;
					myCountLabel.gameObject.active = false;

                    myStateList[0].SetActiveRecursively(false);
                    myStateList[2].SetActiveRecursively(false);
                    myStateList[1].SetActiveRecursively(true);
				
					Postmaster.GetInstance().SendMessage(PMMessageType.PM_NEXT_STEP_IN_TUTORIAL, this);
					// Returning here skips CheckState, which would otherwise re-hide the state
					// roots just set up.
					return;
				}
				else if (!myIsBought)
				{
					myCollider.enabled = false;
				}
			}
		}

		CheckState();
	}

	void OnDisable()
    {
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_CLOSED_INAPPSCREEN);     
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.VALDEDOR_PAY_ARROW_WQ); 

    }

	void OnClick()
	{

		// In the tutorial, a click on the target slot opens the purchase popup in tutorial mode
		// and returns. A click on any other slot skips the purchase branch and only reaches the
		// activation toggle.
		if (RootSingleton.GetInstance().IsTutorialShopOn)
		{
			if (PlayerPrefs.GetInt("ChainTutorial_To_Show") == (int)myID)
			{
				Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_PURCHASE_IN_SHOP);
				Postmaster.GetInstance().SendMessage(PMMessageType.PM_NEXT_STEP_IN_TUTORIAL, 1);
				myStruct.myTarget = myTransform.position;
				Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_POP_UP, myStruct);
				RootSingleton.GetInstance().PowerUpInAppManager.ShowPowerUp(this,true);
				return;
			}
		}		
		else if (!myIsBought)
		{
			// The popup is anchored at this button's position before the in-app manager shows the
			// matching offer.
			myStruct.myTarget = myTransform.position;
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_POP_UP, myStruct);
			RootSingleton.GetInstance().PowerUpInAppManager.ShowPowerUp(this,false);

			switch (myID)
			{
			case E_PowerUps.EPU_MAGIC_ARROW:
                PowerUp1_Labels.text = Localization.instance.Get("Valdedor_Arrow_three");

				break;

			case E_PowerUps.EPU_SLEEPY_HOURGLASS:
                PowerUp2_Labels.text = Localization.instance.Get("Valdedor_Hourglass_three");

				break;

			case E_PowerUps.EPU_ELECTRIC_BUTTERFLY:
                PowerUp3_Labels.text = Localization.instance.Get("Valdedor_Bufferfly_three"); ;

				break;
			}
		}

		// For owned power-ups, each click flips IsActive and swaps the checkbox, dot and frame
		// sprites. An activation sound plays when it turns on and a deactivation sound when it
		// turns off.
		if (myIsBought)
		{
			if (myPowerUpData.IsActive)
			{
				myPowerUpData.IsActive = false;
				myUnChecked.SetActiveRecursively(true);
				myChecked.SetActiveRecursively(false);

				myNotActiveDot.spriteName = "BASE_Shop_DotLocked";
				myCountFrame.spriteName = "BASE_ShopCount_Deactivated";
                Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_DEACTIVATE_POWERUP);
			}
			else
			{
				myPowerUpData.IsActive = true;
				myUnChecked.SetActiveRecursively(false);
				myChecked.SetActiveRecursively(true);

				myNotActiveDot.spriteName = "BASE_Shop_DotActive";
				myCountFrame.spriteName = "BASE_ShopCount";
                Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_ACTIVATE_POWERUP);
			}
		}

		// Mirrors the current count to PlayerPrefs on every click, including clicks that only
		// opened the popup.
		PlayerPrefs.SetInt("BuyNums_" + myID, myPowerUpData.myCount);
		PlayerPrefs.Save();
	}

	private bool ShowLockedPop()
	{
		// Shows the small locked popup, centred and filled with this power-up's sprite and unlock
		// level, and returns true. Returns false when unlocked or when the tutorial has lifted the
		// lock.
		if (myPowerUpData.Locked && !mySkipLocked)
		{
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_LOCKED);
			PopUpStruct aStruct = new PopUpStruct();
			aStruct.myIsSmal = true;
			aStruct.myTarget = Vector3.zero;
			aStruct.myScreen = PopUpScreens.PUS_LOCKED_POWERUP_SCREEN;
			Postmaster.GetInstance().SendMessage(PMMessageType.PM_SHOW_POP_UP, aStruct);

			RootSingleton.GetInstance().PowerUpLockedPopUp.SetupPopUp(myPowerUpSpriteName, myPowerUpData.myUnlockLevel);

			return true;
		}

		return false;
	}

	/// <summary>
	/// Sets the visible state from ownership. It only deactivates objects, so the state root,
	/// checkbox and count object it leaves on must already be active in the scene.
	/// </summary>
	private void CheckState()
	{
		bool myHasBought = false;
		bool isBought  = myIsBought;

		Debug.Log("myID:::::::::::::::::::::::::::::::::" + PlayerPrefs.GetInt("ChainTutorial_To_Show") + ",myID:" + myID + ",myPowerUpData.myCount:" + myPowerUpData.myCount);

		// Resyncs the stored count each time the slot is enabled outside the tutorial path.
		PlayerPrefs.SetInt("BuyNums_" + myID, myPowerUpData.myCount);
		PlayerPrefs.Save();

		myCountLabel.gameObject.active = false;
		myInfiniteIcon.active = false;

		// Not owned: hides roots 0 and 2, leaving root 1, the purchase state.
		if (!myHasBought && !isBought)
		{
            myStateList[0].SetActiveRecursively(false);
            myStateList[2].SetActiveRecursively(false);
		}
		else if (!myHasBought && isBought)
		{
            // Owned: hides roots 0 and 1, leaving root 2, and hides whichever of the checked and
            // unchecked marks does not match IsActive.
            myStateList[0].SetActiveRecursively(false);
            myStateList[1].SetActiveRecursively(false);

			// Set correct
			if (myPowerUpData.IsActive)
			{
				myUnChecked.SetActiveRecursively(false);
				myNotActiveDot.spriteName = "BASE_Shop_DotActive";
				myCountFrame.spriteName = "BASE_ShopCount";
			}
			else
			{
				myChecked.SetActiveRecursively(false);
				myNotActiveDot.spriteName = "BASE_Shop_DotLocked";
				myCountFrame.spriteName = "BASE_ShopCount_Deactivated";
			}

			// Set correct amount of powerups
			if (PlayerPrefs.GetInt(myAmuletID.ToString()) == 1)
			{
                // An owned amulet shows the infinite icon in place of a number.
                myInfiniteIcon.active = true;
			}
			else
			{
                myCountLabel.gameObject.active = true;
				myCountLabel.text = myPowerUpData.myCount.ToString();
			}
		}
		else
		{
            myStateList[1].SetActiveRecursively(false);
            myStateList[2].SetActiveRecursively(false);
		}
	}

    /// <summary>
    /// Registers PayCallback and starts the SMS payment for the three-pack matching this power-up.
    /// Other IDs start nothing.
    /// </summary>
    public void valdedor_pay()
    {
        switch (myID)
        {
            case E_PowerUps.EPU_MAGIC_ARROW:
                Yodo1SDK.Valdedor4GameSmsPay.SetPayCallback(this, PayCallback);
                Yodo1SDK.Valdedor4GameSmsPay.Pay(AmuletInApp.product_arrow_three);
                break;

            case E_PowerUps.EPU_SLEEPY_HOURGLASS:
                Yodo1SDK.Valdedor4GameSmsPay.SetPayCallback(this, PayCallback);
                Yodo1SDK.Valdedor4GameSmsPay.Pay(AmuletInApp.product_hourglass_three);
                break;

            case E_PowerUps.EPU_ELECTRIC_BUTTERFLY:
                Yodo1SDK.Valdedor4GameSmsPay.SetPayCallback(this, PayCallback);
                Yodo1SDK.Valdedor4GameSmsPay.Pay(AmuletInApp.product_butterfly_three);
                break;
        }

    }


    /// <summary>
    /// Parses the SDK's result string. Only a Success result grants the purchase; anything else is
    /// ignored.
    /// </summary>
    public void PayCallback(string s)
    {
        Yodo1SDK.Valdedor4GameSmsPay.PayCallbackParams parameters = new Yodo1SDK.Valdedor4GameSmsPay.PayCallbackParams(s);
        if (parameters.result == Yodo1SDK.Valdedor4GameSmsPay.PayCallbackParams.Result.Success)
        {
            InAppSuccess();
        }
    }

    /// <summary>
    /// Applies a completed purchase. The slot switches to the bought, active look, then the count
    /// is raised and either shown at once or counted up.
    /// </summary>
    public void InAppSuccess()
    {
        myStateList[1].SetActiveRecursively(false);
        myStateList[2].SetActiveRecursively(true);

        // Set correct
        myChecked.SetActiveRecursively(true);
        myUnChecked.SetActiveRecursively(false);
        myNotActiveDot.spriteName = "BASE_Shop_DotActive";
        myCountFrame.spriteName = "BASE_ShopCount";
        myPowerUpData.IsActive = true;

        myCountLabel.gameObject.active = true;

        PlayerPrefs.SetInt("BuyNums_" + myID, myPowerUpData.myCount);
        PlayerPrefs.Save();
  		myHasBought = false;

        // Tutorial target with charges already held: an amulet shows infinity, otherwise 3 are
        // added directly, e.g. 2 becomes 5 with no animation.
        if (PlayerPrefs.GetInt("ChainTutorial_To_Show") == (int)myID)
        {
            if (myPowerUpData.myCount > 0)
            {
                if (PlayerPrefs.GetInt(myAmuletID.ToString()) == 1)
                {
                    myInfiniteIcon.active = true;
                    myCountLabel.gameObject.active = false;
                }
                else
                {
                 		myPowerUpData.myCount =  myPowerUpData.myCount+3;
						myCountLabel.text = myPowerUpData.myCount+ string.Empty;
                }
            }
            else
            {
                // With no charges, the count is set to 3, and the label starts at "0" so
                // OnTweenComplete can count it up to 3.
                myPowerUpData.myCount = 3;
                myCountLabel.text = "0";
                myPowerCount = 0;
                Go.to(this, 0.5f, new TweenConfig().setUpdateType(UpdateType.TimeScaleIndependentUpdate).
                    intProp("myPowerCount", 1, true).onComplete(OnTweenComplete));
            }
        }
        else
        {
            // Outside the tutorial, the count is set to 3 rather than increased, and is then
            // animated from 0.
            myPowerUpData.myCount = 3;
            myCountLabel.text = "0";
            myPowerCount = 0;
            Go.to(this, 0.5f, new TweenConfig().setUpdateType(UpdateType.TimeScaleIndependentUpdate).
                intProp("myPowerCount", 1, true).onComplete(OnTweenComplete));
        }
    }

	/// <summary>
	/// Consumes one charge from an owned, active power-up. Called for every slot through
	/// PowerUpButtonManager.CheckActivePowerUps.
	/// </summary>
	public void CheckIfUsingPowerUp()
	{
		if (myIsBought && myPowerUpData.IsActive)
		{
			int aCount = myPowerUpData.myCount;
			aCount--;

			// Clamps at zero, e.g. an amulet owner with count 0 stays at 0 instead of going to -1.
			if (aCount < 0)
				aCount = 0;
			
			myPowerUpData.myCount = aCount;
			PlayerPrefs.SetInt("BuyNums_" + myID, myPowerUpData.myCount);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Handles the two subscribed messages. The amulet message arms myHasBought, and the
	/// screen-closed message then runs the count-up.
	/// </summary>
	void RecieveMessage(EventMessage aMessage)
	{
		if (aMessage.PMMessageType == PMMessageType.PM_CLOSED_INAPPSCREEN)
		{
			if (myHasBought)
			{
				myHasBought = false;

                myPowerCount = 0;
                Go.to(this, 0.5f, new TweenConfig().setUpdateType(UpdateType.TimeScaleIndependentUpdate).
                    intProp("myPowerCount", 1, true).onComplete(OnTweenComplete));
			}
		}
        else if (aMessage.PMMessageType == PMMessageType.VALDEDOR_PAY_ARROW_WQ)
        {
            // Reacts only if the amulet pref is now 1. It shows the bought root with the infinite
            // icon and arms the count-up for when the in-app screen closes.
            if (PlayerPrefs.GetInt(myAmuletID.ToString()) == 1)
            {
                myStateList[1].SetActiveRecursively(false);
                myStateList[2].SetActiveRecursively(true);

                // Set correct
                myChecked.SetActiveRecursively(true);
                myUnChecked.SetActiveRecursively(false);
                myNotActiveDot.spriteName = "BASE_Shop_DotActive";
                myCountFrame.spriteName = "BASE_ShopCount";
                myPowerUpData.IsActive = false;

                myCountLabel.gameObject.active = false;
                myInfiniteIcon.active = true;
                myHasBought = true;
            }
        }
	}

	/// <summary>
	/// Runs after each 0.5 s step that adds 1 to myPowerCount. Each step plays a particle burst and
	/// a counter sound, then updates the label or infinite icon.
	/// </summary>
	void OnTweenComplete(AbstractTween aTween)
	{
		Vector3 aCountPos = myCountLabel.transform.position;
		// Moves the burst 0.1 units toward the camera side of the label along z.
		aCountPos.z -= 0.1f;
		RootSingleton.GetInstance().ParticleSystemFactory.ExecuteSystemAt(aCountPos, 31);

        if (myPowerCount == 1)
        {
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_POWERUP_COUNTER_1);
        }
        else if (myPowerCount == 2)
        {
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_POWERUP_COUNTER_2);
        }
        else if (myPowerCount == 3)
        {
            Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, AudioType.AT_POWERUP_COUNTER_3);
        }

        if (PlayerPrefs.GetInt(myAmuletID.ToString()) == 1)
        {
            myInfiniteIcon.active = true;
            myCountLabel.gameObject.active = false;
        }
        else
        {
            myCountLabel.text = myPowerCount.ToString();
            myInfiniteIcon.active = false;
        }
		
		// Chains another step until 3 is reached. Starting from 0, the steps give 1, 2 and 3,
		// about 1.5 s in total, ignoring time scale.
		if (myPowerCount < 3)
        {
            Go.to(this, 0.5f, new TweenConfig().setUpdateType(UpdateType.TimeScaleIndependentUpdate).
            intProp("myPowerCount", 1, true).onComplete(OnTweenComplete));
        }
	}
}
