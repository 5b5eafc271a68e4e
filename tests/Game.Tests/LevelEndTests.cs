/*
 * Plays levels end to end through GameRun's typed commands (Tap, Answer, "wait N", WaitFor) and
 * checks two things: the screen dump, and the saved values read back through Saved. Most tests
 * first build an empty GameRun and then use Resume with key/value pairs to start from a chosen
 * saved state. To imitate quitting and restarting, a test calls Quit and opens a new GameRun on
 * the same folder, editing values in between with GameRun.Edit. The helpers below poll the screen
 * text, so they depend on the row names and layout the game prints.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

/// <summary>
/// Issue #7, second half: the level end, the return to the map, lives, the daily reward and
/// saving, each played from the start on typed commands.
/// </summary>
public class LevelEndTests
{
	/// <summary>
	/// The level button must be on screen, so the map has to be showing when this is called.
	/// </summary>
	static void StartLevel(GameRun game, int level)
	{
		game.TapLevel(level);
		game.Tap("startbutton");
	}

	/// <summary>Plays the level through with right answers and comes back to the map.</summary>
	static void WinLevel(GameRun game, int level)
	{
		StartLevel(game, level);
		// Answers at most ten times and stops as soon as the win text appears. A level that never
		// shows "Wow!" therefore ends the loop instead of hanging, and BackToMap then fails with
		// the screen dump.
		for (int i = 0; i < 10 && !game.Screen().Contains("Wow!"); i++)
		{
			game.Answer(true);
		}
		BackToMap(game);
		// The four-second wait gives the map's after-level sequence time to reach its cut scene
		// before SkipCutScene is called.
		game.Do("wait 4");
		game.SkipCutScene();
	}

	/// <summary>Closes the level's result and event popups until the map is shown.</summary>
	static void BackToMap(GameRun game)
	{
		// Each round closes at most one popup, trying the X button before the plain button, or
		// waits a second when neither is shown. The map only counts as reached once no
		// popupbackground is left over it. After twenty rounds the test fails and prints the
		// screen.
		for (int i = 0; i < 20; i++)
		{
			string screen = game.Screen();
			if (screen.Contains("-- screen: map") && !screen.Contains("popupbackground"))
			{
				return;
			}
			if (screen.Contains("popupxbutton"))
			{
				game.Tap("popupxbutton");
			}
			else if (screen.Contains("popupbutton"))
			{
				game.Tap("popupbutton");
			}
			else
			{
				game.Do("wait 1");
			}
		}
		Assert.Fail("not back on the map\n" + game.Screen());
	}

	static void Shown(string screen, string text)
	{
		Assert.True(screen.Contains(text), "not shown: " + text + "\n" + screen);
	}

	static int Count(string screen, string text)
	{
		// Escaping makes texts such as "50:50" or ".png" match literally. Matches do not overlap,
		// so each printed occurrence counts once.
		return Regex.Matches(screen, Regex.Escape(text)).Count;
	}

	/// <summary>The lives count the map shows beside the heart.</summary>
	static string LivesShown(GameRun game)
	{
		List<Row> rows = GameRun.Rows(game.Screen());
		Row heart = rows.First(r => r.name == "livesicon");
		// Finds the label by position: a text row exactly 45 units right of the heart icon, with a
		// larger y. If the map's layout moves that label, this helper stops finding it.
		return rows.First(r => r.name.StartsWith("text") && r.x == heart.x + 45 && r.y > heart.y).content;
	}

	[Fact]
	public void APerfectRoundUnlocksTheNextLevelAndOpensItsRewardChest()
	{
		using (GameRun first = new GameRun())
		using (GameRun game = first.Resume("Level", 2))
		{
			game.Tap("mainmenubutton");
			StartLevel(game, 3);
			game.Answer(true, 5);

			// Level 3's reward is 2 lives; with lives full it becomes two 50:50s.
			string screen = game.WaitFor("popupbutton", 5);
			Shown(screen, "\"Wow! You found a treasure chest!\"");
			Shown(screen, "TreasureChest_Open.png");
			Shown(screen, "\"2 x 50:50 power-ups\"");
			// Level rises from 2 to 3 for the win. numPowerUps1 ends at 5 while numLives stays 5,
			// which shows the reward went into the 50:50 count (the restart test below sees x5
			// beside x3).
			Assert.Equal("3", game.Saved("Level"));
			Assert.Equal("5", game.Saved("numPowerUps1"));
			Assert.Equal("5", game.Saved("numLives"));
		}
	}

	[Fact]
	public void ANearMissCostsALifeAndItsPaidContinueFailsUnpaidLeavingTheBrokenHeart()
	{
		using (GameRun game = GameRun.FirstLevelIntro())
		{
			game.Tap("startbutton");
			// Four right answers and then one wrong one is the near miss. The test expects a lost
			// life and an offer to continue from question 5.
			game.Answer(true, 4);
			game.Answer(false);

			string screen = game.WaitFor("Answer_X.png", 5);
			Shown(screen, "\"So close! You lose a life, but you can\\ncontinue.\"");
			Assert.Equal(4, Count(screen, "Answer_Tick.png"));
			Assert.Equal("4", game.Saved("numLives"));

			game.Tap("startbutton");
			screen = game.Screen();
			Shown(screen, "\"You nearly beat level 1\"");
			Shown(screen, "\"Continue level 1 from question 5,\"");

			game.Tap("startbutton");
			// With no SucceedNextPurchaseForTest call beforehand, the store cancels the purchase.
			// The life count stays at 4.
			Assert.Contains("[GoogleIAB] purchase of com.example.quiz.extralife cancelled", game.printed);
			Shown(game.Screen(), "\"Purchase failed. Please try again later.\"");
			Assert.Equal("4", game.Saved("numLives"));

			// Closing the offer leaves the broken heart: the lost life blinks beside the four left.
			game.Tap("popupbackbutton", "popupxbutton");
			screen = game.Screen();
			Shown(screen, "LifeLost.png");
			// Just after closing, the lost heart is still drawn beside the others, so five hearts
			// show. Three seconds later only the four real lives remain.
			Assert.Equal(5, Count(screen, "LifeRemaining.png"));
			game.Do("wait 3");
			Assert.Equal(4, Count(game.Screen(), "LifeRemaining.png"));

			game.Tap("startbutton");
			screen = game.Screen();
			Shown(screen, "\"Level 1 - General Knowledge\"");
			Shown(screen, "\"Start\"");
			// Level is still 0, so the near miss did not count as a win.
			Assert.Equal("0", game.Saved("Level"));
		}
	}

	[Fact]
	public void APaidContinueGivesTheLifeBackAndResumesAtTheMissedQuestion()
	{
		using (GameRun first = new GameRun())
		using (GameRun game = first.Resume("Level", 1))
		{
			game.Tap("mainmenubutton");
			StartLevel(game, 2);
			game.Answer(true, 4);
			game.Answer(false);
			game.WaitFor("Answer_X.png", 5);
			game.Tap("startbutton");

			// Without this call the purchase is cancelled, as the test above shows. The next
			// purchase then succeeds and gives the lost life back.
			game.Call("GoogleIAB", "SucceedNextPurchaseForTest");
			game.Tap("startbutton");
			game.Do("wait 1");
			Shown(game.Screen(), "\"You purchased:\"");
			Assert.Equal("5", game.Saved("numLives"));
			game.Tap("popupbutton#2");

			string screen = game.Screen();
			// "5/5" shows that play resumes on the fifth and last question, so one right answer
			// finishes the level.
			Shown(screen, "\"5/5\"");
			Assert.DoesNotContain("popupbackground", screen);
			game.Answer(true);
			Shown(game.Screen(), "\"Wow! A perfect round!\"");
			Assert.Equal("2", game.Saved("Level"));
		}
	}

	[Fact]
	public void TheFirstLevelWonMarchesTheDotsToLevelTwoThenPlaysTheCutSceneAfterIt()
	{
		using (GameRun game = GameRun.FirstLevelIntro())
		{
			game.Tap("startbutton");
			game.Answer(true, 5);
			Shown(game.Screen(), "\"Wow! A perfect round!\"");
			game.Tap("popupbutton");
			Shown(game.Screen(), "\"Level Beginner\"");
			game.Tap("popupxbutton");

			string screen = game.Screen();
			Shown(screen, "-- screen: map");
			// Straight after the popups, the map shows no march dots yet. WaitFor then waits for
			// the cut scene text, and by that time four dots have been drawn: here the march comes
			// before the cut scene.
			Assert.DoesNotContain("MapPuzzleDot_01", screen);
			screen = game.WaitFor("\"Splendid start! Every level you\\nbeat moves you one step along\\nthe map.\"", 5);
			Assert.Equal(4, Count(screen, "MapPuzzleDot_01"));
			game.SkipCutScene();
			game.TapLevel(2);
			Shown(game.Screen(), "\"Level 2 - Science and Nature\"");
		}
	}

	[Fact]
	public void ALevelWonShowsItsQuestTrophyAndAchievementsOneAtATimeThenTheCutSceneBeforeTheMarch()
	{
		using (GameRun first = new GameRun())
		using (GameRun game = first.Resume("Chapter", 1, "Level", 8))
		{
			game.Tap("mainmenubutton");
			StartLevel(game, 19);
			game.Answer(true, 5);
			game.Tap("popupbutton");

			string screen = game.Screen();
			Shown(screen, "\"Quest progress!\"");
			Shown(screen, "\"Complete 3 levels (1/3)\"");
			// The quest popup has no popupTitle row, unlike the trophy and achievement popups that
			// follow it.
			Assert.DoesNotContain("popupTitle", screen);
			Assert.Equal("1", game.Saved("HasPlayerBeatenQuests0"));

			// The trophy replaces the quest popup without a tap. Then each achievement gets its
			// own popup, closed one at a time.
			screen = game.WaitFor("\"You found a trophy!\"", 5);
			Shown(screen, "\"The Bronze Quill\"");
			Assert.DoesNotContain("Quest progress!", screen);
			game.Tap("popupxbutton");
			screen = game.Screen();
			Shown(screen, "\"Achievement won!\"");
			Shown(screen, "\"Level Beginner\"");
			game.Tap("popupxbutton");
			Shown(game.Screen(), "\"New Horizons\"");
			game.Tap("popupxbutton");

			// On the map the cut scene plays first; the march to level 20 waits for it.
			screen = game.WaitFor("\"Next stop: Milan! Only 15\\nkilometres to go.\"", 5);
			// While the cut scene is up, the dot count stays the same for three seconds. It grows
			// only after the scene is skipped, which is the reverse of the order in the
			// first-level test.
			int dots = Count(screen, "MapPuzzleDot_01");
			game.Do("wait 3");
			Assert.Equal(dots, Count(game.Screen(), "MapPuzzleDot_01"));
			game.SkipCutScene();
			game.Do("wait 3");
			Assert.True(Count(game.Screen(), "MapPuzzleDot_01") > dots, game.Screen());
			Assert.Equal("9", game.Saved("Level"));
		}
	}

	[Fact]
	public void TheLastLifeLostShowsTheNoLivesCountdownItsStoreAndALifeComingBackPerPeriod()
	{
		using (GameRun first = new GameRun())
		{
			// TokenTime is 1200 seconds ahead of SecondsOfYear, so the next life is 20 minutes
			// away.
			using (GameRun game = first.Resume("numLives", 1, "TokenTime", GameRun.SecondsOfYear() + 1200))
			{
				game.Tap("mainmenubutton");
				game.SkipCutScene();
				Assert.Equal("\"1\"", LivesShown(game));
				StartLevel(game, 1);
				game.Answer(false);
				game.Tap("startbutton");
				Assert.Equal("0", game.Saved("numLives"));

				// Play again with no life left: the countdown to the next life, 20 minutes away.
				game.Tap("startbutton");
				string screen = game.Screen();
				// The minutes may read 19 or 20 because some seconds pass before the screen is
				// read.
				Assert.Matches("\"You are out of lives! Your next\\\\nlife arrives in 00:(19|20):\\d\\d\\.", screen);
				string before = game.Find("popuptext2").content;
				// The countdown follows the real clock, so the test sleeps past a full second
				// before the game updates and the text must change.
				Thread.Sleep(1100);
				game.Do("wait 1");
				Assert.NotEqual(before, game.Find("popuptext2").content);

				game.Tap("popupbutton");
				screen = game.Screen();
				Shown(screen, "\"Lives\"");
				Shown(screen, "\"Refill Lives\"");
				game.Tap("popupbackbutton", "popupxbutton", "popupbutton");
				Shown(game.Screen(), "-- screen: map");
				Assert.Equal("\"0\"", LivesShown(game));
				game.Quit();
			}

			// A period (TimeToNewToken1, 30 minutes) and a bit later, two lives have come back.
			GameRun.Edit(first.folder, "TokenTime", GameRun.SecondsOfYear() - 1801);
			using (GameRun game = new GameRun(first.folder))
			{
				game.Tap("mainmenubutton");
				Assert.Equal("\"2\"", LivesShown(game));
				Assert.Equal("2", game.Saved("numLives"));
				Assert.InRange(int.Parse(game.Saved("TokenTime")) - GameRun.SecondsOfYear(), 1790, 1800);
				game.Quit();
			}

			// After a long time away lives refill only up to MaxRegenTokens, and the countdown goes.
			GameRun.Edit(first.folder, "TokenTime", GameRun.SecondsOfYear() - 100000);
			using (GameRun game = new GameRun(first.folder))
			{
				game.Tap("mainmenubutton");
				Assert.Equal("\"5\"", LivesShown(game));
				Assert.DoesNotMatch("\"\\(\\d\\d:\\d\\d\\)\"", game.Screen());
			}
		}
	}

	[Fact]
	public void TheFirstPlayOfADayAddsThatDaysLivesAndThePauseMenuShowsTheStreak()
	{
		using (GameRun first = new GameRun())
		{
			// LastPlayDate is yesterday and the streak is at day 4, so this play counts as day 5.
			// TokenTime is ahead, so no life regenerates, and the only added lives come from the
			// daily reward.
			using (GameRun game = first.Resume("Level", 1, "LastPlayDate", GameRun.Today() - 1, "TodaysDayNum", 4, "numLives", 1, "TokenTime", GameRun.SecondsOfYear() + 1000))
			{
				game.Tap("mainmenubutton");
				string screen = game.Screen();
				Shown(screen, "\"Daily Rewards\"");
				Shown(screen, "\"Today is Day 5\"");
				Shown(screen, "\"Play on day 5 to win 5 life\"");
				// 1 + 5 = 6: the daily reward goes past the five that regeneration stops at.
				Assert.Equal("6", game.Saved("numLives"));
				Assert.Equal("5", game.Saved("TodaysDayNum"));
				game.Tap("popupxbutton");
				Assert.Equal("\"6\"", LivesShown(game));

				// After day 5 the streak starts again at day 1.
				game.Tap("pauseButton", "popupbutton#3");
				screen = game.Screen();
				Shown(screen, "\"Tomorrow is Day 1\"");
				Shown(screen, "\"Play on day 3 to win 3 life\"");
				game.Quit();
			}

			// A second play on the same day gives nothing more.
			using (GameRun game = new GameRun(first.folder))
			{
				game.Tap("mainmenubutton");
				Assert.DoesNotContain("Daily Rewards", game.Screen());
				Assert.Equal("\"6\"", LivesShown(game));
			}
		}
	}

	[Fact]
	public void QuitAndRestartResumesTheSameLevelLivesAndPowerUps()
	{
		using (GameRun first = new GameRun())
		{
			using (GameRun game = first.Resume("Level", 2))
			{
				game.Tap("mainmenubutton");
				WinLevel(game, 3);
				WinLevel(game, 4);
				StartLevel(game, 5);
				game.Answer(false);
				// Tap takes several names and taps them in order: here it leaves the lost-level
				// popup and goes to the map.
				game.Tap("startbutton", "popupbutton");
				Shown(game.Screen(), "-- screen: map");
				game.Quit();
			}

			using (GameRun game = new GameRun(first.folder))
			{
				game.Tap("mainmenubutton");
				Assert.Equal("\"4\"", LivesShown(game));
				string screen = game.Screen();
				// The life lost at level 5 started a 30-minute countdown. By the restart it reads
				// 29 or 30 minutes.
				Assert.True(Regex.IsMatch(screen, "\"\\((29|30):\\d\\d\\)\""), screen);
				game.TapLevel(5);
				screen = game.Screen();
				Shown(screen, "\"Level 5 - Arts and Literature\"");
				// Level 3's chest gave two 50:50s; the Passes are as they were.
				List<string> counts = GameRun.Rows(screen).Where(r => r.name.StartsWith("poweruptext")).Select(r => r.content).ToList();
				Assert.Contains("\"x5\"", counts);
				Assert.Contains("\"x3\"", counts);
			}
		}
	}
}
