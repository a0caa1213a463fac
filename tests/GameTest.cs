using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the game as the example does: a fresh data folder, the splash scene, typed commands.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Directory.CreateDirectory(DataPath);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
		Prime31.BillingStandIn.Reset();
		UnityEngine.Random.InitState(1);
	}

	/// <summary>Starts the game; with tutorial false, as a player who finished it before.</summary>
	protected void Launch(bool tutorial = false)
	{
		// A launch is a new process on a device; here the stats' static table must start empty too.
		((System.Collections.IDictionary)typeof(Stats).GetField("_statsDictionary",
			System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null)).Clear();
		Engine.Reset();
		if (!tutorial) { PlayerPrefs.SetInt("Tutorial.On", 0); PlayerPrefs.Save(); }
		Host.Start();
		Run("wait 4.5");
	}

	/// <summary>Starts a run and plays until the game-over view opens.</summary>
	protected void PlayToGameOver()
	{
		Run("click StartButton");
		for (int i = 0; i < 60 && !ViewOpen<GameOverView>(); i++) Run("wait 0.5");
		Assert.True(ViewOpen<GameOverView>());
	}

	/// <summary>Runs commands as typed into the example; returns the last one's output.</summary>
	protected string Run(params string[] commands)
	{
		string output = null;
		foreach (var command in commands) Host.Run(command, out output);
		return output;
	}

	/// <summary>What an action prints, as the example would show it.</summary>
	protected static string Printed(Action action)
	{
		var old = Console.Out;
		var writer = new StringWriter();
		Console.SetOut(writer);
		try { action(); } finally { Console.SetOut(old); }
		return writer.ToString();
	}

	protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	protected static bool ViewOpen<T>() where T : BaseView { return Find<T>() != null; }

	public void Dispose()
	{
		Engine.Reset();
		try { Directory.Delete(DataPath, true); } catch (IOException) { }
	}
}
