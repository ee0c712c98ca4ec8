/*
 * Abstract base for in-app purchase buttons. Awake points myInAppData.myFunction at the subclass
 * InAppSuccess, then calls Init, where subclasses set the product identifier. A click registers
 * PayCallback and pays for that identifier through Valdedor4GameSmsPay. PayCallback parses the
 * result string and calls InAppSuccess only on Success.
 */
using System;
using UnityEngine;

public abstract class PurchaseItemInAppWorld : MonoBehaviour
{
	public UILabel myPriceLabel;

	internal InAppData_World myInAppData;

	protected abstract void Init();

	public abstract void InAppSuccess();

	private void Awake()
	{
		this.myInAppData = default(InAppData_World);
		this.myInAppData.myFunction = new Action(this.InAppSuccess);
		Debug.Log("myProductIdentifier:" + this.myInAppData.myProductIdentifier);
		this.Init();
	}

	/// <summary>
	/// Subclasses that declare their own OnEnable call this through base to reset the buy label.
	/// </summary>
	protected void OnEnable()
	{
		this.myPriceLabel.text = Localization.instance.Get("Valdedor_Buy");
	}

	protected void OnClick()
	{
		Yodo1SDK.Valdedor4GameSmsPay.SetPayCallback(this, this.PayCallback);
		Yodo1SDK.Valdedor4GameSmsPay.Pay(this.myInAppData.myProductIdentifier);
	}

	public void PayCallback(string s)
	{
		if (new Yodo1SDK.Valdedor4GameSmsPay.PayCallbackParams(s).result == Yodo1SDK.Valdedor4GameSmsPay.PayCallbackParams.Result.Success)
		{
			this.myInAppData.myFunction();
		}
	}
}
