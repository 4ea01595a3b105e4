// Stand-in for the Unity 4 engine's services (UnityEngine): time, log, input, resources, the
// application, PlayerPrefs (in memory), the screen, the Social API and the Android Java bridge.
// Social is a sign-in stand-in and the Java classes an Android stand-in: they log what a device
// would do and keep what a test needs to read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get { return 0.02f * timeScale; } }
	}

	public static class Debug
	{
		/// <summary>Where the log goes; the host sets it.</summary>
		public static Action<string> sink = Console.WriteLine;

		public static void Log(object message) { sink(message + ""); }
		public static void LogError(object message) { sink("Error: " + message); }
	}

	public static class Input
	{
		public static Vector3 mousePosition;
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			return Engine.prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null;
		}

		/// <summary>Sounds are blank placeholders of that name.</summary>
		public static Object Load(string path, Type type)
		{
			return type == typeof(AudioClip) ? new AudioClip { name = path } : Load(path);
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string loadedLevelName;
		/// <summary>NotReachable unless a test sets it.</summary>
		public static NetworkReachability internetReachability;

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.nextLevel = name; }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) { return ints.TryGetValue(key, out int value) ? value : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteKey(string key) { ints.Remove(key); }
		public static void DeleteAll() { ints.Clear(); }
		public static void Save() { }
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public class LocalUser
	{
		public bool authenticated;
		/// <summary>Only a test sets it.</summary>
		public bool refuses;

		public void Authenticate(Action<bool> callback)
		{
			authenticated = !refuses;
			Debug.Log("Social: sign-in " + (authenticated ? "accepted" : "refused"));
			callback(authenticated);
		}
	}

	public static class Social
	{
		public static LocalUser localUser = new LocalUser();
		public static Dictionary<string, long> scores = new Dictionary<string, long>();
		public static List<string> achievements = new List<string>();

		/// <summary>Keeps each board's best score.</summary>
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!scores.ContainsKey(board) || scores[board] < score) scores[board] = score;
			Debug.Log("Social: score " + score + " on " + board);
			callback(true);
		}

		/// <summary>Records an achievement for a signed-in player.</summary>
		public static void ReportProgress(string id, double progress, Action<bool> callback)
		{
			bool recorded = localUser.authenticated && progress >= 100;
			if (recorded && !achievements.Contains(id)) achievements.Add(id);
			callback(recorded);
		}

		public static void ShowLeaderboardUI()
		{
			Debug.Log("Social: leaderboards " + string.Join(", ", scores.Select(s => s.Key + " " + s.Value)));
		}

		public static void ShowAchievementsUI()
		{
			Debug.Log("Social: achievements " + string.Join(", ", achievements));
		}
	}

	public class AndroidJavaObject
	{
		string className;
		Dictionary<string, object[]> calls = new Dictionary<string, object[]>();

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		/// <summary>Gives back the object itself, as builder calls do.</summary>
		public T Call<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			return (T)(object)this;
		}

		public void Call(string methodName, params object[] args)
		{
			calls[methodName] = args;
			Debug.Log("Android: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
			if (methodName == "startActivity" && args[0] is AndroidJavaObject intent)
				Debug.Log("Android: starts " + intent.calls["setAction"][0] + " " + intent.calls["setType"][0] + ": " + intent.calls["putExtra"][1]);
		}

		public T GetStatic<T>(string fieldName)
		{
			return (T)(object)new AndroidJavaObject(fieldName);
		}

		public override string ToString()
		{
			return className;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
