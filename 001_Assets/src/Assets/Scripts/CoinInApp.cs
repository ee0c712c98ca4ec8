/*
 * Sells a coin pack whose amount is read from PlayerPrefs under myDatabaseKey. On success it adds
 * the coins, saves, and broadcasts money updates plus a coin-flight animation from 36 to 63 scale
 * that ends at myTargetTransform.
 */
using UnityEngine;

public class CoinInApp : PurchaseItemInAppWorld 
{
	public UILabel myCoinLabel;

	public string myDatabaseKey;

	public int myMovingMoneyCount;

	public Transform myTargetTransform;

	int myMoney;

	MovingCoinData myData;
	
	protected override void Init () 
	{
		myInAppData.myProductIdentifier = myDatabaseKey;

		myData = new MovingCoinData();

		myData.myCount = myMovingMoneyCount;

		myData.myReverse = true;

		myData.myStartScale = new Vector3(36, 36, 1);

		myData.myTargetScale = new Vector3(63, 63 ,1);
	}

	void OnEnable()
	{
		base.OnEnable();

		// Reloaded on each enable, so the label and the amount granted use the current stored
		// value.
		myMoney = PlayerPrefs.GetInt(myDatabaseKey);

		myCoinLabel.text = CustomUtility.SpaceLabel(myMoney.ToString());
	}

	

	public override void InAppSuccess()
	{
		RootSingleton.GetInstance().Player.Money += myMoney;
		
		PlayerPrefs.Save();


		myData.myPosition = myTargetTransform.position;

		Postmaster.GetInstance().SendMessage(PMMessageType.PM_UPDATE_PUPB_MANAGER_MONEY, myMoney);

		Postmaster.GetInstance().SendMessage(PMMessageType.PM_UPDATE_MONEY);

		Postmaster.GetInstance().SendMessage(PMMessageType.PM_MOVE_COINS, myData);
	}
}
