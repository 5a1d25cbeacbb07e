using System;
using System.IO;
using com.shephertz.app42.paas.sdk.csharp;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game anew: fresh prefs in a file of its own, an empty scene, no version posted, no dialog open.
public abstract class GameTest : IDisposable
{
	readonly string prefsPath = Path.GetTempFileName();
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		// GetTempFileName creates the file. Deleting it means each test starts with no prefs file
		// at all.
		File.Delete(prefsPath);
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefsPath);
		Host.Quit();
		AndroidDialog.open.Clear();
		new ServiceAPI("", "").BuildScoreBoardService().DeleteScoresByUser("version", "admin");
		GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
		Console.SetOut(output);
	}

	// what the game printed (Debug.Log, OpenURL, Quit)
	protected string Printed { get { return output.ToString(); } }

	public void Dispose()
	{
		// The console is restored before Quit, so what quitting prints goes to the real output.
		Console.SetOut(console);
		Host.Quit();
		File.Delete(prefsPath);
	}
}
