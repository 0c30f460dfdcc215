/*
 * Checks the music and effects toggles, which are saved and restored on a new launch. In a match,
 * one sound plays for each planet Team_1 captures and each it loses.
 */
using UnityEngine;
using Xunit;

public class SoundTests {
	[Fact]
	public void TheTogglesStopAndStartMusicAndEffectsAndAreRestored () {
		using (Play play = new Play()) {
			play.OpenGame();
			Assert.Contains("music: playing\nsounds: on,", play.Do("show"));
			Assert.Contains("music: stopped\nsounds: off,", play.Do("click SoundsManager_CS.SetSoundtrack true", "click SoundsManager_CS.SetSounds true", "show"));

			Commands_CS.Start(PlayerPrefs.path);
			play.OpenGame();
			SoundsManager_CS sounds = play.Get<SoundsManager_CS>();
			Assert.True(sounds.soundtrackToggle.value);
			Assert.True(sounds.soundsToggle.value);
			Assert.Contains("music: stopped\nsounds: off,", play.Do("show"));

			Assert.Contains("music: playing\nsounds: on,", play.Do("click SoundsManager_CS.SetSoundtrack false", "click SoundsManager_CS.SetSounds false", "show"));
		}
	}

	[Fact]
	public void ThePlayersCapturedAndLostPlanetsSoundAndBattleNoiseFollowsTheZoom () {
		using (Play play = new Play()) {
			play.StartMatch();
			TeamData_CS player = play.Team("Team_1");
			Planet_CS home = player.planets[0];
			home.planetsLinks[0].SetPlanet(player);
			home.SetPlanet(play.Team("Team_2"));
			// A change between two other teams adds no sound to the counts.
			play.Team("Team_3").planets[0].SetPlanet(play.Team("Team_4"));
			Assert.Contains("sounds: on, battle volume 1.00, played PlanetConquered 1, PlanetLost 1\n", play.Do("show"));

			// A fight under the camera: at size 5, a third of the way from 2.5 to 10, the volume
			// is two thirds; at the closest zoom it is 1.
			play.Do("wait 20");
			Vector3 enemy = play.Team("Team_5").planets[0].transform.position;
			foreach (SpaceShip_CS ship in player.spaceShips) {
				ship.MoveTo(enemy);
			}
			// With the camera over the fight, the battle volume follows only the zoom, and a pinch
			// of 4 reaches the closest zoom.
			play.Get<Camera>().transform.position = enemy;
			Assert.Matches("sounds: on, battle volume 0.67, played PlanetConquered 1, PlanetLost 1, Shot [1-9]", play.Do("wait 4", "show"));
			Assert.Contains("battle volume 1.00", play.Do("pinch 4", "wait 1", "show"));
		}
	}
}
