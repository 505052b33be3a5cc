using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the game with its own prefs file, driven by the example's host as a player
/// would: commands in, what the stand-ins print and what the scene shows out.
/// </summary>
public class Play
{
	public readonly string prefs = Path.GetTempFileName();
	readonly StringWriter output = new StringWriter();

	/// <summary>Starts at the scene from a saved state of "key value" pairs.</summary>
	public Play(string scene, int seed, params string[] saved)
	{
		File.WriteAllLines(prefs, Array.ConvertAll(saved, s => s.Replace(' ', '\t')));
		Console.SetOut(output);
		Host.Reset(prefs);
		UnityEngine.Random.InitState(seed);
		Host.Load(scene);
	}

	public Play(string scene, params string[] saved) : this(scene, 0, saved) { }

	/// <summary>Runs the commands; returns what they printed.</summary>
	public string Do(params string[] commands)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string command in commands)
			Host.Run(command);
		return output.ToString().Substring(from);
	}

	public string Printed { get { return output.ToString(); } }

	/// <summary>What the game reads back from the prefs file.</summary>
	public string Saved(string key)
	{
		foreach (string line in File.ReadAllLines(prefs))
			if (line.StartsWith(key + "\t"))
				return line.Substring(key.Length + 1);
		return "0";
	}

	public int SavedInt(string key) { return (int)float.Parse(Saved(key), CultureInfo.InvariantCulture); }

	/// <summary>Places one of the level's own prefabs on the track.</summary>
	public void Spawn(GameObject prefab)
	{
		UnityEngine.Object.Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.identity);
		Do("wait 0.04");
	}

	public static Transform Runner { get { return GameObject.FindGameObjectWithTag("Player").transform; } }
}
