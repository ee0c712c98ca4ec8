/*
 * Purchase button that unlocks the star cap of the world the player has reached. OnEnable derives
 * the world ID and name from Player_Progress and builds the key "StarCap_<world>_Unlocked". A
 * click starts the product_new_world payment. On a Success callback, InAppSuccess writes the
 * unlock keys and broadcasts PM_STAR_CAP_INAPP_SUCCESS with the world ID.
 */
using System;
using UnityEngine;

public class StarCapInApp : MonoBehaviour
{
	public UILabel myPriceLabel;

	private InAppData_World myInAppData;

	private string myWorldName;

	private string myLevelCapUnlocked;

	private int myWorldID;

	private void Awake()
	{
		this.myInAppData = default(InAppData_World);
		this.myInAppData.myFunction = new Action(this.InAppSuccess);
		this.myInAppData.myProductIdentifier = AmuletInApp.product_new_world;
		Postmaster.GetInstance().AddSubsriber(new Action<EventMessage>(this.ReciveMessage), PMMessageType.PM_RESTORE_ITEM);
	}

	private void OnDestroy()
	{
		Postmaster.GetInstance().RemoveSubscriber(new Action<EventMessage>(this.ReciveMessage), PMMessageType.PM_RESTORE_ITEM);
	}

	private void OnEnable()
	{
		int progress = PlayerPrefs.GetInt("Player_Progress");
		// Recomputed on every enable, so a purchase applies to the world that was current when the
		// popup last opened.
		this.myWorldID = RootSingleton.GetInstance().GlobalLevelInfoManager.GetWorldID(progress);
		this.myWorldName = RootSingleton.GetInstance().GlobalLevelInfoManager.GetWorldName(progress);
		this.myLevelCapUnlocked = "StarCap_" + this.myWorldName + "_Unlocked";
		int worldOffset = this.myWorldID - 2;
		if (worldOffset >= 0)
		{
			PlayerPrefs.GetString(this.myInAppData.myProductIdentifier);
		}
	}

	private void OnClick()
	{
		Yodo1SDK.Valdedor4GameSmsPay.SetPayCallback(this, this.PayCallback);
		Yodo1SDK.Valdedor4GameSmsPay.Pay(this.myInAppData.myProductIdentifier);
		// The popup hides before the payment result arrives; InAppSuccess sends its own hide as
		// well.
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_POP_UP);
	}

	public void PayCallback(string s)
	{
		if (new Yodo1SDK.Valdedor4GameSmsPay.PayCallbackParams(s).result == Yodo1SDK.Valdedor4GameSmsPay.PayCallbackParams.Result.Success)
		{
			this.myInAppData.myFunction();
		}
	}

	private void ReciveMessage(EventMessage aMessage)
	{
		if (aMessage.PMMessageType == PMMessageType.PM_RESTORE_ITEM)
		{
		}
	}

	public void InAppSuccess()
	{
		// For a world named Forest this sets both StarCap_Forest_Unlocked and Forest_Unlocked to
		// 1.
		PlayerPrefs.SetInt(this.myLevelCapUnlocked, 1);
		PlayerPrefs.SetInt(this.myWorldName + "_Unlocked", 1);
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_HIDE_POP_UP);
		Postmaster.GetInstance().SendMessage(PMMessageType.PM_STAR_CAP_INAPP_SUCCESS, this.myWorldID);
	}
}
