/*
 * Checks free-match rules in play: the galaxy setup, touch input on the camera, the rules for
 * capturing planets, fleet growth and computer teams. Each test starts a match through
 * Play.StartMatch, then sets owners, damage or positions directly and waits in game time before
 * checking the result.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests {
	[Fact]
	public void FreeMatchBuildsTheGalaxyWithOnePlanetEachAndCentresTheCamera () {
		// galaxyDim=3 builds 40 planets: one for each of the five teams and 35 for Team_0, each
		// linked at least twice. The camera centres on the chosen team's planet.
		using (Play play = new Play("galaxyDim=3")) {
			play.StartMatch("Team_4");
			Assert.Equal(40, play.Planets().Count);
			for (int t = 1; t <= 5; t++) {
				Assert.Single(play.Planets(), p => p.GetTeam() == "Team_" + t);
				Assert.Equal("1", play.Label("TeamLabel_" + t).text);
			}
			Assert.Equal(35, play.Planets().Count(p => p.GetTeam() == "Team_0"));
			Vector3 home = play.Planets().First(p => p.GetTeam() == "Team_4").transform.position;
			Assert.Equal((Vector2)home, (Vector2)play.Get<Camera>().transform.position);
			Assert.True(play.Planets().All(p => p.planetsLinks.Count >= 2));
			string shown = play.Do("show");
			Assert.Contains("panels: gamePanel", shown);
			Assert.Contains("gameTimerLabel: 00:00", shown);
		}
	}

	[Fact]
	public void TapSendsThePlayersShipsWithATouchEffectDragPansAndPinchZooms () {
		using (Play play = new Play()) {
			play.StartMatch();
			play.Do("wait 8");
			Planet_CS home = play.Team("Team_1").planets[0];
			Planet_CS target = home.planetsLinks[0];
			Camera camera = play.Get<Camera>();
			Vector3 screen = camera.WorldToScreenPoint(target.transform.position);
			SpaceShip_CS[] sent = play.Team("Team_1").spaceShips.ToArray();
			// The tap is sent at the target planet's screen point. The touch effect shows and is
			// gone 6 s later, by which time more than half of the surviving sent ships are within
			// 1.5 units of the target.
			play.Do("tap " + screen.x + " " + screen.y);
			Assert.True(play.Shown("TouchEffect"));
			play.Do("wait 6");
			Assert.False(play.Shown("TouchEffect"));
			SpaceShip_CS[] alive = sent.Where(s => play.Team("Team_1").spaceShips.Contains(s)).ToArray();
			Assert.True(alive.Count(s => ((Vector2)(s.transform.position - target.transform.position)).magnitude < 1.5f) > alive.Length / 2);

			// Drags far past the edges stop the camera at worldBoundLeft and worldBoundTop.
			play.Do("drag 640 360 1240 360");
			Assert.Equal(play.Get<GameController_CS>().worldBoundLeft, camera.transform.position.x, 3);
			play.Do("drag 640 1000 640 -1000");
			Assert.Equal(play.Get<GameController_CS>().worldBoundTop, camera.transform.position.y, 3);
			// Pinch 1.5 from size 5 gives 5 / 1.5 ≈ 3.333. Pinches of 4 and 0.1 are clamped to the
			// camera manager's minimum and maximum size.
			play.Do("pinch 1.5");
			Assert.Equal(5f / 1.5f, camera.orthographicSize, 3);
			play.Do("pinch 4");
			Assert.Equal(play.Get<CameraManager_CS>().GetMinSize(), camera.orthographicSize);
			play.Do("pinch 0.1");
			Assert.Equal(play.Get<CameraManager_CS>().GetMaxSize(), camera.orthographicSize);
		}
	}

	[Fact]
	public void APlanetAtZeroChangesOwnerOnlyThroughALinkOrForATeamWithoutPlanets () {
		using (Play play = new Play()) {
			play.StartMatch();
			play.Do("wait 2");
			TeamData_CS player = play.Team("Team_1");
			Planet_CS home = player.planets[0];
			Planet_CS linked = home.planetsLinks[0];
			// unlinked is a neutral planet not linked from home. homeless is a computer team whose
			// planet is not the linked one, so it can be left without planets.
			Planet_CS unlinked = play.Planets().First(p => p.GetTeam() == "Team_0" && p != linked && !p.planetsLinksOrigin.Contains(home));
			TeamData_CS homeless = new[] { "Team_2", "Team_3", "Team_4", "Team_5" }.Select(t => play.Team(t)).First(t => t.planets[0] != linked);

			// 5000 damage on an unlinked planet leaves it neutral at 0 life, since Team_1 still
			// has a planet and needs a link to capture.
			unlinked.AddDamage(5000, player, player.spaceShips[0]);
			Assert.Equal("Team_0", unlinked.GetTeam());
			Assert.Equal("0", unlinked.lifeLabel.text);

			// Through the link the same damage captures the planet with life 525. It counts one
			// conquest and puts 4 on the energy bar, and 0.2 s later the planet and its link lines
			// take Team_1's colour.
			linked.AddDamage(5000, player, player.spaceShips[0]);
			Assert.Equal("Team_1", linked.GetTeam());
			Assert.Equal("525", linked.lifeLabel.text);
			Assert.Equal(1, player.TotPlanetsConquered());
			Assert.Equal(4, player.GetEnergyBarValue());
			play.Do("wait 0.2");
			Assert.Equal((Color)new Color32(0, 117, 177, 255), linked.planetSprite.color);
			Assert.NotEmpty(linked.GetComponentsInChildren<PlanetsLinkLine_CS>());
			Assert.All(linked.GetComponentsInChildren<PlanetsLinkLine_CS>(), line => Assert.Equal(linked.planetSprite.color, line.meshRenderer.material.color));

			// A team without planets can capture even an unlinked planet.
			homeless.planets[0].SetPlanet(play.Team("Team_0"));
			unlinked.AddDamage(5000, homeless, homeless.spaceShips[0]);
			Assert.Equal(homeless.team, unlinked.GetTeam());
		}
	}

	[Fact]
	public void FleetsGrowToTheirLimitWhichRisesWithEachPlanet () {
		using (Play play = new Play()) {
			play.StartMatch();
			TeamData_CS player = play.Team("Team_1");
			// After 22 s the fleet is at its limit of 20. Taking the home's linked planets raises
			// the limit to 24, and the fleet fills it within 3 s.
			play.Do("wait 22");
			Assert.Equal(20, player.GetFleetDimMax());
			Assert.Equal(20, player.spaceShips.Count);
			foreach (Planet_CS planet in player.planets[0].planetsLinks.ToList()) {
				planet.SetPlanet(player);
			}
			Assert.Equal(24, player.GetFleetDimMax());
			play.Do("wait 3");
			Assert.Equal(24, player.spaceShips.Count);
		}
	}

	[Fact]
	public void NeutralShipsDefendTheirPlanetAndComputerTeamsAttackAndUpgrade () {
		using (Play play = new Play()) {
			play.StartMatch();
			play.Do("wait 5");
			// The chosen neutral planet has ships, none of them defending yet. A Team_1 ship
			// placed on it puts every one of them in defend mode within 1.5 s.
			Planet_CS neutral = play.Planets().First(p => p.GetTeam() == "Team_0" && p.teamData.spaceShips.Count > 0 && !p.teamData.spaceShips.Any(s => s.defendMode));
			TeamData_CS neutralTeam = neutral.teamData;
			play.Team("Team_1").spaceShips[0].transform.position = neutral.transform.position;
			play.Do("wait 1.5");
			Assert.All(neutralTeam.spaceShips, s => Assert.True(s.defendMode));

			string[] computers = { "Team_2", "Team_3", "Team_4", "Team_5" };
			// stats sums attack, health and speed over the four computer teams. After 60 s, at
			// least one team has more than 10 ships over 2 units from its home, and the sum has
			// grown.
			int stats = computers.Sum(t => play.Team(t).attack + play.Team(t).health + play.Team(t).speed);
			play.Do("wait 60");
			Assert.Contains(computers, t => play.Team(t).spaceShips.Count(s => ((Vector2)(s.transform.position - play.Team(t).planets[0].transform.position)).magnitude > 2) > 10);
			Assert.True(computers.Sum(t => play.Team(t).attack + play.Team(t).health + play.Team(t).speed) > stats);
		}
	}
}
