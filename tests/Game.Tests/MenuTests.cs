using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Issue #8: the pause menu and its pages, the audio sliders, the progress pages, quests,
/// trophies, achievements and the Android back key, played on typed commands as a player would.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// A save at level 13 (chapter 2, level 3), where quests have begun, with the trophies and
	/// achievements of the levels before it already won so that no other popup comes first.
	/// </summary>
	static readonly object[] Level13 = {
		"Chapter", 1, "Level", 2,
		"DoesPlayerOwnTrophies0", 1, "DoesPlayerOwnTrophies1", 1, "DoesPlayerOwnTrophies2", 1,
		"AchievementsWon0", 1, "AchievementsWon1", 1, "AchievementsWon3", 1,
	};

	static string Title(GameRun game)
	{
		return game.Find("popupTitle").text;
	}

	/// <summary>
	/// Play from the start menu, through the first cut scene when it plays.
	/// </summary>
	static void Play(GameRun game)
	{
		game.Tap("mainmenubutton");
		game.SkipCutScene();
	}

	/// <summary>
	/// Taps the level's button on the map, starts it, answers every question right and continues
	/// from the level's end popup.
	/// </summary>
	static void BeatLevel(GameRun game, int level)
	{
		game.TapLevel(level);
		game.Tap("startbutton");
		for (int i = 0; i < 20 && !game.Screen().Contains("popupTitle"); i++)
		{
			game.Answer(true);
		}
		game.WaitFor("\"Continue\"", 5f);
		game.Tap("popupbutton");
	}

	/// <summary>
	/// Runs the game once for a new player and quits, changes its save (key, value, ... ints), and
	/// plays on from that save, on the map.
	/// </summary>
	static void FromSave(object[] changes, Action<GameRun> play)
	{
		using (GameRun first = new GameRun())
		using (GameRun game = first.Resume(changes))
		{
			Play(game);
			play(game);
		}
	}

	[Fact]
	public void ThePauseMenuOpensEachOfItsPages()
	{
		using (GameRun game = new GameRun())
		{
			Play(game);
			game.Tap("pauseButton");
			Assert.Equal("Paused", Title(game));

			string[] pages = { "popupbutton#1", "Store", "popupbutton#2", "Progress", "popupbutton#3", "Daily Rewards", "popupbutton#4", "Settings" };
			for (int i = 0; i < pages.Length; i += 2)
			{
				game.Tap(pages[i]);
				Assert.Equal(pages[i + 1], Title(game));
				game.Tap("popupbackbutton");
				Assert.Equal("Paused", Title(game));
			}

			game.Tap("popupbutton#6");
			Assert.Equal("More", Title(game));
			game.Tap("popupbutton#1");
			Assert.Equal("Credits", Title(game));
			Assert.Contains("Thank you for playing!", game.Screen());
			game.Tap("popupbackbutton", "popupbutton#2");
			Assert.Equal("Notices", Title(game));
			Assert.Equal("Version number: unknown", game.Find("popuptext2").text);

			game.Tap("popupxbutton");
			string screen = game.Screen();
			Assert.Contains("-- screen: map", screen);
			Assert.DoesNotContain("popupTitle", screen);
		}
	}

	[Fact]
	public void TheAudioSlidersSetTheVolumesWhichAreKeptAcrossARestart()
	{
		using (GameRun game = new GameRun())
		{
			Play(game);
			game.Tap("pauseButton", "popupbutton#4");
			Assert.Equal("Music Volume", game.Find("title#1").text);
			// The track is 576 units long and both volumes start at a half.
			game.Do("drag slider#1 -144", "drag slider#2 144");
			Assert.Equal(-144, game.Find("slider#1").x);
			Assert.Equal(144, game.Find("slider#2").x);
			game.Tap("popupxbutton");
			Assert.Equal("250", game.Saved("MusicVol"));
			Assert.Equal("750", game.Saved("SFXVol"));
			game.Quit();

			using (GameRun again = new GameRun(game.folder))
			{
				Play(again);
				again.Tap("pauseButton", "popupbutton#4");
				Assert.Equal(-144, again.Find("slider#1").x);
				Assert.Equal(144, again.Find("slider#2").x);
			}
		}
	}

	[Fact]
	public void TheProgressPagesShowQuestsTrophiesBothAchievementPagesAndStats()
	{
		using (GameRun game = new GameRun())
		{
			Play(game);
			game.Tap("pauseButton", "popupbutton#2");
			Assert.Equal("Progress", Title(game));

			game.Tap("popupbutton#1");
			Assert.Equal("Quests", Title(game));
			Assert.Contains("Quests begin when you reach Paris", game.Screen());

			game.Tap("popupbackbutton", "popupbutton#2");
			Assert.Equal("Trophies", Title(game));
			Assert.Contains("TrophyFrame.png", game.Screen());
			Assert.DoesNotContain("trophyMapImage", game.Screen());

			game.Tap("popupbackbutton", "popupbutton#3");
			Assert.Equal("Achievements", Title(game));
			Assert.Equal("Level Beginner (0%)", game.Find("achievementtitle#1").text);
			game.Tap("page2button");
			Assert.Equal("Halfway There (0%)", game.Find("achievementtitle#1").text);
			Assert.Equal("Page 2/2", game.Find("popuptext2").text);

			game.Tap("popupbackbutton", "popupbutton#4");
			Assert.Equal("Stats", Title(game));
			Assert.Equal("0/15", game.Find("data2").text);
			Assert.Equal("0/30", game.Find("data3").text);
		}
	}

	[Fact]
	public void TheLastQuestOfASetBeatenShowsItsPopupAndPaysTheSetReward()
	{
		FromSave(Level13.Concat(new object[] { "HasPlayerBeatenQuests0", 2, "HasPlayerBeatenQuests1", 65535, "HasPlayerBeatenQuests2", 65535 }).ToArray(), game =>
		{
			BeatLevel(game, 13);
			game.WaitFor("\"Quest complete!\"", 5f);
			Assert.Equal("65535", game.Saved("HasPlayerBeatenQuests0"));
			game.WaitFor("\"New quests are ready!\"", 15f);
			game.WaitFor("\"Continue\"", 15f);
			game.Tap("popupbutton");

			// Set 0 pays QUESTREWARDS slot 0, three lives, or three 50:50s when lives are full.
			Assert.Equal("Quest Reward", Title(game));
			Assert.Equal("3 x 50:50 power-ups", game.Find("popuptext2").text);
			Assert.Equal("6", game.Saved("numPowerUps1"));
		});
	}

	[Fact]
	public void AQuestBoxTappedSkipsThatQuest()
	{
		FromSave(Level13, game =>
		{
			game.Tap("pauseButton", "popupbutton#2", "popupbutton#1");
			Assert.Equal("Answer 10 questions in a row correctly", game.Find("quest2Label").text);
			game.Tap("quest2background");
			Assert.StartsWith("Skip this quest", game.Find("popuptext2").text);
			game.Tap("page1button");

			Assert.Equal("Quest complete!", Title(game));
			Assert.Equal("Complete!", game.Find("quest2Label2").text);
			Assert.Equal("65535", game.Saved("HasPlayerBeatenQuests1"));
			Assert.Equal("0", game.Saved("HasPlayerBeatenQuests0"));
		});
	}

	[Fact]
	public void ReachingATrophysLevelFindsItAndShowsItOnTheTrophyMap()
	{
		FromSave(new object[] { "Level", 1, "AchievementsWon0", 1 }, game =>
		{
			// The first trophy's level index is 2, reached when level 2 is beaten.
			BeatLevel(game, 2);
			game.WaitFor("\"You found a trophy!\"", 5f);
			Assert.Equal("The Bronze Quill", game.Find("popuptext2").text);
			Assert.Equal("1", game.Saved("DoesPlayerOwnTrophies0"));

			game.Tap("popupbutton");
			Assert.Equal("Trophies", Title(game));
			Assert.Equal("TrophyFragment_04.png", game.Find("trophyMapImage").text);
		});
	}

	[Fact]
	public void BeatingTheFirstLevelWinsAnAchievementThatIsShownAndReported()
	{
		using (GameRun game = new GameRun())
		{
			Play(game);
			BeatLevel(game, 1);
			game.WaitFor("\"Achievement won!\"", 5f);
			Assert.Equal("Level Beginner", game.Find("popuptext2").text);
			Assert.Equal("You completed your first level!", game.Find("popuptext3").text);
			Assert.Equal("1", game.Saved("AchievementsWon0"));

			// Signed out, nothing reaches the game service; signed in, the next map entry sends the
			// rise, and only once.
			game.Tap("popupxbutton");
			game.WaitFor("cutscenebackground", 5);
			game.SkipCutScene();
			Assert.DoesNotContain("[PlayGameServices] achievement", game.printed);
			game.Tap("googlesignin");
			for (int entry = 0; entry < 2; entry++)
			{
				game.TapLevel(2);
				game.Tap("startbutton");
				game.Do("back");
				Assert.Contains("-- screen: map", game.Screen());
				Assert.Contains("[PlayGameServices] achievement drq_ach_levelbeginning incremented by 100 steps (0 -> 100)", game.printed);
				Assert.Single(Regex.Matches(game.printed, "achievement drq_ach_levelbeginning incremented"));
			}
		}
	}

	[Fact]
	public void TheBackKeyOnTheQuizReturnsToTheMapAndOnTheMenusQuitsTheGame()
	{
		using (GameRun game = new GameRun())
		{
			Play(game);
			game.Tap("selectbutton#1", "startbutton");
			Assert.Contains("-- screen: quiz", game.Screen());
			Assert.Contains("answerbutton", game.Screen());

			game.Do("back");
			string screen = game.Screen();
			Assert.Contains("-- screen: map", screen);
			Assert.DoesNotContain("answerbutton", screen);
			Assert.Contains("selectbutton", screen);
			Assert.False(game.ended);

			// On the map back quits, with the day's play saved; the restart resumes it on the start
			// menu, where back quits too.
			game.Do("back");
			Assert.True(game.ended);
			using (GameRun again = new GameRun(game.folder))
			{
				Assert.Equal(GameRun.Today().ToString(), again.Saved("LastPlayDate"));
				Assert.Contains("-- screen: start menu", again.Screen());
				again.Do("back");
				Assert.True(again.ended);
			}
		}
	}
}
