// Stand-in for the Unity engine's static services as the game's scripts call them: Application, Time, Input,
// Screen, PlayerPrefs (in memory), Resources (objects the host registers by path), Random, Debug (standard
// output), and the yield instructions of coroutines.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

	public enum KeyCode { None, Escape }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName { get; internal set; }

		// As in Unity 4, the load takes place at the end of the frame.
		public static void LoadLevel(string name) { Engine.RequestLoad(name, false); }
		public static void LoadLevelAdditive(string name) { Engine.RequestLoad(name, true); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadAsync(name); }
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
		public static float timeScale = 1;
		public static int frameCount { get; private set; }

		internal static void Advance() { frameCount++; time += deltaTime; }
		internal static void Reset() { time = 0; frameCount = 0; timeScale = 1; }
	}

	public static class Input
	{
		static KeyCode key;
		static bool mouseDown;
		public static Vector3 mousePosition { get; private set; }

		public static bool GetKeyDown(KeyCode k) { return k != KeyCode.None && k == key; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

		// Host: the key or the pointer goes down for the next frame.
		public static void PressKey(KeyCode k) { key = k; }
		public static void Click(Vector3 position) { mouseDown = true; mousePosition = position; }
		internal static void Clear() { key = KeyCode.None; mouseDown = false; }
	}

	public static class Screen
	{
		public static int width = 768;
		public static int height = 1024;
	}

	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static float GetFloat(string key) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : 0f; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }

		// Host: every key with its value, for printing.
		public static IEnumerable<KeyValuePair<string, object>> All() { return values; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path) { Object o; return assets.TryGetValue(path, out o) ? o : null; }

		// Host: what Unity's Resources folder would hold.
		public static void Register(string path, Object asset) { assets[path] = asset; }
		internal static void Clear() { assets.Clear(); }
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		public static int Range(int min, int max) { return min >= max ? min : generator.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			string line = "" + message;
			Engine.Log.Add(line);
			Console.WriteLine(line);
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction { }

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		internal float until;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string level;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}
}
