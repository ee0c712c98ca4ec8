/*
 * Drives one amulet button in the in-app shop and the shared power-up rows around it. Awake builds
 * a PlayerPrefs key, seeds the bought and locked flags, and registers the component with the
 * player. CheckBought then redraws the button and the rows from saved flags; OnEnable and every
 * granted purchase call it. OnClick starts a purchase by product id. Update polls the static
 * payNum each frame, writes the matching bought flag, updates visuals and resets payNum to 0. The
 * locked, active and level rules all come from PlayerPrefs, so any screen writing these keys
 * changes what this button shows.
 */
using UnityEngine;

public class AmuletInApp : MonoBehaviour 
{
#region variables
	/// <summary>
	/// The enum name is the root of the bought, locked and active PlayerPrefs keys, and its int
	/// value is the index given to SetAmuletByIndex.
	/// </summary>
	public AmuletType myAmuletType;

	public UILabel myPriceLabel;
	public UILabel myDescription;
	public UILabel myTitle;

	public UISprite myIcon;

	public UISlicedSprite myBG;
	public GameObject myPriceObj;
	public GameObject myBoughtObj;
	public GameObject myLockObj;
	
	public UISlicedSprite myBG_refill;
	public UILabel Label_refill;
	public BoxCollider button_refill;
	
	public GameObject myPriceObj_arrow;
	public GameObject myBoughtObj_arrow;
	public GameObject myLockObj_arrow;
	public UISprite myIcon_arrow;
	public UISlicedSprite myBG_arrow;
	public UISprite myBase_arrow;
	public BoxCollider button_arrow;

	public GameObject myPriceObj_glass;
	public GameObject myBoughtObj_glass;
	public GameObject myLockObj_glass;
	public UISprite myIcon_glass;
	public UISlicedSprite myBG_glass;
	public UISprite myBase_glass;
	public BoxCollider button_glass;
	
	public BoxCollider button_heart;

	public BoxCollider button_butterfly;

	public GameObject myPriceObj_heart;
	public GameObject myBoughtObj_heart;
	public GameObject myLockObj_heart;
	public UISprite myIcon_heart;
	public UISlicedSprite myBG_heart;
	public UISprite myBase_heart;



	/// <summary>
	/// When true, the unlock level is read from a key built from myPowerUpEnum instead of
	/// myAmuletType; see Awake.
	/// </summary>
	public bool myIsPowerUp;
	public E_PowerUps myPowerUpEnum;


	public UISprite myBase;
	/// <summary>
	/// Reads the key that Awake builds, so it must not be read before Awake runs; GetInt returns 0
	/// when the key is missing.
	/// </summary>
	public int myActiveLevel { get { return PlayerPrefs.GetInt(myActiveLevelKey) ; } }

	/// <summary>
	/// Stored as 1 or 0 under the bare enum name, for example "AT_MAGIC_ARROW"; a missing key reads
	/// as false.
	/// </summary>
	public bool myBought 
	{ 
		get { return PlayerPrefs.GetInt(myAmuletType.ToString(), 0) == 1; } 

		set {PlayerPrefs.SetInt(myAmuletType.ToString(), value == true ? 1 : 0); } 
	} 

	/// <summary>
	/// A missing key reads as locked, since the default is 1, but Awake writes false the first time
	/// it finds no key.
	/// </summary>
	public bool myLocked 
	{ 
		get { return PlayerPrefs.GetInt(myAmuletType.ToString()+"_Locked", 1) == 1; } 

		set {PlayerPrefs.SetInt(myAmuletType.ToString()+"_Locked", value == true ? 1 : 0); } 
	} 

	/// <summary>
	/// Defaults to true when the key is missing; this class only reads it.
	/// </summary>
	public bool myIsActive 
	{ 
		get { return PlayerPrefs.GetInt(myAmuletType.ToString()+"_IS_ACTIVE", 1) == 1; } 

		set {PlayerPrefs.SetInt(myAmuletType.ToString()+"_IS_ACTIVE", value == true ? 1 : 0); } 
	} 

	private InAppData_World myInAppData;
	
	private string myActiveLevelKey;
	
	private Player myPlayer;
	private BoxCollider myCollider;
	#endregion



	/// <summary>
	/// Product identifiers passed to the payment calls in OnClick and by other screens.
	/// </summary>
	public static string product_mushroom = "product_mushroom";
	
	public static string product_refill_heart = "product_refill_heart";
	
	public static string product_arrow = "product_arrow";
	
	public static string product_butterfly = "product_butterfly";
	
	public static string product_hourglass = "product_hourglass";
	
