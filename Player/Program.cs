// The start: does the engine's part. It loads TitleScreen, then runs one frame for each line of
// standard input: the keys held in that frame by the engine's key names ("d", "space w", "return",
// "1"), a leading count that repeats the line ("30 d"; "150" alone waits), "click NAME" to press a
// GUI button by its label or a UI button by its object's name, and "show" to print what would be
// drawn.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Begin("TitleScreen");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Run(line);
		}
	}

	public static void Begin(string level)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.builder = Levels.Build;
		Engine.Load(level);
	}

	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A single digit alone is that key ("1", "2" cast spells); any other leading number repeats.
		int repeat = 1;
		int first = (words.Length > 1 || words.Length == 1 && words[0].Length > 1) && int.TryParse(words[0], out repeat) ? 1 : 0;
		if (first == 0) repeat = 1;
		string command = words.Length > first ? words[first] : "";
		if (command == "show")
		{
			Engine.Show();
			return;
		}
		string click = command == "click" ? string.Join(" ", words, first + 1, words.Length - first - 1) : null;
		string[] keys = click == null ? words[first..] : new string[0];
		for (int i = 0; i < repeat; i++)
		{
			Engine.Frame(keys, click);
		}
	}
}
