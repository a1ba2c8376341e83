using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the start does, on a fresh save, and feeds it commands.
public class Game : IDisposable
{
	public readonly StringWriter output = new StringWriter();
	readonly string save = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");

	public Game(bool android = false)
	{
		// The menu's statics as a fresh launch has them.
		UIStart.IsfirstEnter = true;
		GlobalData.gameState = GameState.Play;
		Loading.hasGet100 = false;
		Loading.progress = 0;
		CytarenSdk.IsAdInitDone = false;
		Host.Setup(output, android, save);
	}

	/// <summary>Runs the commands, one a line, and returns what they printed.</summary>
	public string Do(params string[] commands)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string c in commands) Host.Execute(c);
		return output.ToString().Substring(from);
	}

	public string[] Exceptions()
	{
		return Debug.entries.Where(e => e.Key == LogType.Exception).Select(e => e.Value).ToArray();
	}

	public void Dispose()
	{
		if (File.Exists(save)) File.Delete(save);
	}
}
