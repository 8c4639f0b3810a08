/*
 * Plays the 110 m hurdles in 2D and 3D and checks the time and reaction text, false starts, hurdle
 * hits, pause, career experience and levels, championship points, and the reports sent to Social
 * and the ads list. Runs begin with a tap and wait 4.5 s before the next tap, so they stay clear
 * of the false-start window tested below.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class HurdlesTests : Play
{
	[Fact]
	public void PracticeRace2DShowsTheTimeAndReactionAndReports()
	{
		Run("click PracticeBut", "click HurdlesBut", "tap", "wait 4.5", "tap", "wait 5");
		Assert.Matches(@"^\d\d:\d\d$", Text("TimeText"));
		Run("wait 25");
		// The finish line shows the race time in the teens of seconds and, in brackets, a reaction
		// between 00:40 and 00:59.
		Assert.Matches(new Regex(@"^Time: 1\d:\d\d\n\(00:[45]\d\)$"), Text("TimeFText"));
		// A z of about -0.7071 means the last hurdle has toppled like the one in the hurdle-hit
		// test.
		Assert.Equal(-0.7071f, Script<Transform>("Hurdle10").localRotation.z, 3);
		Assert.Contains("F", AdsManager.showing);
		Assert.Contains("ACHIEVEMENT_ID_FINISH 100", Social.achievements);
		Assert.Single(Social.scores);
		// Practice runs give no experience.
		Assert.Equal(0, Int("Experience"));
	}

	[Fact]
	public void CareerRace3DWithTheTriggerGivesPlacesAndExperience()
	{
		Run("click ChangeMenuBut", "click CareerBut", "click RaceBut", "click HurdlesBut");
		Run(Race3D);
		// The rivals' times are fixed at 21, 23 and 27 seconds, and Bekele's line has a tab
		// instead of a space.
		Assert.Matches(@"^Results:\n 1\.You \d\d:\d\d\n 2\.Ishikawa 21:\d\d\n 3\.Arroyo 23:\d\d\n 4\.Bekele\t27:\d\d$", Text("ResultsText"));
		Assert.StartsWith("\n Winner!", Text("TimeFText"));
		// A win from a fresh career reaches level 1, and the level up adds 5 Points.
		Assert.Equal((1, 5), (Int("Level"), Int("Points")));
		Assert.InRange(Int("Experience"), 20, 24);
		Assert.Contains("ACHIEVEMENT_ID_FINISH_3D 100", Social.achievements);
	}

	[Fact]
	public void ATapDuringGetSetIsAFalseStart()
	{
		Run("load 110h2D", "tap", "wait 2.5");
		int loads = Host.loads;
		// A tap at 2.5 s, during get set, reloads the scene, which adds one load.
		Run("tap");
		Assert.Equal(loads + 1, Host.loads);
		Assert.True(Shown("FalseStartText"));
		Run("wait 2.1");
		Assert.False(Shown("FalseStartText"));
		// Once the false-start text goes after about 2 s, the start prompt is the first label
		// again.
		Assert.Equal(" Touch Screen to Begin ", GUILayout.labels[0]);
	}

	[Fact]
	public void AHurdleHitTopplesTheHurdleAndSlowsTheRunner()
	{
		Run("load 110h2D", "tap", "wait 4.5", "tap", "wait 2");
		FirstPersonController runner = Script<FirstPersonController>("CardboardMain");
		Transform hurdle = Script<Transform>("Hurdle1");
		Assert.Equal(30, runner.m_Speed);
		while (hurdle.localRotation.z == 0) Host.Frame();
		Assert.Equal(25, runner.m_Speed);
		Assert.Equal(0, hurdle.position.y, 3);
	}

	[Fact]
	public void ChampionshipRacePointsGoByPlaceToThePlayerAndTheNamedRivals()
	{
		PlayerPrefs.SetString("ChampEn1", "Ana");
		PlayerPrefs.SetString("ChampEn2", "Bea");
		PlayerPrefs.SetString("ChampEn3", "Cris");
		Prefs(("IsChamp", 1), ("IsRace", 1), ("IsCareer", 1), ("ChampScore1", 1));
		Run("load 110h2D");
		Run(Race2D);
		Assert.Contains("2.Cris", Text("ResultsText"));
		Assert.Equal("Next Event", Text("Text"));
		// By place, the points are 3, 2, 1 and 0: the player goes from 1 to 4, Cris gets 2, Bea 1
		// and Ana 0.
		Assert.Equal((4, 0, 1, 2), (Int("ChampScore1"), Int("ChampEnScore1"), Int("ChampEnScore2"), Int("ChampEnScore3")));
	}

	[Fact]
	public void ALevelUpGivesOneLevelAtMostAndItsPoints()
	{
		Prefs(("IsCareer", 1), ("Level", 1), ("Experience", 200), ("Points", 2));
		Run("load 110h2D");
		Run(Race2D);
		// Experience of 200 crosses the mark, but only one level is gained (1 to 2), and Points
		// rise by 5, from 2 to 7.
		Assert.Equal((2, 7), (Int("Level"), Int("Points")));
		Assert.InRange(Int("Experience"), 160, 162);
		Assert.EndsWith("Level Up! Go to improve your athlete.", Text("TimeFText"));
	}

	[Fact]
	public void CareerSpeedRaisesTheRunnersTopSpeed()
	{
		Prefs(("IsCareer", 1), ("Speed", 10));
		Run("load 110h2D", "tap", "wait 4.5", "tap", "wait 1");
		// The base top speed of 30 becomes 45 with Speed 10.
		Assert.Equal(45, Script<FirstPersonController>("CardboardMain").m_Speed);
	}

	[Fact]
	public void PauseFreezesTheClockAndResumeRestartsIt()
	{
		Run("load 110h2D", "tap", "wait 4.5", "tap", "wait 1", "click PauseBut");
		float frozen = Score.score;
		Run("wait 1");
		// At timeScale 0, Host.Frame makes deltaTime 0 and skips FixedUpdate, so the score can't
		// move.
		Assert.Equal((0f, frozen), (Time.timeScale, Score.score));
		Assert.Contains("P", AdsManager.showing);
		Run("click ResumeBut", "wait 1");
		Assert.True(Score.score > frozen + 0.9f);
		Assert.DoesNotContain("P", AdsManager.showing);
	}

	[Fact]
	public void RestartIsDisabledInAChampionshipPause()
	{
		Prefs(("IsChamp", 1));
		Run("load 110h2D", "tap", "wait 4.5", "tap", "click PauseBut");
		// While paused in a championship, Restart can't be clicked, and Run's output reports an
		// error.
		Assert.Contains("error", Run("click RestartButP"));
		Run("click MenuButP");
		// Leaving to the menu sets the time scale back to 1.
		Assert.Equal(("Menu2D", 1f), (Application.loadedLevelName, Time.timeScale));
	}

	[Fact]
	public void DangerObjectsMoveAlongZAndAreRemovedOncePast()
	{
		Run("load 110h2D");
		GameObject hurdle = GameObject.Find("Hurdle1");
		// With zMove at -100, the hurdle is pulled toward the player fast enough to pass within
		// 0.8 s.
		hurdle.GetComponent<dangerController>().zMove = -100;
		Run("wait 0.5");
		Assert.InRange(hurdle.transform.position.z, 17, 20);
		Run("wait 0.3");
		Assert.False(Shown("Hurdle1"));
	}

	[Fact]
	public void FinishFireworksReportTheirAchievement()
	{
		Run("load 110h2D");
		Assert.DoesNotContain("YOUR_ACHIEVEMENT_ID_FIREWORK 100", Social.achievements);
		Run(Race2D);
		Assert.True(Shown("Firework"));
		Assert.Contains("YOUR_ACHIEVEMENT_ID_FIREWORK 100", Social.achievements);
	}
}
