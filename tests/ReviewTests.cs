/*
 * The review dialog follows the saved AskForReview count. Seeded at 3, the first launch raises it
 * to 4 without a dialog, and the next launch shows it. Rated saves -2, which stops later dialogs;
 * declined saves -1 and remind saves 0.
 */
using UnityEngine;
using Xunit;

public class ReviewTests {
	[Fact]
	public void FromTheFifthLaunchTheDialogOpensAndRatingStopsIt () {
		using (Play play = new Play("AskForReview=3")) {
			Assert.DoesNotContain("Dialog:", play.Do("wait 0.1"));
			Assert.Equal(4, PlayerPrefs.GetInt("AskForReview"));

			Commands_CS.Start(PlayerPrefs.path);
			Assert.Contains("Dialog:", play.Do("wait 0.1"));
			play.Do("answer rated");
			Assert.Equal(-2, PlayerPrefs.GetInt("AskForReview"));

			Commands_CS.Start(PlayerPrefs.path);
			Assert.DoesNotContain("Dialog:", play.Do("wait 0.1"));
			Assert.Equal(-2, PlayerPrefs.GetInt("AskForReview"));
		}
	}

	[Theory]
	[InlineData("remind", 0)]
	[InlineData("declined", -1)]
	public void EachAnswerSavesItsCount (string answer, int saved) {
		using (Play play = new Play("AskForReview=7")) {
			play.Do("wait 0.1", "answer " + answer);
			Assert.Equal(saved, PlayerPrefs.GetInt("AskForReview"));
		}
	}
}
