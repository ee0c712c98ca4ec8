// Stand-in for NGUI 2.x (Localization): answers keys from the game's English language file; an unknown key answers the key.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Localization : MonoBehaviour
{
	static Localization mInst;

	Dictionary<string, string> mDictionary;

	// The one Localization; made on a GameObject "Localization" (kept across level loads) if the scene has none.
	public static Localization instance
	{
		get
		{
			if (mInst == null)
			{
				mInst = UnityEngine.Object.FindObjectOfType(typeof(Localization)) as Localization;
				if (mInst == null)
				{
					GameObject go = new GameObject("Localization");
					DontDestroyOnLoad(go);
					mInst = go.AddComponent<Localization>();
				}
			}
			return mInst;
		}
	}

	void Awake()
	{
		if (mInst == null) mInst = this;
	}

	public string Get(string key)
	{
		// Always English, read from a file next to the program; NGUI loads the selected language
		// from a TextAsset.
		if (mDictionary == null) mDictionary = Load(Path.Combine(AppContext.BaseDirectory, "English.txt"));
		string val;
		return (key != null && mDictionary.TryGetValue(key, out val)) ? val : key;
	}

	// NGUI's format: `Key = Value` a line, `//` comment lines, `\n` in a value is a line break.
	static Dictionary<string, string> Load(string aPath)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		if (!File.Exists(aPath))
		{
			Debug.Log("Localization: no language file " + aPath);
			return dict;
		}
		foreach (string raw in File.ReadAllLines(aPath))
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("//")) continue;
			int eq = line.IndexOf('=');
			if (eq <= 0) continue;
			string key = line.Substring(0, eq).Trim();
			string val = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
			dict[key] = val;
		}
		return dict;
	}
}
