/*
 * Checks the launch path. The splash clears the saved toMenu, removed-ads and last-interstitial
 * values, keeps the screen awake and runs at 60 fps before the UI root exists. It then opens on
 * the start panel with a single playing soundtrack. The game scene sets 40 fps.
 */
using UnityEngine;
using Xunit;

public class LaunchTests {
	[Fact]
	public void SplashResetsValuesAndOpensTheGameOnTheStartPanelWithMusic () {
		using (Play play = new Play("toMenu=1 videoEndRemoveAds=1 lastInterstTime=30")) {
			play.Do("wait 0.5");
			Assert.Equal(0, PlayerPrefs.GetInt("toMenu"));
			Assert.Equal(0, PlayerPrefs.GetInt("videoEndRemoveAds"));
			Assert.Equal(0f, PlayerPrefs.GetFloat("lastInterstTime"));
			Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
			Assert.Null(EngineHost.Find("UI Root"));

			string shown = play.Do("wait 1", "show");
			Assert.Contains("panels: startPanel", shown);
			Assert.Single(EngineHost.Components<Soundtrack_CS>());
			Assert.True(Soundtrack_CS.Instance.audio.isPlaying);
		}
	}

	[Fact]
	public void MainControllerSetsFortyFramesASecondAndStartsANewGame () {
		using (Play play = new Play()) {
			play.Do("wait 0.5");
			Assert.Equal(60, Application.targetFrameRate);
			play.OpenGame();
			Assert.Equal(40, Application.targetFrameRate);
			GuiController_CS gui = play.Get<GuiController_CS>();
			play.Do("click MainController_CS.StartNewGame", "wait 0.1");
			// NotSame shows that StartNewGame rebuilt the scene with a new GuiController_CS.
			Assert.NotSame(gui, play.Get<GuiController_CS>());
		}
	}
}
