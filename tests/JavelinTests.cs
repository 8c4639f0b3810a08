/*
 * Tests of the javelin event in its 2D and 3D scenes. Each test drives the game with Run step
 * strings (clicks, taps, waits, presses, shouts, scene loads), then checks on-screen texts, shown
 * objects and saved PlayerPrefs values. Throws are stored in 1-based slots LanzJab1 to LanzJab3,
 * counted by NumLanzJab, and drawn by the JavelinResults table on TCanvas. The best mark is kept
 * in BLanzJab.
 */
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class JavelinTests : Play
{
	static JavelinResults Table() { return Script<JavelinResults>("TCanvas"); }

	/// <summary>Saves the player's marks as landings would, and shows the table after each.</summary>
	static void Marks(params string[] marks)
	{
		for (int i = 0; i < marks.Length; i++)
		{
			// marks[0] goes to slot LanzJab1. The count is raised to i + 1 before each
			// ShowResults, so the table is drawn with one, then two, then three throws.
			PlayerPrefs.SetString("LanzJab" + (i + 1), marks[i]);
			Prefs(("NumLanzJab", i + 1));
			Table().ShowResults(false);
		}
	}

	[Fact]
	public void PracticeThrow2DIsGradedFliesLandsAndIsSaved()
	{
		// A press 3.32 seconds after the tap grades Perfect. The grading test below maps 3.46, 3.6
		// and 3.9 seconds to Awesome, Good and Bad.
		Run("click PracticeBut", "click JavelinBut", "tap", "wait 3.32", "press");
		Assert.Equal("Perfect", Text("HowText"));
		Run("wait 1.32", "release", "wait 0.6");
		Assert.True(Shown("Javelin(Clone)"));
		Run("wait 10");
		Assert.True(Script<Javelin>("Javelin(Clone)").hit);
		Assert.Equal((1, Str("LanzJab1") + " m"), (Int("NumLanzJab"), Text("TimeText")));
		Assert.InRange(float.Parse(Str("LanzJab1")), 60, 90);
		// Only the first slot is filled, so the two throws not yet made show as --.--.
		Assert.Equal("You\n" + Str("LanzJab1") + " --.-- --.--\n", Text("ResultsText"));
		Assert.Contains("YOUR_ACHIEVEMENT_ID_PERFECT_THROW 100", Social.achievements);
	}

	[Fact]
	public void Throw3DWithTheTriggerAndMagnet()
	{
		Run("click ChangeMenuBut", "click PracticeBut", "click JavelinBut");
		Run(Throw3D);
		Assert.Equal(1, Int("NumLanzJab"));
		Assert.InRange(float.Parse(Str("LanzJab1")), 40, 90);
		Assert.StartsWith("You\n" + Str("LanzJab1"), Text("ResultsText"));
		// In 3D the TimeText stays hidden, while in 2D it showed the mark followed by " m".
		Assert.False(Shown("TimeText"));
		Assert.True(Script<CardboardHead>("Camera").enabled);
	}

	[Fact]
	public void ThePressPositionGradesAndTheHoldTimeGivesTheAngle()
	{
		foreach (var (wait, grade) in new[] { ("3.32", "Perfect"), ("3.46", "Awesome"), ("3.6", "Good"), ("3.9", "Bad") })
		{
			Run("load Javelin2D", "tap", "wait " + wait, "press");
			Assert.Equal(grade, Text("HowText"));
		}
		Run("load Javelin2D", "tap", "wait 3.32", "press", "wait 1.32", "release");
		Assert.Equal("Perfect", Text("HowText"));
		// For a rotation about z alone, z is sin(angle / 2), so -0.2962 is about 34.5 degrees. It
		// is compared to 3 decimals.
		Assert.Equal(-0.2962f, Script<Transform>("AngleRect").localRotation.z, 3);
	}

	[Fact]
	public void AFoulAtTheNullLineFillsTheNextSlotWithZero()
	{
		PlayerPrefs.SetString("LanzJab1", "50.00");
		Prefs(("NumLanzJab", 1));
		// Waiting 6 seconds without pressing runs into the line and fouls. The foul is saved as
		// "00.00" in the next slot, but the table draws it as XX.XX.
		Run("load Javelin2D", "tap", "wait 6");
		Assert.True(StartThrow.nulo);
		Assert.True(Shown("FalseStartText"));
		Assert.Equal((2, "00.00"), (Int("NumLanzJab"), Str("LanzJab2")));
		Assert.Equal("You\n50.00 XX.XX --.--\n", Text("ResultsText"));
	}

	[Fact]
	public void AFoulInOneVersionLeavesTheThrowsOfTheOtherVersionAlone()
	{
		Run("load Javelin2D", "tap", "wait 6", "load Javelin3D");
		Run(Throw3D);
		Assert.Equal("You\nXX.XX " + Str("LanzJab2") + " --.--\n", Text("ResultsText"));
		Run("click MenuBut", "load Javelin3D", "trigger", "wait 6", "load Javelin2D");
		Run(Throw2D);
		// After returning through the menu, a 3D foul followed by a 2D throw leaves the table as
		// it was.
		Assert.Equal("You\nXX.XX " + Str("LanzJab2") + " --.--\n", Text("ResultsText"));
		Assert.True(Shown("NextBut"));
	}

	[Fact]
	public void AThrowThatLandsBehindTheThrowLineIsNegative()
	{
		Run("load Javelin2D");
		// A javelin started at x = 100 and height 6 lands behind the throw line, so its saved mark
		// is negative, between -8 and -5.
		GameObject javelin = (GameObject)Object.Instantiate(Script<StartThrow>("Thrower").javelin, new Vector3(100, 6, 0), Quaternion.identity);
		javelin.GetComponent<Javelin>().SetForces(10, 5);
		javelin.GetComponent<Javelin>().launch = true;
		Run("wait 3");
		Assert.InRange(float.Parse(Str("LanzJab1")), -8, -5);
	}

	[Fact]
	public void TheBestMarkOverThreeThrowsInPracticeAndInARace()
	{
		Run("load Javelin2D");
		Marks("45.20", "45.90", "45.50");
		Assert.Equal("45.90", Str("BLanzJab"));
		Assert.Equal("You\n45.20 45.90 45.50\n", Text("ResultsText"));
		// A later series with a lower best leaves BLanzJab at 45.90, so the best is kept across
		// series.
		Marks("45.20", "44.00", "45.90");
		Assert.Equal("45.90", Str("BLanzJab"));

		Prefs(("IsRace", 1));
		Run("load Javelin2D");
		// In a race, a "00.00" slot is also drawn as XX.XX and does not count toward the best.
		Marks("00.00", "51.30", "51.10");
		Assert.Equal("51.30", Str("BLanzJab"));
		Assert.StartsWith("You\nXX.XX 51.30 51.10\n", Text("ResultsText"));
	}

	[Fact]
	public async Task ARaceTableDrawsThreeDifferentRivalsFromTheWholeList()
	{
		Prefs(("IsRace", 1), ("NumLanzJab", 1));
		Run("load Javelin2D");
		Table().names = new[] { "Ana", "Bea", "Cris" };
		// ShowResults runs on a worker task with a 5 second limit. With only three names for three
		// rivals, the draw has to take each name once, and the test fails if it never finishes.
		Task draw = Task.Run(() => Table().ShowResults(false));
		Assert.Same(draw, await Task.WhenAny(draw, Task.Delay(5000)));
		foreach (string name in Table().names) Assert.Contains("\n" + name + "\n", Text("ResultsText"));
	}

	[Fact]
	public void ACareerSeriesPlacesThePlayerAndSetsTheRivalsLevel()
	{
		Prefs(("IsCareer", 1), ("IsRace", 1));
		Run("load Javelin2D");
		Marks("61.30", "75.30", "70.00");
		// A best of 75.30 wins, sets the rival level to its whole part, 75, and posts 7530 (the
		// mark times 100) to the leaderboard.
		Assert.Equal(("Winner", 75), (Text("PosText").Split('\n')[0], Int("JavEnemyLevel")));
		Assert.Contains("LEADERBOARD_ID_PLACEHOLDER 7530", Social.scores);

		// At championship level 5 the same marks come last. The rivals' scores are 1, 2 and 3 in
		// some order, and the player's score and the rival level stay as they were.
		Prefs(("IsChamp", 1), ("ChampLevel", 5), ("ChampScore1", 1));
		Run("load Javelin2D");
		Marks("61.30", "75.30", "70.00");
		Assert.Equal("Last", Text("PosText").Split('\n')[0]);
		int[] rivals = { Int("ChampEnScore1"), Int("ChampEnScore2"), Int("ChampEnScore3") };
		System.Array.Sort(rivals);
		Assert.Equal(new[] { 1, 2, 3 }, rivals);
		Assert.Equal(1, Int("ChampScore1"));
		Assert.Equal(75, Int("JavEnemyLevel"));
	}

	[Fact]
	public void ThePauseShowsTheTable()
	{
		Run("load Javelin2D", "click PauseBut");
		Assert.True(Shown("ResultsPanel"));
		// Pausing stops game time by setting the time scale to 0, and resuming sets it back to 1.
		Assert.Equal(0f, Time.timeScale);
		Run("click ResumeBut");
		Assert.False(Shown("ResultsPanel"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TheShoutMeterShowsTheLoudnessAndKeepsItsMaximum()
	{
		Run("load Javelin2D", "tap", "wait 3.32", "press", "wait 1.32", "release", "shout 0.5", "wait 0.2", "shout 0.25", "wait 0.2");
		// After shouts of 0.5 and then 0.25, the bar still stands at 100 and the saved maximum is
		// 50.
		Assert.Equal(100f, Script<RectTransform>("LoudBar").sizeDelta.y, 3);
		Assert.Equal(50f, PlayerPrefs.GetFloat("MaxShout"), 3);
		Run("wait 0.2");
		// Another 0.2 seconds later the microphone script is switched off.
		Assert.False(Script<MicrophoneInput>("MicControl").enabled);
	}

	[Fact]
	public void FinishButtonsGoToTheNextThrowANewSeriesOrTheMenu()
	{
		Run("load Javelin2D");
		Run(Throw2D);
		int loads = Host.loads;
		Run("click NextBut");
		// NextBut reloads the scene once, the count stands at 1, and the ad "F" is not shown.
		Assert.Equal((1, loads + 1), (Int("NumLanzJab"), Host.loads));
		Assert.DoesNotContain("F", AdsManager.showing);
		Run(Throw2D);
		Run("click NewSeriesBut");
		// NewSeriesBut clears the count and the first slot and stays in Javelin2D.
		Assert.Equal((0, "00.00", "Javelin2D"), (Int("NumLanzJab"), Str("LanzJab1"), Application.loadedLevelName));
		Run("load 110h2D");
		Run(Race2D);
		Run("click RestartBut");
		Assert.Equal(("110h2D", false), (Application.loadedLevelName, Shown("TimeFText")));
		Run("load Javelin3D");
		Run(Throw3D);
		Run("click MenuBut");
		// From 3D, MenuBut goes to Menu3D and clears the throw count.
		Assert.Equal(("Menu3D", 0), (Application.loadedLevelName, Int("NumLanzJab")));
	}
}
