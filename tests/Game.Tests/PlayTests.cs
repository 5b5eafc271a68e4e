using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Issue #7, first half: Play -> the map, the map drag, tapping a level, the quiz intro, answering,
/// the clock, the power-ups and their first-use tutorials, played on typed commands.
/// </summary>
public class PlayTests
{
	// ---- helpers ----

	/// <summary>One printed control: its name (with #k), position and text or texture.</summary>
	sealed class Row
	{
		public string name;
		public float x, y;
		public string content;
	}

	static List<Row> Rows(string screen)
	{
		List<Row> rows = new List<Row>();
		foreach (string line in screen.Split('\n'))
		{
			Match m = Regex.Match(line.TrimEnd('\r'), @"^(\S+)\s+\(\s*(-?\d+),\s*(-?\d+)\)\s+(.*)$");
			if (m.Success)
			{
				rows.Add(new Row { name = m.Groups[1].Value, x = float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture),
					y = float.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture), content = m.Groups[4].Value });
			}
		}
		return rows;
	}

	/// <summary>The game's first run quits; the saved values given as key, value pairs are changed
	/// in its player prefs file; a second run resumes from it.</summary>
	static GameRun Resume(GameRun first, params string[] saved)
	{
		first.Quit();
		string file = Path.Combine(first.folder, "playerprefs.txt");
		string[] lines = File.ReadAllLines(file);
		for (int i = 0; i < saved.Length; i += 2)
		{
			int index = Array.FindIndex(lines, l => l.StartsWith("int\t" + saved[i] + "\t", StringComparison.Ordinal));
			Assert.True(index >= 0, saved[i]);
			lines[index] = "int\t" + saved[i] + "\t" + saved[i + 1];
		}
		File.WriteAllLines(file, lines);
		return new GameRun(first.folder);
	}

	/// <summary>Taps through the cut scene that the map may open with.</summary>
	static void SkipCutScene(GameRun game)
	{
		for (int i = 0; i < 10 && game.Screen().Contains("cutscenebackground"); i++)
		{
			game.Do("tap cutscenebackground", "wait 1");
		}
		Assert.DoesNotContain("cutscenebackground", game.Screen());
	}

	/// <summary>The map button under the label of level n (1-based).</summary>
	static Row LevelButton(string screen, int level)
	{
		List<Row> rows = Rows(screen);
		Row label = rows.First(r => r.name.StartsWith("line1") && r.content == "\"" + level + "\"");
		return rows.First(r => r.name.StartsWith("selectbutton") && r.x == label.x && r.y == label.y - 22);
	}

	static void TapLevel(GameRun game, int level)
	{
		game.Tap(LevelButton(game.Screen(), level).name);
	}

	static Dictionary<string, string> rightAnswers;

	/// <summary>The answer slot (0-3) that holds the right answer, as a player who knows it sees.</summary>
	static int RightSlot(string screen)
	{
		if (rightAnswers == null)
		{
			rightAnswers = new Dictionary<string, string>();
			foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "QQ_Questions.txt")))
			{
				string[] cells = line.Split('\t');
				if (cells[0] == "QUESTION")
				{
					rightAnswers[cells[1].Replace(" ", "")] = cells[2];
				}
			}
		}
		List<Row> rows = Rows(screen);
		string question = string.Concat(rows.Where(r => r.y > 200 && r.x == 0 && Regex.IsMatch(r.name, "^line[123]"))
			.Select(r => r.content.Trim('"').Replace("\\n", "").Replace(" ", "")));
		string answer = rightAnswers[question];
		for (int slot = 0; slot < 4; slot++)
		{
			if (rows.Any(r => r.name.StartsWith("line1") && r.y == 135 - 130 * slot && r.content == "\"" + answer + "\""))
			{
				return slot;
			}
		}
		throw new Exception("no right answer on screen: " + answer);
	}

	static void Answer(GameRun game, bool right)
	{
		int slot = RightSlot(game.Screen());
		game.Tap("answerbutton#" + ((right ? slot : (slot + 1) % 4) + 1));
	}

	/// <summary>A tap that runs only its two frames (no settling), to see what shows for a moment.</summary>
	static void Press(GameRun game, string name)
	{
		Type printer = game.Type("Start.ScreenPrinter");
		object control = printer.GetMethod("Find").Invoke(null, new object[] { name });
		Assert.NotNull(control);
		object pixel = game.Type("Start.Commands").GetMethod("WorldToPixel")
			.Invoke(null, new[] { printer.GetMethod("Centre").Invoke(null, new[] { control }) });
		Type touch = game.Type("UnityEngine.Touch");
		Type engine = game.Type("UnityEngine.Engine");
		Array touches = Array.CreateInstance(touch, 1);
		foreach (string phase in new[] { "Began", "Ended" })
		{
			touches.SetValue(Activator.CreateInstance(touch, 0, pixel, Activator.CreateInstance(pixel.GetType()), 1f / 30f, 1,
				Enum.Parse(game.Type("UnityEngine.TouchPhase"), phase)), 0);
			engine.GetMethod("SetTouches").Invoke(null, new object[] { touches });
			engine.GetMethod("RunFrames").Invoke(null, new object[] { 1, 1f / 30f });
		}
	}

	/// <summary>A fresh player on the intro of level 1, past the opening cut scene.</summary>
	static GameRun FirstLevelIntro()
	{
		GameRun game = new GameRun();
		game.Tap("mainmenubutton");
		SkipCutScene(game);
		TapLevel(game, 1);
		return game;
	}

	static string Clock(string screen)
	{
		return Rows(screen).First(r => r.name.StartsWith("text") && r.x == -240 && r.y == 490).content;
	}

	/// <summary>A game singleton of this run (reflection, where the screen cannot show it).</summary>
	static object Comp(GameRun game, string type)
	{
		return game.Type(type).GetProperty("comp").GetValue(null);
	}

	// ---- one test per job ----

	[Fact]
	public void PlayOpensTheMapCentredOnTheCurrentLevel()
	{
		using (GameRun first = new GameRun())
		using (GameRun game = Resume(first, "Level", "6"))
		{
			game.Tap("mainmenubutton");
			string screen = game.Screen();
			Assert.Contains("-- screen: map", screen);
			Row current = LevelButton(screen, 7);
			Assert.Equal(0f, current.y);
			Assert.DoesNotContain(Rows(screen), r => r.name.StartsWith("line1") && r.content == "\"1\"");
		}
	}

	[Fact]
	public void DraggingTheMapScrollsItAndItGlidesOnAfterTheFingerLifts()
	{
		using (GameRun first = new GameRun())
		using (GameRun game = Resume(first, "Level", "6"))
		{
			game.Tap("mainmenubutton");
			string before = game.Screen();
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
		List<Row> labels = Rows(after).Where(r => r.name.StartsWith("line1")).ToList();
		foreach (Row row in Rows(before).Where(r => r.name.StartsWith("line1")))
		{
			Row moved = labels.FirstOrDefault(r => r.content == row.content && r.x == row.x);
			if (moved != null)
			{
				return moved.y - row.y;
			}
		}
		throw new Exception("no level label on both screens");
	}

	[Fact]
	public void TappingALevelOpensItsQuizIntro()
	{
		using (GameRun game = FirstLevelIntro())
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
		using (GameRun game = Resume(first, "Level", "1", "AchievementsWon0", "1"))
		{
			game.Tap("mainmenubutton");
			TapLevel(game, 2);
			Assert.Contains("\"Level 2 - Science and Nature\"", game.Screen());
			// The pass icon on the intro (below the quiz's own power-up button) opens its page.
			game.Tap("powerup#2");
			Assert.Contains("popupTitle                   (    0,   360)  \"Pass\"", game.Screen());
			game.Tap("popupbackbutton");
			Assert.Contains("\"Level 2 - Science and Nature\"", game.Screen());
			game.Tap("popupxbutton");
			Assert.Contains("-- screen: map", game.Screen());
			TapLevel(game, 2);
			game.Tap("startbutton");
			string screen = game.Screen();
			Assert.DoesNotContain("startbutton", screen);
			Assert.Contains("\"1/5\"", screen);
			Assert.Equal(4, Rows(screen).Count(r => r.name.StartsWith("answerbutton")));
		}
	}

	[Fact]
	public void ARightAnswerShowsATickAndMovesOnAndAWrongOneShowsACrossAndEndsTheLevel()
	{
		using (GameRun game = FirstLevelIntro())
		{
			game.Tap("startbutton");
			string screen = game.Screen();
			int slot = RightSlot(screen);
			Press(game, "answerbutton#" + (slot + 1));
			game.Do("wait 0.1");
			Assert.Contains(Rows(game.Screen()), r => r.name == "correctincorrect" && r.content == "Answer_Tick.png" && r.y == 100 - 130 * slot);
			game.Do("wait 1");
			screen = game.Screen();
			Assert.Contains("\"2/5\"", screen);
			// Answers are shuffled: across the level the right one is not always in the same slot.
			HashSet<int> slots = new HashSet<int> { slot, RightSlot(screen) };

			int wrong = (RightSlot(screen) + 1) % 4;
			Press(game, "answerbutton#" + (wrong + 1));
			game.Do("wait 0.1");
			Assert.Contains(Rows(game.Screen()), r => r.name == "correctincorrect" && r.content == "Answer_X.png" && r.y == 100 - 130 * wrong);
			game.Do("wait 2");
			screen = game.Screen();
			Assert.Contains("popupTitle", screen);
			Assert.Contains("questiontickcross1           (  -70,   130)  Answer_X.png", screen);
			Assert.True(slots.Count > 1, "the right answer was in the same slot twice");
		}
	}

	[Fact]
	public void TheClockCountsDownPulsesUnderThreeSecondsAndRunsOut()
	{
		using (GameRun game = FirstLevelIntro())
		{
			game.Tap("startbutton");
			int start = int.Parse(Clock(game.Screen()).Trim('"'));
			game.Do("wait 2");
			Assert.Equal("\"" + (start - 2) + "\"", Clock(game.Screen()));

			game.WaitFor("( -240,   490)  \"3\"", 90f);
			object clock = game.Type("QuizQuestCreate").GetField("Clock").GetValue(Comp(game, "QuizQuestCreate"));
			object picture = clock.GetType().GetField("picture").GetValue(clock);
			PropertyInfo scale = picture.GetType().GetProperty("scale");
			float largest = 0f;
			for (int i = 0; i < 10; i++)
			{
				game.Do("wait 0.1");
				largest = Math.Max(largest, (float)scale.PropertyType.GetField("x").GetValue(scale.GetValue(picture)));
			}
			Assert.True(largest > 1.05f, "clock scale " + largest);

			string screen = game.WaitFor("\"Out of time!\"", 10f);
			Assert.Contains("( -240,   490)  \"0\"", screen);
		}
	}

	[Fact]
	public void EachPowerupTakesEffectAddsTimeShowsTheCompanionAndUsesOne()
	{
		using (GameRun first = new GameRun())
		using (GameRun game = Resume(first, "Level", "6", "firstTimePowerUps0", "1", "firstTimePowerUps1", "1", "firstTimePowerUps2", "1"))
		{
			game.Tap("mainmenubutton");
			TapLevel(game, 7);
			game.Tap("startbutton");

			// Panic pill (powerup#3, x 264) at 8 s left: every wrong answer greyed, the clock up to 10.
			game.WaitFor("( -240,   490)  \"8\"", 80f);
			int slot = RightSlot(game.Screen());
			game.Tap("powerup#3");
			string screen = game.Screen();
			Assert.Equal(3, Rows(screen).Count(r => r.name.StartsWith("answerbutton") && r.content.EndsWith("_Fd.png")));
			Assert.DoesNotContain(Rows(screen), r => r.name == "answerbutton#" + (slot + 1) && r.content.EndsWith("_Fd.png"));
			Assert.Contains("\"Panic over! Only the right\\nanswer is left.\"", screen);
			Assert.Contains("poweruptext#3                (  249,   415)  \"x2\"", screen);
			Assert.Contains("( -240,   490)  \"9\"", screen);
			// A second pill on the same question has nothing left to cross out and is not used.
			game.Tap("powerup#3");
			Assert.Contains("poweruptext#3                (  249,   415)  \"x2\"", game.Screen());
			Answer(game, true);

			// 50:50 (powerup#2): two wrong answers greyed.
			game.Tap("powerup#2");
			screen = game.Screen();
			Assert.Equal(2, Rows(screen).Count(r => r.name.StartsWith("answerbutton") && r.content.EndsWith("_Fd.png")));
			Assert.Contains("\"Two wrong answers gone. It's a\\n50:50 now!\"", screen);
			Assert.Contains("poweruptext#2                (  147,   415)  \"x2\"", screen);
			Answer(game, true);

			// Pass (powerup#1): a spare question takes this one's place.
			string question = Rows(game.Screen()).First(r => r.name == "line1#1").content;
			game.Tap("powerup#1");
			game.Do("wait 1");
			screen = game.Screen();
			Assert.NotEqual(question, Rows(screen).First(r => r.name == "line1#1").content);
			Assert.Contains("\"3/5\"", screen);
			Assert.Contains("poweruptext#1                (   45,   430)  \"x2\"", screen);
			Assert.Contains("Button_PowerupMarker_Gr.png", screen);
			Assert.Equal("2", game.Saved("numPowerUps0"));
			Assert.Equal("2", game.Saved("numPowerUps1"));
			Assert.Equal("2", game.Saved("numPowerUps2"));
		}
	}

	[Fact]
	public void APowerupTappedWithNoneOwnedOffersMoreWhenTheLevelEnds()
	{
		using (GameRun first = new GameRun())
		using (GameRun game = Resume(first, "Level", "6", "numPowerUps0", "0"))
		{
			game.Tap("mainmenubutton");
			TapLevel(game, 7);
			game.Tap("startbutton");
			game.Tap("powerup#3");
			string screen = game.Screen();
			Assert.DoesNotContain("_Fd.png", screen);
			Assert.Contains("(  249,   415)  \"x0\"", screen);
			Answer(game, false);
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
		using (GameRun game = Resume(first, "Level", "6"))
		{
			game.Tap("mainmenubutton");
			TapLevel(game, 7);
			game.Tap("startbutton");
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
				if (i < 2)
				{
					Answer(game, true);
				}
			}
			// Used again on the next question: no tutorial.
			game.Do("wait 1");
			Answer(game, true);
			game.Tap("powerup#3");
			game.Do("wait 1");
			Assert.DoesNotContain("tutorialTitle", game.Screen());
		}
	}

	// ---- rules the jobs rest on ----

	[Fact]
	public void ALevelTappedWithNoLivesOrBehindThePaywallOrLockedDoesNotStart()
	{
		// No lives, the next one half an hour away: the no-lives popup.
		DateTime now = DateTime.Now;
		int soon = now.Second + now.Minute * 60 + now.Hour * 3600 + now.DayOfYear * 86400 + 1700;
		using (GameRun first = new GameRun())
		using (GameRun game = Resume(first, "Level", "6", "numLives", "0", "TokenTime", "" + soon))
		{
			game.Tap("mainmenubutton");
			TapLevel(game, 7);
			string screen = game.Screen();
			Assert.Contains("-- screen: map", screen);
			Assert.Contains("\"You are out of lives!", screen);
		}
		// Level 21, the first paywall level: the paywall popup.
		using (GameRun first = new GameRun())
		using (GameRun game = Resume(first, "Chapter", "2"))
		{
			game.Tap("mainmenubutton");
			TapLevel(game, 21);
			string screen = game.Screen();
			Assert.Contains("-- screen: map", screen);
			Assert.Contains("\"Level Locked\"", screen);
		}
		// A level past the current one is locked.
		using (GameRun first = new GameRun())
		using (GameRun game = Resume(first, "Level", "6"))
		{
			game.Tap("mainmenubutton");
			TapLevel(game, 8);
			string screen = game.Screen();
			Assert.Contains("-- screen: map", screen);
			Assert.DoesNotContain("popupTitle", screen);
		}
	}

	[Fact]
	public void ALongAnswerIsWrappedOverTwoLines()
	{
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

			using (GameRun game = new GameRun(settings: new Dictionary<string, string> { { "UNITY_RESOURCES_PATH", resources } }))
			{
				game.Tap("mainmenubutton");
				SkipCutScene(game);
				TapLevel(game, 1);
				game.Tap("startbutton");
				List<Row> rows = Rows(game.Screen());
				for (int slot = 0; slot < 4; slot++)
				{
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
