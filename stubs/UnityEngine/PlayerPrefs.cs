// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, an in-memory store loaded lazily from a file and written on Save().
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	// File format: one entry a line, "<i|f|s>\t<key>\t<value>" with \\, \t, \n and \r escaped.
	public sealed class PlayerPrefs
	{
		/// <summary>
		/// Unlike Unity, which keeps prefs in a per-platform store, this stub uses a text file. The
		/// relative path resolves against the current directory at each Load and Save, so
		/// InProcess, which switches into its temp folder around every call, decides which file is
		/// read and written.
		/// </summary>
		private static string sFilePath = "PlayerPrefs.txt";
		private static Dictionary<string, object> sValues;

		private static Dictionary<string, object> Values
		{
			get
			{
				if (sValues == null) Load();
				return sValues;
			}
		}

		private static void Load()
		{
			sValues = new Dictionary<string, object>();
			if (string.IsNullOrEmpty(sFilePath) || !File.Exists(sFilePath)) return;
			foreach (string lLine in File.ReadAllLines(sFilePath, Encoding.UTF8))
			{
				string[] lParts = lLine.Split('\t');
				if (lParts.Length != 3) continue;
				string lKey = Unescape(lParts[1]);
				string lValue = Unescape(lParts[2]);
				switch (lParts[0])
				{
					case "i":
						int lInt;
						if (int.TryParse(lValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out lInt)) sValues[lKey] = lInt;
						break;
					case "f":
						float lFloat;
						if (float.TryParse(lValue, NumberStyles.Float, CultureInfo.InvariantCulture, out lFloat)) sValues[lKey] = lFloat;
						break;
					case "s":
						sValues[lKey] = lValue;
						break;
				}
			}
		}

		public static void Save()
		{
			if (string.IsNullOrEmpty(sFilePath)) return;
			StringBuilder lText = new StringBuilder();
			List<string> lKeys = new List<string>(Values.Keys);
			lKeys.Sort(StringComparer.Ordinal);
			foreach (string lKey in lKeys)
			{
				object lValue = sValues[lKey];
				string lType = lValue is int ? "i" : lValue is float ? "f" : "s";
				string lText2 = lValue is float ? ((float)lValue).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(lValue, CultureInfo.InvariantCulture);
				lText.Append(lType).Append('\t').Append(Escape(lKey)).Append('\t').Append(Escape(lText2)).Append('\n');
			}
			string lFolder = Path.GetDirectoryName(Path.GetFullPath(sFilePath));
			if (!string.IsNullOrEmpty(lFolder)) Directory.CreateDirectory(lFolder);
			string lTemp = sFilePath + ".tmp";
			File.WriteAllText(lTemp, lText.ToString(), new UTF8Encoding(false));
			File.Move(lTemp, sFilePath, true);
		}

		private static string Escape(string aText)
		{
			return aText.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		private static string Unescape(string aText)
		{
			StringBuilder lResult = new StringBuilder(aText.Length);
			for (int i = 0; i < aText.Length; i++)
			{
				char lC = aText[i];
				if (lC == '\\' && i + 1 < aText.Length)
				{
					char lNext = aText[++i];
					lResult.Append(lNext == 't' ? '\t' : lNext == 'n' ? '\n' : lNext == 'r' ? '\r' : lNext);
				}
				else
				{
					lResult.Append(lC);
				}
			}
			return lResult.ToString();
		}

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			object lValue;
			return Values.TryGetValue(key, out lValue) && lValue is int ? (int)lValue : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object lValue;
			return Values.TryGetValue(key, out lValue) && lValue is float ? (float)lValue : defaultValue;
		}

		public static string GetString(string key)
		{
			object lValue;
			return Values.TryGetValue(key, out lValue) && lValue is string ? (string)lValue : "";
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
	}
}
