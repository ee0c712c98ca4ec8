/*
 * Shows one amulet in a popup, either as just unlocked or as offered for sale, and handles buying
 * it. While enabled it listens for two messages; each one looks up the AmuletInApp registered on
 * the player and fills the popup through PresentationSetup. Update polls its own static payNum,
 * records the purchase in PlayerPrefs, hides the popup and resets payNum to 0. myIsUnlocked
 * records which message opened the popup, so a purchase also closes the level-up screen when the
 * popup came from an unlock.
 */
using UnityEngine;

public class AmuletPresentation : MonoBehaviour 
{
#region Variables
	public PopUpExit myExitPopUp;
	public InGameAdvertisingController myInGameAdvertisingController;
	
	public UILabel myPopupTitle;
	public UILabel myDescription;
	public UILabel myTitle;
	public UILabel myPrice;
	
	public UISprite myIcon;
	
	public ParticleSystem myParticle;
	
	public UISlicedSprite myBG;


  public GameObject  Button_Buy;

	/// <summary>
	/// Set only by ReciveMessage; OnClick and InAppSuccess need one of the two messages to have
	/// arrived first.
	/// </summary>
	private AmuletInApp myAmuletInApp;
	
	private InAppData_World myInAppData;
	
	private Player myPlayer;
	
	/// <summary>
	/// True when the popup opened from PM_AMULET_UNLOCKED; a purchase then also sends
	/// PM_CLOSE_LEVELUP_SCREEN.
	/// </summary>
	private bool myIsUnlocked;
	/// <summary>
	/// Set by PresentationSetup and cleared by the next Update, which places the icon.
	/// </summary>
	private bool myShowIcon;
#endregion

#region UnityMethods
	void Awake()
	{
		myInAppData = new InAppData_World() ;
		myInAppData.myFunction = InAppSuccess;
		
		myPlayer = RootSingleton.GetInstance().Player;
	}

	
	private void OnEnable()
	{
		// Subscriptions last only while enabled and are paired with the removals in OnDisable.
		Postmaster.GetInstance().AddSubsriber(ReciveMessage, PMMessageType.PM_AMULET_UNLOCKED);

		Postmaster.GetInstance().AddSubsriber(ReciveMessage, PMMessageType.PM_AMULET_PRESENTATION);
	
	}

	private void OnDisable()
	{
		Postmaster.GetInstance().RemoveSubscriber(ReciveMessage, PMMessageType.PM_AMULET_UNLOCKED);

		Postmaster.GetInstance().RemoveSubscriber(ReciveMessage, PMMessageType.PM_AMULET_PRESENTATION);
	}	
#endregion

	
#region PostMaster
	private void ReciveMessage(EventMessage aMessage)
	{
		switch(aMessage.PMMessageType)	
		{
			case PMMessageType.PM_AMULET_UNLOCKED:
				// UserData is unboxed as an int, so the sender must box an int-sized value. It is
				// then used as an index into myPlayer.Amulets.
				AmuletType a =(AmuletType)(int) aMessage.UserData;
				myAmuletInApp = myPlayer.Amulets[(int)a];
			
				 PresentationSetup();
			     myPopupTitle.text = Localization.instance.Get("UnlockedAmulet");
			
			     myParticle.Play(true);
			
			     // Resets the advertising timer when the unlock popup appears.
			     myInGameAdvertisingController.AdvertiseTimer = 0;
			
			     myExitPopUp.ShowTopBarOnClick();
			
			     myIsUnlocked = true;
				break;
			case PMMessageType.PM_AMULET_PRESENTATION:
				AmuletType b = (AmuletType)(int)aMessage.UserData;
				myAmuletInApp = myPlayer.Amulets[(int)b];

				 PresentationSetup();
				 myPopupTitle.text = Localization.instance.Get("BuyAmulet");
				 
				 myIsUnlocked = false;
				break;
			default:
				break;
		}
	}

#endregion

	
	