	public static string product_new_world = "product_new_world";

	
	public static string product_expanded_heart = "product_expanded_heart";
	
	public static string product_butterfly_three = "product_butterfly_three";
	
	public static string product_arrow_three = "product_arrow_three";
	
	public static string product_hourglass_three = "product_hourglass_three";
	
	public static string product_dealy_clock_time = "product_dealy_clock_time";


#region UnityMethods
	private void Awake () 
	{
		if(!myIsPowerUp)
		{
			// For example, AT_MAGIC_ARROW gives the key "AT_MAGIC_ARROW_ACTIVE_LEVEL".
			myActiveLevelKey = myAmuletType.ToString() + "_ACTIVE_LEVEL";
		}
		else
		{
			myActiveLevelKey = myPowerUpEnum.ToString() + "_UnlockLevel";
		}
		
		
		myInAppData = new InAppData_World() ;
		// The purchase data calls back into InAppSuccess, which marks the amulet bought and
		// broadcasts the purchase.
		myInAppData.myFunction = InAppSuccess;
		
		// Writes an explicit 0 only on first run, so a bought flag that was already saved is never
		// reset here.
		if(!PlayerPrefs.HasKey(myAmuletType.ToString()))
		{
			myBought = false;
		}
		
		if(!PlayerPrefs.HasKey(myAmuletType.ToString()+"_Locked"))
		{
			myLocked = false;
		}
		
		// Unlocks once progress is at most one past the unlock level while the amulet is active:
		// with an active level of 3, progress 4 passes because 4 <= 4.
		if(PlayerPrefs.GetInt("Player_Progress") <= myActiveLevel + 1 && myIsActive)
		{
			myLocked = false;
		}
		
		myPlayer = RootSingleton.GetInstance().Player;
		
		// The amulet is registered only when active or unlocked, at the same int index
		// AmuletPresentation uses to read myPlayer.Amulets.
		if(myIsActive || !myLocked)
		{
			myPlayer.SetAmuletByIndex((int) myAmuletType, this);
		}
		
		// CheckBought enables and disables this collider; Unity runs Awake before OnEnable, so it
		// is set before the first redraw.
		myCollider = GetComponent<BoxCollider>();

		// Subscribed for the whole object lifetime and paired with the removal in OnDestroy.
		Postmaster.GetInstance().AddSubsriber(ReciveMessage, PMMessageType.PM_RESTORE_ITEM);
	}

	private void OnEnable()
	{
		// Redraws from saved flags each time the shop is shown, so purchases made elsewhere
		// appear.
		CheckBought();

	}

	private void OnDestroy()
	{
		Postmaster.GetInstance().RemoveSubscriber(ReciveMessage, PMMessageType.PM_RESTORE_ITEM);
	}
	#endregion

	
#region IAPMethods

	/// <summary>
	/// Called through myInAppData.myFunction. It writes the flag before redrawing so CheckBought
	/// sees the bought state.
	/// </summary>
	public void InAppSuccess()
	{
		myBought = true;
		CheckBought();

		Postmaster.GetInstance().SendMessage(PMMessageType.PM_BOUGHT_AMULET, myAmuletType);
	}

