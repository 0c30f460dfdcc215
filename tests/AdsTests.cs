/*
 * Drives the ad flows through Play, which seeds saved values, clicks GUI methods by name and
 * returns the printed log. Each test checks the shown panels, Time.timeScale and the saved
 * PlayerPrefs. Rewarded videos are checked for the upgrade, extra-time and remove-ads rewards.
 * Interstitials are checked for freezing time, for their logged stats request, for the gap kept
 * between them and for being cancelled when a match starts.
 */
using UnityEngine;
using Xunit;

public class AdsTests {
	[Fact]
	public void AVideoIsOfferedThreeTimesThenPlaysAndAWatchedOneGivesAnUpgrade () {
		// With videoEndUpgradesNum seeded at 2, the test expects the end entry to log 3, one more
		// for this play.
		using (Play play = new Play("videoEndUpgradesNum=2")) {
			play.StartMatch();
			TeamData_CS player = play.Team("Team_1");
			// Opening the video panel freezes the match. timeScale stays 0 until the video ends
			// and the game panel returns at 1.
			Assert.Contains("panels: videoPanel", play.Do("click GuiController_CS.OpenVideo", "show"));
			Assert.Equal(0f, Time.timeScale);
			string played = play.Do("click GuiController_CS.PlayVideo", "wait 0.1", "show");
			Assert.Contains("Analytics: Video Upgrade End: 3", played);
			Assert.Contains("panels: gamePanel", played);
			// A watched video adds exactly one upgrade to the player's team.
			Assert.Equal(1, player.upgradesAvailable);
			Assert.Equal(1f, Time.timeScale);

			// UserSkips true makes the next video count as skipped. The panel goes back to the
			// game and time runs again, but upgradesAvailable stays at 1, so a skip gives no
			// reward.
			play.Do("click VideoAds_CS.UserSkips true", "click GuiController_CS.OpenVideo");
			Assert.Contains("panels: gamePanel", play.Do("wait 0.1", "show"));
			Assert.Equal(1, player.upgradesAvailable);
			Assert.Equal(1f, Time.timeScale);
		}
	}

	[Fact]
	public void AWatchedVideoAddsAMinuteToTheDeathTimer () {
		using (Play play = new Play("videoEndMoreTimeNum=5")) {
			play.StartMatch();
			// Handing Team_1's only planet to Team_2 leaves the player without planets, which
			// starts the death timer that OpenVideoMoreTime extends.
			play.Team("Team_1").planets[0].SetPlanet(play.Team("Team_2"));
			play.Do("wait 2.2", "click GuiController_CS.OpenVideoMoreTime", "wait 0.1", "wait 1");
			// The 60 s timer plus the added minute, less about 3.3 s gone, displays as 117.
			Assert.Equal("117", play.Label("deathTimerLabel").text);
		}
	}

	[Fact]
	public void AWatchedVideoRemovesTheAds () {
		// firstStart=1 keeps the tutorial from opening, so ToGameMode lands straight on the game
		// mode panel.
		using (Play play = new Play("firstStart=1")) {
			play.OpenGame();
			// The remove-ads click carries the name of the panel it is made from.
			play.Do("wait 0.3", "click GuiController_CS.ToGameMode", "click GuiController_CS.OpenVideoRemoveAds gameModePanel");
			Assert.Contains("panels: videoPanelRemoveAds", play.Do("show"));
			string shown = play.Do("click GuiController_CS.PlayVideoRemoveAds", "wait 0.5", "show");
			Assert.Contains("panels: gameModePanel", shown);
			// After the video, the remove-ads button and the banner are gone and IsAdsActive is
			// false. Both the flag and its count are saved as 1.
			Assert.DoesNotContain("noAdsButton", shown);
			Assert.False(play.Shown("adsBannerBg"));
			Assert.False(Ads_CS.Instance.IsAdsActive());
			Assert.Equal(1, PlayerPrefs.GetInt("videoEndRemoveAds"));
			Assert.Equal(1, PlayerPrefs.GetInt("videoEndRemoveAdsNum"));
			// Even after 200 s, past the menu gap of 3 minutes, going back to the game mode panel
			// opens no interstitial.
			Assert.DoesNotContain("interstitial open", play.Do("click GuiController_CS.ToHome", "wait 200", "click GuiController_CS.ToGameMode", "wait 3"));

			// A new game scene keeps the ads off.
			play.Do("click MainController_CS.StartNewGame", "wait 0.1");
			Assert.False(play.Shown("adsBannerBg"));
		}
	}

	[Fact]
	public void InterstitialsFreezeTimeWhileOpenAndKeepTheirSpacing () {
		// rb_interstitialDelay=2 sets the first interstitial's delay. None opens within 0.3 + 1.9
		// s, and then the loop steps 25 ms at a time, with at most 21 calls to Do, until the open
		// entry appears.
		using (Play play = new Play("firstStart=1 rb_interstitialDelay=2")) {
			play.OpenGame();
			Assert.DoesNotContain("interstitial open", play.Do("wait 0.3", "click GuiController_CS.ToGameMode", "wait 1.9"));
			int frames = 0;
			while (!play.Do("wait 0.025").Contains("Ads: interstitial open") && frames++ < 20) {
			}
			// While open, the interstitial holds timeScale at 0. One more 25 ms step closes it,
			// logs its stats request and saves a positive lastInterstTime.
			Assert.Equal(0f, Time.timeScale);
			string closed = play.Do("wait 0.025");
			Assert.Contains("Ads: interstitial closed", closed);
			Assert.Contains("remote_stats.php?cmd=interstitial&os=and&c=YOUR_APP_ID&v=1.1&d=2&r=0", closed);
			Assert.Equal(1f, Time.timeScale);
			Assert.True(PlayerPrefs.GetFloat("lastInterstTime") > 0);

			// Menus wait 3 minutes, the pause panel 5.
			Assert.DoesNotContain("interstitial open", play.Do("click GuiController_CS.ToHome", "click GuiController_CS.ToGameMode", "wait 3"));
			// Once 180 s have passed, the next visit to the game mode panel opens another
			// interstitial.
			Assert.Contains("interstitial open", play.Do("wait 180", "click GuiController_CS.ToGameMode", "wait 3"));
			// The pause panel needs 5 minutes, so pausing right after the menu interstitial opens
			// none. After 300 s of play it opens one, and time stays frozen.
			Assert.DoesNotContain("interstitial open", play.Do("click GuiController_CS.Pause", "wait 0.5"));
			play.Do("click GuiController_CS.Resume", "wait 300");
			Assert.Contains("interstitial open", play.Do("click GuiController_CS.Pause", "wait 0.5"));
			Assert.Equal(0f, Time.timeScale);
		}
	}

	[Fact]
	public void StartingAMatchCancelsTheComingInterstitial () {
		using (Play play = new Play("firstStart=1")) {
			play.OpenGame();
			// Starting the match within the first seconds logs a stats request ending in &d=1&r=0,
			// and no interstitial opens.
			string started = play.Do("wait 2", "click GuiController_CS.Play", "click GuiController_CS.ToGameMode",
				"click GuiController_CS.StartWithTeam Team_3", "wait 2");
			Assert.Contains("&d=1&r=0", started);
			Assert.DoesNotContain("interstitial open", started);
		}
	}
}
