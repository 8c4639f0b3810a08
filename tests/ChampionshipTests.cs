/*
 * Drives championships through the menus and event scenes, then checks the standings text, the
 * rounds, points and medals kept in player prefs, and where a restart leads. Each test feeds
 * clicks, loads and waits to Run and reads back texts, scripts and prefs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChampionshipTests : Play
{
	/// <summary>
	/// Rival names are read from the prefs under ChampEn1 to ChampEn3, so the assertions follow
	/// whatever names the championship stored.
	/// </summary>
	static string[] Rivals() { return new[] { Str("ChampEn1"), Str("ChampEn2"), Str("ChampEn3") }; }

	[Fact]
	public void AChampionshipRunsThroughItsRoundsToAMedal()
	{
		Run("click CareerBut", "click ChampBut", "click Level1But");
		Assert.Equal("ChampScreen2D", Application.loadedLevelName);
		// A new championship opens at round 0 with every score at 0.
		Assert.StartsWith("Championship 1 - Round 0\nYou 0\n" + Rivals()[0] + " 0\n", Text("StandingsText"));
		Assert.Equal(3, new System.Collections.Generic.HashSet<string>(Rivals()).Count);

		Run("click NextBut");
		// The player's race win is worth 3 points, as the next standings check shows.
		Run(Race2D);
		// Each rival appears after a place number and a dot in the race results.
		foreach (string rival in Rivals()) Assert.Contains("." + rival, Text("ResultsText"));
		Assert.Equal("Next Event", Text("Text"));
		Run("click RestartBut");
		// RestartBut after the last event leads back to the standings, now at round 1.
		Assert.StartsWith("Championship 1 - Round 1\nYou 3\n", Text("StandingsText"));

		Run("click NextBut");
		// The event is three throws; its results put each rival on a line of its own.
		Run(Throw2D);
		foreach (string rival in Rivals()) Assert.Contains("\n" + rival + "\n", Text("ResultsText"));
		Run("click NextBut");
		Run(Throw2D);
		Run("click NextBut");
		Run(Throw2D);
		Assert.Equal("Next Event", Text("Text"));
		Run("click NextBut");
		// 3 more points for the javelin win make 6, which puts the player first and earns gold.
		Assert.StartsWith("Championship 1 - Round 2\nYou 6\n", Text("StandingsText"));
		Assert.EndsWith("\nYour place: 1\nGold", Text("StandingsText"));

		Run("click NextBut", "click CareerBut", "click ChampBut");
		Assert.Equal("gold", Script<RawImage>("Medal1").texture.name);
		// Finishing the championship clears IsChamp and ChampRound.
		Assert.Equal((0, 0), (Int("IsChamp"), Int("ChampRound")));
	}

	[Fact]
	public void AHeadsetChampionshipUsesTheHeadsetScenes()
	{
		Run("click ChangeMenuBut", "click CareerBut", "click ChampBut", "click Level2But", "click NextBut");
		// Level2But stores the championship level as 2 and flags the first event as a race.
		Assert.Equal(("110h3D", 2, 1), (Application.loadedLevelName, Int("ChampLevel"), Int("IsRace")));
		Run(Race3D);
		Run("click RestartBut", "click NextBut");
		Assert.Equal(("Javelin3D", 1), (Application.loadedLevelName, Int("ChampRound")));
		// With the throw count set to 3, the restart below counts as the end of the event.
		Prefs(("NumLanzJab", 3));
		Script<GameOverClickScript>("FinishCanvas").ClickedRestart3D("Javelin3D");
		// A load requested by the restart only happens at the end of a frame, so one 0.02 s frame
		// is run first.
		Run("wait 0.02");
		Assert.Equal(("ChampScreen3D", 2), (Application.loadedLevelName, Int("ChampRound")));
		Run("click NextBut");
		Assert.Equal("Menu3D", Application.loadedLevelName);
	}

	[Fact]
	public void ThePlaceGivesTheMedalAndOnlyABetterOneIsSaved()
	{
		// Scores are You 3 against 5, 3 and 4. Only 5 and 4 rank above the player, so the tie
		// leaves them third. Bronze does not replace the saved 2, while gold at 496 writes 3, so a
		// higher number is the better medal.
		Prefs(("ChampRound", 2), ("ChampLevel", 3), ("ChampScore1", 3), ("ChampEnScore1", 5), ("ChampEnScore2", 3), ("ChampEnScore3", 4), ("Medal3", 2));
		Run("load ChampScreen2D");
		Assert.EndsWith("Your place: 3\nBronze", Text("StandingsText"));
		Assert.Equal(2, Int("Medal3"));
		Prefs(("ChampScore1", 1));
		Run("load ChampScreen2D");
		Assert.EndsWith("Your place: 4\nNo medal", Text("StandingsText"));
		Prefs(("ChampScore1", 6));
		Run("load ChampScreen2D");
		Assert.Equal(3, Int("Medal3"));
	}

	[Fact]
	public void ANewChampionshipStartsFromRoundZeroWithZeroPoints()
	{
		Prefs(("ChampRound", 2), ("ChampLevel", 1), ("IsChamp", 1), ("ChampScore1", 7), ("ChampEnScore2", 4));
		Run("load ChampScreen2D", "click NextBut", "click CareerBut", "click ChampBut", "click Level1But");
		// Starting a championship zeroes the leftover round and scores.
		Assert.Equal((0, 0, 0), (Int("ChampRound"), Int("ChampScore1"), Int("ChampEnScore2")));
		Assert.StartsWith("Championship 1 - Round 0\nYou 0\n", Text("StandingsText"));
	}

	[Fact]
	public void RestartGoesToTheChampionshipScreenOnlyInAChampionship()
	{
		Run("load Javelin2D");
		void Restart(string scene) { Script<GameOverClickScript>("FinishCanvas").ClickedRestart(scene); Run("wait 0.02"); }

		Prefs(("IsChamp", 1), ("NumLanzJab", 2));
		Restart("Javelin2D");
		Assert.Equal("Javelin2D", Application.loadedLevelName);
		Prefs(("NumLanzJab", 3));
		Restart("Javelin2D");
		// Both the event and the round count here: javelin sets round 2 and hurdles, run
		// afterwards, sets round 1.
		Assert.Equal(("ChampScreen2D", 2), (Application.loadedLevelName, Int("ChampRound")));
		Run("load 110h2D");
		Restart("110h2D");
		Assert.Equal(("ChampScreen2D", 1), (Application.loadedLevelName, Int("ChampRound")));
		Prefs(("IsChamp", 0));
		Run("load 110h2D");
		Restart("110h2D");
		// Without IsChamp, restart reloads the same event.
		Assert.Equal("110h2D", Application.loadedLevelName);
	}
}
