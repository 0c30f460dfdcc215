/*
 * Checks the energy bar and upgrades. Each destroyed enemy ship adds a tenth, so the tenth kill
 * empties the bar and gives one upgrade with its three buttons. Spending it raises that value and
 * hides the buttons again. With none left, an upgrade button opens the video panel and freezes
 * time.
 */
using UnityEngine;
using Xunit;

public class UpgradeTests {
	[Fact]
	public void KillsAndCapturesFillTheBarAndAnUpgradeRaisesAValue () {
		using (Play play = new Play()) {
			play.StartMatch();
			TeamData_CS player = play.Team("Team_1");
			for (int kill = 1; kill <= 9; kill++) {
				player.SpaceshipDestroyed();
			}
			play.Do("wait 0.3");
			Assert.Equal(0.9f, play.Get<UISlider>().value, 3);
			Assert.DoesNotContain("attackButton", play.Do("show"));

			player.SpaceshipDestroyed();
			play.Do("wait 0.3");
			Assert.Equal(0f, play.Get<UISlider>().value);
			Assert.Contains("buttons: attackButton, healthButton, speedButton", play.Do("show"));
			Assert.Equal("1", play.Label("upgradesAvailableValue").text);

			play.Do("click GuiController_CS.SpeedButtonTouched");
			Assert.Equal(4, player.speed);
			Assert.Equal("4", play.Label("speedValue").text);
			Assert.Equal("0", play.Label("upgradesAvailableValue").text);
			Assert.DoesNotContain("attackButton", play.Do("show"));

			// Three captures make 12: the surplus is dropped.
			player.PlanetConquered();
			player.PlanetConquered();
			player.PlanetConquered();
			// Each capture adds 4, so 12 passes the 10 needed for one upgrade and the bar is left
			// at 0.
			Assert.Equal(1, player.upgradesAvailable);
			Assert.Equal(0, player.GetEnergyBarValue());
			play.Do("click GuiController_CS.AttackButtonTouched");
			Assert.Equal(2, player.attack);

			// With none left, the button offers a video.
			play.Do("click GuiController_CS.HealthButtonTouched");
			Assert.Equal(2, player.health);
			Assert.Contains("panels: videoPanel", play.Do("show"));
			Assert.Equal(0f, Time.timeScale);
		}
	}
}
