/*
 * Works the 2D and 3D menus: panel navigation and going back by touch or trigger, the career, race
 * and championship flags each play mode stores, the tilt option, the links to Play Games and the
 * store, and the capacity screen where points are spent. The output Run returns is searched for
 * what the console stubs print.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void PanelsOpenAndATouchOrTriggerGoesBack()
	{
		Run("click OptionsBut", "click AboutBut");
		Assert.True(Shown("About") && !Shown("Options"));
		// A touch on About goes back to Options.
		Run("tap");
		Assert.True(Shown("Options") && !Shown("About"));
		Run("click OptionsBackBut", "click MoreGamesBut");
		Assert.True(Shown("MoreGamesMenu") && !Shown("MainMenu"));
		Run("click MoreGamesBackBut", "click CareerBut", "click ChampBut", "click ChampBackBut");
		Assert.True(Shown("CareerMenu") && !Shown("ChampMenu"));

		Run("load Menu3D", "click InstructionsBut");
		Assert.True(Shown("Instructions") && !Shown("MainMenu"));
		// In the 3D menu, the headset trigger closes Instructions.
		Run("trigger");
		Assert.True(Shown("MainMenu") && !Shown("Instructions"));
	}

	[Fact]
	public void PlayModesSetTheFlagsAndAnEventLoadsItsScene()
	{
		Run("click PracticeBut");
		Assert.True(Shown("ElectMenu") && !Shown("MainMenu"));
		Run("click HurdlesBut");
		Assert.Equal("110h2D", Application.loadedLevelName);
		// Practice clears all three mode flags and shows no M ad.
		Assert.Equal((0, 0, 0), (Int("IsCareer"), Int("IsRace"), Int("IsChamp")));
		Assert.DoesNotContain("M", AdsManager.showing);

		Run("load Menu2D", "click CareerBut", "click RaceBut", "click JavelinBut");
		Assert.Equal("Javelin2D", Application.loadedLevelName);
		Assert.Equal((1, 1, 0), (Int("IsCareer"), Int("IsRace"), Int("IsChamp")));

		Run("load Menu2D", "click CareerBut", "click TrainBut");
		// Training keeps IsCareer but clears IsRace.
		Assert.Equal((1, 0), (Int("IsCareer"), Int("IsRace")));
		Run("click ElectBackBut", "click ChangeMenuBut", "click PracticeBut", "click HurdlesBut");
		Assert.Equal("110h3D", Application.loadedLevelName);
	}

	[Fact]
	public void TiltToggleShowsAndSavesTheSetting()
	{
		Run("click OptionsBut");
		Assert.True(Script<Toggle>("TiltToggle").isOn);
		Run("click TiltToggle");
		// The default of 1 means the test fails if the toggle leaves the key unset.
		Assert.Equal(0, PlayerPrefs.GetInt("AccControl", 1));
		Run("click TiltBut");
		Assert.Equal(1, Int("AccControl"));
		// The toggle is set to match without a click, because the Toggle stub calls onValueChanged
		// on any change of isOn.
		Assert.True(Script<Toggle>("TiltToggle").isOn);
	}

	[Fact]
	public void PlayGamesAndStoreLinks()
	{
		// A report is made first so the achievements list printed by the Social stub has an entry.
		Social.ReportProgress("ACHIEVEMENT_ID_FINISH", 100, ok => { });
		Assert.Contains("ACHIEVEMENT_ID_FINISH", Run("click AchievementsBut"));
		Assert.Contains("Leaderboard", Run("click LeaderboardBut"));
		Assert.Contains("market://details?id=com.example.ThreeDAthletics", Run("click RateBut"));
		Run("click SignOutBut");
		Assert.True(Shown("SignOutText"));
		Run("wait 2.1");
		Assert.False(Shown("SignOutText"));
		Assert.Contains("market://details?id=com.example.Decathlon", Run("click MoreGamesBut", "click DownloadBut"));
	}

	[Fact]
	public void CapacityScreenShowsTheAthleteAndImprovingSpendsPoints()
	{
		Prefs(("Level", 2), ("Experience", 30), ("Points", 5), ("Speed", 3));
		Run("click CareerBut", "click PlayerBut");
		Assert.Equal(("2", "5", "3"), (Text("LText 1"), Text("PoText"), Text("SText 1")));
		// At level 2, the experience bar runs to 100.
		Assert.Equal((30f, 100f), (Script<Slider>("ExpSlider").value, Script<Slider>("ExpSlider").maxValue));
		Run("click SpeedBut");
		// Raising Speed from 3 costs 4 Points, one more than the current value, which leaves 1 of
		// the 5.
		Assert.Equal("4 Points", Text("CostText"));
		Run("click OkBut");
		Assert.Equal((4, 1), (Int("Speed"), Int("Points")));
		Assert.Equal(("4", "1"), (Text("SText 1"), Text("PoText")));
		Assert.False(Shown("ConfirmPanel"));
	}

	[Fact]
	public void AnImprovementIsRefusedWithoutPointsAndAtTen()
	{
		Prefs(("Points", 3), ("Speed", 3), ("Power", 10));
		Run("click CareerBut", "click PlayerBut", "click SpeedBut");
		// With 3 Points against a cost of 4, the raise is refused and Ok can't be clicked.
		Assert.Equal("You don't have enough Points", Text("QuestionText"));
		Assert.Contains("error", Run("click OkBut"));
		Run("click CancelBut", "click PowerBut");
		// At 10 the ability is at its cap. Ok is hidden and no points are spent.
		Assert.Equal("You have the max Power", Text("QuestionText"));
		Assert.False(Shown("OkBut"));
		Assert.Equal(3, Int("Points"));
	}
}
