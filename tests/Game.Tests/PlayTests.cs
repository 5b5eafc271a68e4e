/*
 * Plays the game through typed commands and on-screen control names to check the map, a level's
 * intro, answering, the quiz clock, the power-ups and their first-use tutorials. Most tests boot a
 * fresh GameRun and then Resume it with saved key–value pairs, so the game starts at a chosen
 * level or with chosen flags. They then assert on the text dump from Screen or on single rows
 * parsed by GameRun.Rows. Where no command reaches a value, the tests look up the game's types by
 * name through game.Type and read or call their members by reflection. Every run is disposed when
 * its using block ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

/// <summary>
/// Issue #7, first half: Play -> the map, the map drag, tapping a level, the quiz intro, answering,
/// the clock, the power-ups and their first-use tutorials, played on typed commands.
/// </summary>
public class PlayTests
{
	// ---- helpers ----

	/// <summary>A tap that runs only its two frames (no settling), to see what shows for a moment.</summary>
	static void Press(GameRun game, string name)
	{
		// Finds the control by name in the printer's current view and turns its centre into a
		// screen pixel. The touch then lands where a finger would.
		Type printer = game.Type("Start.ScreenPrinter");
		object control = printer.GetMethod("Find").Invoke(null, new object[] { name });
		// A missing name fails here, at the lookup, rather than later as a touch at a meaningless
		// position.
		Assert.NotNull(control);
		object pixel = game.Type("Start.Commands").GetMethod("WorldToPixel")
			.Invoke(null, new[] { printer.GetMethod("Centre").Invoke(null, new[] { control }) });
		Type touch = game.Type("UnityEngine.Touch");
		Type engine = game.Type("UnityEngine.Engine");
		// One single-touch array serves both phases. Each pass overwrites slot 0 with a new Touch
		// at that pixel, with a zero-valued instance of the same vector type as its second vector.
		Array touches = Array.CreateInstance(touch, 1);
		foreach (string phase in new[] { "Began", "Ended" })
		{
			touches.SetValue(Activator.CreateInstance(touch, 0, pixel, Activator.CreateInstance(pixel.GetType()), 1f / 30f, 1,
				Enum.Parse(game.Type("UnityEngine.TouchPhase"), phase)), 0);
			engine.GetMethod("SetTouches").Invoke(null, new object[] { touches });
			// Each phase gets exactly one 1/30 s frame. Callers follow with a short wait, so they
			// see the frame that shows the result before it moves on.
			engine.GetMethod("RunFrames").Invoke(null, new object[] { 1, 1f / 30f });
		}
	}

	static string Clock(string screen)
	{
		// The quiz clock is the text row at (-240, 490). First throws if no such row exists. The
		// content keeps its surrounding quotes, which callers either trim or include in their
		// comparisons.
		return GameRun.Rows(screen).First(r => r.name.StartsWith("text") && r.x == -240 && r.y == 490).content;
	}

	// ---- one test per job ----

	[Fact]
	public void PlayOpensTheMapCentredOnTheCurrentLevel()
	{
		// A saved Level of 6 makes level 7 the current one.
		using (GameRun first = new GameRun())
		using (GameRun game = first.Resume("Level", "6"))
		{
			game.Tap("mainmenubutton");
			string screen = game.Screen();
			Assert.Contains("-- screen: map", screen);
			// The map centres the current level's button at y 0.
			Row current = GameRun.LevelButton(screen, 7);
			Assert.Equal(0, current.y);
			// Level 1's label lies far enough away to be off screen.
			Assert.DoesNotContain(GameRun.Rows(screen), r => r.name.StartsWith("line1") && r.content == "\"1\"");
		}
	}

	[Fact]
	public void DraggingTheMapScrollsItAndItGlidesOnAfterTheFingerLifts()
	{
		using (GameRun first = new GameRun())
		using (GameRun game = first.Resume("Level", "6"))
		{
			game.Tap("mainmenubutton");
			string before = game.Screen();
			// A 200-pixel drag must move the labels more than 200 because the map keeps gliding
			// after the finger lifts. A -100 drag must likewise move them more than 100 the other
			// way.
			game.Do("drag 200");
			string up = game.Screen();
			float moved = Shift(before, up);
			Assert.True(moved > 200f, "moved " + moved);
			game.Do("drag -100");
			moved = Shift(up, game.Screen());
			Assert.True(moved < -100f, "moved " + moved);
		}
	}

	/// <summary>How far the map moved between two screens, by a level label on both.</summary>
	static float Shift(string before, string after)
	{
		// Labels are paired by both text and x, so the same level's label is compared across the
		// two screens. The first pair found gives the y difference, which is positive when the
		// labels rose.
		List<Row> labels = GameRun.Rows(after).Where(r => r.name.StartsWith("line1")).ToList();
		foreach (Row row in GameRun.Rows(before).Where(r => r.name.StartsWith("line1")))
		{
			Row moved = labels.FirstOrDefault(r => r.content == row.content && r.x == row.x);
			if (moved != null)
			{
				return moved.y - row.y;
			}
		}
		// This happens only if no label appears on both screens, for example after a drag that
		// carried every label off screen.
		throw new Exception("no level label on both screens");
	}

	[Fact]
	public void TappingALevelOpensItsQuizIntro()
	{
		using (GameRun game = GameRun.FirstLevelIntro())
		{
			string screen = game.Screen();
			Assert.Contains("-- screen: quiz", screen);
			Assert.Contains("\"Level 1 - General Knowledge\"", screen);
			Assert.Contains("startbutton", screen);
		}
	}

	[Fact]
	public void TheIntroShowsPowerupInfoClosesToTheMapAndStartsTheQuiz()
	{
		using (GameRun first = new GameRun())
		using (GameRun game = first.Resume("Level", "1", "AchievementsWon0", "1"))
		{
			game.Tap("mainmenubutton");
			game.TapLevel(2);
			Assert.Contains("\"Level 2 - Science and Nature\"", game.Screen());
			// The pass icon on the intro (below the quiz's own power-up button) opens its page.
			game.Tap("powerup#2");
			Assert.Contains("popupTitle                   (    0,   360)  \"Pass\"", game.Screen());
			// Back from the info page returns to the intro, but the intro's x button goes to the
			// map. The level must therefore be tapped again before it can start.
			game.Tap("popupbackbutton");
			Assert.Contains("\"Level 2 - Science and Nature\"", game.Screen());
			game.Tap("popupxbutton");
			Assert.Contains("-- screen: map", game.Screen());
			game.TapLevel(2);
			game.Tap("startbutton");
			string screen = game.Screen();
			Assert.DoesNotContain("startbutton", screen);
			// The start button is gone, and the counter and four answer buttons show the first of
			// five questions.
			Assert.Contains("\"1/5\"", screen);
			Assert.Equal(4, GameRun.Rows(screen).Count(r => r.name.StartsWith("answerbutton")));
		}
	}

	[Fact]
	public void ARightAnswerShowsATickAndMovesOnAndAWrongOneShowsACrossAndEndsTheLevel()
	{
		using (GameRun game = GameRun.FirstLevelIntro())
		{
			game.Tap("startbutton");
			// RightSlot counts from 0 while button names count from 1, hence slot + 1. The tick's
			// row sits at y = 100 - 130 * slot, so slot 2 puts it at -160.
			int slot = game.RightSlot();
			Press(game, "answerbutton#" + (slot + 1));
			// A 0.1 s wait lets the feedback draw well before the one second after which the next
			// question appears.
			game.Do("wait 0.1");
			Assert.Contains(GameRun.Rows(game.Screen()), r => r.name == "correctincorrect" && r.content == "Answer_Tick.png" && r.y == 100 - 130 * slot);
			game.Do("wait 1");
			Assert.Contains("\"2/5\"", game.Screen());
			// Answers are shuffled: across the level the right one is not always in the same slot.
			int right = game.RightSlot();
			HashSet<int> slots = new HashSet<int> { slot, right };

			// (right + 1) % 4 always picks a different slot, wrapping slot 3 round to 0.
			int wrong = (right + 1) % 4;
			Press(game, "answerbutton#" + (wrong + 1));
			game.Do("wait 0.1");
			Assert.Contains(GameRun.Rows(game.Screen()), r => r.name == "correctincorrect" && r.content == "Answer_X.png" && r.y == 100 - 130 * wrong);
			// The level-end popup is expected within two seconds of the wrong answer.
			game.Do("wait 2");
			string screen = game.Screen();
			Assert.Contains("popupTitle", screen);
			Assert.Contains("questiontickcross1           (  -70,   130)  Answer_X.png", screen);
			Assert.True(slots.Count > 1, "the right answer was in the same slot twice");

			// Over many shuffles each button holds the right answer a quarter of the time.
			object create = game.Type("QuizQuestCreate").GetProperty("comp").GetValue(null);
			object example = game.Type("Example").GetProperty("comp").GetValue(null);
			FieldInfo status = example.GetType().GetField("currentQuizStatus");
			int[] counts = new int[4];
			for (int i = 0; i < 4000; i++)
			{
				create.GetType().GetMethod("setQuestionAndAnswers").Invoke(create, new object[] { 0 });
				object quiz = status.GetValue(example);
				counts[(int)quiz.GetType().GetField("correctAnswer").GetValue(quiz)]++;
			}
			Assert.All(counts, count => Assert.InRange(count, 900, 1100));
		}
	}

	[Fact]
	public void TheClockCountsDownPulsesUnderThreeSecondsAndRunsOut()
	{
		using (GameRun game = GameRun.FirstLevelIntro())
		{
			game.Tap("startbutton");
			// Two seconds of waiting must lower the clock by exactly 2, for example from 20 to 18.
			int start = int.Parse(Clock(game.Screen()).Trim('"'));
			game.Do("wait 2");
			Assert.Equal("\"" + (start - 2) + "\"", Clock(game.Screen()));

			// Allows up to 90 s of game time for the clock to fall to 3.
			game.WaitFor("( -240,   490)  \"3\"", 90f);
			// The pulse is read from the clock picture's scale.x through reflection, sampled every
			// 0.1 s for one second. A peak above 1.05 shows that the picture grew.
			object clock = game.Type("QuizQuestCreate").GetField("Clock").GetValue(game.Type("QuizQuestCreate").GetProperty("comp").GetValue(null));
			object picture = clock.GetType().GetField("picture").GetValue(clock);
			PropertyInfo scale = picture.GetType().GetProperty("scale");
			float largest = 0f;
			for (int i = 0; i < 10; i++)
			{
				game.Do("wait 0.1");
				largest = Math.Max(largest, (float)scale.PropertyType.GetField("x").GetValue(scale.GetValue(picture)));
			}
			Assert.True(largest > 1.05f, "clock scale " + largest);

			// Once the time runs out, the clock must rest at 0.
			string screen = game.WaitFor("\"Out of time!\"", 10f);
			Assert.Contains("( -240,   490)  \"0\"", screen);
		}
	}

	[Fact]
	public void EachPowerupTakesEffectAddsTimeShowsTheCompanionAndUsesOne()
	{
		using (GameRun first = new GameRun())
		using (GameRun game = first.Resume("Level", "6", "firstTimePowerUps0", "1", "firstTimePowerUps1", "1", "firstTimePowerUps2", "1"))
		{
			game.Tap("mainmenubutton");
			game.TapLevel(7);
			game.Tap("startbutton");

			// Panic pill (powerup#3, x 264) at 8 s left: every wrong answer greyed, the clock up to 10.
			game.WaitFor("( -240,   490)  \"8\"", 80f);
			int slot = game.RightSlot();
			game.Tap("powerup#3");
			string screen = game.Screen();
			// Three of the four answer buttons carry the greyed _Fd image, and the right answer's
			// button is not one of them.
			Assert.Equal(3, GameRun.Rows(screen).Count(r => r.name.StartsWith("answerbutton") && r.content.EndsWith("_Fd.png")));
			Assert.DoesNotContain(GameRun.Rows(screen), r => r.name == "answerbutton#" + (slot + 1) && r.content.EndsWith("_Fd.png"));
			Assert.Contains("\"Panic over! Only the right\\nanswer is left.\"", screen);
			Assert.Contains("poweruptext#3                (  249,   415)  \"x2\"", screen);
			// The clock row reads 9 straight after the pill.
			Assert.Contains("( -240,   490)  \"9\"", screen);
			// A second pill on the same question has nothing left to cross out and is not used.
			game.Tap("powerup#3");
			Assert.Contains("poweruptext#3                (  249,   415)  \"x2\"", game.Screen());
			game.Answer(true);

			// 50:50 (powerup#2): two wrong answers greyed.
			game.Tap("powerup#2");
			screen = game.Screen();
			Assert.Equal(2, GameRun.Rows(screen).Count(r => r.name.StartsWith("answerbutton") && r.content.EndsWith("_Fd.png")));
			Assert.Contains("\"Two wrong answers gone. It's a\\n50:50 now!\"", screen);
			Assert.Contains("poweruptext#2                (  147,   415)  \"x2\"", screen);
			game.Answer(true);

			// Pass (powerup#1): a spare question takes this one's place.
			string question = game.Find("line1#1").content;
			game.Tap("powerup#1");
			game.Do("wait 1");
			Assert.NotEqual(question, game.Find("line1#1").content);
			screen = game.Screen();
			Assert.Contains("\"3/5\"", screen);
			Assert.Contains("poweruptext#1                (   45,   430)  \"x2\"", screen);
			Assert.Contains("Button_PowerupMarker_Gr.png", screen);
			// All three saved counts read 2 after one use each, agreeing with the x2 labels.
			Assert.Equal("2", game.Saved("numPowerUps0"));
			Assert.Equal("2", game.Saved("numPowerUps1"));
			Assert.Equal("2", game.Saved("numPowerUps2"));
		}
	}

	[Fact]
	public void APowerupTappedWithNoneOwnedOffersMoreWhenTheLevelEnds()
	{
		using (GameRun first = new GameRun())
		using (GameRun game = first.Resume("Level", "6", "numPowerUps0", "0"))
		{
			game.Tap("mainmenubutton");
			game.TapLevel(7);
			game.Tap("startbutton");
			game.Tap("powerup#3");
			string screen = game.Screen();
			Assert.DoesNotContain("_Fd.png", screen);
			Assert.Contains("(  249,   415)  \"x0\"", screen);
			game.Answer(false);
			// After the wrong answer ends the level, a popup about the pill offers more within 5
			// s. Its second button leads on to the lost-life message.
			screen = game.WaitFor("\"Panic Pill\"", 5f);
			Assert.Contains("you have none left", screen);
			Assert.Contains("\"Get More\"", screen);
			game.Tap("popupbutton#2");
			Assert.Contains("\"Oh dear, no correct answers this time.\\nYou lose a life.\"", game.Screen());
		}
	}

	[Fact]
	public void TheFirstUseOfEachPowerupShowsItsTutorialOnce()
	{
		using (GameRun first = new GameRun())
		using (GameRun game = first.Resume("Level", "6"))
		{
			game.Tap("mainmenubutton");
			game.TapLevel(7);
			game.Tap("startbutton");
			// The three arrays line up by index: i selects the button, the expected tutorial text
			// and the firstTimePowerUps{i} key. Each tutorial has two pages, and the same x button
			// closes each one.
			string[] buttons = { "powerup#3", "powerup#2", "powerup#1" };
			string[] texts = { "\"Tap the Panic Pill to cross\\nout every wrong answer.\"", "\"Tap the 50:50 to cross out\\ntwo wrong answers.\"",
				"\"Tap the Pass to swap this\\nquestion for a new one.\"" };
			for (int i = 0; i < 3; i++)
			{
				game.Tap(buttons[i]);
				game.Do("wait 1");
				string screen = game.Screen();
				Assert.Contains("\"New power-up!\"", screen);
				Assert.Contains(texts[i], screen);
				game.Tap("tutorialxbutton");
				Assert.Contains("\"Well done! Use power-ups\\nwhenever you are stuck.\"", game.Screen());
				game.Tap("tutorialxbutton");
				Assert.DoesNotContain("tutorialTitle", game.Screen());
				Assert.Equal("1", game.Saved("firstTimePowerUps" + i));
				// An answer between steps gives the next power-up a fresh question. After the Pass
				// (i = 2), the swapped question stays unanswered until after the wait.
				if (i < 2)
				{
					game.Answer(true);
				}
			}
			// Used again on the next question: no tutorial.
			game.Do("wait 1");
			game.Answer(true);
			game.Tap("powerup#3");
			game.Do("wait 1");
			Assert.DoesNotContain("tutorialTitle", game.Screen());
		}
	}

	// ---- rules the jobs rest on ----

	[Fact]
	public void ALevelTappedWithNoLivesOrLockedDoesNotStart()
	{
		// No lives, the next one half an hour away: the no-lives popup.
		Assert.Contains("\"You are out of lives!", MapAfterTapping(7, "Level", "6", "numLives", "0", "TokenTime", GameRun.SecondsOfYear() + 1700));
		// A level past the current one is locked.
		Assert.DoesNotContain("popupTitle", MapAfterTapping(8, "Level", "6"));
	}

	/// <summary>The map after a player with that save taps the level, which does not start.</summary>
	static string MapAfterTapping(int level, params object[] saved)
	{
		// Both cases rely on the assertion that the screen is still the map. The no-lives case
		// then looks for its popup in the returned dump. The locked case, level 8 one past the
		// current level 7, expects no popup at all.
		using (GameRun first = new GameRun())
		using (GameRun game = first.Resume(saved))
		{
			game.Tap("mainmenubutton");
			game.TapLevel(level);
			string screen = game.Screen();
			Assert.Contains("-- screen: map", screen);
			return screen;
		}
	}

	[Fact]
	public void ALongAnswerIsWrappedOverTwoLines()
	{
		// The resource folder is copied under a unique temp name so the rewritten questions reach
		// only this run. The finally block deletes the copy even when an assertion fails.
		string resources = Path.Combine(Path.GetTempPath(), "play-resources-" + Guid.NewGuid().ToString("N"));
		try
		{
			Directory.CreateDirectory(resources);
			foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources")))
			{
				File.Copy(file, Path.Combine(resources, Path.GetFileName(file)));
			}
			// Every answer of the first level's questions made long.
			string questions = Path.Combine(resources, "QQ_Questions.txt");
			string[] lines = File.ReadAllLines(questions);
			// row++ < 10 counts every QUESTION line but lets only the first ten through. Cells 2
			// to 5 are rewritten with long answers and the other cells are kept.
			for (int i = 0, row = 0; i < lines.Length; i++)
			{
				if (lines[i].StartsWith("QUESTION\t") && row++ < 10)
				{
					string[] cells = lines[i].Split('\t');
					for (int c = 2; c < 6; c++)
					{
						cells[c] = "A rather long answer number " + c + " that wraps";
					}
					lines[i] = string.Join("\t", cells);
				}
			}
			File.WriteAllLines(questions, lines);

			// UNITY_RESOURCES_PATH points this run at the copy. The run starts fresh, so the cut
			// scene is skipped before level 1 can be tapped.
			using (GameRun game = new GameRun(settings: new Dictionary<string, string> { { "UNITY_RESOURCES_PATH", resources } }))
			{
				game.Tap("mainmenubutton");
				game.SkipCutScene();
				game.TapLevel(1);
				game.Tap("startbutton");
				List<Row> rows = GameRun.Rows(game.Screen());
				for (int slot = 0; slot < 4; slot++)
				{
					// Each slot's answer is split over two rows 45 apart: line1 at 150 - 130 *
					// slot and line2 at 105 - 130 * slot, so slot 1 gives 20 and -25. Single fails
					// if a slot has no such row or has two. The second line keeps a trailing space
					// before its closing quote.
					Row line1 = rows.Single(r => r.name.StartsWith("line1") && r.y == 150 - 130 * slot);
					Row line2 = rows.Single(r => r.name.StartsWith("line2") && r.y == 105 - 130 * slot);
					Assert.StartsWith("\"A rather long answer", line1.content);
					Assert.EndsWith(" that wraps \"", line2.content);
				}
			}
		}
		finally
		{
			Directory.Delete(resources, true);
		}
	}
}
