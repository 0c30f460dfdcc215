/*
 * Checks pausing. Pause sets timeScale to 0, so Time.time stands still; Resume restores it;
 * Restart from the pause panel rebuilds the scene on the team panel with no planets. While the app
 * is away, time runs at 1. On return it is frozen again only if the pause panel was open.
 */
using UnityEngine;
using Xunit;

public class PauseTests {
	[Fact]
	public void PauseFreezesResumeGoesOnAndRestartReopensTheTeamPanel () {
		using (Play play = new Play()) {
			play.StartMatch();
			play.Do("wait 2", "click GuiController_CS.Pause");
			Assert.Equal(0f, Time.timeScale);
			float paused = Time.time;
			Assert.Contains("panels: pausePanel", play.Do("wait 3", "show"));
			Assert.Equal(paused, Time.time);

			play.Do("click GuiController_CS.Resume", "wait 1");
			Assert.Equal(1f, Time.timeScale);
			Assert.True(Time.time > paused);
			Assert.Contains("panels: gamePanel", play.Do("show"));

			GuiController_CS gui = play.Get<GuiController_CS>();
			play.Do("click GuiController_CS.Pause", "click GuiController_CS.Restart", "wait 0.5");
			Assert.NotSame(gui, play.Get<GuiController_CS>());
			Assert.Contains("panels: teamPanel", play.Do("show"));
			Assert.Empty(play.Get<GameController_CS>().planetsAll);
		}
	}

	[Fact]
	public void LeavingTheAppRunsTimeAndComingBackFreezesItOnlyOnThePausePanel () {
		using (Play play = new Play()) {
			play.StartMatch();
			play.Do("click GuiController_CS.Pause", "app pause");
			Assert.Equal(1f, Time.timeScale);
			play.Do("app resume");
			Assert.Equal(0f, Time.timeScale);
			play.Do("click GuiController_CS.Resume", "app pause", "app resume");
			Assert.Equal(1f, Time.timeScale);
		}
	}
}
