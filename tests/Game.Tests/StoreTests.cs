/*
 * Plays the store, paywall, ads, analytics, rate prompt and notification flows from resumed saves.
 * Besides the screen dump, tests read game.printed, the running log of lines the service layers
 * write. They often note its length first, so that a later Substring sees only what followed.
 * OpenStore goes from the start menu through the pause popup into the store, and LoseLevel plays
 * one level to a loss and back to the map.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Issue #9: the store, the paywall, ads, analytics, the rate prompt and local notifications,
/// played from the start through typed commands.
/// </summary>
public class StoreTests
{
	static void OpenStore(GameRun game)
	{
		// Tap with several names taps them in order. The pause button opens the Paused popup,
		// whose first button leads to the store.
		game.Tap("mainmenubutton", "pauseButton");
		game.WaitFor("\"Paused\"");
		game.Tap("popupbutton#1");
		game.WaitFor("\"Store\"");
	}

	/// <summary>
	/// Loses the level: a wrong answer ends it, then back to the map.
	/// </summary>
	static void LoseLevel(GameRun game, int level)
	{
		game.TapLevel(level);
		game.Tap("startbutton");
		game.Answer(false);
		// After the wrong answer, the start button is tapped once more to move past the level's
		// end to the Back to Map popup.
		game.Tap("startbutton");
		game.WaitFor("\"Back to Map\"");
		game.Tap("popupbutton");
		// Events of the level (an achievement the first time) show their popups on the way.
		for (string screen = game.Screen(); screen.Contains("popupxbutton"); screen = game.Screen())
		{
			game.Tap("popupxbutton");
		}
		Assert.Contains("-- screen: map", game.Screen());
	}

	[Fact]
	public void TheStorePagesOfferTheProductsThatBillingListedAndAnUnpaidPurchaseGrantsNothing()
	{
		// Level 11 with no lives left and a Panic Pill used: every store page is open.
		using (GameRun first = new GameRun())
		using (GameRun game = first.Resume("Chapter", 1, "Level", 0, "numLives", 0, "TokenTime", GameRun.SecondsOfYear() + 1700, "numPanicPillsUsed", 1))
		{
			OpenStore(game);
			string screen = game.Screen();
			Assert.Contains("\"Power-ups\"", screen);
			Assert.Contains("\"Specials\"", screen);
			Assert.Contains("\"Lives\"", screen);

			// The second page holds Remove Ads and two Buy buttons.
			game.Tap("popupbutton#2");
			screen = game.Screen();
			Assert.Contains("\"Remove Ads\"", screen);
			Assert.Equal(2, Regex.Matches(screen, "\"Buy\"").Count);

			game.Tap("popupbackbutton", "popupbutton#1");
			screen = game.Screen();
			Assert.Contains("\"Panic Pills x 10\"", screen);
			Assert.Contains("\"Panic Pill Mega Pack x 25\"", screen);
			Assert.Contains("\"Special offer!\"", screen);
			Assert.DoesNotContain("\"Closed\"", screen);
			Assert.Equal(4, Regex.Matches(screen, "\"Buy\"").Count);
			// An unaided purchase is cancelled: the log records the cancel and the screen shows
			// the failure.
			game.Tap("popupbutton#4");
			Assert.Contains("purchase of com.example.quiz.panicpills30 cancelled", game.printed);
			Assert.Contains("\"Purchase failed. Please try again later.\"", game.Screen());

			game.Tap("popupbackbutton", "popupbackbutton", "popupbutton#3");
			screen = game.Screen();
			Assert.Contains("\"Refill Lives\"", screen);
			Assert.Equal(2, Regex.Matches(screen, "\"Buy\"").Count);
			game.Tap("popupbutton#1");
			Assert.Contains("\"Purchase failed. Please try again later.\"", game.Screen());

			// Nothing was granted: the power-up and life counts are unchanged and no purchase-made
			// event was logged.
			Assert.Equal("3", game.Saved("numPowerUps0"));
			Assert.Equal("0", game.Saved("numLives"));
			Assert.DoesNotContain("FE_PURCHASE_MADE", game.printed);
		}
	}

	[Fact]
	public void RemoveAdsBoughtTakesTheBannerDownAndStaysBoughtAfterARestart()
	{
		using (GameRun first = new GameRun())
		{
			using (GameRun game = first.Resume("Chapter", 1, "Level", 0))
			{
				OpenStore(game);
				Assert.Contains("[Flurry] BannerBottom ad shown", game.printed);
				game.Tap("popupbutton#2");
				// The next purchase is set to succeed before the Buy tap.
				game.Call("GoogleIAB", "SucceedNextPurchaseForTest");
				game.Tap("popupbutton#1");
				string screen = game.Screen();
				Assert.Contains("\"You purchased:\"", screen);
				Assert.Contains("\"Remove Ads\"", screen);
				Assert.Contains("[Flurry] ad removed from space", game.printed);
				Assert.Contains("[Flurry] event FE_REMOVEADS_PURCHASED", game.printed);
				// NoAdverts is read after Quit, which is the state the next run starts from.
				game.Quit();
				Assert.Equal("1", game.Saved("NoAdverts"));
			}
			// A new GameRun on the same folder restarts with that save. Forty seconds pass well
			// beyond the one-second banner request with no banner. The first price row is also
			// gone from the specials page.
			using (GameRun game = new GameRun(first.folder))
			{
				OpenStore(game);
				game.Do("wait 40");
				Assert.DoesNotContain("BannerBottom ad shown", game.printed);
				game.Tap("popupbutton#2");
				string screen = game.Screen();
				Assert.Contains("\"Remove Ads\"", screen);
				Assert.DoesNotContain("priceLabelText0", screen);
				Assert.Contains("priceLabelText1", screen);
			}
		}
	}

	[Fact]
	public void APaywallLevelStaysLockedWithItsCountdownUntilTheWaitHasPassed()
	{
		using (GameRun first = new GameRun())
		using (GameRun game = first.Resume("Chapter", 2, "Level", 0))
		{
			game.Tap("mainmenubutton");
			game.TapLevel(21);
			string screen = game.Screen();
			Assert.Contains("\"Level Locked\"", screen);
			// The countdown digit at timeunlock#4 must read 7 or 8.
			Assert.Matches("timeunlock#4 +\\( -190, +-40\\)  \"[78]\"", screen);
			Assert.Contains("FE_REACHED_PAYWALL1", game.printed);

			game.Tap("popupbutton");
			Assert.Contains("\"Purchase failed. Please try again later.\"", game.Screen());
			game.Tap("popupxbutton");
			game.TapLevel(21);
			Assert.Contains("\"Level Locked\"", game.Screen());

			// The wait is real time: the start time saved with the lock is moved back past it.
			int started = int.Parse(game.Saved("timeStartOfPaywall0"));
			using (GameRun later = game.Resume("timeStartOfPaywall0", started - 28801))
			{
				later.Tap("mainmenubutton");
				later.TapLevel(21);
				Assert.Contains("\"Level 21 - Sport\"", later.Screen());
				Assert.Contains("FE_PASSED_PAYWALL1_TIMER_EXPIRED", later.printed);
			}
		}
	}

	[Fact]
	public void TheBannerIsRequestedASecondAfterTheStart()
	{
		using (GameRun game = new GameRun())
		{
			Assert.DoesNotContain("BannerBottom ad shown", game.printed);
			// Do returns what its command printed. The banner line appears within the first second
			// and is not repeated over the next 65.
			Assert.Contains("[Flurry] BannerBottom ad shown in space", game.Do("wait 1"));
			Assert.DoesNotContain("BannerBottom ad shown", game.Do("wait 65"));
		}
	}

	[Fact]
	public void TheInterstitialShowsOnTheWayBackToTheMapAfterAMarkedLevelAtMostOnceAMinute()
	{
		// Level 6 (index 5) is marked in CHARTBOOSTADS.
		using (GameRun first = new GameRun())
		using (GameRun game = first.Resume("Chapter", 0, "Level", 5))
		{
			game.Tap("mainmenubutton");
			int start = game.printed.Length;
			LoseLevel(game, 6);
			Assert.Contains("[Chartboost] interstitial shown at location LevelComplete", game.printed.Substring(start));

			// start is not reset before the third loss, so that substring covers both the second
			// and the third.
			start = game.printed.Length;
			LoseLevel(game, 6);
			Assert.DoesNotContain("interstitial shown", game.printed.Substring(start));

			game.Do("wait 60");
			LoseLevel(game, 6);
			Assert.Contains("interstitial shown", game.printed.Substring(start));
		}
	}

	[Fact]
	public void MoreGamesAndTapjoyOffersOpenFromTheirButtons()
	{
		using (GameRun first = new GameRun())
		using (GameRun game = first.Resume("Chapter", 1, "Level", 0, "numLives", 0, "TokenTime", GameRun.SecondsOfYear() + 1700))
		{
			game.Tap("mainmenubutton", "pauseButton");
			Assert.Contains("\"More\\nGames\"", game.Screen());
			// The fifth button opens the more-apps page and logs its event, and the Paused popup
			// stays up.
			game.Tap("popupbutton#5");
			Assert.Contains("[Chartboost] more apps page shown", game.printed);
			Assert.Contains("[Flurry] event FE_MORE_GAMES_CLICKED", game.printed);
			Assert.Contains("\"Paused\"", game.Screen());

			// Goes through the store's first button to the lives page, whose third button is Free
			// Offers.
			game.Tap("popupbutton#1", "popupbutton#3");
			Assert.Contains("\"Free\\nOffers\"", game.Screen());
			game.Tap("popupbutton#3");
			Assert.Contains("[Tapjoy] offer wall shown", game.printed);
			Assert.Contains("\"Refill Lives\"", game.Screen());
		}
	}

	[Fact]
	public void AnalyticsEventsArePrintedAsTheyAreLoggedWithThePlayer()
	{
		using (GameRun first = new GameRun())
		using (GameRun game = first.Resume("Chapter", 1, "Level", 0))
		{
			OpenStore(game);
			// The event line must carry playerID as a word, AorB as 0 or 1, and ABTestNumber 1.
			Assert.Matches(@"\[Flurry\] event FE_STORE_MENU_CLICKED \{playerID=\w+, AorB=[01], ABTestNumber=1\}", game.printed);
			game.Tap("popupbutton#1");
			Assert.Contains("[Flurry] event FE_STORE_POWERUPS_CLICKED", game.printed);
		}
	}

	[Fact]
	public void TheRatePromptShowsOnTheMapAboveLevel10AndOkTurnsItOffForGood()
	{
		// ETCETERA_ALERT_BUTTON sets the answer the alert returns, here OK!. The prompt must stay
		// away for 590 s on the map and then appear within the next 15.
		Dictionary<string, string> ok = new Dictionary<string, string> { { "ETCETERA_ALERT_BUTTON", "OK!" } };
		using (GameRun first = new GameRun(null, ok))
		using (GameRun game = first.Resume("Chapter", 1, "Level", 1))
		{
			game.Tap("mainmenubutton");
			Assert.DoesNotContain("review prompt", game.Do("wait 590"));
			Assert.Contains("[Etcetera] review prompt \"Enjoying Quiz Quest?\"", game.Do("wait 15"));
			// Saved as off: a restart loads it and asks no more.
			Assert.Equal("1", game.Saved("NoMoreRateThisApp"));
		}
	}

	[Fact]
	public void LosingTheLastLifeSchedulesTheLivesReminder()
	{
		using (GameRun first = new GameRun())
		using (GameRun game = first.Resume("Chapter", 0, "Level", 5, "numLives", 2, "TokenTime", GameRun.SecondsOfYear() + 1700))
		{
			game.Tap("mainmenubutton");
			LoseLevel(game, 6);
			// The first loss drops lives from 2 to 1 and schedules no new-life reminder.
			Assert.Equal("1", game.Saved("numLives"));
			Assert.DoesNotContain("new life", game.printed);

			LoseLevel(game, 6);
			Assert.Equal("0", game.Saved("numLives"));
			Match lives = Regex.Match(game.printed, "\\[Etcetera\\] notification #(\\d+) \"WBWS\": You have a new life. Time to play! \\(due in \\d+ s");
			Assert.True(lives.Success, game.printed);
			// The reminders of the first loss are all cancelled; the lives reminder and the 1-, 2- and
			// 7-day reminders after it all stay pending.
			int id = int.Parse(lives.Groups[1].Value);
			// Notification id + 3 is the 604800 s reminder. The loop checks that every number
			// below id was cancelled and none from id to id + 3, so id 5 means 1–4 cancelled and
			// 5–8 pending.
			Assert.Contains("notification #" + (id + 3) + " \"WBWS\": We miss you! Come back and continue your Quiz Quest. (due in 604800 s", game.printed);
			for (int i = 1; i <= id + 3; i++)
			{
				Assert.Equal(i < id, game.printed.Contains("notification #" + i + " cancelled"));
			}
		}
	}
}
