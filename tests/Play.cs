using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the levels as the start does, with a fixed seed, and hands back what was printed.</summary>
static class Play
{
	public static string Begin(string level, int seed = 1)
	{
		UnityEngine.Random.seed = seed;
		return Capture(() => Program.Begin(level)) + Run("");
	}

	public static string Run(string line)
	{
		return Capture(() => Program.Run(line));
	}

	public static T Find<T>(string name) where T : Component
	{
		GameObject go = GameObject.Find(name);
		return go == null ? null : go.GetComponent<T>();
	}

	public static Kitsune Fox { get { return Find<Kitsune>("Kitsune"); } }

	/// <summary>Lets the spawner put up one more demon at once, then stops it spawning more.</summary>
	public static Foe SpawnDemon()
	{
		SpawnDemons spawner = Find<SpawnDemons>("DemonSpawner");
		spawner.spawn_chance = 1000;
		Run("152");
		spawner.spawn_chance = 0;
		Foe[] demons = spawner.GetComponentsInChildren<Foe>();
		return demons[demons.Length - 1];
	}

	public static string Capture(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try { action(); }
		finally { Console.SetOut(console); }
		return printed.ToString();
	}
}
