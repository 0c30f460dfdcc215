/*
 * A free match logs its start with difficulty 0 and galaxy 0. The first session ping lands between
 * 55 and 60 s, and exactly one follows in the next 185 s, which fits a period of three minutes.
 */
using System.Text.RegularExpressions;
using Xunit;

public class AnalyticsTests {
	[Fact]
	public void MatchStartsAndASessionPingEveryThreeMinutesAreLogged () {
		using (Play play = new Play()) {
			Assert.Contains("Analytics: Match Started With Difficulty 0 Galaxy 0", play.StartMatch());
			Assert.DoesNotContain("Session Update", play.Do("wait 55"));
			Assert.Contains("Analytics: Session Update", play.Do("wait 5"));
			Assert.Single(Regex.Matches(play.Do("wait 185"), "Session Update"));
		}
	}
}
