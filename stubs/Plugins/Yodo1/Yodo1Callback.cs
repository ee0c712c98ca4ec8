// Stand-in for the Yodo1 SDK (Yodo1SDK.Yodo1Callback): tells a native SDK which object and method to answer.
using System;
using UnityEngine;

namespace Yodo1SDK
{
	public class Yodo1Callback
	{
		public delegate void Callback(string result);

		// As Yodo1: hands the native side the object's name and the method's name
		// (the native SDK would answer with UnitySendMessage(objName, methodName, result)).
		public static void SetCallback(MonoBehaviour obj, Callback callbackMethod, Action<string, string> nativeSetter)
		{
			nativeSetter(obj.gameObject.name, callbackMethod.Method.Name);
		}
	}
}
