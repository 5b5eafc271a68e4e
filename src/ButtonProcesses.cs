using UnityEngine;

using Supersonic;
using RestKit;

public class ButtonProcesses : MonoBehaviour
{
	bool shownbootupCB = false;
	public int buttonSelected;		// powerup 	==> one of the 3
	public int mapButtonSelected;

	public bool bodgePurchases;			// use for testing without contacting stores

// ------------------------------
	private static ButtonProcesses m_component = null;
	public static ButtonProcesses comp { get { return m_component; } }

	void Awake ()
	{
		m_component = this;
	}
// ------------------------------

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void answerChosen (int answerButton)
	{
		// showCorrectIncorrectStatus and passStatus block answer presses while a result or pass is
		// on screen, so a single question cannot take two answers.
		if (Example.comp.showCorrectIncorrectStatus > 0)	// when within a second or so of pressing an option button, don't allow another
			return;
		if (Example.comp.passStatus != 0)
			return;
		Example.comp.currentQuizStatus.answerChosen = answerButton;
	}

	public void MapSelectionButtonProcess (int button)		// selected a level from the map screen button
	{
		Sfx.instance.Play("selectletter");

		// With no lives left a level cannot start; the no-lives popup is queued.
		if (PlayerProgress.GetNumLives() == 0)
		{
			PopupQQ.comp.QueueAPopup (PopupQQ.popupid.NO_LIVES_POPUP);
			return;
		}

		// Map buttons are indexed relative to the first visible button, so the stored value is an
		// absolute level index.
		int newButton = Example.comp.getFirstMapButton() + button;
		mapButtonSelected = newButton;
		// Only the level at the current progress index can hit the paywall; the popup is queued
		// and processed at once, so no new game is started.
		if (mapButtonSelected == QuizQuestQuestions.comp.getLevelIndex() && Example.comp.checkPaywallStatus())
		{
			PopupQQ.comp.QueueAPopup (PopupQQ.popupid.PAYWALL);
			PopupQQ.comp.processPopup();
			
			return;
		}

		// newGameStatus 1 asks other code to set up the selected level; 2 (set by the start
		// screen) means no game is under way.
		Example.newGameStatus = Example.PLAYING_GAME;		// set off setting up a new game
    }

	public void StartMenuPlayButtonProcess ()	  // pressed the map / play button on first 'start' screen
	{
		Example.newGameStatus = Example.MAP_SELECTION;

		Sfx.instance.Play("select");

        // player has seen brokenheart screen, so can early view the lives UI now
        QuizQuestCreate.comp.Lives.button.hiddenRecursive = false;
		QuizQuestQuestions.comp.UpDateTimeText();
		QuizQuestQuestions.comp.UpDateNumLivesText();
	}