	/// <summary>
	/// The first part updates the arrow, hourglass and butterfly rows from their own flags,
	/// whatever this button's type. The last part handles only this button, as locked, bought or
	/// for sale.
	/// </summary>
	private void CheckBought()
	{
		
			// When bought, the Item sprite is shown and the count label hidden. The tip label
			// stays visible only while Player_Progress is below 4.
			if (PlayerPrefs.GetInt (AmuletType.AT_MAGIC_ARROW.ToString ()) == 1) 
			{
				Item1_1_wuqiong.gameObject.SetActiveRecursively(true);
				buyNumsMagicArrow.gameObject.SetActiveRecursively(false);
				myBG_arrow.spriteName="BUTTON_Purchase_Clicked";
				if (PlayerPrefs.GetInt ("Player_Progress") >= 4) {
					title_Tips_Arrow.gameObject.SetActiveRecursively(false);
				}
				else{
					title_Tips_Arrow.gameObject.SetActiveRecursively(true);
				}
			} else {

				Item1_1_wuqiong.gameObject.SetActiveRecursively(false);
				buyNumsMagicArrow.gameObject.SetActiveRecursively(true);
				title_Tips_Arrow.gameObject.SetActiveRecursively(false);
			}
			
			if (PlayerPrefs.GetInt (AmuletType.AT_SLEEPY_HOURGLASS.ToString ()) == 1) 
			{
				Item0_1_wuqiong.gameObject.SetActiveRecursively(true);
				buyNumsSleepyHourglass.gameObject.SetActiveRecursively(false);
				if (PlayerPrefs.GetInt ("Player_Progress") >= 4) {
					title_Tips_Hourglass.gameObject.SetActiveRecursively(false);
				}
				else{
					title_Tips_Hourglass.gameObject.SetActiveRecursively(true);
				}
			} else {

				Item0_1_wuqiong.gameObject.SetActiveRecursively(false);
				buyNumsSleepyHourglass.gameObject.SetActiveRecursively(true);
				title_Tips_Hourglass.gameObject.SetActiveRecursively(false);
			}
			
			if (PlayerPrefs.GetInt (AmuletType.AT_ELECTRIC_BUTTERFLY.ToString ()) == 1) 
			{
				Item1_2_wuqiong.gameObject.SetActiveRecursively(true);
				buyNumsElectricButterfly.gameObject.SetActiveRecursively(false);
				if (PlayerPrefs.GetInt ("Player_Progress") >= 4) {
					title_Tips_Bufferfly.gameObject.SetActiveRecursively(false);
				}
				else{
					title_Tips_Bufferfly.gameObject.SetActiveRecursively(true);
				}
			} else {

				Item1_2_wuqiong.gameObject.SetActiveRecursively(false);
				buyNumsElectricButterfly.gameObject.SetActiveRecursively(true);
				title_Tips_Bufferfly.gameObject.SetActiveRecursively(false);
			}
			
			
			
			
			if (PlayerPrefs.GetInt (AmuletType.AT_MAGIC_ARROW.ToString ()) != 1) {
				// The enum is concatenated by name, so the key read is "BuyNums_EPU_MAGIC_ARROW";
				// it shows 0 when unset.
				buyNumsMagicArrow.text
				= PlayerPrefs.GetInt ("BuyNums_" + E_PowerUps.EPU_MAGIC_ARROW).ToString ();
			} else {
				myBG_arrow.spriteName="BUTTON_Purchase_Clicked";
			}	
			
			if (PlayerPrefs.GetInt (AmuletType.AT_SLEEPY_HOURGLASS.ToString ()) != 1) {
				buyNumsSleepyHourglass.text
				= PlayerPrefs.GetInt ("BuyNums_" + E_PowerUps.EPU_SLEEPY_HOURGLASS).ToString ();
			} else {
				myBG_glass.spriteName="BUTTON_Purchase_Clicked";
			}
			
			if (PlayerPrefs.GetInt (AmuletType.AT_ELECTRIC_BUTTERFLY.ToString ()) != 1) {
				buyNumsElectricButterfly.text 
				= PlayerPrefs.GetInt ("BuyNums_" + E_PowerUps.EPU_ELECTRIC_BUTTERFLY).ToString ();
			}




		
		// Locked only while progress is below the unlock level plus one: an active level of 5 with
		// progress 5 is locked, and progress 6 is not.
		if(PlayerPrefs.GetInt ("Player_Progress") < myActiveLevel + 1 && myLocked)
		{
			myPriceObj.active = false;
			myBoughtObj.active = false;
			myBG.spriteName = "BUTTON_Purchase_Clicked";
			myLockObj.active = true;
			// 66/255 gives an alpha of about 0.26, which greys the icon and base.
			myIcon.alpha = 66f/255f;
			// With the collider off, this button gets no clicks while locked or bought.
			myCollider.enabled = false;
			myBase.alpha = 66f/255f;
		}
		else
		{
			// Bought buttons go back to full alpha and stay unclickable; unbought ones show the
			// price and take clicks.
			if(myBought)
			{
				myPriceObj.active = false;
				myLockObj.active = false;
				myBoughtObj.active = true;
				myBG.spriteName = "BUTTON_Purchase_Clicked";
				
				myIcon.alpha = 1f;
				myBase.alpha = 1f;
				
				myCollider.enabled = false;
			}
			else
			{
				myPriceObj.active = true;
				myBoughtObj.active = false;
				myLockObj.active = false;
				myBG.spriteName = "BUTTON_Purchase";
				myIcon.alpha = 1f;
				myBase.alpha = 1f;
				myCollider.enabled = true;
			}
		}
	}

	
	private void OnClick()
	{
		// Only the four listed types start a payment; any other type does nothing when clicked.
		if(!myBought)
		{
			switch(myAmuletType)
			{
				case AmuletType.AT_HUGE_HEART: 
					Yodo1PayProduct.pay_product(product_expanded_heart);
					break;
				case AmuletType.AT_MAGIC_ARROW:
					Yodo1PayProduct.pay_product(product_arrow);
					break;
				case AmuletType.AT_SLEEPY_HOURGLASS:
					Yodo1PayProduct.pay_product(product_hourglass);
					break;
				case AmuletType.AT_ELECTRIC_BUTTERFLY:
					Yodo1PayProduct.pay_product(product_butterfly);
					break;
				default:
					break;
			}
		}
	}






#endregion

#region otherFunctions

