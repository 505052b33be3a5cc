/*
 * The engine's part, for the example program and the tests alike: a fresh start, a scene load,
 * and the player's commands turned into taps, keys, typing, time, contacts and answers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Advertisements;

public static class Host
{
	public const string Commands = "click NAME, key NAME, type TEXT, wait SECONDS, touch A B, move NAME X Y, answer yes|no, ad finished|skipped|failed, look, quit";

	/// <summary>The game as it is when started: progress is read from the prefs file.</summary>
	public static void Reset(string prefsFile)
	{
		Engine.Reset(prefsFile);
		TappxManagerUnity.instance = new TappxManagerUnity();
		MobileNativeDialog.open = null;
		Advertisement.nextResult = ShowResult.Finished;
		Scenes.Register();
	}

	/// <summary>Loads a scene and runs its first frame.</summary>
	public static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Engine.Frame();
		Engine.Frame();
	}

	/// <summary>Runs one command and the frames it implies; false once the game has quit.</summary>
	public static bool Run(string line)
	{
		string[] words = line.Trim().Split(' ');
		string rest = line.Trim().Substring(words[0].Length).Trim();
		string scene = Application.loadedLevelName;
		switch (words[0])
		{
			case "click":
				GameObject target = Find(rest);
				if (target == null)
					break;
				// A press over the object for a frame, the release the next, unless the press left
				// the scene, and a frame that shows the result.
				Vector3 point = target.transform.position;
				Engine.Press(point);
				Engine.Frame();
				if (Application.loadedLevelName == scene && !Engine.quit)
				{
					Engine.Release(point);
					Engine.Frame();
					Engine.Frame();
				}
				break;
			case "key":
				Engine.Key(rest);
				Engine.Frame();
				break;
			case "type":
				Engine.Type(rest);
				Engine.Frame();
				Engine.Frame();
				break;
			case "wait":
				int frames = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / Engine.Step);
				for (int i = 0; i < frames && !Engine.quit; i++)
					Engine.Frame();
				break;
			case "touch":
				GameObject a = Find(words[1]), b = Find(words[2]);
				if (a != null && b != null)
				{
					Engine.Contact(a, b);
					Engine.Frame();
				}
				break;
			case "move":
				GameObject moved = Find(words[1]);
				if (moved != null)
				{
					moved.transform.position = new Vector3(float.Parse(words[2], CultureInfo.InvariantCulture), float.Parse(words[3], CultureInfo.InvariantCulture), moved.transform.position.z);
					Engine.Frame();
				}
				break;
			case "answer":
				// An open native dialog first, else the waiting sign-in.
				if (MobileNativeDialog.open != null)
					MobileNativeDialog.Answer(rest == "yes");
				else
					((GooglePlayGames.PlayGamesPlatform)Social.Active).Answer(rest == "yes");
				Engine.Frame();
				break;
			case "ad":
				Advertisement.nextResult = (ShowResult)Enum.Parse(typeof(ShowResult), rest, true);
				break;
			case "look":
				Look();
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("commands: " + Commands);
				break;
		}
		// A scene that was loaded gets its first frame.
		if (Application.loadedLevelName != scene && !Engine.quit)
			Engine.Frame();
		return !Engine.quit;
	}

	static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
			Console.WriteLine("no active object " + name);
		return go;
	}

	static string PathOf(Transform t)
	{
		return t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name;
	}

	/// <summary>The scene, then what each active object shows.</summary>
	static void Look()
	{
		Camera cam = Camera.main;
		Console.WriteLine("scene " + Application.loadedLevelName + ", camera at " + (Vector2)cam.transform.position + ", music " + cam.audio.clip.name + (cam.audio.isPlaying ? " playing" : " stopped") + ", volume " + AudioListener.volume + (AudioListener.pause ? ", sound paused" : ""));
		foreach (GameObject go in Engine.Scene())
		{
			List<string> shown = new List<string>();
			EasyFontTextMesh text = go.GetComponent<EasyFontTextMesh>();
			if (text != null && !string.IsNullOrEmpty(text.Text))
				shown.Add("\"" + text.Text.Replace("\n", " ") + "\"");
			TextMesh mesh = go.GetComponent<TextMesh>();
			if (mesh != null && !string.IsNullOrEmpty(mesh.text))
				shown.Add("\"" + mesh.text + "\"");
			Renderer renderer = go.GetComponent<Renderer>();
			if (renderer is SpriteRenderer && renderer.enabled && ((SpriteRenderer)renderer).sprite != null)
				shown.Add("sprite " + ((SpriteRenderer)renderer).sprite.name);
			if (renderer != null && renderer.material.mainTexture != null)
				shown.Add("texture " + renderer.material.mainTexture.name);
			if (renderer != null && renderer.material.mainTextureOffset.magnitude > 0)
				shown.Add("offset " + renderer.material.mainTextureOffset);
			GUITexture bar = go.GetComponent<GUITexture>();
			if (bar != null)
				shown.Add("bar " + bar.pixelInset.width.ToString("0"));
			if (shown.Count > 0)
				Console.WriteLine("  " + PathOf(go.transform) + ": " + string.Join(", ", shown));
		}
	}
}
