/*
 * Plays the level mode. Each level is reached through the game mode and level scroll panels,
 * started from its settings panel and judged by its objective. Seeded difficulty and reached-level
 * values set what can be chosen, and a win raises levelReached and the level's difficulty record.
 * PlayOneMinute cuts a level's limit to one minute and returns the log and panels at 59 s and at
 * 64 s, joined by '|', so each objective is checked just before and just after the limit.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests {
	/// <summary>
	/// Goes from the home screen to the given level's panel and returns the shown state of that
	/// panel.
	/// </summary>
	static string OpenLevel (Play play, string level) {
		return play.Do("wait 0.3", "click GuiController_CS.ToGameMode", "click GuiController_CS.ToLevelsScroll",
			"click GuiController_CS.ToLevel " + level, "show");
	}

	[Fact]
	public void ALevelShowsItsPanelPlaysItsPlanetsAndAWinIsSaved () {
		using (Play play = new Play("firstStart=1 difficulty=2 difficultyReachedLevel_2=2")) {
			play.OpenGame();
			// Level_2 is titled Level 3. difficultyReachedLevel_2=2 lets the seeded difficulty 2
			// stay selected, which marks its label red.
			string shown = OpenLevel(play, "Level_2");
			Assert.Contains("titleLabel: Level 3", shown);
			Assert.Contains("objectiveLabel: CONQUER in 5 min", shown);
			Assert.Contains("DifficultLabel_2:  (red)", shown);
			Assert.Equal((Color)new Color32(129, 59, 199, 255), play.Get<LevelMenuSettings_CS>().teamSprite.color);

			shown = play.Do("click LevelMenuSettings_CS.StartGame", "wait 0.5", "show");
			Assert.Contains("inGameTimeLabelTarget: 5:00", shown);
			// The level's own layout replaces the free galaxy: 12 planets, the fifth at (9, 0, 0),
			// and one of them owned by Team_2.
			Assert.Equal(12, play.Planets().Count);
			Assert.Equal(new Vector3(9, 0, 0), play.Planets()[4].transform.position);
			Assert.Single(play.Planets(), p => p.GetTeam() == "Team_2");

			// Giving Team_2 every planet completes the conquer objective. levelReached and the
			// level's difficulty record both become 3.
			TeamData_CS player = play.Team("Team_2");
			foreach (Planet_CS planet in play.Planets().ToList()) {
				planet.SetPlanet(player);
			}
			shown = play.Do("wait 3", "show");
			Assert.Contains("winLabel: CONQUER COMPLETED", shown);
			Assert.Contains("Analytics: Won Level 2 With Difficulty 2", shown);
			Assert.Equal(3, PlayerPrefs.GetInt("levelReached"));
			Assert.Equal(3, PlayerPrefs.GetInt("difficultyReachedLevel_2"));

			// Restart returns to the level scroll, centred on the same level.
			shown = play.Do("click GuiController_CS.Restart", "wait 0.5", "show");
			Assert.Contains("uiCenterOnChild centred on Level_2", shown);
		}
	}

	/// <summary>Plays a level whose limit is one minute, with the given light-year target.</summary>
	static string PlayOneMinute (string level, float lightyear) {
		using (Play play = new Play("firstStart=1")) {
			play.OpenGame();
			// Editing the scroll item before the level opens sets its time limit to 1 minute and
			// its light-year target to the given value.
			LevelsScrollItem_CS item = EngineHost.Find(level).GetComponent<LevelsScrollItem_CS>();
			item.time = 1;
			item.lightyear = lightyear;
			OpenLevel(play, level);
			// The state at 59 s and the state 5 s later, past the limit, are joined by '|', which
			// the callers split on.
			return play.Do("click LevelMenuSettings_CS.StartGame", "wait 59", "show") + "|" + play.Do("wait 5", "show");
		}
	}

	[Fact]
	public void SurviveIsWonAtTheTimeLimitTheOthersAreLostThere () {
		// Level_1 survives: it is not won at 59 s and is won past the minute. Levels 0 and 2, and
		// level 3 with a 5 light-year target, end in GAME OVER at the limit instead.
		string[] survive = PlayOneMinute("Level_1", 0).Split('|');
		Assert.DoesNotContain("wonPanel", survive[0]);
		Assert.Contains("winLabel: SURVIVE COMPLETED", survive[1]);
		Assert.Contains("Analytics: Won Level 1", survive[1]);

		Assert.Contains("endPanelTitle: GAME OVER", PlayOneMinute("Level_0", 0).Split('|')[1]);
		Assert.Contains("endPanelTitle: GAME OVER", PlayOneMinute("Level_2", 0).Split('|')[1]);
		Assert.Contains("endPanelTitle: GAME OVER", PlayOneMinute("Level_3", 5).Split('|')[1]);
	}

	[Fact]
	public void RouteIsWonByTheLightYearsAndDestroyByWipingOutTheTarget () {
		// A light-year target of 0.0001 lets Level_3 be won before the minute ends.
		Assert.Contains("Analytics: Won Level 3", PlayOneMinute("Level_3", 0.0001f).Split('|')[0]);

		using (Play play = new Play("firstStart=1")) {
			play.OpenGame();
			OpenLevel(play, "Level_0");
			play.Do("click LevelMenuSettings_CS.StartGame", "wait 3");
			// Level_0 marks Team_5 as its target. Taking its planet is not enough; destroying its
			// ships too wins the level and saves levelReached as 1.
			Assert.True(play.Shown("targetTeam_5"));
			TeamData_CS target = play.Team("Team_5");
			target.planets[0].SetPlanet(play.Team("Team_2"));
			Assert.DoesNotContain("Won Level", play.Do("wait 1"));
			foreach (SpaceShip_CS ship in target.spaceShips.ToList()) {
				ship.DestroySpaceship();
			}
			Assert.Contains("Analytics: Won Level 0", play.Do("wait 0.3"));
			Assert.Equal(1, PlayerPrefs.GetInt("levelReached"));
		}
	}

	[Fact]
	public void ALevelPanelEnablesTheReachedDifficultiesAndSelectsEasyForALockedOne () {
		// The seeded difficulty 2 is above the reached 1 for Level_1, so the panel selects easy
		// and saves difficulty 0. After choosing normal, only the first two difficulty buttons are
		// enabled.
		using (Play play = new Play("firstStart=1 difficulty=2 difficultyReachedLevel_1=1")) {
			play.OpenGame();
			Assert.Contains("DifficultLabel_0:  (red)", OpenLevel(play, "Level_1"));
			Assert.Equal(0, PlayerPrefs.GetInt("difficulty"));
			Assert.Contains("buttons: DifficultButton_0, DifficultButton_1, DifficultButton_2 (disabled), DifficultButton_3 (disabled)",
				play.Do("click LevelMenuSettings_CS.SetDifficultyNormal", "show"));
		}
	}
}
