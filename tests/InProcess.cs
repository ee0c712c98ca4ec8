// Runs the start (example/) inside the test's own process, so that the test itself can make the next payment answer
// paid (Valdedor4GameSmsPay.NextResult). Each run loads its own copy of the host, the game and the engine stand-in
// (a collectible load context), so no static state (singletons, Postmaster, objects, PlayerPrefs) carries over.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

public class InProcess
{
	class Context : AssemblyLoadContext
	{
		/// <summary>
		/// The context is collectible (true), so Quit can unload this run's copies of the
		/// assemblies.
		/// </summary>
		public Context() : base(true)
		{
		}

		protected override Assembly Load(AssemblyName aName)
		{
			string lPath = Path.Combine(AppContext.BaseDirectory, aName.Name + ".dll");
			// Only these three assemblies are loaded fresh for each run. Returning null for any
			// other name leaves it to the default context, so the framework types stay shared with
			// the test. Action<string>, which SceneLoader takes, is one of them.
			bool lOurs = aName.Name == "example" || aName.Name == "Assembly-CSharp" || aName.Name == "UnityEngine";
			return lOurs ? LoadFromAssemblyPath(lPath) : null;
		}
	}

	public Dictionary<string, string> Save = new Dictionary<string, string>();
	readonly StringWriter myOutput = new StringWriter();
	readonly Context myContext = new Context();
	readonly Assembly myGame;
	readonly MethodInfo myRun;
	readonly string myFolder;

	public string Output { get { return myOutput.ToString(); } }

	// aSave: "Key=Value" ints written into the save; then the first scene is built, as the start does.
	public InProcess(params string[] aSave)
	{
		// Each run gets a folder of its own, so the saves of two runs never mix.
		myFolder = Path.Combine(Path.GetTempPath(), "chain-inprocess-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(myFolder);
		List<string> lLines = new List<string>();
		foreach (string lEntry in aSave)
		{
			// Each entry must hold exactly one '='. For example, "Player_Progress=6" is written as
			// "i\tPlayer_Progress\t6".
			string[] lParts = lEntry.Split('=');
			lLines.Add("i\t" + lParts[0] + "\t" + lParts[1]);
		}
		File.WriteAllLines(Path.Combine(myFolder, "PlayerPrefs.txt"), lLines);

		Assembly lExample = myContext.LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, "example.dll"));
		myGame = myContext.LoadFromAssemblyName(new AssemblyName("Assembly-CSharp"));
		myRun = lExample.GetType("Program").GetMethod("Run");
		MethodInfo lBuild = lExample.GetType("SceneBuilder").GetMethod("Build");
		Type lHost = myContext.LoadFromAssemblyName(new AssemblyName("UnityEngine")).GetType("UnityEngine.Host");
		// Scene loads that the game asks for go to this run's SceneBuilder.Build, which must be
		// static and take one string.
		lHost.GetField("SceneLoader").SetValue(null, Delegate.CreateDelegate(typeof(Action<string>), lBuild));
		InFolder(delegate { lBuild.Invoke(null, new object[] { "GUI_SPLASH" }); });
	}

	// Commands as typed into the start, ';' between them.
	public void Do(string aCommands)
	{
		foreach (string lCommand in aCommands.Split(';'))
		{
			// Screen splits the output on this echo, so the echo must stay in this form.
			myOutput.WriteLine("> " + lCommand);
			// Null separators split on white space, so "drag -1,-3 0,-3" becomes three words.
			string[] lWords = lCommand.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			InFolder(delegate { myRun.Invoke(null, new object[] { lWords }); });
		}
	}

	// A type of this run's own copy of the game, or else of the engine stand-in.
	public Type GameType(string aName)
	{
		return myGame.GetType(aName) ?? myContext.LoadFromAssemblyName(new AssemblyName("UnityEngine")).GetType(aName);
	}

	// The test's own call: the next payment answers paid.
	public void PayNext()
	{
		Type lPay = myGame.GetType("Yodo1SDK.Valdedor4GameSmsPay");
		FieldInfo lNext = lPay.GetField("NextResult");
		// Enum.ToObject is needed because the field's enum type is this run's own copy and cannot
		// be named here. The value 1 makes the next payment answer paid.
		lNext.SetValue(null, Enum.ToObject(lNext.FieldType, 1));
	}

	// Quits as the start does (the save is written) and reads the save.
	public InProcess Quit()
	{
		Type lHost = myContext.LoadFromAssemblyName(new AssemblyName("UnityEngine")).GetType("UnityEngine.Host");
		InFolder(delegate { lHost.GetMethod("Quit").Invoke(null, null); });
		foreach (string lLine in File.ReadAllLines(Path.Combine(myFolder, "PlayerPrefs.txt")))
		{
			string[] lParts = lLine.Split('\t');
			Save[lParts[1]] = lParts[2];
		}
		// The folder is deleted and the context unloaded only after the save has been read into
		// Save.
		Directory.Delete(myFolder, true);
		myContext.Unload();
		// Any "Exception" in the game's output fails the test, after the cleanup above.
		Assert.DoesNotContain("Exception", Output);
		return this;
	}

	// The lines that `screen` printed after the n-th `screen` command (0-based).
	public string Screen(int aIndex)
	{
		// Part 0 is the text before the first screen, so screen n is part n + 1. A screen ends at
		// the next echoed command. The split matches only a command that is exactly "screen".
		string[] lParts = Output.Replace("\r\n", "\n").Split("> screen\n");
		string lPart = lParts[aIndex + 1];
		int lEnd = lPart.IndexOf("\n> ");
		return lEnd < 0 ? lPart : lPart.Substring(0, lEnd);
	}

	// The game works in the save's folder and writes to standard output, as the start does.
	void InFolder(Action aAction)
	{
		// The current folder and Console.Out are process-wide. Both are restored in the finally
		// block, even when the action throws.
		string lFolder = Directory.GetCurrentDirectory();
		TextWriter lOut = Console.Out;
		Directory.SetCurrentDirectory(myFolder);
		Console.SetOut(myOutput);
		try
		{
			aAction();
		}
		finally
		{
			Console.SetOut(lOut);
			Directory.SetCurrentDirectory(lFolder);
		}
	}
}
