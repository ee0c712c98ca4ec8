// Stand-in for the Yodo1 SDK's SMS billing (Yodo1SDK.Valdedor4GameSmsPay): no payment is made; every payment
// answers unpaid (Cancel) one frame later unless a test sets NextResult.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Yodo1SDK
{
	public class Valdedor4GameSmsPay
	{
		public class PayCallbackParams : Yodo1CallbackParams
		{
			// The callers spell success four ways; all are the same value.
			public enum Result
			{
				Fail = 0,
				Success = 1,
				SUCCESS = Success,
				PAY_SUCCESS = Success,
				Sucess = Success,
				Cancel = 2
			}

			public Result result;

			public PayCallbackParams(string s)
			{
				ParseFromString(s);
				result = (what == (int)Result.Success || what == (int)Result.Cancel) ? (Result)what : Result.Fail;
			}
		}

		// Test hook: the answer to the next payment. Unpaid (Cancel) unless code sets it; back to Cancel after each payment.
		public static PayCallbackParams.Result NextResult = PayCallbackParams.Result.Cancel;

		static MonoBehaviour myCallbackObject;
		static Yodo1Callback.Callback myCallback;

		// The one callback slot: the last registration answers the next Pay.
		public static void SetPayCallback(MonoBehaviour obj, Yodo1Callback.Callback callbackMethod)
		{
			myCallbackObject = obj;
			myCallback = callbackMethod;
		}

		// Asks for the product; the registered callback gets {"what":<Result>} on the next frame
		// (if its object still exists), as the native SDK would answer with UnitySendMessage.
		public static void Pay(string productId)
		{
			MonoBehaviour obj = myCallbackObject;
			Yodo1Callback.Callback callback = myCallback;
			Ask(productId, delegate(PayCallbackParams.Result aResult)
			{
				if (callback != null && obj != null) callback("{\"what\":" + (int)aResult + "}");
			});
		}

		// The one payment path (also used by the Yodo1Pay* glue): logs the request, takes NextResult,
		// and hands the result to aAnswer on the next frame.
		internal static void Ask(string productId, Action<PayCallbackParams.Result> aAnswer)
		{
			PayCallbackParams.Result result = NextResult;
			NextResult = PayCallbackParams.Result.Cancel;
			Debug.Log("SmsPay: " + productId + " -> " + Describe(result));
			SmsPayAnswers.Post(delegate { aAnswer(result); });
		}

		static string Describe(PayCallbackParams.Result aResult)
		{
			if (aResult == PayCallbackParams.Result.Success) return "Success";
			if (aResult == PayCallbackParams.Result.Cancel) return "Cancel";
			return "Fail";
		}
	}

	// Delivers payment answers in the frame after the request (a GameObject "Yodo1SmsPay", kept across level loads).
	internal class SmsPayAnswers : MonoBehaviour
	{
		static SmsPayAnswers myInstance;

		readonly List<Action> myPending = new List<Action>();

		public static void Post(Action aAnswer)
		{
			if (myInstance == null)
			{
				GameObject go = new GameObject("Yodo1SmsPay");
				DontDestroyOnLoad(go);
				myInstance = go.AddComponent<SmsPayAnswers>();
			}
			myInstance.myPending.Add(aAnswer);
		}

		void Update()
		{
			if (myPending.Count == 0) return;
			Action[] answers = myPending.ToArray();
			myPending.Clear();
			for (int i = 0; i < answers.Length; ++i) answers[i]();
		}
	}
}
