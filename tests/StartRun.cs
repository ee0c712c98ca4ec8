// Runs the start (example/) as a user would: a fresh working folder holding the save, commands on standard input.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of example.dll with its own save, its full output and the save as it stood at the end.
/// </summary>
public class StartRun
{
	public string Output;
	public Dictionary<string, string> Save = new Dictionary<string, string>();

	// A save: aSave, then aMore.
	public static string[] With(string[] aSave, params string[] aMore)
	{
		string[] lSave = new string[aSave.Length + aMore.Length];
		aSave.CopyTo(lSave, 0);
		aMore.CopyTo(lSave, aSave.Length);
		return lSave;
	}

	// The time now as the game saves its time stamps: seconds since 1970.
	public static long Now()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	// aSave: "Key=Value" ints written into the save before the start.
	public static StartRun Play(string aCommands, params string[] aSave)
	{
		// A fresh folder per run, so no save carries over from one test to the next.
		string lFolder = Path.Combine(Path.GetTempPath(), "chain-start-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(lFolder);
		string lSaveFile = Path.Combine(lFolder, "PlayerPrefs.txt");
		List<string> lLines = new List<string>();
		foreach (string lEntry in aSave)
		{
			string[] lParts = lEntry.Split('=');
			// Each entry becomes an int line: "i", key and value, tab-separated.
			lLines.Add("i\t" + lParts[0] + "\t" + lParts[1]);
		}
		File.WriteAllLines(lSaveFile, lLines);

		ProcessStartInfo lInfo = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "example.dll") + "\"");
		lInfo.WorkingDirectory = lFolder;
		lInfo.RedirectStandardInput = true;
		lInfo.RedirectStandardOutput = true;
		lInfo.UseShellExecute = false;
		StartRun lRun = new StartRun();
		using (Process lProcess = Process.Start(lInfo))
		{
			// Commands go one per line. Closing the input afterwards means the game receives no
			// further commands.
			lProcess.StandardInput.Write(aCommands.Replace(";", "\n") + "\n");
			lProcess.StandardInput.Close();
			// The output is read to the end before waiting, so a full output pipe cannot keep the
			// process from exiting.
			lRun.Output = lProcess.StandardOutput.ReadToEnd();
			// Two minutes at most (120000 ms).
			Assert.True(lProcess.WaitForExit(120000), "the start did not end");
		}
		foreach (string lLine in File.ReadAllLines(lSaveFile))
		{
			string[] lParts = lLine.Split('\t');
			// Column 1 is the key and column 2 the value; the type column is dropped.
			lRun.Save[lParts[1]] = lParts[2];
		}
		Directory.Delete(lFolder, true);
		// Any exception text in the output fails the test, even if every assertion passes.
		Assert.DoesNotContain("Exception", lRun.Output);
		return lRun;
	}

	// The lines that `screen` printed after the n-th `screen` command (0-based).
	public string Screen(int aIndex)
	{
		// Part 0 is the text before the first `screen`, hence aIndex + 1. A section ends at the
		// next echoed prompt "\n> ", or runs to the end if it is the last.
		string[] lParts = Output.Split("> screen\n");
		string lPart = lParts[aIndex + 1];
		int lEnd = lPart.IndexOf("\n> ");
		return lEnd < 0 ? lPart : lPart.Substring(0, lEnd);
	}
}
