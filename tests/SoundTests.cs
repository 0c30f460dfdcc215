using UnityEngine;
using Xunit;

public class SoundTests {
	[Fact]
	public void TheTogglesStopAndStartMusicAndEffectsAndAreRestored () {
		using (Play play = new Play()) {
			play.OpenGame();
			Assert.True(Soundtrack_CS.Instance.audio.isPlaying);
			play.Do("click SoundsManager_CS.SetSoundtrack true", "click SoundsManager_CS.SetSounds true");
			Assert.False(Soundtrack_CS.Instance.audio.isPlaying);
			Assert.Equal(0f, NGUITools.soundVolume);

			Commands_CS.Start(PlayerPrefs.path);
			play.OpenGame();
			SoundsManager_CS sounds = play.Get<SoundsManager_CS>();
			Assert.True(sounds.soundtrackToggle.value);
			Assert.True(sounds.soundsToggle.value);
			Assert.False(Soundtrack_CS.Instance.audio.isPlaying);
			Assert.Equal(0f, NGUITools.soundVolume);

			play.Do("click SoundsManager_CS.SetSoundtrack false", "click SoundsManager_CS.SetSounds false");
			Assert.True(Soundtrack_CS.Instance.audio.isPlaying);
			Assert.Equal(1f, NGUITools.soundVolume);
		}
	}

	[Fact]
	public void ThePlayersCapturedAndLostPlanetsSoundAndBattleNoiseFollowsTheZoom () {
		using (Play play = new Play()) {
			play.StartMatch();
			AudioSource audio = play.Get<SoundsManager_CS>().audio;
			TeamData_CS player = play.Team("Team_1");
			Planet_CS home = player.planets[0];
			int played = audio.oneShotsPlayed;
			home.planetsLinks[0].SetPlanet(player);
			Assert.Equal(played + 1, audio.oneShotsPlayed);
			home.SetPlanet(play.Team("Team_2"));
			Assert.Equal(played + 2, audio.oneShotsPlayed);
			play.Team("Team_3").planets[0].SetPlanet(play.Team("Team_4"));
			Assert.Equal(played + 2, audio.oneShotsPlayed);

			// A fight under the camera: at size 5, a third of the way from 2.5 to 10, the volume
			// is two thirds; at the closest zoom it is 1.
			play.Do("wait 20");
			Vector3 enemy = play.Team("Team_5").planets[0].transform.position;
			foreach (SpaceShip_CS ship in player.spaceShips) {
				ship.MoveTo(enemy);
			}
			play.Get<Camera>().transform.position = enemy;
			play.Do("wait 4");
			Assert.True(audio.oneShotsPlayed > played + 2);
			Assert.Equal(2f / 3f, audio.volume, 3);
			play.Do("pinch 4", "wait 1");
			Assert.Equal(1f, audio.volume);
		}
	}
}
