using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in, PlayerPrefs and Constans are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scenes through the host's own commands.</summary>
static class Play
{
	/// <summary>Boot as a new guest sees it: nothing saved, no session.</summary>
	public static void Boot()
	{
		Constans.login = false;
		Constans.nickname = Constans.stars = Constans.players = string.Empty;
		Constans.selectPlayer = "Bongo";
		Constans.playersList.Clear();
		foreach (string saved in new[] { "FirstEntrance", "SliderVolumeMusicSet", "SliderVolumeEffectsSet" })
		{
			PlayerPrefs.SetString(saved, "");
		}
		Host.Start();
	}

	/// <summary>The Game scene, past the instructions popup.</summary>
	public static void Game()
	{
		Boot();
		Do("click MenuManager.AccessScene Game", "click MenuManager.AccessScene Game");
	}

	public static void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			Host.Execute(command);
		}
	}

	/// <summary>What the commands print on standard output and error.</summary>
	public static string Output(params string[] commands) => Capture(() => Do(commands));

	public static string Capture(Action action)
	{
		TextWriter output = Console.Out, error = Console.Error;
		var captured = new StringWriter();
		Console.SetOut(captured);
		Console.SetError(captured);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(output);
			Console.SetError(error);
		}
		return captured.ToString();
	}

	public static GameObject Find(string name) => Engine.Find(name);

	public static string Text(string name) => Find(name).GetComponent<Text>().text;

	public static bool Active(string name) => Find(name).activeInHierarchy;
}
