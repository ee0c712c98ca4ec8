// Stand-in for the Yodo1 kit's pay classes (Yodo1PayProduct, Yodo1Pay_AmuletPresentation, Yodo1PayRefill_Hearts):
// each asks the SMS billing stand-in (Valdedor4GameSmsPay) and reports only a paid answer.
using System;
using Yodo1SDK;

// Amulet shop: payNum is set to the product's code when paid (AmuletInApp.Update polls and clears it).
public static class Yodo1PayProduct
{
	public static int payNum;

	public static void pay_product(string product)
	{
		Yodo1PayGlue.Pay(product, delegate { payNum = Yodo1PayGlue.CodeOf(product); });
	}
}

// Amulet presentation: the same, polled by AmuletPresentation.Update.
public static class Yodo1Pay_AmuletPresentation
{
	public static int payNum;

	public static void pay_product(string product)
	{
		Yodo1PayGlue.Pay(product, delegate { payNum = Yodo1PayGlue.CodeOf(product); });
	}
}

// Heart refill: when paid, sends VALDEDOR_REFILLHEART, which HeartInApp waits for.
public static class Yodo1PayRefill_Hearts
{
	public static void pay_product(string product)
	{
		Yodo1PayGlue.Pay(product, delegate { Postmaster.GetInstance().SendMessage(PMMessageType.VALDEDOR_REFILLHEART); });
	}
}

static class Yodo1PayGlue
{
	// aOnPaid runs (on the next frame) only if the payment answered paid.
	public static void Pay(string aProduct, Action aOnPaid)
	{
		Valdedor4GameSmsPay.Ask(aProduct, delegate(Valdedor4GameSmsPay.PayCallbackParams.Result aResult)
		{
			if (aResult == Valdedor4GameSmsPay.PayCallbackParams.Result.Success) aOnPaid();
		});
	}

	// The codes AmuletInApp/AmuletPresentation poll: 4 arrow, 5 butterfly, 6 hourglass, 8 hearts (huge heart).
	public static int CodeOf(string aProduct)
	{
		if (aProduct == AmuletInApp.product_arrow) return 4;
		if (aProduct == AmuletInApp.product_butterfly) return 5;
		if (aProduct == AmuletInApp.product_hourglass) return 6;
		if (aProduct == AmuletInApp.product_expanded_heart) return 8;
		return 0;
	}
}