	private void ReciveMessage(EventMessage aMessage)
	{
		switch(aMessage.PMMessageType)	
		{
			case PMMessageType.PM_RESTORE_ITEM:
				// The cast throws if UserData is not a string.
				string s = (string) aMessage.UserData;
				break;
			default:
				break;
		}
	}

	
	/// <summary>
	/// AmuletPresentation copies this text into its popup.
	/// </summary>
	public string GetDescription()
	{
		return myDescription.text;
	}
	#endregion






	/// <summary>
	/// Shared row widgets that CheckBought toggles for the three power-ups, whatever this
	/// component's own type.
	/// </summary>
	public UISprite Item0_1_wuqiong;
	public UISprite Item1_1_wuqiong;
	public UISprite Item1_2_wuqiong;
	
	public UILabel buyNumsSleepyHourglass;
	public UILabel buyNumsMagicArrow;
	public UILabel buyNumsElectricButterfly;
	
	public UILabel title_Tips_Arrow;
	public UILabel title_Tips_Hourglass;
	public UILabel title_Tips_Bufferfly;


	public void Update()
	{
		
		// payNum is a static shared by every instance. The first instance whose Update sees a
		// handled value consumes it by setting it back to 0, so each purchase is applied once.
		// Values with no case stay as they are.
		switch (Yodo1PayProduct.payNum) 
		{
			
			
		case 4: //magic arrow
		
			// The flag is saved before CheckBought so the redraw reads the bought state.
			PlayerPrefs.SetInt (AmuletType.AT_MAGIC_ARROW.ToString (), 1);
			PlayerPrefs.Save ();
			CheckBought ();
			myPriceObj_arrow.active = false;
			myLockObj_arrow.active = false;
			myBoughtObj_arrow.active = true;
			myBG_arrow.spriteName = "BUTTON_Purchase_Clicked";
			
			myIcon_arrow.alpha = 1f;
			myBase_arrow.alpha = 1f;				
			button_arrow.enabled = false;	
			
			
			Yodo1PayProduct.payNum = 0;
			break;
		case 5: //butterfly 
			PlayerPrefs.SetInt (AmuletType.AT_ELECTRIC_BUTTERFLY.ToString (), 1);
			// Only the collider is changed here; the rest of the butterfly row comes from
			// CheckBought.
			button_butterfly.enabled = false;
			PlayerPrefs.Save ();
			CheckBought ();
			Yodo1PayProduct.payNum = 0;
			break;
		case 6:  //hourglass
			
			PlayerPrefs.SetInt (AmuletType.AT_SLEEPY_HOURGLASS.ToString (), 1);
			PlayerPrefs.Save ();
			CheckBought ();
			myPriceObj_glass.active = false;
			myLockObj_glass.active = false;
			myBoughtObj_glass.active = true;
			myBG_glass.spriteName = "BUTTON_Purchase_Clicked";
			
			myIcon_glass.alpha = 1f;
			myBase_glass.alpha = 1f;			
			button_glass.enabled = false;
			
			
			Yodo1PayProduct.payNum = 0;
			break;
		case 8:  //hearts & huge_hearts
			PlayerPrefs.SetInt (AmuletType.AT_HUGE_HEART.ToString (), 1);
			PlayerPrefs.Save ();
			CheckBought ();
			myPriceObj_heart.active = false;
			myLockObj_heart.active = false;
			myBoughtObj_heart.active = true;
			myBG_heart.spriteName = "BUTTON_Purchase_Clicked";
			
			myIcon_heart.alpha = 1f;
			myBase_heart.alpha = 1f;			
			button_heart.enabled = false;
			// Buying the huge heart also greys the refill button and disables it, with the label
			// colour set to (0.7, 0.7, 0.7, 1).
			Postmaster.GetInstance ().SendMessage (PMMessageType.VALDEDOR_HUGE_HEART);
			Label_refill.color = new Color(0.7f, 0.7f, 0.7f, 255f/255f);
			myBG_refill.spriteName = "BUTTON_Purchase_Clicked";
			button_refill.enabled = false;
			
			Yodo1PayProduct.payNum = 0;
			break;
		case 0:
			break;
		}
	}
	
	

}