	public void processXButtonPress ()				// process the close button for various popups
	{
		Sfx.instance.Play ("xbutton");

		// rule - x button = go back to CURRENT top level popup, go to top level if not in middle of child menu => x button always returns to the top level menu
		// ignore back button of any child menus

		if (PopupQQ.comp.returnToQuizIntroFlag)		// special case to handle returning to quiz screen from a search options screen
		{
			PopupQQ.comp.popupMenuArrayIndex = 0;
			PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.QUIZ_INTRO_POPUP;
			PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
			return;
		}

		switch (PopupQQ.comp.popupID)
		{
		   case PopupQQ.popupid.QUIZ_INTRO_POPUP:
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.DISMISS_POPUP;
				Example.comp.currentQuizStatus.status = Example.QuizStatus.RETURN_TO_SELECT;		// intro again
				Example.comp.levelUpFlag = Example.comp.chapterUpFlag = false;
				PopupQQ.comp.holdFadeFlag = true;
				break;
			   
		   // main settings menu and child menus - LIVES and bootup_cb ignored all the time
		   case PopupQQ.popupid.MAIN_GAME_PAUSE:
		   case PopupQQ.popupid.SETTINGS_MENU:
		   case PopupQQ.popupid.SETTINGS_AUDIO:
		   case PopupQQ.popupid.SETTINGS_CREDITS:
		   case PopupQQ.popupid.SETTINGS_NOTICES:
		   case PopupQQ.popupid.GIVE_DAILY_REWARDS:
		   case PopupQQ.popupid.DAILY_REWARDS:
		   case PopupQQ.popupid.PROFILE_MENU:
		   case PopupQQ.popupid.QUESTS_MENU:
		   case PopupQQ.popupid.QUEST_BEATEN:
		   case PopupQQ.popupid.PROFILE_TROPHIES:
		   case PopupQQ.popupid.SHOW_TROPHY:
		   case PopupQQ.popupid.BUY_TROPHY:
		   case PopupQQ.popupid.PROFILE_ACHIEVEMENTS:
		   case PopupQQ.popupid.PROFILE_STATS:
		   case PopupQQ.popupid.STORE_MENU:
		   case PopupQQ.popupid.STORE_SPECIALS:
		   case PopupQQ.popupid.PURCHASE_SPECIALS_SUCCESS:
		   case PopupQQ.popupid.PURCHASE_RESTORE_SUCCESS:
		   case PopupQQ.popupid.PURCHASE_RESTORE_FAIL:
		   case PopupQQ.popupid.SHOWING_CHARTBOOST:

		   case PopupQQ.popupid.POWERUP_INFO:
		   case PopupQQ.popupid.STORE_POWERUPS:
		   case PopupQQ.popupid.PURCHASE_POWERUPS_SUCCESS:

		   case PopupQQ.popupid.ACHIEVEMENT_COMPLETEXLEVELS:
		   case PopupQQ.popupid.TROPHY_FOUND:

		   case PopupQQ.popupid.QUIZ_POWERUP_PURCHASE:
		   case PopupQQ.popupid.PROMOTE_FACEBOOK:
				if (PopupQQ.comp.popupID == PopupQQ.popupid.SETTINGS_AUDIO)														// Save any volume changes
					PlayerProgress.SetMusicAndSfxVolume();
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.DISMISS_POPUP;
				break;

			// Closing the pay-to-continue offer does not return to play; it goes to the
			// broken-heart screen as the only entry on the stack.
			case PopupQQ.popupid.QUIZ_PAY_TO_CONTINUE_CHALLENGE_POPUP:
				PopupQQ.comp.popupMenuArrayIndex = 0;
				PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.QUIZ_BROKENHEART_POPUP;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				break;

			case PopupQQ.popupid.PURCHASE_FAIL:
			case PopupQQ.popupid.PURCHASE_CANCELLED:
			case PopupQQ.popupid.NO_LIVES_POPUP:
			case PopupQQ.popupid.STORE_LIVES:
			case PopupQQ.popupid.PRE_STORE_LIVES:
			case PopupQQ.popupid.PURCHASE_LIVES_SUCCESS:

			case PopupQQ.popupid.PAYWALL:

			// With gameStatus 1 these store and lives popups return to the bottom of the stack
			// instead of closing.
			if (Example.gameStatus == Example.PLAYING_GAME)
			    {
				    PopupQQ.comp.popupMenuArrayIndex = 0;
					// Here popupID is set from the stack rather than the stack from a fixed id, so
					// the existing first entry is reused.
					PopupQQ.comp.popupID = PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex];
					PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
			    }
			else
			    {
					if (PopupQQ.comp.popupID == PopupQQ.popupid.SETTINGS_AUDIO)														// Save any volume changes
						PlayerProgress.SetMusicAndSfxVolume();
					PopupQQ.comp.popupStatus = PopupQQ.popupstatus.DISMISS_POPUP;
				}
				break;
		}
	}

    /// <summary>
    /// Shows one bowtie per available pass (0 to 3, as capped in processStartButton) and switches
    /// used ones to texture 1, filling from the highest visible slot downwards.
    /// </summary>
    public void setPowerUpBowtieMarkers ()
    {
		// Everything is first shown with texture 0 so markers from a previous quiz or pass count
		// do not remain.
		for (int i = 0; i < 3; i++)
		{
			QuizQuestCreate.comp.bowtiePic[i].hidden = false;
			QuizQuestCreate.comp.bowtiePic[i].textureIndex = 0;
		}

		if ( Example.comp.numPassesAvailable == 0 )
		{
			for (int i = 0; i < 3; i++)
				QuizQuestCreate.comp.bowtiePic[i].hidden = true;
		}

		if ( Example.comp.numPassesAvailable == 1 )
		{
			QuizQuestCreate.comp.bowtiePic[1].hidden = true;
			QuizQuestCreate.comp.bowtiePic[2].hidden = true;
			if ( Example.comp.numPassesUsed >= 1 )	
				QuizQuestCreate.comp.bowtiePic[0].textureIndex = 1;
		}

		if ( Example.comp.numPassesAvailable == 2 )
		{
			QuizQuestCreate.comp.bowtiePic[2].hidden = true;
			if ( Example.comp.numPassesUsed >= 1 )
				QuizQuestCreate.comp.bowtiePic[1].textureIndex = 1;
			if ( Example.comp.numPassesUsed >= 2 )
				QuizQuestCreate.comp.bowtiePic[0].textureIndex = 1;
		}

		// With 3 passes, for example, 1 used marks slot 2, 2 used marks slots 2 and 1, and 3 used
		// marks all three.
		if ( Example.comp.numPassesAvailable == 3 )
		{
			if ( Example.comp.numPassesUsed >= 1 )
				QuizQuestCreate.comp.bowtiePic[2].textureIndex = 1;
			if ( Example.comp.numPassesUsed >= 2 )
				QuizQuestCreate.comp.bowtiePic[1].textureIndex = 1;
			if ( Example.comp.numPassesUsed >= 3 )
				QuizQuestCreate.comp.bowtiePic[0].textureIndex = 1;
		}
    }

	 /// <summary>
	 /// Back pops one level of the menu stack; the first menu, at index 0, is never popped.
	 /// </summary>
	 public void processBackButtonPress()
	{
		if (PopupQQ.comp.popupMenuArrayIndex < 1)			// don't go back past the first menu
			return;
		
		Sfx.instance.Play("backbutton");

		// Volume is saved before leaving the audio page, since that page has no separate save
		// button.
		if (PopupQQ.comp.popupID == PopupQQ.popupid.SETTINGS_AUDIO)														// Save any volume changes
			PlayerProgress.SetMusicAndSfxVolume();
			
		PopupQQ.comp.popupMenuArrayIndex--;
		// The back button is hidden when the first menu is reached, since there is nothing further
		// to return to.
		if (PopupQQ.comp.popupMenuArrayIndex < 1)
			PopupQQ.comp.backButton.hiddenRecursive = true;
		
		PopupQQ.comp.popupID = PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex];
		PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
	}

	/// <summary>
	/// playSelect stays 1 in this method, so every press plays the select sound.
	/// </summary>
	public void processStartButton()
	{
		int playSelect = 1;
		
		switch (PopupQQ.comp.popupID)
		{

			case PopupQQ.popupid.QUIZ_INTRO_POPUP :
				PopupQQ.comp.holdFadeFlag = false;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.DISMISS_POPUP;
				Example.comp.currentQuizStatus.status = Example.QuizStatus.ANSWERING_QUESTION;
				// Passes come from the owned count of power-up 2 but are capped at 3 per quiz, the
				// number of bowtie markers.
				Example.comp.numPassesAvailable = PlayerProgress.GetNumPowerups(2);
				if (Example.comp.numPassesAvailable > 3)
					Example.comp.numPassesAvailable = 3;

				Example.comp.numPassesUsed = 0;
				// The pass button may have been locked after the last pass of the previous quiz,
				// so it is unlocked when a new quiz starts.
				QuizQuestCreate.comp.powerup[2].button.lockedRecursive = false;

				setPowerUpBowtieMarkers();
				break;

			case PopupQQ.popupid.QUIZ_END_POPUP :
			    // While answers are being reviewed on the end popup, start does nothing.
			    if (PopupQQ.comp.displayingAnswersFlag)
				{
					break;
				}

                // Continuing needs the store product list; until it arrives the press falls
                // through to the broken-heart screen, after starting a product request if none is
                // pending or the last one failed.
                if (PopupQQ.comp.allowContinueChallengeFlag)		// go to continue challenge options
				{
					if (!Example.comp.doWeHaveOurProducts())											// first check for state of product request
					{
						if (Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_KICK_FAIL ||
							Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_FAIL)
						{
							Example.comp.doRequestProducts();			// try to request Products
						}
						// else still waiting to find out about products
					}
					else																				// have Products, proceed
					{
						PopupQQ.comp.popupMenuArrayIndex = 0;
						PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.QUIZ_PAY_TO_CONTINUE_CHALLENGE_POPUP;
						PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
						// This break leaves the whole switch, so the broken-heart fallback below
						// runs only without products or without the option to continue.
						break;
					}
				}
			    // else no possibility of 'add another 3 lives, _or_ pay_to_continue_challenge', go straight to heart broken screen
				PopupQQ.comp.popupMenuArrayIndex = 0;
				PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.QUIZ_BROKENHEART_POPUP;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				break;

			case PopupQQ.popupid.QUIZ_PAY_TO_CONTINUE_CHALLENGE_POPUP :			// start repeat purchase
				purchasingRepeat();
				break;

			case PopupQQ.popupid.QUIZ_BROKENHEART_POPUP :						// start over level 
            if (PlayerProgress.GetNumLives() == 0)
            {
				// The stack is built as broken-heart then no-lives, with the index on 1, so Back
				// from no-lives returns to the broken-heart screen.
				PopupQQ.comp.popupMenuArrayIndex = 1;
				PopupQQ.popupMenuArray [0] = PopupQQ.popupid.QUIZ_BROKENHEART_POPUP;
				PopupQQ.popupMenuArray [1] = PopupQQ.popupid.NO_LIVES_POPUP;

				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				PopupQQ.comp.popupID = PopupQQ.popupid.NO_LIVES_POPUP;		// skip the first popup
				PopupQQ.comp.shownBrokenHeartScreen = true;					// need this to retain tens level
            }
            else
            {
				PopupQQ.comp.popupMenuArrayIndex = 0;
				PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.QUIZ_INTRO_POPUP;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;

				// A restart with lives left resets the question progress and timer and returns to
				// the intro; continuingQuestions is cleared so the level starts from the
				// beginning.
				QuizQuestQuestions.comp.setQuestionStatus (true);
				QuizQuestQuestions.comp.setQuestionNumberStringForInfo();
				Example.comp.timeDelta = 0;

				Example.comp.currentQuizStatus.continuingQuestions = false;
            }
				break;
		}
		
		if (playSelect == 1)				// no sounds on 'deadened' presses
			Sfx.instance.Play ("select");
	}
	
	public void processPopupButtonPress0 ()				// top controll button 1
	{
		int playSelect = 1;
		
		switch (PopupQQ.comp.popupID)
		{
			// ---------------------game_pause menu
			case PopupQQ.popupid.MAIN_GAME_PAUSE :
				// Forward navigation pushes onto the menu stack: the index goes up and the new
				// entry is written there, so Back can pop it.
				PopupQQ.comp.popupMenuArrayIndex++;
				PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.STORE_MENU;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;

				break;
			
			// ---------------------settings menu
			case PopupQQ.popupid.SETTINGS_MENU :
				PopupQQ.comp.popupMenuArrayIndex++;
				PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.SETTINGS_CREDITS;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				break;
			
			// ---------------------profile menu
			case PopupQQ.popupid.PROFILE_MENU :
				PopupQQ.comp.popupMenuArrayIndex++;
				PopupQQ.popupMenuArray [ PopupQQ.comp.popupMenuArrayIndex ] = PopupQQ.popupid.QUESTS_MENU;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				break;

			// ---------------------quest beaten menu
			case PopupQQ.popupid.QUEST_BEATEN :
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.DISMISS_POPUP;
                // Only a beaten quest group adds the reward screen; otherwise the popup just
                // closes, since DISMISS_POPUP set above is overwritten only in this case.
                if (PopupQQ.comp.gBeatenGroup)
                {
				    PopupQQ.comp.popupMenuArrayIndex++;
				    PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.SHOW_QUEST_REWARD;
				    PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
                }
			break;

			// ---------------------show quest reward menu
			case PopupQQ.popupid.SHOW_QUEST_REWARD :
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.DISMISS_POPUP;
				// playSelect 2 plays the close sound instead of the select sound.
				playSelect = 2;
			break;

			// ---------------------store pick menu
			case PopupQQ.popupid.STORE_MENU:
			{
				PopupQQ.comp.popupMenuArrayIndex++;
				PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.STORE_POWERUPS;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_STORE_POWERUPS_CLICKED);
				break;
			}

			// ---------------------store specials options
			case PopupQQ.popupid.STORE_SPECIALS:
			{
				purchasingSpecials (0);
				break;
			}

			// ---------------------END POPUP - start FULL challege
			case PopupQQ.popupid.QUIZ_END_POPUP:			// start the entire challenge again
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.DISMISS_POPUP;
				Example.comp.currentQuizStatus.status = Example.QuizStatus.RETURN_TO_SELECT;			// return to question 1 an intro
			break;

			// ---------------------no lives menu
			case PopupQQ.popupid.NO_LIVES_POPUP:
			{
				// Lives top out at MaxRegenTokens plus IncRegenTokens when that upgrade is owned;
				// a player already at the top closes the popup instead of opening the lives store.
				int regenTokens = Supersonic.ConfigHandler.GetInt ("MaxRegenTokens");
				
				if (PlayerProgress.GetIncMaxRegen() == 1)
					regenTokens += Supersonic.ConfigHandler.GetInt ("IncRegenTokens");
					
				if (PlayerProgress.GetNumLives() == regenTokens)
				{
					PopupQQ.comp.popupStatus = PopupQQ.popupstatus.DISMISS_POPUP;
				}
				else
				{
					PopupQQ.comp.popupMenuArrayIndex++;
					PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.STORE_LIVES;
					PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				}
				break;
			}

			// ---------------------store lives option
			case PopupQQ.popupid.STORE_LIVES:
			{
				purchasingLives (0);
				break;
			}
			
			// ---------------------powerup intro menu - 1st
			case PopupQQ.popupid.QUIZ_POWERUP_INTRO1_POPUP:
			{
				PopupQQ.comp.popupMenuArrayIndex++;
				PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.QUIZ_INTRO_POPUP;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				break;
			}

			// ---------------------powerup info menu
			case PopupQQ.popupid.POWERUP_INFO:
			{
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.DISMISS_POPUP;
				break;
			}

			// ---------------------powerup info menu(2)
			case PopupQQ.popupid.POWERUP_INFO2:
			{
				// Works like the Back button: pops one stack level and hides Back on reaching the
				// first menu.
				PopupQQ.comp.popupMenuArrayIndex--;
				if (PopupQQ.comp.popupMenuArrayIndex < 1)
					PopupQQ.comp.backButton.hiddenRecursive = true;
				
				PopupQQ.comp.popupID = PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex];
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				break;
			}

			// ---------------------store Powerups option
			case PopupQQ.popupid.STORE_POWERUPS:
			{
				purchasingPowerups (0);
				break;
			}

			// ---------------------store REPEAT option
			case PopupQQ.popupid.STORE_REPEAT_QUESTIONS:
			{
				purchasingRepeat ();
				break;
			}
			
			// ---------------------store NEXT LEVEL option
			case PopupQQ.popupid.PAYWALL:
			{
				purchasingNextLevel ();
				break;
			}
			
			// achievment won for three levels
			case PopupQQ.popupid.ACHIEVEMENT_COMPLETEXLEVELS:
			  {
                  // Back is disabled so the player leaves the achievements page through the
                  // popup's own controls.
                  PopupQQ.comp.disableBackButton = true;
				  PopupQQ.comp.popupMenuArrayIndex++;
				  PopupQQ.popupMenuArray [ PopupQQ.comp.popupMenuArrayIndex ] = PopupQQ.popupid.PROFILE_ACHIEVEMENTS;
				  PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				  break;
			  }

			// trophy found for three levels
			case PopupQQ.popupid.TROPHY_FOUND:
			{
				PopupQQ.comp.popupMenuArrayIndex++;
				PopupQQ.popupMenuArray [ PopupQQ.comp.popupMenuArrayIndex ] = PopupQQ.popupid.PROFILE_TROPHIES;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				break;
			}

			case PopupQQ.popupid.QUIZ_POWERUP_PURCHASE:			// go back to game
			{
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.DISMISS_POPUP;
				break;
			}

            case PopupQQ.popupid.QUIZ_END_TUTORIAL1:
            case PopupQQ.popupid.QUIZ_END_TUTORIAL2:
            case PopupQQ.popupid.QUIZ_END_TUTORIAL3:             // go to last bit of info
                {
					PopupQQ.comp.popupMenuArrayIndex++;
					PopupQQ.popupMenuArray [ PopupQQ.comp.popupMenuArrayIndex ] = PopupQQ.popupid.QUIZ_END_TUTORIAL4;
					PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
					break;
                }

            case PopupQQ.popupid.QUIZ_END_TUTORIAL4:            // end of challenge
                {
					PopupQQ.comp.popupStatus = PopupQQ.popupstatus.DISMISS_POPUP;
					Example.comp.currentQuizStatus.status = Example.QuizStatus.RETURN_TO_SELECT;			// return to question 1 an intro
					break;
                }

            case PopupQQ.popupid.QUIZ_BROKENHEART_POPUP:            // end of challenge -> quest1 screen
                {
                    PopupQQ.comp.popupStatus = PopupQQ.popupstatus.DISMISS_POPUP;
					Example.comp.currentQuizStatus.status = Example.QuizStatus.RETURN_TO_SELECT;			// return to question 1 an intro
					break;
                }
		}
		
		if (playSelect == 1)				// no sounds on 'deadened' presses
			Sfx.instance.Play ("select");
		if (playSelect == 2)				// no sounds on 'deadened' presses
			Sfx.instance.Play ("xbutton");
	}
	
	public void processPopupButtonPress1 ()				// top controll button 2
	{
		int playSelect = 1;
		
		switch (PopupQQ.comp.popupID)
		{
			// ---------------------game_pause menu
			case PopupQQ.popupid.MAIN_GAME_PAUSE :
				PopupQQ.comp.backButton.hidden = false;
				PopupQQ.comp.popupMenuArrayIndex++;
				PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.PROFILE_MENU;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				break;
			
			// ---------------------settings menu
			case PopupQQ.popupid.SETTINGS_MENU :
				PopupQQ.comp.popupMenuArrayIndex++;
				PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.SETTINGS_NOTICES;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				break;
											
			// ---------------------profile menu
			case PopupQQ.popupid.PROFILE_MENU :
				PopupQQ.comp.popupMenuArrayIndex++;
				PopupQQ.popupMenuArray [ PopupQQ.comp.popupMenuArrayIndex ] = PopupQQ.popupid.PROFILE_TROPHIES;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				break;

			// ---------------------buy trophu menu
			case PopupQQ.popupid.BUY_TROPHY :
				// Pops back to the trophy list and records a trophy event for quest progress.
				PopupQQ.comp.popupMenuArrayIndex--;
				if (PopupQQ.comp.popupMenuArrayIndex < 1)
					PopupQQ.comp.backButton.hiddenRecursive = true;

				PopupQQ.comp.popupID = PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex];
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				Quests.comp.EventHappened (Quests.questType.FINDXTROPHIES);
				break;

			// ---------------------store pick menu
			case PopupQQ.popupid.STORE_MENU:
			{
				PopupQQ.comp.popupMenuArrayIndex++;
				PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.STORE_SPECIALS;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				break;
			}

			// ---------------------store specials option
			case PopupQQ.popupid.STORE_SPECIALS:
			{
				purchasingSpecials (1);
				break;
			}

			// ---------------------store lives option
			case PopupQQ.popupid.STORE_LIVES:
			{
				purchasingLives (1);
				break;
			}
			
			// ---------------------powerup intro menu - 1st
			case PopupQQ.popupid.QUIZ_POWERUP_INTRO1_POPUP:
			{
				PopupQQ.comp.popupMenuArrayIndex++;
				PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.POWERUP_INFO;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				break;
			}

			// ---------------------powerup info menu
			case PopupQQ.popupid.POWERUP_INFO:
			case PopupQQ.popupid.POWERUP_INFO2:
			{
				PopupQQ.comp.popupMenuArrayIndex += 1;
				PopupQQ.popupMenuArray [ PopupQQ.comp.popupMenuArrayIndex ] = PopupQQ.popupid.STORE_POWERUPS;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				break;
			}

			// ---------------------store Powerups option
			case PopupQQ.popupid.STORE_POWERUPS:
			{
				purchasingPowerups (1);
				break;
			}

			// ---------------------END POPUP - start FULL challege
			case PopupQQ.popupid.QUIZ_END_POPUP:
			{
				PopupQQ.comp.popupMenuArrayIndex++;
				PopupQQ.popupMenuArray [ PopupQQ.comp.popupMenuArrayIndex ] = PopupQQ.popupid.STORE_REPEAT_QUESTIONS;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				break;
			}

			// ---------------------purchase of 'repeat challenge' successful menu
			case PopupQQ.popupid.PURCHASE_REPEAT_SUCCESS :
				// After buying a repeat, play resumes at the current question: no answer is
				// selected, the timer is reset from level data, and oldIndex keeps where play
				// continued from.
				Example.comp.currentQuizStatus.answerChosen = -1;
				Example.comp.currentQuizStatus.status = Example.QuizStatus.ANSWERING_QUESTION;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.DISMISS_POPUP;
				Example.comp.timeDelta = 0;
				PopupQQ.comp.holdFadeFlag = false;
				
				int levelDB_index = QuizQuestQuestions.comp.getLevelIndex();
				
				// A level time of 0 means the level uses a per-question timer.
				if (QuizQuestLeveldata.comp.levelData[levelDB_index].time == 0)
						Example.comp.currentQuizStatus.time = QuizQuestLeveldata.comp.levelData[levelDB_index].timePerQuestion;
				else
						Example.comp.currentQuizStatus.time = QuizQuestLeveldata.comp.levelData[levelDB_index].time;
						
				Example.comp.currentQuizStatus.continuingQuestions = true;
				Example.comp.currentQuizStatus.oldIndex = Example.comp.currentQuizStatus.index;
				break;

			case PopupQQ.popupid.PURCHASE_PAYWALL_SUCCESS :
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.DISMISS_POPUP;
				break;


			case PopupQQ.popupid.QUIZ_POWERUP_PURCHASE:			// buy more powerups
			{
				PopupQQ.comp.popupMenuArrayIndex += 1;
				PopupQQ.popupMenuArray [ PopupQQ.comp.popupMenuArrayIndex ] = PopupQQ.popupid.STORE_POWERUPS;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				break;
			}
		}
		
		if (playSelect == 1)				// no sounds on 'deadened' presses
			Sfx.instance.Play ("select");
		if (playSelect == 2)				// no sounds on 'deadened' presses
			Sfx.instance.Play ("xbutton");
	}

	public void processPopupButtonPress2 ()				// top controll button 3
	{
		int playSelect = 1;
		
		switch (PopupQQ.comp.popupID)
		{
			
			// ---------------------game_pause menu
			case PopupQQ.popupid.MAIN_GAME_PAUSE :
				PopupQQ.comp.backButton.hidden = false;
				PopupQQ.comp.popupMenuArrayIndex++;
				PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.DAILY_REWARDS;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				break;
			
			// ---------------------profile menu
			case PopupQQ.popupid.PROFILE_MENU :
				PopupQQ.comp.popupMenuArrayIndex++;
				PopupQQ.popupMenuArray [ PopupQQ.comp.popupMenuArrayIndex ] = PopupQQ.popupid.PROFILE_ACHIEVEMENTS;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				break;

			// ---------------------store pick menu
			case PopupQQ.popupid.STORE_MENU:
			{
				PopupQQ.comp.popupMenuArrayIndex++;
				PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.STORE_LIVES;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				break;
			}

			// === RESTORE PURCHASE ==========================================
			case PopupQQ.popupid.STORE_SPECIALS:
			{
				// Restore returns whether the request started; failure shows the restore-fail page
				// right away, otherwise a processing page waits for OnRestoreCompleted.
				Example.comp.requestRestoreOK = IAPManager.system.Restore(Example.comp.OnRestoreCompleted);
				if (!Example.comp.requestRestoreOK)
				{
					PopupQQ.comp.popupMenuArrayIndex++;
					PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.PURCHASE_RESTORE_FAIL;
					PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				}
				else
				{
					PopupQQ.comp.popupMenuArrayIndex++;
					PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.PURCHASE_RESTORE_PROCESSING;
					PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
					// The flag is cleared once the processing page is queued, so later reads
					// reflect the completion callback and not this request.
					Example.comp.requestRestoreOK = false;
				}
				break;
			}
			
			// ---------------------powerup intro menu - 1st
			case PopupQQ.popupid.QUIZ_POWERUP_INTRO1_POPUP:
			{
				PopupQQ.comp.popupMenuArrayIndex++;
				PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.POWERUP_INFO;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				break;
			}
			
			// ---------------------store Powerups option
			case PopupQQ.popupid.STORE_POWERUPS:
			{
				purchasingPowerups (2);
				break;
			}

			// ---------------------END POPUP - start NEXT level
			case PopupQQ.popupid.QUIZ_END_POPUP:
			{
				PopupQQ.comp.popupMenuArrayIndex++;
				PopupQQ.popupMenuArray [ PopupQQ.comp.popupMenuArrayIndex ] = PopupQQ.popupid.STORE_NEXT_LEVEL;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				break;
			}

		}
		
		if (playSelect == 1)				// no sounds on 'deadened' presses
			Sfx.instance.Play ("select");
		if (playSelect == 2)				// no sounds on 'deadened' presses
			Sfx.instance.Play ("xbutton");
	}

	public void processPopupButtonPress3 ()				// top controll button 4
	{
		int playSelect = 1;
		
		switch (PopupQQ.comp.popupID)
		{
			// ---------------------game_pause menu
			case PopupQQ.popupid.MAIN_GAME_PAUSE :
				PopupQQ.comp.backButton.hidden = false;
				PopupQQ.comp.popupMenuArrayIndex++;
				PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.SETTINGS_AUDIO;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				break;
			
			// ---------------------profile menu
			case PopupQQ.popupid.PROFILE_MENU :
				PopupQQ.comp.popupMenuArrayIndex++;
				PopupQQ.popupMenuArray [ PopupQQ.comp.popupMenuArrayIndex ] = PopupQQ.popupid.PROFILE_STATS;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				break;

			// ---------------------store Powerups option
			case PopupQQ.popupid.STORE_POWERUPS:
			{
				purchasingPowerups (3);
				break;
			}

			// ---------------------powerup intro menu - 1st
			case PopupQQ.popupid.QUIZ_POWERUP_INTRO1_POPUP:
			{
				PopupQQ.comp.popupMenuArrayIndex++;
				PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.POWERUP_INFO;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				break;
			}
			
		}
		
		if (playSelect == 1)				// no sounds on 'deadened' presses
			Sfx.instance.Play ("select");
		if (playSelect == 2)				// no sounds on 'deadened' presses
			Sfx.instance.Play ("xbutton");
	}
	
	public void processPopupButtonPress4 ()				// top controll button 5
	{
		int playSelect = 1;
		
		switch (PopupQQ.comp.popupID)
		{
			// ---------------------powerup intro menu - 1st
			case PopupQQ.popupid.QUIZ_POWERUP_INTRO1_POPUP:
			{
				PopupQQ.comp.popupMenuArrayIndex++;
				PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.POWERUP_INFO;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				break;
			}
		}
		
		if (playSelect == 1)				// no sounds on 'deadened' presses
			Sfx.instance.Play ("select");
		if (playSelect == 2)				// no sounds on 'deadened' presses
			Sfx.instance.Play ("xbutton");
	}
	public void processPopupButtonPress5 ()				// top controll button 6
	{
		int playSelect = 1;
		
		switch (PopupQQ.comp.popupID)
		{
			// ---------------------game_pause menu
			case PopupQQ.popupid.MAIN_GAME_PAUSE :
				PopupQQ.comp.popupMenuArrayIndex++;
				PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.SETTINGS_MENU;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;

				// Opening settings from the pause menu also calls Example.reset.
				Example.comp.reset();

				break;
		}
		
		if (playSelect == 1)				// no sounds on 'deadened' presses
			Sfx.instance.Play ("select");
		if (playSelect == 2)				// no sounds on 'deadened' presses
			Sfx.instance.Play ("xbutton");
	}

	public void processPopupButtonPress6 ()				// top controll button 7
	{
		int playSelect = 1;
		
		switch (PopupQQ.comp.popupID)
		{
			// ---------------------game_pause menu
			case PopupQQ.popupid.MAIN_GAME_PAUSE :
				PopupQQ.comp.popupMenuArrayIndex++;
				PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.MORE_GAMES;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				
				// only Amazon builds
				if (AndroidUtils.isAmazonBuild)
					AndroidQuit.morePressed = true;
				
				break;
				
			case PopupQQ.popupid.STORE_LIVES:
				TJManager.system.ShowOffers();
				break;
		}
		
		if (playSelect == 1)				// no sounds on 'deadened' presses
			Sfx.instance.Play("select");
		if (playSelect == 2)				// no sounds on 'deadened' presses
			Sfx.instance.Play("xbutton");
	}
		// Facebook login pressed.
	public void processPopupButtonPress7 ()				// top controll button 8
	{
		int playSelect = 1;
		
		if (playSelect == 1)				// no sounds on 'deadened' presses
			Sfx.instance.Play("select");
		if (playSelect == 2)				// no sounds on 'deadened' presses
			Sfx.instance.Play("xbutton");
	}

	public void processQuest1ButtonPress()
	{
		// Premium players cannot pick a quest to skip; the press is ignored.
		if (PlayerProgress.GetPremium() == 1)
			return;

		PopupQQ.comp.quest2background.hiddenRecursive = true;
		PopupQQ.comp.quest3background.hiddenRecursive = true;
		PopupQQ.comp.quest1background.disabled = true;
		qbutoff(0);
	}

	public void processQuest2ButtonPress()
	{
		if (PlayerProgress.GetPremium() == 1)
			return;

		PopupQQ.comp.quest1background.hiddenRecursive = true;
		PopupQQ.comp.quest3background.hiddenRecursive = true;
		PopupQQ.comp.quest2background.disabled = true;
		qbutoff(1);
	}
	
	public void processQuest3ButtonPress()
	{
		if (PlayerProgress.GetPremium() == 1)
			return;

   		PopupQQ.comp.quest1background.hiddenRecursive = true;
   		PopupQQ.comp.quest2background.hiddenRecursive = true;
   		PopupQQ.comp.quest3background.disabled = true;
   		qbutoff(2);
	}

	/// <summary>
	/// Records which of the three quests in the current group is selected and shows the page
	/// buttons and text used to confirm or cancel.
	/// </summary>
	private void qbutoff(int num)
	{
		PopupQQ.questtoskip = num;
		PopupQQ.comp.page1Button.hiddenRecursive = false;
		PopupQQ.comp.page2Button.hiddenRecursive = false;
		PopupQQ.comp.popuptext2.hiddenRecursive = false;
		PopupQQ.popupButton[0].hiddenRecursive = true;
	}

	public void processpage1ButtonPressed()
	{
		if (PopupQQ.comp.popupID == PopupQQ.popupid.PROFILE_ACHIEVEMENTS)
		{
			PopupQQ.comp.popuptext2.text = Supersonic.TextHandler.GetString("pageMess") + " 1/2";
			PopupQQ.comp.page1Button.hiddenRecursive = true;
			PopupQQ.comp.page2Button.hiddenRecursive = false;
		// Achievements are shown five per page: page 1 shows 0..4 and hides 5..9; the page-2
		// handler does the reverse.
		for (int i = 0; i < 5; i++)
			PopupQQ.comp.achievements[i].trophyPic.hiddenRecursive = false;
		
		for (int i = 5; i < 10; i++)
			PopupQQ.comp.achievements[i].trophyPic.hiddenRecursive = true;
		}
		if (PopupQQ.comp.popupID == PopupQQ.popupid.QUESTS_MENU || PopupQQ.comp.popupID == PopupQQ.popupid.QUEST_BEATEN)
		{
			PopupQQ.comp.quest1background.hiddenRecursive = false;
			PopupQQ.comp.quest2background.hiddenRecursive = false;
			PopupQQ.comp.quest3background.hiddenRecursive = false;
			PopupQQ.comp.quest1background.disabled = false;
			PopupQQ.comp.quest2background.disabled = false;
			PopupQQ.comp.quest3background.disabled = false;
			PopupQQ.comp.page1Button.hiddenRecursive = true;
			PopupQQ.comp.page2Button.hiddenRecursive = true;
			PopupQQ.comp.popuptext2.hiddenRecursive = true;

			// 19 is the value findFirstNonCompleteQuestGroup returns when it finds no group; then
			// nothing is marked.
			int foundComplete = Quests.comp.findFirstNonCompleteQuestGroup();
			if (foundComplete != 19)
			{
				// Quests are stored three per group, so the flat index is group * 3 + slot; e.g.
				// group 2, slot 1 gives 7.
				int isTrophyWon = PlayerProgress.GetHasPlayerBeatenQuests (foundComplete * 3 + PopupQQ.questtoskip);

				// 65535 is compared against directly; any other value marks the chosen quest as
				// beaten without the usual popup.
				if (isTrophyWon != 65535)
				{
					Quests.comp.SetQuestBeatenNoNewPopup (foundComplete * 3 + PopupQQ.questtoskip);
					
					Music.instance.playFanfare("fanfare4", 5.0f, 2);			// played 4TH time - 1, 2, 3 for three final button press reward screens
					
					PopupQQ.comp.popupID = PopupQQ.popupid.QUEST_BEATEN;
					// The quest-beaten page is set up in place rather than pushed on the stack,
					// with Back hidden and the popup timer reset.
					PopupQQ.comp.popupStatus = PopupQQ.popupstatus.WAITING_FOR_INPUT;						// wait for input
					PopupQQ2.comp.setupQuestBeaten();

                    PopupQQ.comp.backButton.hiddenRecursive = true;
					PopupQQ.comp.popupTimer = 0;

				}
			}
		}
	}

	public void processpage2ButtonPressed()
	{
		if (PopupQQ.comp.popupID == PopupQQ.popupid.PROFILE_ACHIEVEMENTS)
		{
			PopupQQ.comp.popuptext2.text = Supersonic.TextHandler.GetString("pageMess") + " 2/2";
			PopupQQ.comp.page1Button.hiddenRecursive = false;
			PopupQQ.comp.page2Button.hiddenRecursive = true;
			for (int i = 0; i < 5; i++)
				PopupQQ.comp.achievements[i].trophyPic.hiddenRecursive = true;
			
			for (int i = 5; i < 10; i++)
				PopupQQ.comp.achievements[i].trophyPic.hiddenRecursive = false;
		}
		if (PopupQQ.comp.popupID == PopupQQ.popupid.QUESTS_MENU || PopupQQ.comp.popupID == PopupQQ.popupid.QUEST_BEATEN )
		{
			PopupQQ.comp.quest1background.hiddenRecursive = false;
			PopupQQ.comp.quest2background.hiddenRecursive = false;
			PopupQQ.comp.quest3background.hiddenRecursive = false;
			PopupQQ.comp.quest1background.disabled = false;
			PopupQQ.comp.quest2background.disabled = false;
			PopupQQ.comp.quest3background.disabled = false;
			PopupQQ.comp.page1Button.hiddenRecursive = true;
			PopupQQ.comp.page2Button.hiddenRecursive = true;
			PopupQQ.comp.popuptext2.hiddenRecursive = true;

			if ( PopupQQ.comp.popupID == PopupQQ.popupid.QUEST_BEATEN )
				PopupQQ.popupButton[0].hiddenRecursive = false;						// unhide the back button

		}
	}

	public void gotoThisTrophySet (int num)
	{
		Sfx.instance.Play ("select");
		PopupQQ.comp.popupMenuArrayIndex++;
		PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.SHOW_TROPHY;
		PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
	}

	public void CircleAction(int num)
	{

	}

	// ==========================================================================

    public void purchasingSpecials (int pack)
    {
		// The pack number is stored on the popup so the purchase completion can tell which pack
		// was bought.
		PopupQQ.comp.whichSpecialPack = pack;
		
		// The pack maps to a store item id and then to an index in allProducts, which must already
		// be filled by a product request.
		string itemID = Exchange.comp.GetItemIDForSpecialNumber (PopupQQ.comp.whichSpecialPack);
		int whatProduct = Exchange.comp.getProductNumInList (itemID);							
		IAP.Product p = Example.comp.allProducts[whatProduct];

		// With bodgePurchases set, the store is skipped and a successful result is written
		// directly, so the processing page behaves as if the purchase went through.
		if (bodgePurchases)
		   {
				Example.comp.requestPurchaseOK = true;
				Example.comp.requestPurchaseResult = IAP.PurchaseResult.Succeeded;
				PopupQQ.comp.popupMenuArrayIndex++;
				PopupQQ.popupMenuArray [ PopupQQ.comp.popupMenuArrayIndex ] = PopupQQ.popupid.PURCHASE_SPECIALS_PROCESSING;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				return;
		   }
		
		// Purchase returns whether the request started; the outcome arrives later in
		// OnPurchaseCompleted while the processing page is shown.
		Example.comp.requestPurchaseOK = IAPManager.system.Purchase (p, Example.comp.OnPurchaseCompleted);
		
		if (!Example.comp.requestPurchaseOK)
		{
			PopupQQ.comp.popupMenuArrayIndex++;
			PopupQQ.popupMenuArray [ PopupQQ.comp.popupMenuArrayIndex ] = PopupQQ.popupid.PURCHASE_FAIL;
			PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
			return;
		}
		else
		{
			PopupQQ.comp.popupMenuArrayIndex++;
			PopupQQ.popupMenuArray [ PopupQQ.comp.popupMenuArrayIndex ] = PopupQQ.popupid.PURCHASE_SPECIALS_PROCESSING;
			PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
			// The flag is cleared after the processing page is queued, so it does not linger as a
			// completed purchase.
			Example.comp.requestPurchaseOK = false;
		}
	}

	// ==========================================================================

	public void purchasingLives (int pack)
	{
		PopupQQ.comp.whichLivesPack = pack;
		
		string itemID;

		// Pack 0 is a lives pack, but pack 1 is looked up as a special pack with the same number.
		if (pack == 0)
		    itemID = Exchange.comp.GetItemIDForLivesPackNumber (PopupQQ.comp.whichLivesPack);
		else
		    itemID = Exchange.comp.GetItemIDForSpecialNumber (PopupQQ.comp.whichLivesPack);

		int whatProduct = Exchange.comp.getProductNumInList (itemID);
		IAP.Product p = Example.comp.allProducts[whatProduct];

		if (bodgePurchases)
		   {
				Example.comp.requestPurchaseOK = true;
				Example.comp.requestPurchaseResult = IAP.PurchaseResult.Succeeded;
				PopupQQ.comp.popupMenuArrayIndex++;
				PopupQQ.popupMenuArray [ PopupQQ.comp.popupMenuArrayIndex ] = PopupQQ.popupid.PURCHASE_LIVES_PROCESSING;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				return;
		   }
		
		Example.comp.requestPurchaseOK = IAPManager.system.Purchase (p, Example.comp.OnPurchaseCompleted);
		
		if (!Example.comp.requestPurchaseOK)
		{
			PopupQQ.comp.popupMenuArrayIndex++;
			PopupQQ.popupMenuArray [ PopupQQ.comp.popupMenuArrayIndex ] = PopupQQ.popupid.PURCHASE_FAIL;
			PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
			return;
		}
		else
		{
			PopupQQ.comp.popupMenuArrayIndex++;
			PopupQQ.popupMenuArray [ PopupQQ.comp.popupMenuArrayIndex ] = PopupQQ.popupid.PURCHASE_LIVES_PROCESSING;
			PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
			Example.comp.requestPurchaseOK = false;
		}
	}

	// ==========================================================================

	public void purchasingPowerups (int pack)
	{
		// Packs 0 to 2 cast straight to a POWERUPID; pack 3 is mapped by name to POWERPILL.
		if (pack == 3)
			QuizQuestCreate.comp.purchasePowerupID = QuizQuestCreate.POWERUPID.POWERPILL;
		else
			QuizQuestCreate.comp.purchasePowerupID = (QuizQuestCreate.POWERUPID) pack;

		PopupQQ.comp.whichPowerupPack = pack;
		
		string itemID = Exchange.comp.GetItemIDForPupsPackNumber(PopupQQ.comp.whichPowerupPack);
		int whatProduct = Exchange.comp.getProductNumInList(itemID);
		IAP.Product p = Example.comp.allProducts[whatProduct];

		if (bodgePurchases)
		   {
				Example.comp.requestPurchaseOK = true;
				Example.comp.requestPurchaseResult = IAP.PurchaseResult.Succeeded;
				PopupQQ.comp.popupMenuArrayIndex++;
				PopupQQ.popupMenuArray [ PopupQQ.comp.popupMenuArrayIndex ] = PopupQQ.popupid.PURCHASE_POWERUPS_PROCESSING;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				return;
		   }
		
		Example.comp.requestPurchaseOK = IAPManager.system.Purchase (p, Example.comp.OnPurchaseCompleted);
		
		if (!Example.comp.requestPurchaseOK)
		{
			PopupQQ.comp.popupMenuArrayIndex++;
			PopupQQ.popupMenuArray [ PopupQQ.comp.popupMenuArrayIndex ] = PopupQQ.popupid.PURCHASE_FAIL;
			PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
			return;
		}
		else
		{
			PopupQQ.comp.popupMenuArrayIndex++;
			PopupQQ.popupMenuArray [ PopupQQ.comp.popupMenuArrayIndex ] = PopupQQ.popupid.PURCHASE_POWERUPS_PROCESSING;
			PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
			Example.comp.requestPurchaseOK = false;
		}
	}

	// ==========================================================================

	public void purchasingRepeat ()
	{
		// There is only one repeat pack, at index 0.
		string itemID = Exchange.comp.GetItemIDForRepeatPackNumber(0);
		int whatProduct = Exchange.comp.getProductNumInList (itemID);
		IAP.Product p = Example.comp.allProducts[whatProduct];

		if (bodgePurchases)
		   {
				Example.comp.requestPurchaseOK = true;
				Example.comp.requestPurchaseResult = IAP.PurchaseResult.Succeeded;
				PopupQQ.comp.popupMenuArrayIndex++;
				PopupQQ.popupMenuArray [ PopupQQ.comp.popupMenuArrayIndex ] = PopupQQ.popupid.PURCHASE_REPEAT_PROCESSING;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				return;
		   }
		
		Example.comp.requestPurchaseOK = IAPManager.system.Purchase (p, Example.comp.OnPurchaseCompleted);
		
		if (!Example.comp.requestPurchaseOK)
		{
			PopupQQ.comp.popupMenuArrayIndex++;
			PopupQQ.popupMenuArray [ PopupQQ.comp.popupMenuArrayIndex ] = PopupQQ.popupid.PURCHASE_FAIL;
			PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
			return;
		}
		else
		{
			PopupQQ.comp.popupMenuArrayIndex++;
			PopupQQ.popupMenuArray [ PopupQQ.comp.popupMenuArrayIndex ] = PopupQQ.popupid.PURCHASE_REPEAT_PROCESSING;
			PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
			Example.comp.requestPurchaseOK = false;
		}
	}

	// ==========================================================================

	public void purchasingNextLevel ()
	{
		// There is only one next-level pack, at index 0.
		string itemID = Exchange.comp.GetItemIDForNextLevelPackNumber(0);

		int whatProduct = Exchange.comp.getProductNumInList (itemID);
		IAP.Product p = Example.comp.allProducts[whatProduct];

		if (bodgePurchases )
		{
			Example.comp.requestPurchaseOK = true;
			Example.comp.requestPurchaseResult = IAP.PurchaseResult.Succeeded;
			PopupQQ.comp.popupMenuArrayIndex++;
			PopupQQ.popupMenuArray [ PopupQQ.comp.popupMenuArrayIndex ] = PopupQQ.popupid.PURCHASE_PAYWALL_PROCESSING;
			PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
			return;
		}
		
		Example.comp.requestPurchaseOK = IAPManager.system.Purchase (p, Example.comp.OnPurchaseCompleted);

		if (!Example.comp.requestPurchaseOK)
		{
			PopupQQ.comp.popupMenuArrayIndex++;
			PopupQQ.popupMenuArray [ PopupQQ.comp.popupMenuArrayIndex ] = PopupQQ.popupid.PURCHASE_FAIL;
			PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
			return;
		}
		else
		{
			PopupQQ.comp.popupMenuArrayIndex++;
			PopupQQ.popupMenuArray [ PopupQQ.comp.popupMenuArrayIndex ] = PopupQQ.popupid.PURCHASE_PAYWALL_PROCESSING;
			PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
			Example.comp.requestPurchaseOK = false;
		}
	}

	// ==========================================================================
	
	public void setAnswerLocked (int answerNum, bool state)
	{
		//state = true		// button is locked
		//     false		// button is unlocked
		
		QuizQuestCreate.comp.Answer[answerNum].button.locked = state;
		QuizQuestCreate.comp.Answer[answerNum].isLocked = state;

		// Colours are copied, changed and assigned back because Color is a value type.
		Color line1Col = QuizQuestCreate.comp.Answer[answerNum].line1.colour;
		Color line2Col = QuizQuestCreate.comp.Answer[answerNum].line2.colour;

		if (state == false)
		   {
				line1Col.a = 1.0f;
				line2Col.a = 1.0f;
		   }
		else
		   {
				line1Col.a = 0.5f;
				line2Col.a = 0.5f;
		   }

		QuizQuestCreate.comp.Answer[answerNum].line1.colour = line1Col;
		QuizQuestCreate.comp.Answer[answerNum].line2.colour = line2Col;
	}

	// ==========================================================================

	public int getNumLockedAnswers ()
	{
		int numLockedAnswers = 0;

		for (int i = 0; i < 4; i++)
		{
			if (QuizQuestCreate.comp.Answer[i].isLocked)
			{
				numLockedAnswers++;
			}
		}

		return numLockedAnswers;
	}

	// ==========================================================================

	public void powerupUsedSave (int andVal)
	{
		int val = PlayerProgress.GetAchievementWon (4);
		
		// Saves only when the bit is new, so using the same power-up again does not write
		// anything.
		if ((val & andVal) == 0)
		   {
				val |= andVal;
				PlayerProgress.SetAchievementSpecialWon (4, val);
		   }
	}


	// ==========================================================================
	
	public void processPowerup (int powerupnum)
	{
		// === first, check we can use this powerup - not zero, not two locked ===
		
		if (Example.newGameStatus == Example.MAP_SELECTION)				// bring up powerup info
		{
			buttonSelected = powerupnum;
				PopupQQ.comp.QueueAPopup (PopupQQ.popupid.POWERUP_INFO);	// different to other case, don't set next linearly - instead like NOTIFICATION popups,
																			// queue them then force process them. THEN set popupstqtus to go to the right place

			Sfx.instance.Play ("select");
			return;
		}
		
		// Owning none marks the slot for a zero-count display instead of using it; the check comes
		// before the passStatus and answer-delay checks, so it also fires during those.
		if (PlayerProgress.GetNumPowerups (powerupnum) == 0)			// can't use number not ownded
		   {
		     Sfx.instance.Play ("select");						// show something different + text
			 QuizQuestCreate.powerupSelectedZeroCount[powerupnum] = 1;
			 return;
		   }
		
		// During Answer display
		if (Example.comp.passStatus != 0)			// never allow a pass while still displaying answer results (passStatus == 2)
			return;

		// during answer popup delay time
		if (Example.comp.showCorrectIncorrectStatus > 0)		// only allow a pass when on the question screens - but very possibly prevents other powerus after the last of the pass has been used ?
			return;

		bool okFlag = true;
		int numLockedAnswers = getNumLockedAnswers();

		switch (powerupnum)
		   {
				case 0 :				// X's out 3 wrong answers, only 1 right one undamaged.
					// Four answers with one correct means at most three can ever be locked; three
					// locked leaves nothing to cross out, so the power-up is refused and not
					// consumed.
					if (numLockedAnswers >= 3)		// no more can be 'X'd out -> no powerup option
					    okFlag = false;
					else
					{
						// Locks every slot except the correct one, including slots already locked,
						// so the result is the same whether 0, 1 or 2 were locked before.
						for (int i = 0; i < 4; i++)
						   {
								if (i != Example.comp.currentQuizStatus.correctAnswer)
								{
									comp.setAnswerLocked (i, true);
								}
						   }

						// set to selected, to desaturate the powerup icon
						QuizQuestCreate.comp.powerup[0].active = true;

						powerupUsedSave (1);				// used the 1st pup type
					}
					break;

			    case 1 :				// X's out 2 wrong answers, leaving one wrong and one right to choose from.
					int randWrongIndex = 0;
					// Same limit as power-up 0: with three locked only the correct answer is left,
					// so there is nothing more to remove.
					if (numLockedAnswers >= 3)		// no more can be 'X'd out -> no powerup option
					    okFlag = false;
					else
					{
						QuizQuestCreate.comp.powerup[1].active = true;
						
						powerupUsedSave (2);					// used the 2nd pup type

						int questionStatus = Example.comp.getCorrectAnswer();
						
						// Power-up 1 leaves one right and one wrong answer, so only as many wrong
						// answers are locked as needed to reach two locked: one here, one or two
						// in the branches below.
						if (numLockedAnswers == 2)				// 1 wrong one left, so any one wrong one is right
						   {
								int i = 0;
								// With two answers already locked, exactly one unlocked wrong
								// answer remains; this scan finds it by skipping locked slots and
								// the correct one, so the loop ends before index 4 only while that
								// invariant holds.
								while (QuizQuestCreate.comp.Answer[i].isLocked == true || questionStatus == i)
									i++;
								
								setAnswerLocked (i, true);
						   }
						else if (numLockedAnswers == 1)			// is one wrong locked out, so pick the other wrong one, and the correct one
						   {
								int i = 0;
								// With one answer locked, this finds the index of that locked
								// wrong answer so the random pick below can avoid it as well as
								// the correct answer.
								while (QuizQuestCreate.comp.Answer[i].isLocked == false)
									i++;
									
								// Random.Range with int arguments excludes the upper bound, so
								// this draws 0 to 3.
								randWrongIndex = UnityEngine.Random.Range(0, 4);
								while ((questionStatus == randWrongIndex) || (i == randWrongIndex))
									randWrongIndex = UnityEngine.Random.Range(0, 4);

								setAnswerLocked (randWrongIndex, true);
						   }
						else										// no wrong ans are locked out, so pick two at random
						   {
								randWrongIndex = UnityEngine.Random.Range(0, 4);			// 0..3
								
								while (randWrongIndex == questionStatus)
									randWrongIndex = UnityEngine.Random.Range(0, 4);		// not the right answer, try again
									
								int randWrong1 = randWrongIndex;			// save the first wrong random answer, just in case we 'randomly' pick ot again
								
								setAnswerLocked (randWrongIndex, true);
								
								// and pick the next wrong at random
								randWrongIndex = UnityEngine.Random.Range(0, 4);			// pick another random, but not the right or other wrong one
								
								while (randWrongIndex == questionStatus || randWrongIndex == randWrong1)				// not the right answer or the previous wrong one
									randWrongIndex = UnityEngine.Random.Range(0, 4);
									
								setAnswerLocked (randWrongIndex, true);
						   }
					}
					break;

				case 2 :				// will allow a 'pass' if pass not already done/rejected
					// Passes are capped per quiz by numPassesAvailable, which processStartButton
					// limits to 3; once all are used the pass is refused and not deducted.
					if (Example.comp.numPassesUsed >= Example.comp.numPassesAvailable)
					    okFlag = false;
					else
					{
						// reset banned answers
						QuizQuestCreate.comp.powerup[0].active = false;
						QuizQuestCreate.comp.powerup[1].active = false;
						for (int i = 0; i < 4; i++)
						    setAnswerLocked (i, false);

						Example.comp.numPassesUsed++;
						// passStatus becomes nonzero, which makes answerChosen and later power-up
						// presses return early until it is reset elsewhere.
						Example.comp.passStatus = 1;

						setPowerUpBowtieMarkers();

						// On the last available pass the button is locked so it cannot be pressed
						// again this quiz; processStartButton unlocks it at the next intro.
						if (Example.comp.numPassesUsed == Example.comp.numPassesAvailable)
						{
							// lock next time and set locked colour - as taking the lock colour from The IMage component in the button, we need to
							// change the color value in the button in code
							QuizQuestCreate.comp.powerup[powerupnum].button.lockedRecursive = true;			// lock it
							// The locked colour is read, changed and written back as a whole
							// because Color is a struct; setting .a on the property directly would
							// not compile.
							Color lockedColValue = QuizQuestCreate.comp.powerup[powerupnum].button.lockedColour;
							lockedColValue.a = 0.5f;
							QuizQuestCreate.comp.powerup[powerupnum].button.lockedColour = lockedColValue;
						}

						// set to selected, to desaturate the powerup icon
						QuizQuestCreate.comp.powerup[2].active = true;
						
						powerupUsedSave (4);				// used the 3rd pup type
					}
					break;
		   }
		
		// we have used the powerup, do the icon bits
		
		if (okFlag == true)
		   {
				// The level index here comes from the map selection, not from
				// QuizQuestQuestions.getLevelIndex as in the repeat-purchase path.
				int levelDB_index = comp.mapButtonSelected;

				// Levels with time 0 use a per-question timer, which is reset to its full value;
				// timed levels only get a floor of 10 seconds, e.g. 4.2 s left becomes 10.0 s
				// while 25 s left stays 25 s.
				if (QuizQuestLeveldata.comp.levelData[levelDB_index].time == 0)
				{
						Example.comp.currentQuizStatus.time = QuizQuestLeveldata.comp.levelData[levelDB_index].timePerQuestion;
						QuizQuestQuestions.comp.UpDateTimeText();
				}
				else
				{
						if (Example.comp.currentQuizStatus.time < 10.0f)			// MIN value on pup BONUS time is 10.0f
						   {
							   	Example.comp.currentQuizStatus.time = 10.0f;
								QuizQuestQuestions.comp.UpDateTimeText();
						   }
				}

				Sfx.instance.Play ("fanfare2");
				
				// decrease powerup number and set text
				int powerupCount = PlayerProgress.GetNumPowerups (powerupnum);
				// The count is known to be at least 1 because presses with zero owned return
				// earlier, so this never stores a negative count.
				powerupCount--;
				PlayerProgress.SetNumPowerups (powerupnum, powerupCount);
				
				QuizQuestQuestions.comp.UpDatePowerupText (powerupnum);

				// used one of these guys
				QuizQuestCreate.powerupUsedListCount[powerupnum]++;

				// the first use of each powerup asks for its tutorial (tutorial 1..3 = powerup 0..2)
				if (PlayerProgress.firstTimePowerup (powerupnum))
				{
					Example.comp.doThisTutorial = (Example.tutorial)(powerupnum + 1);
					PlayerProgress.SetFirstPowerups (powerupnum);
				}

				// The companion animation and text
				string[] texts = { "commentpup1usedMess", "commentpup2usedMess", "commentpup3usedMess" };

				QuizQuestCreate.comp.pupCompanion.textBox.hiddenRecursive = true;

				QuizQuestCreate.comp.pupCompanion.companion.hidden = false;
				QuizQuestCreate.comp.pupCompanion.companion.textureIndex = powerupnum;
				QuizQuestCreate.comp.pupCompanion.text.text = Supersonic.TextHandler.GetString (texts[powerupnum]);
				
				// set the y position of the speech bubble
				setSpeechBubbleYPos (powerupnum);

				// The speech bubble starts at x = 300 and is animated from there by other code;
				// its y is set first by setSpeechBubbleYPos.
				QuizQuestCreate.comp.pupCompanion.textBox.localPositionX = 300.0f;	// start coords
		   }
	}

	/// <summary>
	/// Places the companion's speech bubble beside a relevant answer row, using that answer
	/// button's y position.
	/// </summary>
	public void setSpeechBubbleYPos (int powerupnum)						// sets the speech bubble y pos, working out the actual answer number 0,1,2,3
	{
		int ansNum = 0;
		
		if (powerupnum == 0)
		{
			// The bubble goes on the answer after the correct one; when the correct answer is the
			// last (3), 3 + 1 = 4 is out of range, so it wraps to 2 instead.
			ansNum = Example.comp.currentQuizStatus.correctAnswer + 1;		// one to the right of the correct answer
			if (ansNum == 4)
				ansNum = 2;

			QuizQuestCreate.comp.pupCompanion.textBox.localPositionY = QuizQuestCreate.comp.Answer[ansNum].button.localPositionY;		// sits on the imp button
		}
		
		if (powerupnum == 1)							// sit next to the first locked answer
		{
			// -1 marks "not found yet" so only the first locked answer, in order 0 to 3, is taken;
			// power-up 1 always locks at least one, so it is never left at -1 here.
			ansNum = -1;
			
			if (QuizQuestCreate.comp.Answer[0].isLocked == true)
				ansNum = 0;
			if (QuizQuestCreate.comp.Answer[1].isLocked == true && ansNum == -1)
				ansNum = 1;
			if (QuizQuestCreate.comp.Answer[2].isLocked == true && ansNum == -1)
				ansNum = 2;
			if (QuizQuestCreate.comp.Answer[3].isLocked == true && ansNum == -1)
				ansNum = 3;
			
			QuizQuestCreate.comp.pupCompanion.textBox.localPositionY = QuizQuestCreate.comp.Answer[ansNum].button.localPositionY;		// sits on the imp button
		}
		
		if (powerupnum == 2)							// sit next to answer at index 3
		{
			QuizQuestCreate.comp.pupCompanion.textBox.localPositionY = QuizQuestCreate.comp.Answer[3].button.localPositionY;
		}
	}

	/// <summary>
	/// Opens the power-up info page from the quiz intro and sets returnToQuizIntroFlag, so the X
	/// button returns straight to the intro, not to the top menu.
	/// </summary>
	public void processPowerupGameInfo (int powerupnum)		// shows small logos when inside game and info selected
	{
		Sfx.instance.Play("select");
		if (PopupQQ.comp.popupID == PopupQQ.popupid.QUIZ_INTRO_POPUP)
		   {
				buttonSelected = powerupnum;

				PopupQQ.comp.backButton.hidden = false;
				PopupQQ.comp.popupMenuArrayIndex++;
				PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.POWERUP_INFO2;
				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;
				// processXButtonPress checks this flag before anything else and rebuilds the menu
				// stack with only the quiz intro.
				PopupQQ.comp.returnToQuizIntroFlag = true;
		   }
	}
	
	// ==========================================================================
}
