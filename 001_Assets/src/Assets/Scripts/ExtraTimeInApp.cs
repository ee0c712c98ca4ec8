/*
 * Sells extra play time during a level through an SMS payment callback. Both a successful payment
 * and a later close of the in-app screen after a success resume time, add PLAY_MORE_TIME + 1
 * seconds to the win condition's total, and broadcast messages that hide the popup and end active
 * effects. myHasBought links the two paths and is cleared on each enable.
 */
using UnityEngine;
using Yodo1SDK;
public class ExtraTimeInApp : PurchaseItemInAppWorld 
{

	public UILabel myDesc;
	public string myDescString = "Get _COUNT_ seconds that you can use right away!";
	
	private bool myHasBought;


	void OnEnable()
	{
		// Shows the stored value without the +1 that is added on purchase: if it is 15, the text
		// says 15 and 16 seconds are added.
		myDesc.text = myDescString.Replace("_COUNT_", PlayerPrefs.GetInt("PLAY_MORE_TIME").ToString());

		base.OnEnable();

		Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_CLOSED_INAPPSCREEN);

		myHasBought = false;
	}

	void OnDisable()
	{
		Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_CLOSED_INAPPSCREEN);
	}

	private void RecieveMessage(EventMessage aMessage)
	{
		switch(aMessage.PMMessageType)	
		{
			case PMMessageType.PM_CLOSED_INAPPSCREEN:

				// After a successful purchase, closing the in-app screen repeats the steps of
				// InAppSuccess, including adding tempAmount to myTotalTime.
				if(myHasBought)
				{
					Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_POP_UP);
					
					Time.timeScale = 1f;
					
					int tempAmount = PlayerPrefs.GetInt("PLAY_MORE_TIME") + 1;
					
					MainSingleton.GetInstance().WinCondition.myTotalTime += tempAmount;
					
					Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_TOPBAR_MENU, 0);
					
					Postmaster.GetInstance().SendMessage(PMMessageType.PM_CROSSFADE_HIGH_SHAPE_COUNT, 0);
					
					Postmaster.GetInstance().SendMessage(PMMessageType.PM_EXTRA_TIME);
					
					//					ability timer slowmo
					Postmaster.GetInstance().SendMessage(PMMessageType.PM_PUP_SLOWMO_DEACTIVATED);
					//					ability timer fever
					Postmaster.GetInstance().SendMessage(PMMessageType.PM_PUP_FEVER_EFFECT_DONE);
					
					//					ability linked bubbles charsettings
					Postmaster.GetInstance().SendMessage(PMMessageType.PM_GAME_CHAIN_EXPLODED);
				
				}
				
				
				break;
			default:
				break;
		}
	}

	
	
	
	
	protected override void Init () 
	{
		
	}


	/// <summary>
	/// 延时购买
	/// </summary>
	private void OnClick()
	{
		
		// Registers the callback before paying so the result string reaches PayCallback.
		Valdedor4GameSmsPay.SetPayCallback(this, PayCallback);
		
		Valdedor4GameSmsPay.Pay(AmuletInApp.product_dealy_clock_time);
	}

	
	
	public void PayCallback(string s)
	{
		
		// Parses the raw result string; any result other than PAY_SUCCESS clears myHasBought.
		Valdedor4GameSmsPay.PayCallbackParams param = new Valdedor4GameSmsPay.PayCallbackParams(s);
		
		if (param.result == Valdedor4GameSmsPay.PayCallbackParams.Result.PAY_SUCCESS)
		{
			InAppSuccess();
		}
		else 
		{
			myHasBought = false;
		}
	}
	
	
	public override void InAppSuccess()
	{


		myHasBought = true;


		Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_POP_UP);
		
		// Restores normal game speed; a timeScale of 0 would pause the level.
		Time.timeScale = 1f;
		
		int tempAmount = PlayerPrefs.GetInt("PLAY_MORE_TIME")+1;
		
		MainSingleton.GetInstance().WinCondition.myTotalTime += tempAmount;
		
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_TOPBAR_MENU, 0);
		
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_CROSSFADE_HIGH_SHAPE_COUNT, 0);
		
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_EXTRA_TIME);
		
		//		ability timer slowmo
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_PUP_SLOWMO_DEACTIVATED);
		//		ability timer fever
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_PUP_FEVER_EFFECT_DONE);
		
		//		ability linked bubbles charsettings
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_GAME_CHAIN_EXPLODED);






	}

	

}
