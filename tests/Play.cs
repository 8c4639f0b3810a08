using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine in Menu2D and plays through the example's commands. The scripts' own
/// static fields outlive a scene, so the ones a test depends on start from their first values.
/// </summary>
public abstract class Play
{
	protected static readonly string[] Race2D = { "tap", "wait 4.5", "tap", "wait 30" };
	protected static readonly string[] Race3D = { "trigger", "wait 4.5", "trigger", "wait 30" };
	/// <summary>A press on the change line and a release on the throw line: two Perfects.</summary>
	protected static readonly string[] Throw2D = { "tap", "wait 3.32", "press", "wait 1.32", "release", "wait 10" };
	protected static readonly string[] Throw3D = { "trigger", "wait 3.32", "magnet down", "wait 1.32", "magnet up", "wait 10" };

	protected Play()
	{
		Host.Reset(7);
		Score.score = UITime.score = 0;
		StartThrow.nulo = StartThrow3D.nulo = false;
		ResultsShow.pos = 1; ResultsShow.posEn1 = 2; ResultsShow.posEn2 = 3; ResultsShow.posEn3 = 4;
		Shell.Start();
	}

	/// <summary>Runs the player's commands and returns what the game printed.</summary>
	protected static string Run(params string[] commands)
	{
		TextWriter console = System.Console.Out;
		StringWriter output = new StringWriter();
		System.Console.SetOut(output);
		try { foreach (string c in commands) Shell.Run(c); }
		finally { System.Console.SetOut(console); }
		return output.ToString();
	}

	protected static void Prefs(params (string key, int value)[] prefs) { foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value); }
	protected static bool Shown(string name) { return GameObject.Find(name) != null; }
	protected static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
	protected static int Int(string key) { return PlayerPrefs.GetInt(key); }
	protected static string Str(string key) { return PlayerPrefs.GetString(key); }
	protected static T Script<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }
}
