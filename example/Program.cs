/*
 * Starts the game at its first scene and plays the engine's part: one command a line, from the
 * player, until quit or the end of input. Saved progress goes to the file PLAYERPREFS_FILE names.
 */
using System;

public static class Program
{
	public static void Main()
	{
		Host.Reset(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt");
		Console.WriteLine("commands: " + Host.Commands);
		Host.Load("Intro");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (Console.IsInputRedirected)
				Console.WriteLine("> " + line);
			if (line.Trim().Length > 0 && !Host.Run(line))
				break;
		}
	}
}