	#region Valdedor

	void Update()
	{
		// Runs the frame after PresentationSetup and puts the icon back at a fixed local position
		// after MakePixelPerfect has resized it.
		if(myShowIcon)
		{
			myIcon.gameObject.active = true;
			myIcon.transform.localPosition= new  Vector3( 0f, 54.37541f, 15.84f);
			myShowIcon = false;
		}


		// This static is separate from the one AmuletInApp polls, so purchases started here are
		// applied here. Each handled case resets it to 0 so it runs once.
		switch (Yodo1Pay_AmuletPresentation.payNum) 
		{



		case 4: //magic arrow
			
			Postmaster.GetInstance ().SendMessage (PMMessageType.PM_HIDE_POP_UP);
			PlayerPrefs.SetInt (AmuletType.AT_MAGIC_ARROW.ToString (), 1);
			           
			PlayerPrefs.Save ();
			
			if(myIsUnlocked)
			{
				Postmaster.GetInstance ().SendMessage (PMMessageType.PM_CLOSE_LEVELUP_SCREEN, 1);
				
			}
			Yodo1Pay_AmuletPresentation.payNum = 0;


			break;
		case 5: //butterfly 



			Postmaster.GetInstance ().SendMessage (PMMessageType.PM_HIDE_POP_UP);
			PlayerPrefs.SetInt (AmuletType.AT_ELECTRIC_BUTTERFLY.ToString (), 1);

			PlayerPrefs.Save ();
			if(myIsUnlocked)
			{
				Postmaster.GetInstance ().SendMessage (PMMessageType.PM_CLOSE_LEVELUP_SCREEN, 1);
				
			}
			Yodo1Pay_AmuletPresentation.payNum = 0;
			break;
		case 6:  //hourglass

			
			Postmaster.GetInstance ().SendMessage (PMMessageType.PM_HIDE_POP_UP);
			PlayerPrefs.SetInt (AmuletType.AT_SLEEPY_HOURGLASS.ToString (), 1);

			PlayerPrefs.Save ();
			if(myIsUnlocked)
			{
				Postmaster.GetInstance ().SendMessage (PMMessageType.PM_CLOSE_LEVELUP_SCREEN, 1);
				
			}
			
			Yodo1Pay_AmuletPresentation.payNum = 0;
			break;
		case 8:  //hearts & huge_hearts
			Postmaster.GetInstance ().SendMessage (PMMessageType.PM_HIDE_POP_UP);
			PlayerPrefs.SetInt (AmuletType.AT_HUGE_HEART.ToString (), 1);
			
			
			// Only the huge heart case also broadcasts VALDEDOR_HUGE_HEART.
			Postmaster.GetInstance ().SendMessage (PMMessageType.VALDEDOR_HUGE_HEART);
			PlayerPrefs.Save ();

			if(myIsUnlocked)
			{
				Postmaster.GetInstance ().SendMessage (PMMessageType.PM_CLOSE_LEVELUP_SCREEN, 1);

			}




			Yodo1Pay_AmuletPresentation.payNum = 0;

			break;
		case 0:
			break;	
			
		}
	}

#endregion

	
	
#region IAPMethods

