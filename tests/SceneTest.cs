using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine and save, and types commands as the example takes them.</summary>
public abstract class SceneTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter log = new StringWriter();

	protected SceneTest()
	{
		Engine.Reset();
		LevelSelector.selectedLevel = null;
		LevelSelector.selectedLevelCode = null;
		LevelSelector.difficultyName = null;
		LevelSelector.currentLevel = 0;
		Console.SetOut(log);
	}

	public void Dispose() => Console.SetOut(console);

	protected static void Do(string command) => Assert.True(Program.Command(command.Split(' ')));

	protected int Logged(string line) => log.ToString().Split(Environment.NewLine).Count(l => l == line);
}
