using UnityEngine;

// Debug helpers of the shared singletons.
public static class DebugUtils
{
	// Logs aMessage as an error when aCondition is false; the game carries on.
	public static void Assert(bool aCondition, string aMessage)
	{
		if (!aCondition)
		{
			Debug.LogError("Assert failed: " + aMessage);
		}
	}
}
