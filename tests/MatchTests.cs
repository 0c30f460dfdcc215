using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests {
	[Fact]
	public void FreeMatchBuildsTheGalaxyWithOnePlanetEachAndCentresTheCamera () {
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
			play.Do("tap " + screen.x + " " + screen.y);
			Assert.True(play.Shown("TouchEffect"));
			play.Do("wait 6");
			Assert.False(play.Shown("TouchEffect"));
			SpaceShip_CS[] alive = sent.Where(s => play.Team("Team_1").spaceShips.Contains(s)).ToArray();
			Assert.True(alive.Count(s => ((Vector2)(s.transform.position - target.transform.position)).magnitude < 1.5f) > alive.Length / 2);

			play.Do("drag 640 360 1240 360");
			Assert.Equal(play.Get<GameController_CS>().worldBoundLeft, camera.transform.position.x, 3);
			play.Do("drag 640 1000 640 -1000");
			Assert.Equal(play.Get<GameController_CS>().worldBoundTop, camera.transform.position.y, 3);
			play.Do("pinch 1.5");
			Assert.Equal(5f / 1.5f, camera.orthographicSize, 3);
			play.Do("pinch 4");
			Assert.Equal(play.Get<CameraManager_CS>().GetMinSize(), camera.orthographicSize);
			play.Do("pinch 0.1");
			Assert.Equal(play.Get<CameraManager_CS>().GetMaxSize(), camera.orthographicSize);
		}
	}
}
