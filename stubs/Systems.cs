// Stand-in for the Unity engine's services (UnityEngine.Time, Input, Touch, PlayerPrefs, Application, Debug, Screen,
// GUI, GUILayout, GUISkin, Social and UnityEngine.SocialPlatforms). The host sets what the engine would set.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>0.02 s of game time a frame, times timeScale.</summary>
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static bool mouseDown;
		internal static List<Touch> touches = new List<Touch>();
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	/// <summary>Kept in memory for the run. A key read as another type than it was saved gives the default.</summary>
	public static class PlayerPrefs
	{
		internal static SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
		static T Get<T>(string key, T defaultValue) { object v; return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.pendingLoad = name; }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public class GUISkin { }

	public static class GUI
	{
		public static GUISkin skin;
	}

	public static class GUILayout
	{
		/// <summary>The labels drawn in the last frame's OnGUI.</summary>
		internal static List<string> labels = new List<string>();
		public static void Label(string text) { labels.Add(text); }
	}

	/// <summary>Keeps what it is given. Nobody can sign in here, so sign-in and every report answer false.</summary>
	public static class Social
	{
		internal static List<string> achievements = new List<string>();
		internal static List<string> scores = new List<string>();
		public static ILocalUser localUser { get; } = new LocalUser();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			achievements.Add(achievementID + " " + progress);
			callback(false);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			scores.Add(board + " " + score);
			callback(false);
		}

		public static void ShowAchievementsUI() { Console.WriteLine("Achievements: " + string.Join(", ", achievements)); }
		public static void ShowLeaderboardUI() { Console.WriteLine("Leaderboard: " + string.Join(", ", scores)); }

		class LocalUser : ILocalUser
		{
			public string userName { get { return ""; } }
			public string id { get { return ""; } }
			public bool underage { get { return false; } }
			public void Authenticate(Action<bool> callback) { callback(false); }
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		string userName { get; }
		string id { get; }
		bool underage { get; }
		void Authenticate(Action<bool> callback);
	}
}
