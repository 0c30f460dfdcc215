/*
 * Covers the ways a free match ends. Owning enough planets wins and shows the stats. Losing every
 * planet ends it as GAME OVER, either when the death timer runs out or after three seconds if no
 * ships remain either. Ownership is changed directly with SetPlanet, and the log, labels and end
 * panel are read back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EndTests {
	[Fact]
	public void OwningTheGalaxysPlanetCountWinsAndShowsTheStats () {
		using (Play play = new Play()) {
			play.StartMatch();
			TeamData_CS player = play.Team("Team_1");
			// Taking 8 more planets is not yet a win; the next capture on the following line is.
			foreach (Planet_CS planet in play.Planets().Where(p => p.GetTeam() != "Team_1").Take(8)) {
				planet.SetPlanet(player);
			}
			Assert.DoesNotContain("Won", play.Do("wait 1"));
			play.Planets().First(p => p.GetTeam() != "Team_1").SetPlanet(player);
			Assert.Contains("Analytics: Won With Difficulty 0", play.Do("wait 0.3"));
			// On the win the enemy fleet is cleared. After 2 s the won panel shows the stats with
			// time frozen.
			Assert.Equal(0, play.Team("Team_2").spaceShips.Count);
			string shown = play.Do("wait 2", "show");
			Assert.Contains("panels: wonPanel", shown);
			Assert.Contains("endPanelTitle: GALAXY CONQUERED", shown);
			Assert.Contains("statTimeElapsed: 00:0", shown);
			Assert.Equal(0f, Time.timeScale);
		}
	}

	[Fact]
	public void WithoutPlanetsTheDeathTimerRunsStopsOnARetakenPlanetAndEndsTheGame () {
		using (Play play = new Play()) {
			play.StartMatch();
			TeamData_CS player = play.Team("Team_1");
			Planet_CS home = player.planets[0];
			// Losing the only planet shows the death timer, which reads 58 after the 3 s wait.
			home.SetPlanet(play.Team("Team_2"));
			play.Do("wait 3");
			Assert.True(play.Shown("deathTimerLabel"));
			Assert.Equal("58", play.Label("deathTimerLabel").text);

			// Getting any planet back hides the timer again.
			home.SetPlanet(player);
			play.Do("wait 0.3");
			Assert.False(play.Shown("deathTimerLabel"));

			// The fleet waits outside the galaxy, so it cannot retake a planet.
			home.SetPlanet(play.Team("Team_2"));
			GameController_CS gameController = play.Get<GameController_CS>();
			foreach (SpaceShip_CS ship in player.spaceShips) {
				ship.MoveTo(new Vector2(gameController.worldBoundRight + 6, gameController.worldBoundBottom - 6));
			}
			// After 60.3 s the label reads 0 while ships still exist, so the timer alone ends the
			// game as GAME OVER.
			play.Do("wait 60.3");
			Assert.Equal("0", play.Label("deathTimerLabel").text);
			Assert.True(player.spaceShips.Count > 0);
			string shown = play.Do("wait 1", "show");
			Assert.Contains("panels: wonPanel", shown);
			Assert.Contains("endPanelTitle: GAME OVER", shown);
			Assert.Contains("Analytics: Death With Difficulty 0", shown);
		}
	}

	[Fact]
	public void NoPlanetsAndNoShipsEndTheGameAfterThreeSeconds () {
		using (Play play = new Play()) {
			play.StartMatch();
			TeamData_CS player = play.Team("Team_1");
			player.planets[0].SetPlanet(play.Team("Team_2"));
			// A ToList copy is iterated, so the loop holds even if destroying a ship changes the
			// fleet list.
			foreach (SpaceShip_CS ship in player.spaceShips.ToList()) {
				ship.DestroySpaceship();
			}
			// With no planets and no ships, the end comes between 3 and 3.3 s later.
			Assert.DoesNotContain("panels: wonPanel", play.Do("wait 3", "show"));
			Assert.Contains("endPanelTitle: GAME OVER", play.Do("wait 0.3", "show"));
		}
	}
}
