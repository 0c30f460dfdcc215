/*
 * Walks the menu panels by clicking GuiController_CS methods and sending the back key, then checks
 * which panel is shown after each step. Without firstStart, the first visit to the game modes
 * shows four tutorial pages. From levels and teams the back key climbs to the game modes, then to
 * the start panel, and then it toggles the exit panel. Difficulty and galaxy choices mark their
 * labels red, are saved and come back after a restart. Unknown saved values fall back to normal
 * and big.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void TutorialOnceThenModesTeamsLevelsAndTheBackKey () {
		using (Play play = new Play()) {
			play.Do("wait 1.5", "click GuiController_CS.ToGameMode");
			Assert.Contains("panels: tutorialPanel", play.Do("show"));
			for (int page = 1; page <= 4; page++) {
				Assert.True(play.Shown("tutorial_" + page));
				play.Do("click GuiController_CS.NextTutorial");
			}
			Assert.Contains("panels: gameModePanel", play.Do("show"));

			// The menu is ready 2 s after the start.
			Assert.Contains("panels: gameModePanel", play.Do("click GuiController_CS.Play", "show"));
			Assert.Contains("panels: teamPanel", play.Do("wait 2", "click GuiController_CS.Play", "show"));
			Assert.Contains("panels: gameModePanel", play.Do("key escape", "show"));
			Assert.Contains("panels: levelsScrollPanel", play.Do("click GuiController_CS.PlayLevels", "show"));
			Assert.Contains("panels: gameModePanel", play.Do("key escape", "show"));
			Assert.Contains("panels: levelsScrollPanel", play.Do("click GuiController_CS.ToLevelsScroll", "show"));
			Assert.Contains("panels: gameModePanel", play.Do("key escape", "show"));
			Assert.Contains("panels: startPanel", play.Do("key escape", "show"));
			Assert.Contains("panels: androidBackPanel", play.Do("key escape", "show"));
			Assert.Contains("panels: startPanel", play.Do("key escape", "show"));
			// AskQuit freezes time, and Quit sets EngineHost.quitRequested.
			play.Do("click GuiController_CS.ToGameMode", "click GuiController_CS.ToHome", "click GuiController_CS.AskQuit");
			Assert.Equal(0f, Time.timeScale);
			play.Do("click GuiController_CS.Quit");
			Assert.True(EngineHost.quitRequested);
		}
	}

	[Fact]
	public void BackKeyOnTheTutorialAndOnALevelPanel () {
		using (Play play = new Play()) {
			// The back key on the tutorial skips the remaining pages to the game modes, and on a
			// level panel it returns to the level scroll.
			play.Do("wait 1.5", "click GuiController_CS.ToGameMode", "click GuiController_CS.NextTutorial", "key escape");
			Assert.Contains("panels: gameModePanel", play.Do("show"));
			Assert.False(play.Shown("tutorial_2"));
			play.Do("click GuiController_CS.ToLevelsScroll", "click GuiController_CS.ToLevel Level_2", "key escape");
			Assert.Contains("panels: levelsScrollPanel", play.Do("show"));
		}
	}

	[Fact]
	public void ChosenDifficultyAndGalaxyAreMarkedSavedAndRestored () {
		using (Play play = new Play()) {
			play.Do("wait 1.5", "click GuiController_CS.SetDifficultyInsane", "click GuiController_CS.SetGalaxyNormal");
			Assert.Equal(Color.red, play.Label("difficultyInsaneLabel").color);
			Assert.Equal(Color.white, play.Label("difficultyEasyLabel").color);
			Assert.Equal(Color.red, play.Label("galaxyDimNormal").color);

			// Restarting from the same prefs file reloads the saved choices.
			Commands_CS.Start(PlayerPrefs.path);
			play.Do("wait 1.5");
			Assert.Equal(Color.red, play.Label("difficultyInsaneLabel").color);
			Assert.Equal(Color.red, play.Label("galaxyDimNormal").color);
			Assert.Equal(Color.white, play.Label("galaxyDimBig").color);
		}
	}

	[Fact]
	public void UnknownSavedDifficultyAndGalaxyFallBackToNormalAndBig () {
		// difficulty 9 and galaxyDim -3 are outside the known choices. They are replaced and saved
		// as 1 and 2.
		using (Play play = new Play("difficulty=9 galaxyDim=-3")) {
			play.Do("wait 1.5");
			Assert.Equal(Color.red, play.Label("difficultyNormalLabel").color);
			Assert.Equal(Color.red, play.Label("galaxyDimBig").color);
			Assert.Equal(1, PlayerPrefs.GetInt("difficulty"));
			Assert.Equal(2, PlayerPrefs.GetInt("galaxyDim"));
		}
	}
}
