// Plain stand-in for the game engine (namespace UnityEngine): the services that the scripts call.
// Input, time and scenes are driven by the host through Engine; nothing here reaches a device.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)Engine.clock; } }
	}

	public enum KeyCode
	{
		Escape = 27,
	}

	public static class Input
	{
		internal static bool button, buttonBefore;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !keysBefore.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && Input.button; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Input.button && !buttonBefore; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !Input.button && buttonBefore; }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public enum RuntimePlatform
	{
		Android = 11,
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static string loadedLevelName { get; internal set; }

		// The platform the scripts are written for.
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		// The level loads at the end of the frame.
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }

		// Nothing is opened: the host reads the address from Engine.openedUrl.
		public static void OpenURL(string url) { Engine.openedUrl = url; }
	}

	public static class Resources
	{
		// A path with no prefab registered gives a blank placeholder, the same one each time.
		public static Object Load(string path)
		{
			GameObject prefab;
			if (!Engine.prefabs.TryGetValue(path, out prefab))
			{
				prefab = new GameObject(path);
				Engine.AddPrefab(path, prefab);
			}
			return prefab;
		}
	}

	public static class Screen
	{
		public static int width = 768;
		public static int height = 1024;
		public static int sleepTimeout;
	}

	public static class LayerMask
	{
		// The engine's own layers; a project's layer takes the next free number when first asked.
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		public static int NameToLayer(string layerName)
		{
			if (!names.Contains(layerName))
			{
				names.Add(layerName);
			}
			return names.IndexOf(layerName);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}
}
