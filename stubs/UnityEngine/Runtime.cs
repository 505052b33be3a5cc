/*
 * Stands in for the Unity engine: time, input, screen, camera, scene loading, resources, saved
 * preferences and the small services the scripts call. A line is printed for what a player would
 * see or what would leave the device (an opened page, a quit, a vibration, a log line).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum KeyCode
	{
		None,
		Space,
		Escape
	}

	public static class Input
	{
		internal static bool down, up;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static HashSet<string> buttons = new HashSet<string>();
		public static Vector3 mousePosition;

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetButtonDown(string name) { return buttons.Contains(name); }

		internal static void Clear()
		{
			down = up = false;
			keys.Clear();
			buttons.Clear();
		}
	}

	public static class Screen
	{
		public static readonly int width = 1280;
		public static readonly int height = 720;
	}

	public class Camera : Behaviour
	{
		/// <summary>An orthographic view ten units high.</summary>
		internal const float PixelsPerUnit = 72;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go != null ? go.GetComponent<Camera>() : null;
			}
		}

		public Ray ScreenPointToRay(Vector3 point)
		{
			Vector3 c = transform.position;
			return new Ray(new Vector3(c.x + (point.x - Screen.width / 2) / PixelsPerUnit, c.y + (point.y - Screen.height / 2) / PixelsPerUnit, c.z), new Vector3(0, 0, 1));
		}
	}

	public static class Application
	{
		public static string loadedLevelName = "";

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			if (CanStreamedLevelBeLoaded(name))
				Engine.levelToLoad = name;
			else
				Console.WriteLine("scene not in the build: " + name);
		}

		public static bool CanStreamedLevelBeLoaded(string name) { return Engine.scenes.ContainsKey(name); }

		public static void OpenURL(string url) { Console.WriteLine("page opened: " + url); }

		public static void Quit()
		{
			Console.WriteLine("application quit");
			Engine.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("log: " + message); }
	}

	public static class Handheld
	{
		public static void Vibrate() { Console.WriteLine("vibration"); }
	}

	public static class Resources
	{
		public static Object Load(string path, Type type)
		{
			Object asset;
			return Engine.assets.TryGetValue(path, out asset) && type.IsInstanceOfType(asset) ? asset : null;
		}

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Only file:// addresses: the file is read into an AudioClip named from its path. A
	/// file that cannot be read, or that starts with neither an ID3 tag nor an mp3 frame, is an
	/// error, and its clip never gets ready.</summary>
	public class WWW
	{
		public AudioClip audioClip;
		public string error;

		public WWW(string url)
		{
			string path = url.Substring("file://".Length);
			audioClip = new AudioClip { name = path, isReadyToPlay = false };
			try
			{
				byte[] data = File.ReadAllBytes(path);
				audioClip.isReadyToPlay = data.Length > 2 && (data[0] == 'I' && data[1] == 'D' && data[2] == '3' || data[0] == 0xFF && (data[1] & 0xE0) == 0xE0);
				if (!audioClip.isReadyToPlay)
					error = "cannot decode " + path;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public AudioClip GetAudioClip(bool threeD) { return audioClip; }
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public class GUISkin
	{
		public GUIStyle textField = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		internal static string typed;

		/// <summary>Returns what the host typed into the field, else what it was given.</summary>
		public static string TextField(Rect position, string text, int maxLength)
		{
			if (typed != null)
			{
				text = typed;
				typed = null;
			}
			return text.Length > maxLength ? text.Substring(0, maxLength) : text;
		}
	}

	/// <summary>Kept in a plain text file, one "key value" line each; Save writes it.</summary>
	public static class PlayerPrefs
	{
		static string file;
		static Dictionary<string, string> values = new Dictionary<string, string>();

		internal static void Load(string path)
		{
			file = path;
			values.Clear();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0)
						values[line.Substring(0, tab)] = line.Substring(tab + 1);
				}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return values.ContainsKey(key) ? int.Parse(values[key], CultureInfo.InvariantCulture) : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			return values.ContainsKey(key) ? float.Parse(values[key], CultureInfo.InvariantCulture) : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return values.ContainsKey(key) ? values[key] : defaultValue;
		}

		public static void SetInt(string key, int value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { values[key] = value; }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values)
				lines.Add(pair.Key + "\t" + pair.Value);
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
			File.WriteAllLines(file, lines);
		}
	}
}
