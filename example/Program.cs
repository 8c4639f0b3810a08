// The start: plays the Unity engine's part. It loads Menu2D, then reads one command a line from standard input
// and runs frames of the stand-in engine (see the README for the commands).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Shell.Start();
		string line;
		while ((line = Console.ReadLine()) != null) Shell.Run(line);
	}
}

public static class Shell
{
	/// <summary>Registers the scenes and loads the first one, as the engine does at start.</summary>
	public static void Start()
	{
		Scenes.Register();
		Host.Load("Menu2D");
		Host.Frame();
	}

	public static void Run(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string arg = words.Length > 1 ? words[1].Trim() : "";
		float number;
		int loads = Host.loads;
		bool isNumber = float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		switch (words[0])
		{
			case "click": Click(arg); break;
			case "tap": Input(Host.Tap); break;
			case "press": Input(Host.Press); break;
			case "release": Input(Host.Release); break;
			case "trigger": Input(Host.Trigger); break;
			case "magnet":
				if (arg == "down" || arg == "up" || arg == "click") Input(() => Host.Magnet(arg));
				else Console.WriteLine("error: magnet takes down, up or click");
				break;
			case "shout":
				if (isNumber) Host.Shout(number); else Console.WriteLine("error: shout takes a level from 0 to 1");
				break;
			case "wait":
				if (isNumber) for (int i = 0; i < Math.Round(number / 0.02f); i++) Host.Frame();
				else Console.WriteLine("error: wait takes seconds");
				break;
			case "show": Show(); break;
			case "prefs":
				foreach (var p in PlayerPrefs.values) Console.WriteLine(p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
				break;
			case "load":
				if (Host.scenes.ContainsKey(arg)) Host.Load(arg);
				else Console.WriteLine("error: no scene " + arg);
				break;
			default: Console.WriteLine("error: unknown command " + words[0]); break;
		}
		// A new scene, or what a click turned on, runs its first frame before the screen is read.
		if (Host.loads != loads || words[0] == "click") Host.Frame();
	}

	static void Input(Action queue)
	{
		queue();
		do Host.Frame(); while (Host.pendingInput > 0);
	}

	/// <summary>A button can be clicked while it is active and enabled, and its image, if it has one, shows.</summary>
	static bool Clickable(Behaviour b)
	{
		Image image = b.GetComponent<Image>();
		return b.enabled && (image == null || image.enabled);
	}

	static void Click(string name)
	{
		Host.Frame(() =>
		{
			Button button = Host.All<Button>().FirstOrDefault(b => b.name == name && Clickable(b));
			Toggle toggle = Host.All<Toggle>().FirstOrDefault(t => t.name == name && Clickable(t));
			if (button == null && toggle == null) { Console.WriteLine("error: no active, enabled button " + name); return; }
			try
			{
				if (button != null) button.onClick.Invoke();
				else toggle.isOn = !toggle.isOn;
			}
			catch (Exception e) { Console.WriteLine("Exception in " + name + ": " + e); }
		});
	}

	/// <summary>Prints what the screen shows.</summary>
	public static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName);
		foreach (Text t in Host.All<Text>().Where(t => t.enabled)) Console.WriteLine("text " + t.name + ": " + t.text.Replace("\n", " | "));
		foreach (string label in GUILayout.labels) Console.WriteLine("label " + label.Trim());
		foreach (Button b in Host.All<Button>()) Console.WriteLine("button " + b.name + (Clickable(b) ? "" : " (off)"));
		foreach (Image i in Host.All<Image>().Where(i => i.enabled)) Console.WriteLine("image " + i.name);
		foreach (RawImage i in Host.All<RawImage>()) Console.WriteLine("image " + i.name + ": " + (i.texture == null ? "none" : i.texture.name));
		foreach (Toggle t in Host.All<Toggle>()) Console.WriteLine("toggle " + t.name + ": " + (t.isOn ? "on" : "off"));
		foreach (Slider s in Host.All<Slider>()) Console.WriteLine("slider " + s.name + ": " + s.value + "/" + s.maxValue);
		foreach (RectTransform r in Host.All<RectTransform>()) Console.WriteLine("bar " + r.name + ": " + r.sizeDelta.y);
		Console.WriteLine("banners: " + string.Join(" ", AdsManager.showing));
	}
}