	/// <summary>
	/// Bought amulets show "Active" and hide the buy button; others show the forever-active offer.
	/// The title changes only when the current LevelID is 4, 9, 15 or 25; for other levels it keeps
	/// its last text.
	/// </summary>
	private void PresentationSetup()
	{
		Debug.Log ("myAmuletInApp.myAmuletType*********** ="+myAmuletInApp.myAmuletType);
		Debug.Log ("myInAppData.myProductIdentifier::"+myInAppData.myProductIdentifier);

		
		if(myAmuletInApp.myBought)
		{
			myBG.spriteName = "BUTTON_Purchase_Clicked";
			
			myPrice.text = Localization.instance.Get("Active");

			Button_Buy.active = false;
			
		}
		else
		{
			myBG.spriteName = "BUTTON_Purchase";
			
			myPrice.text = Localization.instance.Get("Valdedor_Forever_Active");
			Button_Buy.active = true;
		}
		


		// Takes the sprite name from the shop button's icon, so the popup matches it.
		myIcon.spriteName = myAmuletInApp.myIcon.spriteName;
		myIcon.MakePixelPerfect();
		myIcon.gameObject.active = true;
		myShowIcon = true;
		
		
		myDescription.text = myAmuletInApp.GetDescription();
		
		if(RootSingleton.GetInstance().CurrentLevelInfo.LevelID == 4 )
		{
			myTitle.text = Localization.instance.Get("Arrow_Amulet");
		}
		else if(RootSingleton.GetInstance().CurrentLevelInfo.LevelID == 9 )
		{
			myTitle.text =Localization.instance.Get("Sleepy_Amulet");
		}
		else if (RootSingleton.GetInstance().CurrentLevelInfo.LevelID == 15)
		{
			myTitle.text =Localization.instance.Get("Butterfly_Amulet");
			myDescription.text = Localization.instance.Get("Activate_Electric_Butterfly_booster_forever");
		}
		else if (RootSingleton.GetInstance().CurrentLevelInfo.LevelID == 25)
		{
			myTitle.text =Localization.instance.Get("Huge_Heart_Amulet");
			myDescription.text = Localization.instance.Get("Makes_it_easier_to_get_stars_on_levels");
			MainSingleton.GetInstance().IsShowHugeHrart = true;

			// AmuletType.AT_HUGE_HEART.ToString() yields "AT_HUGE_HEART", so this is the same key
			// AmuletInApp writes; on this level the saved flag decides the button state.
			if(PlayerPrefs.GetInt("AT_HUGE_HEART")==1)
			{
				myBG.spriteName = "BUTTON_Purchase_Clicked";
				myPrice.text = Localization.instance.Get("Active");
				Button_Buy.active = false;
			}
			else
			{
				Button_Buy.active = true;
				myBG.spriteName = "BUTTON_Purchase";
				myPrice.text = Localization.instance.Get("Valdedor_Forever_Active");
			}


		}
		
		
		
	}

	
	private void OnClick()
	{
		// If neither message has arrived yet, myAmuletInApp is null and this line throws.
		if(!myAmuletInApp.myBought)
		{
			if(myAmuletInApp.myAmuletType == AmuletType.AT_HUGE_HEART )
			{
				Yodo1Pay_AmuletPresentation.pay_product(AmuletInApp.product_expanded_heart);
			}
			else if(myAmuletInApp.myAmuletType == AmuletType.AT_MAGIC_ARROW )
			{
				Yodo1Pay_AmuletPresentation.pay_product(AmuletInApp.product_arrow);
			}
			else if(myAmuletInApp.myAmuletType == AmuletType.AT_SLEEPY_HOURGLASS )
			{
				Yodo1Pay_AmuletPresentation.pay_product(AmuletInApp.product_hourglass);
			}
			else if(myAmuletInApp.myAmuletType == AmuletType.AT_ELECTRIC_BUTTERFLY )
			{
				Yodo1Pay_AmuletPresentation.pay_product(AmuletInApp.product_butterfly);
			}
		}
	}
	
	public void InAppSuccess()
	{
		// Writes through the PlayerPrefs-backed property of the shop button, then saves so the
		// flag persists.
		myAmuletInApp.myBought = true;
		
		PlayerPrefs.Save();
		

		Postmaster.GetInstance ().SendMessage (PMMessageType.PM_HIDE_POP_UP);
		
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_BOUGHT_AMULET, myAmuletInApp.myAmuletType);

		if(myIsUnlocked)
		{
			Postmaster.GetInstance ().SendMessage (PMMessageType.PM_CLOSE_LEVELUP_SCREEN, 1);
			
		}

	}
#endregion
}
