using System;
using System.Globalization;
using System.IO;

using UnityEngine;

// The game's settings database: the first-run values and the tuning, level and shop data the code reads from
// PlayerPrefs but never writes. They ship in DatabasePrefs.txt beside the game ("Key=Value" a line, '#' starts a
// comment); Load() puts every key the save does not hold yet into PlayerPrefs, so the player's own values win.
public static class DatabasePrefs
{
	private const string FILE_NAME = "DatabasePrefs.txt";

	// Reads DatabasePrefs.txt from the game's folder and sets the keys PlayerPrefs lacks. A value that parses as an
	// int is an int, one with a '.' that parses as a float is a float, anything else a string.
	public static void Load()
	{
		string lPath = Path.Combine(AppContext.BaseDirectory, FILE_NAME);
		if (!File.Exists(lPath))
		{
			Debug.LogError("DatabasePrefs: " + lPath + " not found");
			return;
		}

		string[] lLines = File.ReadAllLines(lPath);
		for (int i = 0; i < lLines.Length; i++)
		{
			string lLine = lLines[i].Trim();
			if (lLine.Length == 0 || lLine[0] == '#')
			{
				continue;
			}

			int lSplit = lLine.IndexOf('=');
			// A '=' in the first column is rejected too, so no key is ever empty.
			if (lSplit <= 0)
			{
				Debug.LogError("DatabasePrefs: " + FILE_NAME + " line " + (i + 1) + " has no Key=Value");
				continue;
			}

			string lKey = lLine.Substring(0, lSplit).Trim();
			string lValue = lLine.Substring(lSplit + 1).Trim();
			// A saved key is never overwritten, even if the file now gives it another type.
			if (PlayerPrefs.HasKey(lKey))
			{
				continue;
			}

			int lInt;
			float lFloat;
			// "-2" is stored as an int, "3.5" as a float, and "1e3" as a string, since the float
			// branch needs a '.'.
			if (int.TryParse(lValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out lInt))
			{
				PlayerPrefs.SetInt(lKey, lInt);
			}
			else if (lValue.IndexOf('.') >= 0 && float.TryParse(lValue, NumberStyles.Float, CultureInfo.InvariantCulture, out lFloat))
			{
				PlayerPrefs.SetFloat(lKey, lFloat);
			}
			else
			{
				PlayerPrefs.SetString(lKey, lValue);
			}
		}
	}

	/// <summary>
	/// PlayerPrefs returns 0 for a key that is not stored.
	/// </summary>
	public static int GetInt(string aKey)
	{
		return PlayerPrefs.GetInt(aKey);
	}
}
