using System;
using System.Text;

using UnityEngine;

// Static helpers shared by the game: device class for the camera set-up, time stamps and label formatting.
public static class CustomUtility
{
	// The levels are laid out for the iPhone 4 screen (640x960, portrait, 2:3) with a 40 degree vertical field of view.
	// A taller screen (iPhone 5, 640x1136) needs a wider vertical field of view to show the same width, a wider one
	// (iPad, 768x1024, 3:4) a narrower one: 2 * atan(tan(20) * (2/3) / aspect) - 40 degrees.
	private const float IPHONE5_FOV_ADD = 6.6f;
	private const float IPAD_FOV_ADD = -4.1f;

	// The long side divided by the short side: 1.5 on an iPhone 4, 1.775 on an iPhone 5 and 1.333 on an iPad.
	private const float IPHONE5_MIN_RATIO = 1.7f;
	private const float IPAD_MAX_RATIO = 1.4f;

	// The device class of the current screen, whichever way it is held.
	public static FOVPlatform CurrentFovPlatform
	{
		get
		{
			float lRatio = LongToShortRatio();
			if (lRatio >= IPHONE5_MIN_RATIO)
			{
				return FOVPlatform.FOVP_IPHONE5;
			}
			if (lRatio <= IPAD_MAX_RATIO)
			{
				return FOVPlatform.FOVP_IPAD;
			}
			return FOVPlatform.FOVP_DEFAULT;
		}
	}

	// The degrees to add to a camera's field of view on this device (0 on the iPhone 4 screen the game was made for).
	public static float CurrentFOV
	{
		get
		{
			FOVPlatform lPlatform = CurrentFovPlatform;
			if (lPlatform == FOVPlatform.FOVP_IPHONE5)
			{
				return IPHONE5_FOV_ADD;
			}
			if (lPlatform == FOVPlatform.FOVP_IPAD)
			{
				return IPAD_FOV_ADD;
			}
			return 0f;
		}
	}

	// Screen width divided by screen height.
	public static float CurrentAspectRatio
	{
		get
		{
			if (Screen.height == 0)
			{
				return 0f;
			}
			return (float)Screen.width / (float)Screen.height;
		}
	}

	// Seconds since 1 January 1970 (UTC).
	public static int GetTimeStamp()
	{
		TimeSpan lSinceEpoch = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		return (int)lSinceEpoch.TotalSeconds;
	}

	// True when this version is outdated and must be updated (the server data sets FORCE_UPDATE, see CheckForceUpdate).
	public static bool CheckIfThereIsAUpdate()
	{
		return PlayerPrefs.GetInt("FORCE_UPDATE") == 1;
	}

	// "m:ss", e.g. 3599 -> "59:59" (the heart-request countdown); negative times show as "0:00".
	public static string SecondsToMinutes(int aSeconds)
	{
		if (aSeconds < 0)
		{
			aSeconds = 0;
		}
		return (aSeconds / 60).ToString() + ":" + (aSeconds % 60).ToString("00");
	}

	// "m:ss" for the level timer, e.g. 65 -> "1:05"; the time left can run below zero at the end of a level,
	// which shows as "0:00".
	public static string SecondsToMinutesInGame(int aSeconds)
	{
		return SecondsToMinutes(aSeconds);
	}

	// Groups the digits of a number text by thousands with spaces: "1250000" -> "1 250 000".
	public static string SpaceLabel(string aText)
	{
		if (string.IsNullOrEmpty(aText))
		{
			return aText;
		}

		string lSign = string.Empty;
		string lDigits = aText;
		if (lDigits[0] == '-')
		{
			lSign = "-";
			lDigits = lDigits.Substring(1);
		}

		StringBuilder lResult = new StringBuilder(lDigits.Length + lDigits.Length / 3 + 1);
		for (int i = 0; i < lDigits.Length; i++)
		{
			if (i > 0 && (lDigits.Length - i) % 3 == 0)
			{
				lResult.Append(' ');
			}
			lResult.Append(lDigits[i]);
		}
		return lSign + lResult.ToString();
	}

	public static int BoolToInt(bool aValue)
	{
		return aValue ? 1 : 0;
	}

	private static float LongToShortRatio()
	{
		float lWidth = Screen.width;
		float lHeight = Screen.height;
		float lLong = Math.Max(lWidth, lHeight);
		float lShort = Math.Min(lWidth, lHeight);
		if (lShort <= 0f)
		{
			return 1.5f;
		}
		return lLong / lShort;
	}
}
