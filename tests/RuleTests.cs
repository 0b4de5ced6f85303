// The rules the jobs rest on: the point window and cap, the medal bands, the ignored taps and a refused
// sign-in.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest {
	[Fact]
	public void OnePointASecondAndNoMoreThan999 () {
		Fly ();
		// A pass 49 frames after the last one does not score, while one 49 + 2 = 51 frames after
		// it does.
		Run ("pass", "frames 49", "pass");
		Assert.Equal (1, GameManager.score);
		Run ("frames 2", "pass");
		Assert.Equal (2, GameManager.score);
		// From 998 one more pass reaches 999, a further pass is capped, and all three digits show
		// 9.
		GameManager.score = 998;
		Run ("frames 51", "pass");
		Assert.Equal (999, GameManager.score);
		Run ("frames 51", "pass");
		Assert.Equal (999, GameManager.score);
		Assert.True (Shown ("num9_S_H") && Shown ("num9_S_T") && Shown ("num9_S_U"));
	}

	[Theory]
	[InlineData (19, "medalHole"), InlineData (20, "bronzeMedal"), InlineData (49, "bronzeMedal"), InlineData (50, "silverMedal")]
	[InlineData (99, "silverMedal"), InlineData (100, "goldMedal"), InlineData (249, "goldMedal"), InlineData (250, "rubyMedal")]
	[InlineData (449, "rubyMedal"), InlineData (450, "sapphireMedal"), InlineData (649, "sapphireMedal"), InlineData (650, "emeraldMedal")]
	[InlineData (899, "emeraldMedal"), InlineData (900, "diamondMedal")]
	public void MedalOfTheScoresBand (int score, string medal) {
		Fly ();
		// The score is set one below the row's value so the single pass lands on it. Only the
		// medal and the board, in that order, may be shown among the GameOverGUI objects. The
		// bands are: under 20 medalHole, 20 bronze, 50 silver, 100 gold, 250 ruby, 450 sapphire,
		// 650 emerald, 900 diamond.
		GameManager.score = score - 1;
		Run ("pass", "hit", "frames 30");
		Assert.Equal (new[] { medal, "board" }, GameObject.FindGameObjectsWithTag ("GameOverGUI").Where (g => Shown (g.name)).Select (g => g.name));
	}

	[Fact]
	public void TapsIgnoredWhilePausedInTheQuitDialogAndPointsWhenDead () {
		Fly ();
		AudioSource flap = Movement.GetComponents<AudioSource> () [0];
		// A tap while paused does not flap, so the flap count of 2 holds through the pause and
		// through the quit dialog.
		Run ("tap 40 740", "frames", "tap", "frames", "tap 40 740", "frames");
		Assert.Equal (2, flap.plays);
		Run ("key escape", "frames", "tap 300 420", "frames");
		Assert.Equal (2, flap.plays);
		// A pass after a hit does not score.
		Run ("hit", "pass");
		Assert.Equal (0, GameManager.score);
	}

	[Fact]
	public void RefusedSignInOpensAndReportsNothing () {
		// With UNITY_EDITOR set before the host starts, three Play Games requests are made, at
		// menu 200 530 and 200 600 and at board 100 600. Each is expected to print "no sign-in",
		// and nothing is shown, reported or unlocked.
		Environment.SetEnvironmentVariable ("UNITY_EDITOR", "1");
		Host.Start ();
		string printed = Run ("frames", "tap 200 530", "frames", "tap 200 600", "frames");
		Fly ();
		// 19 plus the pass makes a board score of 20 for the leaderboard tap.
		GameManager.score = 19;
		printed += Run ("pass", "hit", "frames 30", "tap 100 600", "frames");
		Assert.Equal (3, Count (printed, "no sign-in"));
		Assert.DoesNotContain ("shown", printed);
		Assert.DoesNotContain ("reported", printed);
		Assert.DoesNotContain ("achievement ", printed);
		Assert.False (Social.localUser.authenticated);
	}
}
