using UnityEngine;

/// <summary>
/// Start and Update are empty, so this component does no per-frame work; everything happens when
/// other components call its public methods through comp, and the popup behaviour (fades, timers,
/// button handling) reads the flags these methods leave on PopupQQ.comp.
/// </summary>
public class PopupQQ2 : MonoBehaviour {

	/// <summary>
	/// Default local Y of the top popup button. TurnOffEverything puts popupButton[0] here, and the
	/// paywall, repeat and next-level store screens and the level-0 store menu use it as the first
	/// slot.
	/// </summary>
	public const int POP_UP_BUTTON_Y = 150;
	/// <summary>
	/// Maps a trophy number (0 to 14) to the index of its picture in PopupQQ.comp.trophyMapImage.
	/// The table holds each value from 0 to 14 exactly once, so every trophy has its own image. Any
	/// other index throws IndexOutOfRangeException in getTrophyNumFromList.
	/// </summary>
	private int[] trophyOrder = new int[] { 3, 12, 6, 4, 13, 9, 5, 2, 14, 0, 1, 7, 11, 8, 10 };  

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Blocks input to the game screen under the popup by setting disabledRecursive on the map
	/// touch area, the four answer buttons, every powerup button, the pause button and the lives
	/// button. The paywall, Facebook promotion and trophy-found screens call this before building;
	/// restoreDisabledButtons reverses it.
	/// </summary>
	public void DisableLotsOfButtons()
	{
		QuizQuestCreate.comp.mapSelectionTouch.disabledRecursive = true;
		
		// The count of four is fixed here, so Answer must have at least four entries.
		for (int i=0; i < 4; i++)
		{
			QuizQuestCreate.comp.Answer[i].button.disabledRecursive = true;
		}

		for (int i=0; i < QuizQuestCreate.NUMPOWERUPS; i++)
		{
			QuizQuestCreate.comp.powerup[i].button.disabledRecursive = true;
		}
		
		QuizQuestCreate.comp.pauseButton.disabledRecursive = true;
		
		QuizQuestCreate.comp.Lives.button.disabledRecursive = true;
	}
	
	/// <summary>
	/// Undoes DisableLotsOfButtons. The map, answer and powerup buttons are always re-enabled, but
	/// pause and lives are re-enabled only when no cut scene is active, so a cut scene keeps them
	/// locked after the popup closes.
	/// </summary>
	public void restoreDisabledButtons()
	{
		QuizQuestCreate.comp.mapSelectionTouch.disabledRecursive = false;
		
		for (int i=0; i < 4; i++)
		{
			QuizQuestCreate.comp.Answer[i].button.disabledRecursive = false;
		}
		
		for (int i=0; i < QuizQuestCreate.NUMPOWERUPS; i++)
		{
			QuizQuestCreate.comp.powerup[i].button.disabledRecursive = false;
		}
		
		// Skipping this check would let the player pause or open lives while a cut scene runs.
		if (Quests.comp.cutSceneStatus.active == false)
		{
			QuizQuestCreate.comp.pauseButton.disabledRecursive = false;
		
			QuizQuestCreate.comp.Lives.button.disabledRecursive = false;	
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Backing field for comp. It stays null until Awake runs, so callers must not use comp from
	/// another component's Awake that may run first. If several instances exist, the last one to
	/// wake wins.
	/// </summary>
	private static PopupQQ2 m_component = null;
	
	/// <summary>
	/// Read-only singleton accessor; there is no setter, so only Awake assigns the instance.
	/// </summary>
	public static PopupQQ2 comp
	{
		get
		{
			return m_component;
		}
		
	}
	
	
	/// <summary>
	/// Registers this instance as the singleton as soon as Unity creates it, which is before any
	/// Start call that might open a popup.
	/// </summary>
	void Awake()
	{
		
		m_component = this;
	}
	
	/// <summary>
	/// Builds the in-game pause menu. The back button is hidden before TurnOffEverything because
	/// that method never touches backButton.
	/// </summary>
	public void setupMainGamePause()
	{
		PopupQQ.comp.backButton.hidden = true;
		
		TurnOffEverything();
		
		PopupQQ.comp.popupTitle.hidden = false;
		
		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("pauseMess");
		
		// Stacks buttons 0 to 4 from Y 200 in steps of 122: 200, 78, -44, -166, -288.
		for (int i=0; i < 5; i++)
		{
			PopupQQ.popupButton[i].localPositionY = 200-122*i;
		}
		
		// Buttons 5 to 7 sit on the bottom row, lower than the -270 that TurnOffEverything gives 5
		// and 6. TurnOffEverything also places 5 and 6 at X 175 and -175, so they sit side by
		// side.
		PopupQQ.popupButton[5].localPositionY = -288;
		PopupQQ.popupButton[6].localPositionY = -288;
		PopupQQ.popupButton[7].localPositionY = -288;
		
		PopupQQ.popupButton[0].hiddenRecursive = false;
		PopupQQ.popupButton[1].hiddenRecursive = false;
		PopupQQ.popupButton[2].hiddenRecursive = false;
		PopupQQ.popupButton[3].hiddenRecursive = false;

		// Premium players get five plain rows (progress, audio, credits, notices, record breakers)
		// and button 4 is shown. Non-premium players get store, progress, daily rewards and audio
		// on 0 to 3. Buttons 5 and 6 carry more and more-games, and button 4 stays hidden from
		// TurnOffEverything.
		if (PlayerProgress.GetPremium() == 1)
		{
			PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString("progressMess");

			PopupQQ.popupLabel[1].text = Supersonic.TextHandler.GetString("audioMess");

			PopupQQ.popupLabel[2].text = Supersonic.TextHandler.GetString("creditsMess");

			PopupQQ.popupLabel[3].text = Supersonic.TextHandler.GetString("noticesMess");

			PopupQQ.popupLabel[4].text = Supersonic.TextHandler.GetString("recordbreakersMess");

			PopupQQ.popupButton[4].hiddenRecursive = false;
		}
		else
		{
			PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString("storeMess");

			PopupQQ.popupLabel[1].text = Supersonic.TextHandler.GetString("progressMess");

			PopupQQ.popupLabel[2].text = Supersonic.TextHandler.GetString("dailyrewardsMess");

			PopupQQ.popupLabel[3].text = Supersonic.TextHandler.GetString("audioMess");

			PopupQQ.popupLabel[5].text = Supersonic.TextHandler.GetString("moreMess");
			
			PopupQQ.popupLabel[6].text = Supersonic.TextHandler.GetString("moregamesMess");
			
			PopupQQ.popupButton[5].hiddenRecursive = false;

			// The more-games button appears only once its content is cached; on any other status
			// it stays hidden for this opening of the menu.
			if (Example.comp.CBMoreAppsStatus == Example.CBStatus.CB_CACHE_READY)
			{
				PopupQQ.popupButton[6].hiddenRecursive = false;
			}

			// A failed cache is reset to NOTREADY and a new caching request is sent with Example's
			// completion callback, so the button can appear the next time the pause menu opens.
			// READY and FAIL are different values, so at most one of these two branches runs.
			if (Example.comp.CBMoreAppsStatus == Example.CBStatus.CB_CACHE_FAIL)
			{
				Example.comp.CBMoreAppsStatus = Example.CBStatus.CB_CACHE_NOTREADY;	
				CBManager.system.CacheMoreApps(Example.comp.OnCBCacheMoreAppsCompleted);
			}

			// The achievements button needs both the build flag and an available social gaming
			// service; TurnOffEverything hid it, so otherwise it stays hidden.
			if (AndroidUtils.isAmazonBuild && SocialGamingManager.system.IsAvailable())
			{
				PopupQQ.comp.iosAchievement.hiddenRecursive = false;
			}
        }
	}

	/// <summary>
	/// Out-of-lives screen: a title, a small countdown text from createStringWithTimeInserted, and
	/// one button at the bottom.
	/// </summary>
	public void setupNoLives()
	{
		TurnOffEverything();

		PopupQQ.comp.xButton.hidden = false;

		PopupQQ.comp.backButton.hiddenRecursive = true;
		
		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("quizquestMess");

		PopupQQ.comp.popupTitle.hiddenRecursive = false;

		PopupQQ.comp.popuptext2.hiddenRecursive = false;

		PopupQQ.comp.popuptext2.localPositionY = 220;

		// This must run before the label assignment below. createStringWithTimeInserted can also
		// write popupLabel[0], and the value set here is the one that stays.
		createStringWithTimeInserted();

		// Vector2 is a struct, so both fields are assigned before it is used; 0.6 shrinks the
		// longer countdown text.
		Vector2 sc;
		sc.x = 0.6f;
		sc.y = 0.6f;

		PopupQQ.comp.popuptext2.scale = sc;

		PopupQQ.popupButton[0].localPositionY = -270;

		// Below the regeneration cap the button offers more lives; at or above the cap it only
		// continues.
		if (PlayerProgress.GetNumLives() < PlayerProgress.getMaxRegenTokens())
		{
			PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString("getmoreMess");
		}
		else
		{
			PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString("continueMess");
		}
		PopupQQ.popupButton[0].hiddenRecursive = false;

	}

	/// <summary>
	/// Builds the lives message in popuptext2. Zero lives and fewer-than-max lives both add a
	/// countdown to the next token between two message parts. At or above the maximum only the
	/// full-lives text is shown, and the second part is added only when the regeneration upgrade
	/// flag is not 1.
	/// </summary>
	public void createStringWithTimeInserted()
	{
		string stringWithTime;

		if (PlayerProgress.GetNumLives() == 0)
		{
			stringWithTime = Supersonic.TextHandler.GetString("outoflives1Mess");

			// Local time is turned into seconds counted from the start of the year: Second +
			// Minute*60 + Hour*3600 + DayOfYear*86400. For example, day 2 at 01:00:05 gives 5 + 0
			// + 3600 + 172800 = 176405. getTokenTime is compared on that same scale.
			System.DateTime date_now = System.DateTime.Now;

			int tstamp = date_now.Second;
			tstamp += (date_now.Minute*60);
			tstamp += (date_now.Hour*(60*60));
			tstamp += (date_now.DayOfYear*(24*60*60));

			int token_tstamp = PlayerProgress.getTokenTime();
			// Seconds left until the next token. The sign and formatting of the result are left to
			// makeatimestring.
			int difference_tstamp = token_tstamp - tstamp;

			stringWithTime = stringWithTime + " " + PlayerProgress.makeatimestring(difference_tstamp) + ". ";
			stringWithTime = stringWithTime + Supersonic.TextHandler.GetString("outoflives2Mess");

		}
		else if (PlayerProgress.GetNumLives() < PlayerProgress.getMaxRegenTokens())
		{
			stringWithTime = Supersonic.TextHandler.GetString("outoflives3Mess");

			// Same seconds-of-year timestamp and countdown as the zero-lives branch; only the
			// surrounding message keys differ.
			System.DateTime date_now = System.DateTime.Now;

            int tstamp = date_now.Second;
            tstamp += (date_now.Minute*60);
            tstamp += (date_now.Hour*(60*60));
            tstamp += (date_now.DayOfYear*(24*60*60));

            int token_tstamp = PlayerProgress.getTokenTime();
            int difference_tstamp = token_tstamp - tstamp;

            stringWithTime = stringWithTime + " " + PlayerProgress.makeatimestring(difference_tstamp) + ". ";
			stringWithTime = stringWithTime + Supersonic.TextHandler.GetString("outoflives4Mess");

		}
		else
		{
			
			// Both branches start with the same key; only the branch for players without the
			// upgrade adds outoflives6Mess.
			if (PlayerProgress.GetIncMaxRegen() == 1)
			{
				stringWithTime = Supersonic.TextHandler.GetString("outoflives5Mess");
			}
			else
			{
				stringWithTime = Supersonic.TextHandler.GetString("outoflives5Mess");
				
				stringWithTime = stringWithTime + Supersonic.TextHandler.GetString("outoflives6Mess");
			}
			
			// Sets the button label here as well, so callers other than setupNoLives also get a
			// continue button label.
			PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString("continueMess");
			
		}

		PopupQQ.comp.popuptext2.text = stringWithTime;

	}

	/// <summary>
	/// Out-of-time screen. The x button is hidden after TurnOffEverything (which shows it), so the
	/// only way out is the continue button. The message is scaled to 0.9, larger than the
	/// out-of-lives text.
	/// </summary>
	public void setupGameOutoftime()
	{
		TurnOffEverything();

		PopupQQ.comp.xButton.hidden = true;

		PopupQQ.comp.backButton.hiddenRecursive = true;
		
		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("quizquestMess");

		PopupQQ.comp.popupTitle.hiddenRecursive = false;

		PopupQQ.comp.popuptext2.hiddenRecursive = false;

		PopupQQ.comp.popuptext2.text = Supersonic.TextHandler.GetString("outoftimeMess");

		PopupQQ.comp.popuptext2.localPositionY = 220;

		Vector2 sc;
		sc.x = 0.9f;
		sc.y = 0.9f;

		PopupQQ.comp.popuptext2.scale = sc;

		PopupQQ.popupButton[0].localPositionY = -270;

		PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString("continueMess");

		PopupQQ.popupButton[0].hiddenRecursive = false;
	}

	/// <summary>
	/// Lays out one picture per question in a centred row. endFlag selects the caller's mode: 0 for
	/// the intro, 1 for the end-of-quiz screen (a slightly lower row) and 2 for pay-to-continue,
	/// which also marks right and wrong answers.
	/// </summary>
	public void setUpQuestionButtons(int endFlag)
	{
		int imageWidth = 70;
		int questionPicSplit = 10;
		
		//work out space for pics
		
		int numPics = Example.comp.currentQuizStatus.numQuestions;
		
		// Centring: start at minus half the count times the width, and move half a width right for
		// an even count. With 5 pictures at width 70, startx = 2*-70 = -140, giving -140, -70, 0,
		// 70, 140. With 6 pictures, -210 + 35 = -175, giving -175 to 175.
		int startx = (numPics/2)*-imageWidth;
		if (numPics%2 == 0)
		{
			startx = startx + imageWidth/2;		
		}

		int yStart = 165;

		if (endFlag == 1)
		{
			yStart = 130;
		}

		Vector2 buttonScale;
		buttonScale.x = 0.75f;
		buttonScale.y = 0.75f;
		
		// Ten or more questions switch to narrower 50-unit spacing and 0.55 scale, and the same
		// centring is redone. For example, 10 pictures give 5*-50 + 25 = -225, up to 225.
		if (numPics >= questionPicSplit)
		{
			imageWidth = 50;
			buttonScale.x = 0.55f;
			buttonScale.y = 0.55f;
			
			startx = (numPics/2)*-imageWidth;
			
			if (numPics%2 == 0)
			{
				startx = startx + imageWidth/2;		
			}

			yStart = 170;

			if (endFlag == 1)
			{
				yStart = 135;
			}
		}
	
		for (int i=0; i < numPics; i++)
		{
			PopupQQ.questionButton[i].hiddenRecursive = false;

			PopupQQ.questionButton[i].localPositionX = startx;
			PopupQQ.questionButton[i].localPositionY = yStart;	

			PopupQQ.questionButton[i].scale = buttonScale;
			PopupQQ.questionTickCross[i].scale = buttonScale;

			// Reset to the plain face first; only endFlag 2 changes it below.
			PopupQQ.questionButton[i].textureIndex = 0;

			PopupQQ.questionTickCross[i].scale = buttonScale;

			// Questions answered before the first miss (index below numCorrect) get tick texture
			// 0, and the rest get cross texture 1. In mode 2 correct questions show button texture
			// 1, and the question at index numCorrect, where the quiz stopped, shows texture 2.
			if (Example.comp.currentQuizStatus.numCorrect > i)
			{
				PopupQQ.questionTickCross[i].textureIndex = 0;

				if (endFlag == 2)
				{
					PopupQQ.questionButton[i].textureIndex = 1;
				}

			}
			else
			{
				PopupQQ.questionTickCross[i].textureIndex = 1;

				if ((endFlag == 2) && (Example.comp.currentQuizStatus.numCorrect == i))
				{
					PopupQQ.questionButton[i].textureIndex = 2;
				}
			}

			// Only mode 2 shows marks here, for every index up to and including numCorrect: the
			// correct answers plus the first miss. In modes 0 and 1 every mark starts hidden.
			if (endFlag == 2)
			{
				if (Example.comp.currentQuizStatus.numCorrect >= i)
				{
					PopupQQ.questionTickCross[i].hidden = false;
				}
				else
				{
					PopupQQ.questionTickCross[i].hidden = true;
				}
			}
			else
			{
				PopupQQ.questionTickCross[i].hidden = true;
			}

			startx += imageWidth;
		}
	}

	/// <summary>
	/// Pre-quiz screen: shows the level number and category, the question row, the timer badge, a
	/// start button and the powerups unlocked so far. It resets the popup timer and powerup
	/// counters that other code reads.
	/// </summary>
	public void setupGameIntro()
	{
		TurnOffEverything();

		PopupQQ.comp.returnToQuizIntroFlag = false;

		PopupQQ.comp.xButton.hidden = false;

		PopupQQ.comp.backButton.hiddenRecursive = true;
		
		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("quizquestMess");

		PopupQQ.comp.popupTitle.hiddenRecursive = false;

		string tempString = string.Empty;

		// Replaying an earlier level from the map uses the selected map button instead of the
		// current progress level, so the text and timer describe the level actually being played.
		int level_read_index = QuizQuestQuestions.comp.getLevelIndex();

		if (Example.comp.oldLevelSelectedFlag == true)
		{
			level_read_index = ButtonProcesses.comp.mapButtonSelected;
		}

		PopupQQ.comp.popuptext1.hiddenRecursive = false;
		Vector2 textScale;

		textScale.x = 0.6f;
		textScale.y = 0.6f;

		PopupQQ.comp.popuptext1.scale = textScale;

		// Level numbers are stored from zero, so one is added for display; for example, index 4
		// shows as Level 5.
		tempString = Supersonic.TextHandler.GetString("level2Mess") + " " + (level_read_index+1) + " - ";

		if (QuizQuestLeveldata.comp.levelData[level_read_index].categoryMess == "generalknowledgeMess")
		{
			tempString = tempString + Supersonic.TextHandler.GetString("generalknowledgeMess");
		}
		else
		{
			tempString = tempString + Supersonic.TextHandler.GetString(QuizQuestLeveldata.comp.levelData[level_read_index].categoryMess);
		}
		
		PopupQQ.comp.popuptext1.text = tempString;

		PopupQQ.comp.popuptext1.localPositionY = 270;

		setUpQuestionButtons(0);

		PopupQQ.comp.timerIcon.hiddenRecursive = false;

		// A level time of 0 marks a per-question timer: the badge shows timePerQuestion with the
		// quick-fire tag. Otherwise it shows the whole-level time, tagged special for special
		// levels or with the tag and its background hidden.
		if (QuizQuestLeveldata.comp.levelData[level_read_index].time == 0)
		{
			PopupQQ.comp.timerIconLabel.text = string.Empty + QuizQuestLeveldata.comp.levelData[level_read_index].timePerQuestion;
			PopupQQ.comp.timerIconLabel2.text = Supersonic.TextHandler.GetString("quickfireMess");
		}
		else
		{
			PopupQQ.comp.timerIconLabel.text = string.Empty + QuizQuestLeveldata.comp.levelData[level_read_index].time;

			if (QuizQuestLeveldata.comp.levelData[level_read_index].specialLevel == 1)
			{
				PopupQQ.comp.timerIconLabel2.text = Supersonic.TextHandler.GetString("specialMess");
			}
			else
			{
				PopupQQ.comp.timerIconLabel2.hidden = true;
				PopupQQ.comp.timerIconLabel2Bkgd.hidden = true;
			}
		}

		PopupQQ.startButton.localPositionY = -270;

		PopupQQ.startLabel.text = Supersonic.TextHandler.GetString("startMess");

		PopupQQ.startButton.hiddenRecursive = false;
			
		// Powerup unlocks follow the player's progress level, not the replayed level: powerup 2
		// after the first level, powerup 1 from index 4 and powerup 0 from index 6, placed right
		// to left at X -150, 0 and 150. setupStorePowerups uses the same thresholds.
		if (QuizQuestQuestions.comp.getLevelIndex() > 0) 
		{
			QuizQuestCreate.powerupPic[2].button.hiddenRecursive = false;
			QuizQuestCreate.powerupPic[2].button.localPosition = new Vector2(-150, -150);
			
			tempString = "x" + PlayerProgress.GetNumPowerups(2);
			
			QuizQuestCreate.powerupPic[2].info.text = tempString;
		}	
		
		if (QuizQuestQuestions.comp.getLevelIndex() >= 4) 
		{
			QuizQuestCreate.powerupPic[1].button.hiddenRecursive = false;
			QuizQuestCreate.powerupPic[1].button.localPosition = new Vector2(0, -150);
			
			tempString = "x" + PlayerProgress.GetNumPowerups(1);
			
			QuizQuestCreate.powerupPic[1].info.text = tempString;
		}

		if (QuizQuestQuestions.comp.getLevelIndex() >= 6) 
		{
			QuizQuestCreate.powerupPic[0].button.hiddenRecursive = false;
			QuizQuestCreate.powerupPic[0].button.localPosition = new Vector2(150, -150);
			
			tempString = "x" + PlayerProgress.GetNumPowerups(0);
			
			QuizQuestCreate.powerupPic[0].info.text = tempString;
		}

		// Resets the counters that the powerup display steps through after the intro opens;
		// changePUPnumFlag asks for the count to be refreshed.
		PopupQQ.comp.popupTimer = 0;

		PopupQQ.comp.pupNum = 0;

		PopupQQ.comp.changePUPnumFlag = true;
		
	}

	/// <summary>
	/// Tutorial popups after a quiz. Pages 0 to 3 show tutorial texts 1, 3, 4 and 2 in that order.
	/// Any other page leaves popuptext1's previous text, which TurnOffEverything does not clear.
	/// </summary>
	public void setupGameEndTutorial(int page)
	{
		TurnOffEverything();

		PopupQQ.comp.xButton.hidden = true;

		PopupQQ.comp.backButton.hiddenRecursive = true;
		
		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("quizquestMess");

		PopupQQ.comp.popupTitle.hiddenRecursive = false;

		PopupQQ.comp.popuptext1.hiddenRecursive = false;

		PopupQQ.comp.popuptext1.localPositionY = 240;

		
		if (page == 0) PopupQQ.comp.popuptext1.text = Supersonic.TextHandler.GetString("tutorialtext1Mess");
		if (page == 1) PopupQQ.comp.popuptext1.text = Supersonic.TextHandler.GetString("tutorialtext3Mess");
		if (page == 2) PopupQQ.comp.popuptext1.text = Supersonic.TextHandler.GetString("tutorialtext4Mess");
		if (page == 3) PopupQQ.comp.popuptext1.text = Supersonic.TextHandler.GetString("tutorialtext2Mess");
		
		// On the first three pages a pointing finger and the tutorial's powerup are shown at the
		// panel centre. Page 3 and higher hide them again, since TurnOffEverything does not touch
		// the finger.
		if (page < 3) 
		{
			Tutorials.comp.indexfinger.hidden = false;
			Tutorials.comp.indexfinger.localPositionX = -60;
	
			QuizQuestCreate.powerupPic[TextDataCreator.comp.powerupfortutorial].button.hiddenRecursive = false;
			QuizQuestCreate.powerupPic[TextDataCreator.comp.powerupfortutorial].button.localPositionY = 0;
			QuizQuestCreate.powerupPic[TextDataCreator.comp.powerupfortutorial].button.localPositionX = 0;
		}	
		else
		{
			Tutorials.comp.indexfinger.hidden = true;
			
			QuizQuestCreate.powerupPic[TextDataCreator.comp.powerupfortutorial].button.hiddenRecursive = true;
		}

		PopupQQ.popupButton[0].localPositionY = -270;

		PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString("continueMess");

		PopupQQ.popupButton[0].hiddenRecursive = false;
	}
	/// <summary>
	/// End-of-quiz result. Scores 70 to 99 on a new level allow the pay-to-continue challenge. A
	/// perfect score shows praise and moves progress on, with a reward chest when the beaten level
	/// has one. A miss on a new level costs a life when needToDec is true, then shows an answer
	/// review. holdFadeFlag and displayingAnswersFlag are set before TurnOffEverything so the popup
	/// logic sees them during this build.
	/// </summary>
	public void setupGameEnd(bool needToDec)
	{

		PopupQQ.comp.holdFadeFlag = true;

		PopupQQ.comp.displayingAnswersFlag = true;

		TurnOffEverything();

		PopupQQ.comp.xButton.hidden = true;

		PopupQQ.comp.backButton.hiddenRecursive = true;
		
		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("quizquestMess");

		PopupQQ.comp.popupTitle.hiddenRecursive = false;

		PopupQQ.comp.popuptext1.hiddenRecursive = false;

		PopupQQ.comp.popuptext1.localPositionY = 240;

		string tempString;

		tempString = 	 string.Empty;

		// Integer percentage, rounded down: 8 of 10 gives 80 and 2 of 3 gives 66. numQuestions
		// must be non-zero or this division throws.
		int perCentage = Example.comp.currentQuizStatus.numCorrect * 100 / Example.comp.currentQuizStatus.numQuestions;

		// Perfect replay of an earlier level: praise, continue and a fanfare, then an early
		// return, so progress is not increased, no life is lost and the challenge flag is not
		// recalculated here.
		if ((Example.comp.oldLevelSelectedFlag == true) && (perCentage == 100))
		{
				PopupQQ.comp.popuptext1.text = Supersonic.TextHandler.GetString("wowMess");

				PopupQQ.comp.quizingtonHead.hiddenRecursive = false;

				PopupQQ.comp.quizingtonHead.textureIndex = 0;

				PopupQQ.comp.displayingAnswersFlag = false;

				PopupQQ.popupButton[0].localPositionY = -270;

				PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString("continueMess");

				PopupQQ.popupButton[0].hiddenRecursive = false;

				PopupQQ.comp.doingReward = false;

				Music.instance.playFanfare("fanfare4",5.0f,2);

				return;
		}
		else if (perCentage == 100)
		{
			PopupQQ.comp.popuptext1.text = Supersonic.TextHandler.GetString("wowMess");
			
			// A perfect score on the current level increases the stored level first; the reward
			// lookup further down relies on this by subtracting one to get back to the level just
			// beaten.
			PlayerProgress.incLevel();

			PopupQQ.comp.quizingtonHead.hiddenRecursive = false;

			PopupQQ.comp.quizingtonHead.textureIndex = 0;

			// Clearing this flag makes the answer review block below skip a perfect score.
			PopupQQ.comp.displayingAnswersFlag = false;

			PopupQQ.popupButton[0].localPositionY = -270;
			
			PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString("continueMess");
			
			PopupQQ.popupButton[0].hiddenRecursive = false;
		}
		else
		{
			// Lives are lost only on new levels and only when the caller asks, so re-showing this
			// screen with needToDec false does not charge twice.
			if (!Example.comp.oldLevelSelectedFlag)
			{

				if (needToDec)
				{
					PlayerProgress.DecNumLives();

					QuizQuestQuestions.comp.UpDateNumLivesText();
				}
			}
		}
		// Zero correct shows the none-correct message unless the quiz ran out of time. The
		// out-of-time flag is cleared once it is shown.
		if (perCentage == 0)
		{
			tempString = Supersonic.TextHandler.GetString("noncorrectMess");

			if (PopupQQ.comp.outoftimeFlag)
			{
				tempString = Supersonic.TextHandler.GetString("outoftimeMess");

				PopupQQ.comp.outoftimeFlag = false;
			}
			
			PopupQQ.comp.popuptext1.text = tempString;
		}

		// Scores 80 to 99 get the nearly message and 1 to 79 the lose-life message. Running out of
		// time again replaces either one and clears its flag.
		if ((perCentage > 0) && (perCentage < 100))
		{
			if (perCentage >= 80)
			{
				tempString = Supersonic.TextHandler.GetString("nearlyMess");
			}
			else
			{
				tempString = Supersonic.TextHandler.GetString("loselifeMess");
			}

			if (PopupQQ.comp.outoftimeFlag)
			{
				tempString = Supersonic.TextHandler.GetString("outoftimeMess");
	
				PopupQQ.comp.outoftimeFlag = false;
			}
			
			PopupQQ.comp.popuptext1.text = tempString;
		}
		
		// Any non-perfect score adds a Level N heading above the message and lowers the message to
		// make room.
		if (perCentage < 100)
		{
			PopupQQ.comp.popuptext2.hiddenRecursive = false;

			PopupQQ.comp.popuptext2.localPositionY = 275;
			
			// On replays the heading uses the map selection, and shownBrokenHeartScreen is set so
			// setUpHeartIcons later skips the broken-heart animation, since no life was taken.
			if (Example.comp.oldLevelSelectedFlag)
			{
				PopupQQ.comp.popuptext2.text = Supersonic.TextHandler.GetString("level2Mess") + " " + (ButtonProcesses.comp.mapButtonSelected+1);

				PopupQQ.comp.shownBrokenHeartScreen = true;
			}
			else
			{
				PopupQQ.comp.popuptext2.text = Supersonic.TextHandler.GetString("level2Mess") + " " + (QuizQuestQuestions.comp.getLevelIndex()+1);
			}
				PopupQQ.comp.popuptext1.localPositionY = 225;
		}

		PopupQQ.comp.doingReward = false;

		if (perCentage == 100)
		{
			PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString("continueMess");

			if (PlayerProgress.haveWeFinishedGame() == true)
			{
				PopupQQ.comp.popuptext1.text = Supersonic.TextHandler.GetString("finishedMess");

				Music.instance.playFanfare("fanfare4",5.0f,2);

				return;
			}
			else
			{
				// incLevel already ran above, so the level just beaten is one below the current
				// index; for example, finishing index 5 moves progress to 6 and the reward is
				// looked up for 5.
				int temp_level_index = QuizQuestQuestions.comp.getLevelIndex();
				temp_level_index--;
		
				// Without a reward the screen ends here with a fanfare; the continue button set
				// earlier stays.
				if (TextDataCreator.comp.seeIfReward(temp_level_index) == false)
				{
					Music.instance.playFanfare("fanfare4",5.0f,2);

					return;
				}
				else	
				{
					PopupQQ.comp.quizingtonHead.hiddenRecursive = true;

					PopupQQ.comp.doingReward = true;

					// The reward chest replaces the continue button, which is hidden. The reward
					// text is set fully transparent and the reward picture has zero scale, so the
					// chest sequence driven by popupTimer can reveal them later.
					int reward = TextDataCreator.comp.getLevelReward(temp_level_index);

					PopupQQ.popupButton[0].localPositionY = -290;

					PopupQQ.popupButton[0].hiddenRecursive = true;

					PopupQQ.comp.popuptext1.text = Supersonic.TextHandler.GetString("wow3Mess");

					PopupQQ.comp.popuptext2.hiddenRecursive = false;

					PopupQQ.comp.popuptext2.text = TextDataCreator.comp.sortReward(reward);

					// After sortReward the code reads rewardChanged and uses that value, not the
					// first result, to choose the picture.
					reward = TextDataCreator.comp.rewardChanged;
					PopupQQ.comp.updatedRewards = false;

					PopupQQ.comp.popuptext2.localPositionY = -174;

					PopupQQ.comp.popuptext2.scale = new Vector2(0.475f, 0.475f);

					Color col = PopupQQ.comp.popuptext2.colour;

					col.a = 0;

					PopupQQ.comp.popuptext2.colour = col;

					PopupQQ.comp.TreasureChestPicture.hiddenRecursive = false;

					PopupQQ.comp.TreasureBoxPanel.hidden = true;

					PopupQQ.comp.TreasureChestPicture.textureIndex = 0;
					PopupQQ.comp.popupTimer = 0;
			
					Vector2 sc;
					sc.x = sc.y = 0;
					PopupQQ.comp.TreasureChestRewardPicture.scale = sc;
					
					// sc.y is still 0 from the line above, so the reward picture starts at (30,
					// 0).
					sc.x = 30;
					PopupQQ.comp.TreasureChestRewardPicture.localPosition = sc;
					
					// Picture by reward band: below 10 gives texture 3, 11 to 19 gives 0, 21 to 29
					// gives 1, 31 to 39 gives 2. The values 10, 20 and 30, and anything from 40
					// up, leave the texture unchanged.
					if (reward < 10) PopupQQ.comp.TreasureChestRewardPicture.textureIndex = 3;
					if ((reward > 10) && (reward < 20)) PopupQQ.comp.TreasureChestRewardPicture.textureIndex = 0;
					if ((reward > 20) && (reward < 30))  PopupQQ.comp.TreasureChestRewardPicture.textureIndex = 1;
					if ((reward > 30) && (reward < 40)) PopupQQ.comp.TreasureChestRewardPicture.textureIndex = 2;
				}
			}
		}

		
		// Still true only for non-perfect scores. It shows the answer row in mode 1 with marks
		// hidden, a head picture, and a 0.25 s timer with a count of zero, which the popup logic
		// uses to reveal marks one by one.
		if (PopupQQ.comp.displayingAnswersFlag)
		{
			setUpQuestionButtons(1);
			
			PopupQQ.comp.quizingtonHead.hiddenRecursive = false;

			PopupQQ.comp.quizingtonHead.textureIndex = 1;

			PopupQQ.comp.quizingtonHead.localPositionY = -70;

			PopupQQ.comp.displayAnswersTimer = 0.25f;

			PopupQQ.comp.tickCrossShowingCount = 0;

			PopupQQ.startButton.localPositionY = -270;

			PopupQQ.startLabel.text = Supersonic.TextHandler.GetString("continueMess");

			PopupQQ.startButton.hiddenRecursive = false;
		}

		// Cleared first so it is false unless this call allows it. Only non-replay scores from 70
		// to 99 allow it; for example, 7 of 10 gives 70 and qualifies.
		PopupQQ.comp.allowContinueChallengeFlag = false;
	
		if ((perCentage >= 70) && (perCentage < 100))
		{
			PopupQQ.comp.allowContinueChallengeFlag = true;
		}

		if (Example.comp.oldLevelSelectedFlag)
		{
			PopupQQ.comp.allowContinueChallengeFlag = false;
		}	
	}

	/// <summary>
	/// Draws the heart row for the broken-heart screen from the current life count, capped at 13
	/// icons to match the 13 icons that TurnOffEverything hides.
	/// </summary>
	public void setUpHeartIcons()
	{
		int imageWidth = 70;
		int maxIconsBeforeSplit = 10;

		int numHearts = PlayerProgress.GetNumLives();

		// If the broken-heart animation has not yet been shown, the broken heart is made visible,
		// one extra icon slot is counted for the heart being lost, and the blink timer and on/off
		// phase are reset for the animation.
		if (PopupQQ.comp.shownBrokenHeartScreen)
		{
			PopupQQ.comp.brokenHeart.hiddenRecursive = true;
		}
		else 
		{
			PopupQQ.comp.brokenHeart.hiddenRecursive = false;

			numHearts++;

			PopupQQ.comp.displayAnswersTimer = 0.25f;
			PopupQQ.comp.onOff = 0;
		}
		
		if (numHearts > 13) numHearts = 13;
	
		// Ten or more icons use two rows, so the broken heart is raised from 140 to 160 to clear
		// the upper row.
		if (numHearts >= maxIconsBeforeSplit)
		{
			PopupQQ.comp.brokenHeart.localPositionY = 160;
		}
		else
		{
			PopupQQ.comp.brokenHeart.localPositionY = 140;
		}
		
		//work out space for pics
		
		int startx = (numHearts/2)*-imageWidth;
		// Single-row centring as in setUpQuestionButtons: 3 hearts give startx = -70, placing them
		// at -70, 0 and 70 on row Y -20.
		if (numHearts%2 == 0)
		{
			startx = startx + imageWidth/2;
		}

		int startRealx = startx;

		int yPos = -20;
		int spaceBetween = imageWidth;
		
		// Two-row layout: the first row holds the larger half, and the second row starts half a
		// step to the right when the count is odd so it stays centred. For example, 11 hearts give
		// a first row of 6 from -175 to 175 at Y 0, and a second row of 5 from -140 to 140 at Y
		// -70.
		if (numHearts >= maxIconsBeforeSplit)
		{
			maxIconsBeforeSplit = numHearts/2;
			
			if (numHearts%2 == 1) maxIconsBeforeSplit++;
			
			//now work out startX
			
			startx = (maxIconsBeforeSplit/2)*-imageWidth;
			if (maxIconsBeforeSplit%2 == 0)
			{
				startx = startx + imageWidth/2;
			}
			
			startRealx = startx;
			if (numHearts%2 == 1) 
			{
				startRealx += imageWidth/2;
			}

			yPos = 0;
		}
		
		for (int i=0; i < numHearts; i++)
		{
			PopupQQ.heartIcon[i].hiddenRecursive = false;

			// When the index reaches the first row's size, placement jumps to the second row's
			// start. With a single row maxIconsBeforeSplit stays 10, which numHearts never
			// reaches, so no wrap happens.
			if (i == maxIconsBeforeSplit)
			{
				startx = startRealx;
				yPos -= spaceBetween;
			}

			PopupQQ.heartIcon[i].localPositionX = startx;
			PopupQQ.heartIcon[i].localPositionY = yPos;

			startx += imageWidth;	
		}
	}
	
	/// <summary>
	/// Offer to continue a nearly-won challenge for a price. The start button text reads like
	/// "continue level N from question K," followed by a second line with how many answers are
	/// still needed. The question row uses mode 2 to show where the quiz stopped.
	/// </summary>
	public void setupPayToContinue()
	{
		TurnOffEverything();

		PopupQQ.comp.xButton.hiddenRecursive = false;

		PopupQQ.comp.backButton.hidden = true;

		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("quizquestMess");

		PopupQQ.comp.popupTitle.hiddenRecursive = false;

		PopupQQ.comp.quizingtonHead.hiddenRecursive = false;
		PopupQQ.comp.quizingtonHead.textureIndex = 2;

		PopupQQ.comp.popuptext1.hiddenRecursive = false;

		PopupQQ.comp.popuptext1.localPositionY = -150;

		PopupQQ.comp.popuptext1.text = Supersonic.TextHandler.GetString("nearlybeatenchallengeMess");

		// Level index is zero-based, so one is added, as elsewhere.
		PopupQQ.comp.popuptext1.text = PopupQQ.comp.popuptext1.text + " " + (QuizQuestQuestions.comp.getLevelIndex()+1);
		
		PopupQQ.startButton.localPositionY = -280;

		PopupQQ.startLabel.text = Supersonic.TextHandler.GetString("continueLXMess");

		PopupQQ.startLabel.text = PopupQQ.startLabel.text + " " + (QuizQuestQuestions.comp.getLevelIndex()+1) + " ";

		PopupQQ.startLabel.text = PopupQQ.startLabel.text + Supersonic.TextHandler.GetString("fromYMess");

		// numCorrect counts answers given before the miss, so play would resume at question
		// numCorrect+1. For example, 7 correct resumes from question 8.
		PopupQQ.startLabel.text = PopupQQ.startLabel.text + " " + (Example.comp.currentQuizStatus.numCorrect+1) + ",";
		
		PopupQQ.startButton.hiddenRecursive = false;
		// The start label is shrunk and moved left to make room for the price badge on the same
		// row. TurnOffEverything resets its scale, X and colour on the next screen.
		Vector2 sc;
		sc.x = sc.y = 0.425f;
		PopupQQ.startLabel.scale = sc;
		PopupQQ.startLabel.localPositionX = -40;
		PopupQQ.startLabel.colour = PopupQQ.comp.textCol;
		PopupQQ.startLabel2.text = Supersonic.TextHandler.GetString("onlyMess");

		// Answers still needed: 10 questions with 7 correct gives 3, which takes the plural
		// message; exactly 1 takes the singular one.
		int questionsLeft = Example.comp.currentQuizStatus.numQuestions - Example.comp.currentQuizStatus.numCorrect;
		PopupQQ.startLabel2.text = PopupQQ.startLabel2.text + " " + questionsLeft + " ";

		if (questionsLeft > 1)
		{
			PopupQQ.startLabel2.text = PopupQQ.startLabel2.text + Supersonic.TextHandler.GetString("morecorrectMess");
		}
		else
		{
			PopupQQ.startLabel2.text = PopupQQ.startLabel2.text + Supersonic.TextHandler.GetString("morecorrect2Mess");
		}

		PopupQQ.startLabel2.localPositionX = -40;

		PopupQQ.priceLabelPicture[0].hiddenRecursive = false;
			
		PopupQQ.priceLabelPicture[0].localPositionY = -280;
			
		string priceString = string.Empty;
		// Price lookup: find the store product whose id matches the repeat pack's item id within
		// the first HowManyItems entries of allProducts. If none matches, priceString stays empty
		// and the badge shows only the buy text.
		string tempString = Exchange.comp.GetItemIDForRepeatPackNumber(0);
			
		for (int i=0; i < Exchange.comp.HowManyItems(); i++)
		{
			if (tempString == Example.comp.allProducts[i].id)
			{
				priceString = Example.comp.allProducts[i].formattedPrice;
					
				break;
			}	
		}
			
		PopupQQ.priceLabelText[0].text = Supersonic.TextHandler.GetString("buyMess") + priceString;

		PopupQQ.comp.popuptext2.hiddenRecursive = false;

		PopupQQ.comp.popuptext2.localPositionY = 265;

		PopupQQ.comp.popuptext2.text = Supersonic.TextHandler.GetString("level2Mess") + " " + (QuizQuestQuestions.comp.getLevelIndex()+1);

		setUpQuestionButtons(2);
	}

	/// <summary>
	/// Screen after a life is lost: the heart row, a play-again start button and a back-to-map
	/// button below it. The x and back buttons are both hidden, so the player must pick one of the
	/// two.
	/// </summary>
	public void setupBrokenHeart()
	{
		TurnOffEverything();

		PopupQQ.comp.xButton.hiddenRecursive = true;

		PopupQQ.comp.backButton.hidden = true;

		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("quizquestMess");

		PopupQQ.comp.popupTitle.hiddenRecursive = false;

		setUpHeartIcons();

		PopupQQ.startButton.localPositionY = -170;

		PopupQQ.startLabel.text = Supersonic.TextHandler.GetString("playagainMess");

		PopupQQ.startButton.hiddenRecursive = false;

		PopupQQ.popupButton[0].hiddenRecursive = false;

		PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString("backtomapMess");

		PopupQQ.popupButton[0].localPositionY = -290;
	}
	

	/// <summary>
	/// Submenu with credits and notices. The back button is shown before TurnOffEverything, which
	/// never changes it, so it stays visible.
	/// </summary>
	public void setupInfoMenu()
	{
		PopupQQ.comp.backButton.hidden = false;

		TurnOffEverything();
		
		PopupQQ.popupButton[0].hiddenRecursive = false;
		PopupQQ.popupButton[1].hiddenRecursive = false;
	
		PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString("creditsMess");

		PopupQQ.popupLabel[1].text = Supersonic.TextHandler.GetString("noticesMess");
	
		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("moreMess");
	}

	/// <summary>
	/// Credits page: two blocks of text, the second smaller and lower; no buttons are shown apart
	/// from the x button that TurnOffEverything enables.
	/// </summary>
	public void setupCredits()
	{
		TurnOffEverything();

		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("creditsMess");

		PopupQQ.comp.popuptext1.text = Supersonic.TextHandler.GetString("actualcredits1Mess");

		PopupQQ.comp.popuptext1.hiddenRecursive = false;
		
		PopupQQ.comp.popuptext1.scale = new Vector2(0.65f,0.65f);
		PopupQQ.comp.popuptext1.localPosition = new Vector2(0,220);
		PopupQQ.comp.popuptext2.text = Supersonic.TextHandler.GetString("actualcredits2Mess");

		PopupQQ.comp.popuptext2.hiddenRecursive = false;

		PopupQQ.comp.popuptext2.scale = new Vector2(0.5f,0.5f);
		PopupQQ.comp.popuptext2.localPosition = new Vector2(0,60);
	}

	/// <summary>
	/// Notices page with a logo picture and the app version at the bottom.
	/// </summary>
	public void setupNotices()
	{
		
		TurnOffEverything();

		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("noticesMess");
		
		PopupQQ.comp.popuptext1.text = Supersonic.TextHandler.GetString("actualnotices1Mess");
		
		PopupQQ.comp.popuptext1.hiddenRecursive = false;

		PopupQQ.comp.popuptext1.scale = new Vector2(0.6f,0.6f);
		PopupQQ.comp.popuptext1.localPosition = new Vector2(0,220);

		QuizQuestCreate.comp.CreativeUK.hiddenRecursive = false;

		string _version = Data.instance.GetVersion();
		
		// Falls back to a fixed text when the data layer returns no version.
		if (_version == null)
		{
			_version = "Version number: unknown";
		}
		PopupQQ.comp.popuptext2.text = _version;

		PopupQQ.comp.popuptext2.hiddenRecursive = false;

		PopupQQ.comp.popuptext2.scale = new Vector2(0.5f,0.5f);
		PopupQQ.comp.popuptext2.localPosition = new Vector2(0,-220);
	}

	/// <summary>
	/// Volume settings. Each bar's X scale is the stored volume, so a volume of 0.5 draws a
	/// half-width bar, and the slider value starts at the same figure.
	/// </summary>
	public void setupAudio()
	{
		TurnOffEverything();

		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("settingsMess");

		PopupQQ.comp.volumeContainer.hiddenRecursive = false;

		float music = Example.comp.musicVolume;
		float sfx = Example.comp.sfxVolume;

		PopupQQ.comp.volume[0].slideBar.scale = new Vector2(music,1.0f);
		PopupQQ.comp.volume[0].slider.currentValue = music;

		PopupQQ.comp.volume[1].slideBar.scale = new Vector2(sfx,1.0f);
		PopupQQ.comp.volume[1].slider.currentValue = sfx;
	}

	/// <summary>
	/// Daily rewards shown after today's reward. The day number is clamped to 1 to 5, and the five
	/// rows at Y 140, 35, -70, -175 and -280 mark every day up to today. For example, day 3 marks
	/// rows 0 to 2 with texture 1 and leaves rows 3 and 4 as texture 0. Each row's life count comes
	/// from the config key for that day.
	/// </summary>
	public void setupDailyRewards2()
	{
		TurnOffEverything();

		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("dailyrewardsMess");

		PopupQQ.comp.popupTitle.hidden = false;

		PopupQQ.comp.popuptext1.text = Supersonic.TextHandler.GetString("todayisMess");

		int temp_index = PlayerProgress.GetTodaysDayNum();
		if (temp_index < 1) temp_index = 1;
		if (temp_index > 5) temp_index = 5;

		string temp_string = "day"+temp_index+"Mess";

		temp_string = Supersonic.TextHandler.GetString(temp_string);
		
		PopupQQ.comp.popuptext1.text = PopupQQ.comp.popuptext1.text + " " + temp_string;
		
		PopupQQ.comp.popuptext1.hiddenRecursive = false;
		PopupQQ.comp.popuptext1.scale = new Vector2(0.7f, 0.7f);
		PopupQQ.comp.popuptext1.localPositionY = 260;


		int life_reward = Supersonic.ConfigHandler.GetInt("day1liferewards");

		temp_string = Supersonic.TextHandler.GetString("playonday1Mess") + life_reward + " ";

		temp_string = temp_string + Supersonic.TextHandler.GetString("lifeMess");

		PopupQQ.comp.achievements[0].trophyPic.localPositionY = 140;
		PopupQQ.comp.achievements[0].trophyPic.hiddenRecursive = false;

		PopupQQ.comp.achievements[0].textTitle.text = Supersonic.TextHandler.GetString("day1Mess");

		PopupQQ.comp.achievements[0].textTask.text = temp_string;
		
		PopupQQ.comp.achievements[0].trophyPic.textureIndex = 0;
		
		if (temp_index >= 1) PopupQQ.comp.achievements[0].trophyPic.textureIndex = 1;

		life_reward = Supersonic.ConfigHandler.GetInt("day2liferewards");

		temp_string = Supersonic.TextHandler.GetString("playonday2Mess")  + life_reward + " ";

		temp_string = temp_string + Supersonic.TextHandler.GetString("lifeMess");

		PopupQQ.comp.achievements[1].trophyPic.localPositionY = 35;
		
		PopupQQ.comp.achievements[1].trophyPic.hiddenRecursive = false;

		PopupQQ.comp.achievements[1].textTitle.text = Supersonic.TextHandler.GetString("day2Mess");

		PopupQQ.comp.achievements[1].textTask.text = temp_string;
		
		PopupQQ.comp.achievements[1].trophyPic.textureIndex = 0;

		if (temp_index >= 2) PopupQQ.comp.achievements[1].trophyPic.textureIndex = 1;

		life_reward = Supersonic.ConfigHandler.GetInt("day3liferewards");

		temp_string = Supersonic.TextHandler.GetString("playonday3Mess") + life_reward + " ";

		temp_string = temp_string + Supersonic.TextHandler.GetString("lifeMess");

		PopupQQ.comp.achievements[2].trophyPic.localPositionY = -70;
		
		PopupQQ.comp.achievements[2].trophyPic.hiddenRecursive = false;

		PopupQQ.comp.achievements[2].textTitle.text = Supersonic.TextHandler.GetString("day3Mess");

		PopupQQ.comp.achievements[2].textTask.text = temp_string;
		
		PopupQQ.comp.achievements[2].trophyPic.textureIndex = 0;

		if (temp_index >= 3) PopupQQ.comp.achievements[2].trophyPic.textureIndex = 1;

		life_reward = Supersonic.ConfigHandler.GetInt("day4liferewards");

		temp_string = Supersonic.TextHandler.GetString("playonday4Mess") + life_reward + " ";

		temp_string = temp_string + Supersonic.TextHandler.GetString("lifeMess");

		PopupQQ.comp.achievements[3].trophyPic.localPositionY = -175;
		
		PopupQQ.comp.achievements[3].trophyPic.hiddenRecursive = false;

		PopupQQ.comp.achievements[3].textTitle.text = Supersonic.TextHandler.GetString("day4Mess");

		PopupQQ.comp.achievements[3].textTask.text = temp_string;
		
		PopupQQ.comp.achievements[3].trophyPic.textureIndex = 0;

		if (temp_index >= 4) PopupQQ.comp.achievements[3].trophyPic.textureIndex = 1;

		life_reward = Supersonic.ConfigHandler.GetInt("day5liferewards");

		temp_string = Supersonic.TextHandler.GetString("playonday5Mess") + life_reward + " ";

		temp_string = temp_string + Supersonic.TextHandler.GetString("lifeMess");

		PopupQQ.comp.achievements[4].trophyPic.localPositionY = -280;
		
		PopupQQ.comp.achievements[4].trophyPic.hiddenRecursive = false;

		PopupQQ.comp.achievements[4].textTitle.text = Supersonic.TextHandler.GetString("day5Mess");

		PopupQQ.comp.achievements[4].textTask.text = temp_string;
		
		PopupQQ.comp.achievements[4].trophyPic.textureIndex = 0;

		if (temp_index >= 5) PopupQQ.comp.achievements[4].trophyPic.textureIndex = 1;

		// The screen waits for the player's input with no deferred step.
		PopupQQ.comp.popupStatus = PopupQQ.popupstatus.WAITING_FOR_INPUT;

		// All scheduled notifications are cancelled before the standard set is rescheduled, so
		// repeated visits do not stack duplicates.
		LocalNotifications.instance.CancelAll();
		
		PlayerProgress.SetupStandardLocalNotifications();
		
	}

	/// <summary>
	/// Preview of tomorrow's daily reward. Tomorrow is today plus one, and anything past 5 wraps to
	/// 1, so day 5 is followed by day 1; day 0 or below also shows day 1. Every row keeps texture
	/// 0.
	/// </summary>
	public void setupDailyRewards()
	{
		TurnOffEverything();

		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("dailyrewardsMess");

		string temp_string;
		int temp_index = PlayerProgress.GetTodaysDayNum() + 1;
		
		if (temp_index < 1) temp_index = 1;
		if (temp_index > 5) temp_index = 1;

		temp_string = "day"+temp_index+"Mess";

		temp_string = Supersonic.TextHandler.GetString(temp_string);
		
		PopupQQ.comp.popuptext1.text = Supersonic.TextHandler.GetString("tomorrowisMess");
		
		PopupQQ.comp.popuptext1.text = PopupQQ.comp.popuptext1.text + " " + temp_string;
		
		PopupQQ.comp.popuptext1.hiddenRecursive = false;
		PopupQQ.comp.popuptext1.scale = new Vector2(0.7f, 0.7f);
		PopupQQ.comp.popuptext1.localPositionY = 260;
			
		temp_index = PlayerProgress.GetTodaysDayNum();
		if (temp_index<1) temp_index = 1;
		if (temp_index>5) temp_index = 5;
		
		int life_reward = Supersonic.ConfigHandler.GetInt("day1liferewards");

		temp_string = Supersonic.TextHandler.GetString("playonday1Mess") + life_reward + " ";

		temp_string = temp_string + Supersonic.TextHandler.GetString("lifeMess");

		PopupQQ.comp.achievements[0].textTitle.text = Supersonic.TextHandler.GetString("day1Mess");

		PopupQQ.comp.achievements[0].textTask.text = temp_string;

		life_reward = Supersonic.ConfigHandler.GetInt("day2liferewards");

		temp_string = Supersonic.TextHandler.GetString("playonday2Mess") + life_reward + " ";

		temp_string = temp_string + Supersonic.TextHandler.GetString("lifeMess");

		PopupQQ.comp.achievements[1].textTitle.text = Supersonic.TextHandler.GetString("day2Mess");

		PopupQQ.comp.achievements[1].textTask.text = temp_string;
		
		life_reward = Supersonic.ConfigHandler.GetInt("day3liferewards");

		temp_string = Supersonic.TextHandler.GetString("playonday3Mess") + life_reward + " ";

		temp_string = temp_string + Supersonic.TextHandler.GetString("lifeMess");

		PopupQQ.comp.achievements[2].textTitle.text = Supersonic.TextHandler.GetString("day3Mess");

		PopupQQ.comp.achievements[2].textTask.text = temp_string;

		life_reward = Supersonic.ConfigHandler.GetInt("day4liferewards");

		temp_string = Supersonic.TextHandler.GetString("playonday4Mess") + life_reward + " ";

		temp_string = temp_string + Supersonic.TextHandler.GetString("lifeMess");

		PopupQQ.comp.achievements[3].textTitle.text = Supersonic.TextHandler.GetString("day4Mess");

		PopupQQ.comp.achievements[3].textTask.text = temp_string;

		life_reward = Supersonic.ConfigHandler.GetInt("day5liferewards");

		temp_string = Supersonic.TextHandler.GetString("playonday5Mess") + life_reward + " ";

		temp_string = temp_string + Supersonic.TextHandler.GetString("lifeMess");

		PopupQQ.comp.achievements[4].textTitle.text = Supersonic.TextHandler.GetString("day5Mess");

		PopupQQ.comp.achievements[4].textTask.text = temp_string;

		// Same row spacing as setupDailyRewards2: 140 minus 105 per row.
		for (int i=0; i < 5; i++)
		{
			PopupQQ.comp.achievements[i].trophyPic.localPositionY = 140-(105*i);
			
			PopupQQ.comp.achievements[i].trophyPic.hiddenRecursive = false;

			PopupQQ.comp.achievements[i].trophyPic.textureIndex = 0;
		}
		
	}

	/// <summary>
	/// Progress submenu with quests, trophies, achievements and stats, using the same four-row
	/// spacing as the pause menu (200 down in steps of 122).
	/// </summary>
	public void setupProfileMenu()
	{
		TurnOffEverything();

		PopupQQ.comp.popupTitle.hiddenRecursive = false;
		
		for (int i=0; i < 4; i++)
		{
			PopupQQ.popupButton[i].localPositionY = 200-122*i;
			
			PopupQQ.popupButton[i].hiddenRecursive = false;
		}

		PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString("questsMess");

		PopupQQ.popupLabel[1].text = Supersonic.TextHandler.GetString("trophiesMess");

		PopupQQ.popupLabel[2].text = Supersonic.TextHandler.GetString("achievementsMess");

		PopupQQ.popupLabel[3].text = Supersonic.TextHandler.GetString("statsMess");

		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("progressMess");
	}
	

	/// <summary>
	/// Quest list: the three current quest slots with their progress or completed state, the
	/// player's rank, and a yes/no prompt for skipping a quest for coins. Below the starting level
	/// it shows only the rank and a wait message.
	/// </summary>
	public void setupQuests()
	{
		// Dark green used for completed quest titles and status lines.
		Color completedColour = new Color();

		completedColour.r = 0;
		completedColour.g = 0.5f;
		completedColour.b = 0;
		completedColour.a = 1.0f;

		TurnOffEverything();

		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("questsMess");

		PopupQQ.comp.popuptext1.text = Supersonic.TextHandler.GetString("currentquestsMess");

		PopupQQ.comp.popuptext1.hiddenRecursive = false;

		PopupQQ.comp.popuptext1.scale = new Vector2(0.45f,0.45f);

		PopupQQ.comp.popuptext1.localPositionY = 100;

		// Quests begin at START_QUESTS_AT_THIS_LEVEL counted from one, so the zero-based index is
		// compared with one less. This path returns before any quest slot is built.
		if (QuizQuestQuestions.comp.getLevelIndex() < Quests.START_QUESTS_AT_THIS_LEVEL-1)
		{
			PopupQQ.statsLabel[7].hidden = false;
			// The rank rises every three quests beaten: 7 beaten gives 7/3 + 1 = 3 and the key
			// statuslevel3Mess.
			string rank_stat = "statuslevel" + ((PlayerProgress.GetNumberOfQuestsBeaten()/3)+1) + "Mess";
			
			PopupQQ.statsDataLabel[7].text = Supersonic.TextHandler.GetString(rank_stat);

			PopupQQ.statsDataLabel[7].hidden = false;

			PopupQQ.comp.statsPanel.hidden = false;
		
			PopupQQ.comp.popuptext1.text = Supersonic.TextHandler.GetString("waituntilparisMess");
			PopupQQ.comp.popuptext1.localPositionY = 50;

			return;
		}

		string temp_quest = Quests.comp.findTitleofValidQuestforSlotNum(0, false, false);

		PopupQQ.comp.quest1Label.text = temp_quest;

		temp_quest = Quests.comp.findTitleofValidQuestforSlotNum(1, false, false);

		PopupQQ.comp.quest2Label.text = temp_quest;

		temp_quest = Quests.comp.findTitleofValidQuestforSlotNum(2, false, false);

		PopupQQ.comp.quest3Label.text = temp_quest;


		// Locked backgrounds take the normal up colour at full alpha, so a completed slot looks
		// unchanged while it no longer reacts as a button.
		Color col = PopupQQ.comp.quest1background.upColour;
		col.a = 1;
		PopupQQ.comp.quest1background.lockedColour = col;
		PopupQQ.comp.quest2background.lockedColour = col;
		PopupQQ.comp.quest3background.lockedColour = col;

		// A beaten slot turns green and is locked. Its status shows a dash when the last quest in
		// that slot is done, otherwise the complete text. An unbeaten slot stays brown and
		// enabled, showing the quest's progress.
		if (Quests.comp.hasPlayerBeatenQuestInSlot(0) == true)
		{
			PopupQQ.comp.quest1Label.colour = completedColour;

			PopupQQ.comp.quest1background.locked = true;

			if (Quests.comp.hasPlayerBeatenLastQuestInSlot(0)) PopupQQ.comp.quest1Label2.text = "---";
			else PopupQQ.comp.quest1Label2.text = Supersonic.TextHandler.GetString("completeMess");

			PopupQQ.comp.quest1Label2.colour = completedColour;
		}
		else
		{
			PopupQQ.comp.quest1Label.colour = PopupQQ.comp.brown;

			PopupQQ.comp.quest1background.disabled = false;

			PopupQQ.comp.quest1Label2.text = Quests.comp.findProgressofValidQuestforSlotNum(0, false, false); 

			PopupQQ.comp.quest1Label2.colour = PopupQQ.comp.brown;
		}

		
		if (Quests.comp.hasPlayerBeatenQuestInSlot(1) == true)
		{
			PopupQQ.comp.quest2Label.colour = completedColour;

			PopupQQ.comp.quest2background.locked = true;

			if (Quests.comp.hasPlayerBeatenLastQuestInSlot(1)) PopupQQ.comp.quest2Label2.text = "---";
			else PopupQQ.comp.quest2Label2.text = Supersonic.TextHandler.GetString("completeMess");

			PopupQQ.comp.quest2Label2.colour = completedColour;
		}
		else
		{
			PopupQQ.comp.quest2Label.colour = PopupQQ.comp.brown;

			PopupQQ.comp.quest2background.disabled = false;
			
			PopupQQ.comp.quest2Label2.text = Quests.comp.findProgressofValidQuestforSlotNum(1, false, false); 
			
			PopupQQ.comp.quest2Label2.colour = PopupQQ.comp.brown;
		}

		if (Quests.comp.hasPlayerBeatenQuestInSlot(2) == true)
		{
			PopupQQ.comp.quest3Label.colour = completedColour;

			PopupQQ.comp.quest3background.locked = true;

			if (Quests.comp.hasPlayerBeatenLastQuestInSlot(2)) PopupQQ.comp.quest3Label2.text = "---";	
			else PopupQQ.comp.quest3Label2.text = Supersonic.TextHandler.GetString("completeMess");

			PopupQQ.comp.quest3Label2.colour = completedColour;
		}
		else
		{
			PopupQQ.comp.quest3Label.colour = PopupQQ.comp.brown;

			PopupQQ.comp.quest3background.disabled = false;
			
			PopupQQ.comp.quest3Label2.text = Quests.comp.findProgressofValidQuestforSlotNum(2, false, false); 
			
			PopupQQ.comp.quest3Label2.colour = PopupQQ.comp.brown;
		}

		PopupQQ.comp.questMenuItemContainer.hiddenRecursive = false;

		// Premium players cannot use the slots as buttons; this runs after the per-slot code, so
		// it overrides any slot enabled above.
		if (PlayerProgress.GetPremium() == 1)
		{
			PopupQQ.comp.quest1background.disabled = true;
			PopupQQ.comp.quest2background.disabled = true;
			PopupQQ.comp.quest3background.disabled = true;
		}

		PopupQQ.statsLabel[7].hidden = false;
		string temp_stat = "statuslevel" + ((PlayerProgress.GetNumberOfQuestsBeaten()/3)+1) + "Mess";
		
		PopupQQ.statsDataLabel[7].text = Supersonic.TextHandler.GetString(temp_stat);
		
		PopupQQ.statsDataLabel[7].hidden = false;
		
		PopupQQ.comp.statsPanel.hidden = false;

		// The page buttons act as yes and no for the skip-quest question built below.
		PopupQQ.comp.page1ButtonText.text = Supersonic.TextHandler.GetString("yesMess");
		PopupQQ.comp.page2ButtonText.text = Supersonic.TextHandler.GetString("noMess");

		// The prompt includes the current per-quest coin cost, then asks for confirmation.
		PopupQQ.comp.popuptext2.text = Supersonic.TextHandler.GetString("skipthisquestforMess") + PlayerProgress.getCostPerQuest() + " " + Supersonic.TextHandler.GetString("coinsMess") + ": " + Supersonic.TextHandler.GetString("areyousureMess");

		PopupQQ.comp.popuptext2.scale = new Vector2(0.4f,0.4f);

		PopupQQ.comp.popuptext2.localPositionY = -264;

		PopupQQ.comp.popuptext2.width = 350;
	}

	/// <summary>
	/// Resets the shared popup widgets to a blank default: hides every content group, button, text,
	/// picture and powerup, and restores standard positions, scales, colours and widths. It shows
	/// the x button and leaves the back button and most label texts unchanged, so callers set those
	/// after calling it.
	/// </summary>
	public void TurnOffEverything()
	{

		QuizQuestCreate.comp.CreativeUK.hiddenRecursive = true;

		PopupQQ.comp.iosAchievement.hiddenRecursive = true;

		// Twelve question pictures and thirteen heart icons are hidden, the same counts that
		// setUpQuestionButtons and setUpHeartIcons can show at most.
		for (int i=0; i < 12; i++)
		{
			PopupQQ.questionButton[i].hiddenRecursive = true;
		}

		PopupQQ.comp.timerIcon.hiddenRecursive = true;

		PopupQQ.comp.quizingtonHead.localPositionY = 0;
		PopupQQ.comp.quizingtonHead.hiddenRecursive = true;

		PopupQQ.comp.brokenHeart.hiddenRecursive = true;

		for (int i=0; i < 13; i++)
		{
			PopupQQ.heartIcon[i].hiddenRecursive = true;
		}


		QuizQuestCreate.comp.powerupPicPP.hiddenRecursive = true;
		QuizQuestCreate.comp.powerupPicPP2.hiddenRecursive = true;

		// Only buttons 0 to 4 have their scale and X reset; the powerup intro shrinks and moves
		// these. Buttons 5 and 6 get fixed bottom-row places below.
		for (int i=0; i < 5; i++)
		{
			PopupQQ.popupButton[i].scale = new Vector2(1,1);
			PopupQQ.popupButton[i].localPositionX = 0;
			
		}

		PopupQQ.comp.xButton.hiddenRecursive = false;

		PopupQQ.comp.popupTitle.scale = new Vector2(0.75f, 0.75f);

		PopupQQ.comp.popupTitle.localPositionY = 360;

		PopupQQ.popupButton[0].localPositionY = POP_UP_BUTTON_Y;

		PopupQQ.popupButton[1].localPositionY = 10;

		PopupQQ.popupButton[2].localPositionY = -130;

		PopupQQ.popupButton[3].localPositionY = -270;
		PopupQQ.popupButton[5].localPositionY = -270;
		PopupQQ.popupButton[6].localPositionY = -270;
		PopupQQ.popupButton[5].localPositionX = 175;
		PopupQQ.popupButton[6].localPositionX = -175;
		// All eight popup buttons are hidden and unlocked, so a lock set by a store or receipt
		// screen never carries over to the next screen.
		for (int i=0; i < 8; i++)
		{
			PopupQQ.popupButton[i].hiddenRecursive = true;

			PopupQQ.popupButton[i].locked = false;
		}
		
		PopupQQ.startButton.hiddenRecursive = true;

		Vector2 sc_buttons;
		sc_buttons.x = 0.75f;
		sc_buttons.y = 0.75f;

		PopupQQ.startLabel.scale = sc_buttons;

		PopupQQ.startLabel.localPositionX = 0;

		PopupQQ.startLabel.colour = Color.white;
		
		// Cleared because setupPayToContinue fills this second start label and nothing else
		// empties it.
		PopupQQ.startLabel2.text = string.Empty;

		for (int i=0; i < QuizQuestCreate.NUMPOWERUPS; i++)
		{
			QuizQuestCreate.powerupPic[i].button.hiddenRecursive = true;
		}

		PopupQQ.comp.popuptext1.colour = PopupQQ.comp.textCol;
		PopupQQ.comp.popuptext2.colour = PopupQQ.comp.textCol;
		PopupQQ.comp.popuptext3.colour = PopupQQ.comp.textCol;
		PopupQQ.comp.popuptext4.colour = PopupQQ.comp.textCol;
		PopupQQ.comp.popuptext5.colour = PopupQQ.comp.textCol;
		PopupQQ.comp.popuptext6.colour = PopupQQ.comp.textCol;
		PopupQQ.comp.popuptext7.colour = PopupQQ.comp.textCol;
		PopupQQ.comp.popuptext8.colour = PopupQQ.comp.textCol;
		
		// Width 615 is the default text block width; the quest screens narrow popuptext2 to 350,
		// which this line for popuptext2 further down resets.
		PopupQQ.comp.popuptext1.width = 615;
		
		PopupQQ.comp.popuptext1.hiddenRecursive = true;
		PopupQQ.comp.popuptext2.hiddenRecursive = true;
		PopupQQ.comp.popuptext3.hiddenRecursive = true;
		PopupQQ.comp.popuptext4.hiddenRecursive = true;
		PopupQQ.comp.popuptext5.hiddenRecursive = true;
		PopupQQ.comp.popuptext6.hiddenRecursive = true;
		PopupQQ.comp.popuptext7.hiddenRecursive = true;
		PopupQQ.comp.popuptext8.hiddenRecursive = true;
		
		PopupQQ.comp.popuptext1.localPositionX = 0;
		PopupQQ.comp.popuptext1.localPositionY = 260;
		
		PopupQQ.comp.popuptext2.localPositionX = 0;
		PopupQQ.comp.popuptext3.localPositionX = 0;
		
		// Page buttons return to the bottom corners at (-220, -300) and (220, -300); the powerup
		// intro moves them.
		Vector2 sc;
		sc.x = -220;
		sc.y = -300;
		
		PopupQQ.comp.page1Button.localPosition = sc;
		sc.x = 220;
		PopupQQ.comp.page2Button.localPosition = sc;
	
		sc.x = sc.y = 0.5f;
	
		PopupQQ.comp.popuptext1.scale = sc;
		PopupQQ.comp.popuptext2.scale = sc;
		PopupQQ.comp.popuptext3.scale = sc;
		PopupQQ.comp.popuptext4.scale = sc;
		PopupQQ.comp.popuptext5.scale = sc;
		PopupQQ.comp.popuptext6.scale = sc;
		PopupQQ.comp.popuptext7.scale = sc;
		PopupQQ.comp.popuptext8.scale = sc;
		
		PopupQQ.comp.popuptext2.horizontalAnchor = Nui.HorizontalAnchor.Centre;
		PopupQQ.comp.popuptext2.alignment = Nui.Alignment.Centered;
		
		PopupQQ.comp.popuptext2.width = 615;
		PopupQQ.comp.popuptext2.localPositionX = 0;
		
		PopupQQ.comp.popuptext3.horizontalAnchor = Nui.HorizontalAnchor.Centre;
		PopupQQ.comp.popuptext3.alignment = Nui.Alignment.Centered;
		
		PopupQQ.comp.popuptext3.width = 615;
		PopupQQ.comp.popuptext3.localPositionX = 0;
		
		PopupQQ.comp.popuptext4.horizontalAnchor = Nui.HorizontalAnchor.Centre;
		PopupQQ.comp.popuptext4.alignment = Nui.Alignment.Centered;
		
		PopupQQ.comp.popuptext4.width = 615;
		PopupQQ.comp.popuptext4.localPositionX = 0;
		
		PopupQQ.comp.popuptext5.horizontalAnchor = Nui.HorizontalAnchor.Centre;
		PopupQQ.comp.popuptext5.alignment = Nui.Alignment.Centered;
		
		PopupQQ.comp.popuptext5.width = 615;
		PopupQQ.comp.popuptext5.localPositionX = 0;
		
		PopupQQ.comp.popuptext6.horizontalAnchor = Nui.HorizontalAnchor.Centre;
		PopupQQ.comp.popuptext6.alignment = Nui.Alignment.Centered;
		
		PopupQQ.comp.popuptext6.width = 615;
		PopupQQ.comp.popuptext6.localPositionX = 0;


		PopupQQ.comp.volumeContainer.hiddenRecursive = true;

		PopupQQ.comp.achievementsMenuItemContainer.hiddenRecursive = true;

		PopupQQ.comp.questMenuItemContainer.hiddenRecursive = true;

		PopupQQ.comp.statsMenuItemContainer.hiddenRecursive = true;

		PopupQQ.comp.achievementsMenuItemContainer.hiddenRecursive = true;

		PopupQQ.comp.TreasureChestPicture.hiddenRecursive = true;

		PopupQQ.comp.trophyContainer.hiddenRecursive = true;
		
		Vector2 sce;
		
		sce.x = 0.75f;
		sce.y = 0.75f;
		
		// Second-line texts for rows 0 to 6 are cleared so old item descriptions do not show under
		// new labels. Row 6's label is smaller than the others.
		for (int i=0; i < 7; i++)
		{
			PopupQQ.popupLabel2[i].text = string.Empty;
		
			PopupQQ.popupLabel[i].scale = sce;
		}
		
		sce.x = 0.45f;
		sce.y = 0.45f;
		
		PopupQQ.popupLabel[6].scale = sce;
	
		for (int i=0; i < 5; i++)
		{
			PopupQQ.popupLabel[i].localPositionX = 0;
			
			PopupQQ.popupLabel[i].localPositionY = 40;

			PopupQQ.popupLabel2[i].localPositionY = 0;

			PopupQQ.popupLabel2[i].width = 500;
		}

		// Price label text is set back to Y 40 each time. The store pages move it down by 20 when
		// products are unavailable, and without this reset the offset would add up on each visit.
		for (int i=0; i < 5; i++)
		{
			PopupQQ.priceLabelPicture[i].hiddenRecursive = true;
			PopupQQ.priceLabelPicture[i].textureIndex = 0; 
			
			PopupQQ.priceLabelText[i].localPositionY = 40;
			// Price badges default to the same 200 - 122*i spacing as the store rows.
			PopupQQ.priceLabelPicture[i].localPositionY = 200-i*122;

			PopupQQ.saleLabelPicture[i].hiddenRecursive = true;
		}

		// Full alpha is restored on the first button and its label in case a screen faded them
		// out.
		Color temp_col = PopupQQ.popupButton[0].upColour;

		temp_col.a = 1;

		PopupQQ.popupButton[0].upColour = temp_col;

		temp_col = PopupQQ.popupLabel[0].colour;
		temp_col.a = 1;
		PopupQQ.popupLabel[0].colour = temp_col;

		// Only the first three powerup pictures get scale 1 here, together with the three
		// unlock-time pictures.
		sc.x = 1;
		sc.y = 1;

		for (int i=0; i < 3; i++)
		{
			QuizQuestCreate.comp.timeToUnlock[i].picture.hiddenRecursive = true;

			QuizQuestCreate.powerupPic[i].button.scale = sc;
		}
	}

	/// <summary>
	/// Returns the skip cost text, for example the skip text followed by the cost and the coins
	/// word. Premium players get an empty string, since their quest slots are disabled.
	/// </summary>
	public string GetSkipQuestString()
	{
		string str = Supersonic.TextHandler.GetString("skipMess");
	
		str = str + PlayerProgress.getCostPerQuest() + " " + Supersonic.TextHandler.GetString("coinsMess");
		if (PlayerProgress.GetPremium() == 1)
		{
			str = string.Empty;
		}

		return str;

	}

	/// <summary>
	/// Adds the current quest progress text to a 10-slot queue in PopupQQ. The first slot holding
	/// exactly string.Empty is filled; a null slot does not count as free. When all ten are full,
	/// slots 2 to 9 move down to 1 to 8, the new text goes into slot 9, and slot 0 is kept, so the
	/// entry in slot 1 is dropped.
	/// </summary>
	public void QueueAQuestProgress()
	{
		bool queued = false;

		int i = 0;

		while (!queued)
		{
			if (PopupQQ.questprogressQueue[i] == string.Empty)
			{
				PopupQQ.questprogressQueue[i] = Quests.comp.GetQuestProgressInfoString();

				queued = true;	
			}
					
			i++;

			if (i == 10 && !queued) 
			{
				for (i=1; i < 10-1; i++)
				{
					PopupQQ.questprogressQueue[i] = PopupQQ.questprogressQueue[i+1];
				}

				PopupQQ.questprogressQueue[10-1] = Quests.comp.GetQuestProgressInfoString();

				queued = true;
			}	
		}
	}

	public void setupQuestBeaten()
	{
		TurnOffEverything();

		PopupQQ.comp.xButton.hiddenRecursive = true;

		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("questbeatenMess");

		PopupQQ.comp.popupTitle.hiddenRecursive = false;

		bool free_quest = false;

		// No slot beaten means this was a free quest; the current quests are then checked so each
		// of them can still be completed.
		if (Quests.comp.hasPlayerBeatenQuestInSlot(0) == false &&
		    Quests.comp.hasPlayerBeatenQuestInSlot(1) == false &&
		    Quests.comp.hasPlayerBeatenQuestInSlot(2) == false)
		{
			//free quest
			free_quest = true;

			Quests.comp.ensureCurrentQuestsAreBeatable();
		}

		// The rank shown usually adds one as in setupQuests, but a free quest uses 0. For example,
		// 3 quests beaten shows statuslevel2Mess normally and statuslevel1Mess for a free quest.
		int stat_offset = 1;
		
		if (free_quest) stat_offset = 0;

		PopupQQ.statsLabel[7].hidden = false;

		string temp_stat = "statuslevel" + ((PlayerProgress.GetNumberOfQuestsBeaten()/3)+stat_offset) + "Mess";
		
		PopupQQ.statsDataLabel[7].text = Supersonic.TextHandler.GetString(temp_stat);
		
		PopupQQ.statsDataLabel[7].hidden = false;
		
		PopupQQ.comp.statsPanel.hidden = false;
		
		PopupQQ.comp.page1ButtonText.text = Supersonic.TextHandler.GetString("yesMess");
		PopupQQ.comp.page2ButtonText.text = Supersonic.TextHandler.GetString("noMess");
		
		PopupQQ.comp.popuptext2.text = Supersonic.TextHandler.GetString("skipthisquestforMess") + PlayerProgress.getCostPerQuest() + " " + Supersonic.TextHandler.GetString("coinsMess") + ": " + Supersonic.TextHandler.GetString("areyousureMess");

		PopupQQ.comp.popuptext2.scale = new Vector2(0.4f,0.4f);
		
		PopupQQ.comp.popuptext2.localPositionY = -264;
		
		PopupQQ.comp.popuptext2.width = 350;
	}

	/// <summary>
	/// Quest reward screen with the same hidden-chest setup as the end-of-quiz reward: transparent
	/// reward text, zero-scale reward picture and popupTimer reset, so the chest sequence can
	/// reveal the prize. The continue button is placed but hidden until then.
	/// </summary>
	public void setupQuestsReward()
	{
		TurnOffEverything();

		PopupQQ.comp.xButton.hiddenRecursive = true;

		PopupQQ.popupButton[0].localPositionY = -290;

		PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString("continueMess");

		PopupQQ.popupButton[0].hiddenRecursive = true;

		int reward = 0;
		
		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("questrewardMess");

		PopupQQ.comp.popuptext1.text = Supersonic.TextHandler.GetString("questreward2Mess");

		PopupQQ.comp.popupTitle.hiddenRecursive = false;
		
		PopupQQ.comp.popuptext1.hiddenRecursive = false;

		PopupQQ.comp.popuptext1.localPositionY = 256;
		
		PopupQQ.comp.popuptext2.hiddenRecursive = false;
		
		// The reward comes from the quest group that PopupQQ has stored; as in setupGameEnd,
		// rewardChanged decides the picture.
		reward = TextDataCreator.comp.getQuestReward(PopupQQ.comp.questGroup);

		PopupQQ.comp.popuptext2.text = TextDataCreator.comp.sortReward(reward);

		reward = TextDataCreator.comp.rewardChanged;
		PopupQQ.comp.updatedRewards = false;
		
		PopupQQ.comp.popuptext2.localPositionY = -174;

		PopupQQ.comp.popuptext2.scale = new Vector2(0.475f, 0.475f);

		Color col = PopupQQ.comp.popuptext2.colour;

		col.a = 0;

		PopupQQ.comp.popuptext2.colour = col;

		PopupQQ.comp.TreasureChestPicture.hiddenRecursive = false;

		PopupQQ.comp.TreasureBoxPanel.hidden = true;

		PopupQQ.comp.TreasureChestPicture.textureIndex = 0;

		PopupQQ.comp.popupTimer = 0;
		
		Vector2 sc;
		sc.x = sc.y = 0;
		PopupQQ.comp.TreasureChestRewardPicture.scale = sc;
		
		sc.x = 30;
		PopupQQ.comp.TreasureChestRewardPicture.localPosition = sc;
		
		// Same reward bands as setupGameEnd: below 10 gives 3, 11 to 19 gives 0, 21 to 29 gives 1,
		// 31 to 39 gives 2, and 10, 20, 30 or 40 and above keep the current texture.
		if (reward < 10) PopupQQ.comp.TreasureChestRewardPicture.textureIndex = 3;
		if ((reward > 10) && (reward < 20)) PopupQQ.comp.TreasureChestRewardPicture.textureIndex = 0;
		if ((reward > 20) && (reward < 30))  PopupQQ.comp.TreasureChestRewardPicture.textureIndex = 1;
		if ((reward > 30) && (reward < 40)) PopupQQ.comp.TreasureChestRewardPicture.textureIndex = 2;

		if (ShowPremiumDemoMessage(1))
		{
			PopupQQ.comp.popuptext1.text = Supersonic.TextHandler.GetString("premiumdemoMess");
			PopupQQ.comp.popuptext1.localPositionY = 200;
			PopupQQ.comp.TreasureChestPicture.hidden = true;
		}
	}
	
	public bool ShowPremiumDemoMessage(int num)
	{
		
		if ((Supersonic.ConfigHandler.GetInt("PremiumDemo") == 1) )
		{
		}
		
		return false;
	}

	/// <summary>
	/// Trophy map page; sends an analytics event, then shows the trophy container. Opened at the
	/// root of the menu stack (index 0), there is nothing to go back to, so the back button is
	/// hidden.
	/// </summary>
	public void setupTrophies()
	{
		TurnOffEverything();

		Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_TROPHIES_PAGE_SELECTED);

		PopupQQ.comp.backButton.hidden = false;

		if (PopupQQ.comp.popupMenuArrayIndex < 1)
		{
			PopupQQ.comp.backButton.hidden = true;
		}

		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("trophiesMess");

		PopupQQ.comp.trophyContainer.hiddenRecursive = false;

		setTrophyStartPosAndScale();

	}

	/// <summary>
	/// Places each of the 15 trophy images from the table of (x, y) pairs, then shows an image only
	/// if the player owns the matching trophy.
	/// </summary>
	private void setTrophyStartPosAndScale()
	{

		float xStart = -190.0f;
		float yStart = 205.0f;

		float[] trophyPos = new float[30]{
			-153.0f, 130.0f,
			-7.0f, 134.0f,
			140.0f, 127.0f,

			-131.0f, 40.0f,
			28.0f, 57.0f,
			152.0f, 26.0f,

			-131.0f, -38.0f,
			22.0f, -44.0f,
			139.0f, -62.0f,

			-140.0f, -130.0f,
			11.0f, -129.0f,
			129.0f, -147.0f,

			-140.0f, -207.0f,
			-15.0f, -209.0f,
			127.0f, -221.0f
		};

		// Trophy i's ownership controls image trophyOrder[i], while image i gets position pair i.
		// For example, owning trophy 0 reveals image 3. Every image gets a position each time,
		// which also undoes the centring done by setupTrophyFound.
		for (int i=0; i < 15; i++)
		{
			if (i%3 == 0 && i>0)
			{
				xStart = -190.0f;
				yStart -= 125.0f;
			}

			PopupQQ.comp.trophyMapImage[i].localPosition = new Vector2(trophyPos[i*2], trophyPos[i*2+1]);

			xStart += 190.0f;

			int temp_index = getTrophyNumFromList(i);

			if (PlayerProgress.GetDoesPlayerOwnTrophy(i) == 1)
			{

				PopupQQ.comp.trophyMapImage[temp_index].hidden = false;
			}
			else
			{
				PopupQQ.comp.trophyMapImage[temp_index].hidden = true;
			}
		}
	}

	/// <summary>
	/// Achievement list: fills every achievement row with its title, completion percentage and
	/// task, then sets each trophy picture to won or not won and opens the page holding
	/// currentAchievement.
	/// </summary>
	public void setupAchievements()
	{
		TurnOffEverything();

		float yStart = 215.0f;
		int idx = 0;

		// Refreshes Achievements.achievementPerCent before the loop reads it.
		Achievements.comp.getAchievementPerCent();

		for (int i=0; i < PlayerProgress.MAXACHIEVEMENTS; i++)
		{
			string title = Achievements.comp.achievements[idx].title;
			
			string task = Achievements.comp.achievements[idx].task1;

			PopupQQ.comp.achievements[i].textTitle.text = Supersonic.TextHandler.GetString(title);

			int percent = Achievements.achievementPerCent[i];

			string percentstring = " (" + percent + "%)";

			PopupQQ.comp.achievements[i].textTitle.text += percentstring;
			
			PopupQQ.comp.achievements[i].textTask.text = Supersonic.TextHandler.GetString(task);

			// Rows go down from 215 in steps of 104; after row 4 the position goes back to 215, so
			// rows 5 onward sit in the same places as the first five as a second page. For
			// example, rows 0 to 4 are at 215, 111, 7, -97 and -201.
			PopupQQ.comp.achievements[i].trophyPic.localPositionY = yStart;
			
			yStart -= 104;
			if (i==4) yStart = 215;
			
			idx++;
		}

		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("achievementsMess");
		
		PopupQQ.comp.popupTitle.hiddenRecursive = false;

		PopupQQ.comp.achievementsMenuItemContainer.hiddenRecursive = false;

		idx = 0;
		
		for (int i=0; i < PlayerProgress.MAXACHIEVEMENTS; i++)
		{
			int complete = 0;

			Color tempc = PopupQQ.comp.achievements[i].trophyPic.colour;
			
			tempc.a = 1.0f;
			
			PopupQQ.comp.achievements[i].trophyPic.colour = tempc;

			complete = PlayerProgress.GetAchievementWon(idx);
			
			// Won is stored as 1 for every achievement except POWERUPMASTER, which counts as won
			// when its value is -1.
			if (i != Achievements.POWERUPMASTER)
			{
				if (complete == 1)
				{
					PopupQQ.comp.achievements[i].trophyPic.textureIndex = 1;
				}
				else
				{
					PopupQQ.comp.achievements[i].trophyPic.textureIndex = 0;
				}
			}
			else
			{
				if (complete == -1)
				{
					PopupQQ.comp.achievements[i].trophyPic.textureIndex = 1;
				}
				else
				{
					PopupQQ.comp.achievements[i].trophyPic.textureIndex = 0;
				}
			}
			
			idx++;
		}
		
		PopupQQ.comp.page1ButtonText.text = "1";
		PopupQQ.comp.page2ButtonText.text = "2";
		
		PopupQQ.comp.popuptext2.hiddenRecursive = false;
		
		PopupQQ.comp.popuptext2.scale = new Vector2(0.375f, 0.375f);

		PopupQQ.comp.popuptext2.localPosition = new Vector2(0, -270);
		
		// Achievements 0 to 4 are on page 1; any later one opens page 2 through the same handler
		// as the page buttons.
		if (PopupQQ.comp.currentAchievement < 5) ButtonProcesses.comp.processpage1ButtonPressed();
		else ButtonProcesses.comp.processpage2ButtonPressed();
	}

	/// <summary>
	/// Achievement unlocked popup. It sends an analytics event, plays a fanfare, shows the title
	/// and second task text, and reports progress to the social gaming service.
	/// </summary>
	public void setupAchievementNotification()
	{
		Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_ACHIEVEMENT_COMPLETED);

		Music.instance.playFanfare("fanfare4",5.0f,2);
		
		TurnOffEverything();

		PopupQQ.popupButton[0].hiddenRecursive = false;
		PopupQQ.popupButton[0].localPositionY = -250;
		
		PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString("continueMess");

		PopupQQ.popupButton[0].hiddenRecursive = false;
		
		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("achievementMess");

		PopupQQ.comp.popupTitle.hiddenRecursive = false;
		
		PopupQQ.comp.popuptext2.hiddenRecursive = false;

		string temp_string = Achievements.comp.achievements[PopupQQ.comp.currentAchievement].title;
		
		PopupQQ.comp.popuptext2.text = Supersonic.TextHandler.GetString(temp_string);
		
		PopupQQ.comp.popuptext2.scale = new Vector2(0.6f, 0.6f);
		
		PopupQQ.comp.popuptext2.localPositionY = 140;
		
		PopupQQ.comp.popuptext3.hiddenRecursive = false;

		temp_string = Achievements.comp.achievements[PopupQQ.comp.currentAchievement].task2;
		
		PopupQQ.comp.popuptext3.text = Supersonic.TextHandler.GetString(temp_string);
		
		PopupQQ.comp.popuptext3.scale = new Vector2(0.5f, 0.5f);

		// Service ids in achievement order; currentAchievement must index one of these ten
		// entries.
		string[] achievementEvents = {
			
			"drq_ach_levelbeginning",
			"drq_ach_newchapter",
			"drq_ach_questmaster",
			"drq_ach_trophymaster",
			"drq_ach_powerupmaster",
			"drq_ach_halfwaythere",
			
			"drq_ach_questionmaster",
			"drq_ach_specialroundmaster",
			"drq_ach_questexpert",
			"drq_ach_questionexpert",
			};
			
		// Recomputes percentages so the reported value matches the current progress.
		Achievements.comp.getAchievementPerCent();
	
		SocialGamingManager.system.ReportAchievement(achievementEvents[PopupQQ.comp.currentAchievement], Achievements.achievementPerCent[PopupQQ.comp.currentAchievement]);
	}

	/// <summary>
	/// Paywall: pay to unlock the next level, wait for a countdown, or connect to Facebook. It
	/// blocks the game buttons, records the top of the menu stack as the current popup, and waits
	/// for input.
	/// </summary>
	public void setupPaywall()
	{
		DisableLotsOfButtons();

		TurnOffEverything();

		PopupQQ.comp.xButton.hidden = false;

		PopupQQ.comp.popupTitle.hiddenRecursive = false;

		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("unlockMess");

		PopupQQ.comp.popupID = PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex];
		PopupQQ.comp.popupStatus = PopupQQ.popupstatus.WAITING_FOR_INPUT;

		Vector2 sc;
		sc.x = 0.55f;
		sc.y = 0.55f;
		
		PopupQQ.popupButton[0].localPositionY = POP_UP_BUTTON_Y;

		PopupQQ.popupButton[0].hiddenRecursive = false;

		// With no store products loaded the buy button stays visible but locked, and the price
		// text stays empty.
		if (Example.comp.doWeHaveOurProducts() == false)
		{
			PopupQQ.popupButton[0].locked = true;
		}

		PopupQQ.popupLabel[0].scale = sc;

		PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString("continuenextMess");

		PopupQQ.popupLabel[0].localPositionY = 25;

		PopupQQ.priceLabelPicture[0].hiddenRecursive = false;
		
		PopupQQ.priceLabelPicture[0].localPositionY = 150;

		string priceString = string.Empty;
		string tempString = Exchange.comp.GetItemIDForNextLevelPackNumber(0);
			
		if (Example.comp.doWeHaveOurProducts()) 
		{
			for (int i=0; i < Exchange.comp.HowManyItems(); i++)
			{
				if (tempString == Example.comp.allProducts[i].id)
				{
					priceString = Example.comp.allProducts[i].formattedPrice;
					
					break;
				}	
			}
		}	
			
		if (Example.comp.doWeHaveOurProducts() == false )
		{
			PopupQQ.priceLabelText[0].text = string.Empty;
		}
		else
		{
			PopupQQ.priceLabelText[0].text = Supersonic.TextHandler.GetString("buyMess")  + priceString ;
		}

		int xStart = -190;
		int xAdd = 190;

		int minLev = 0;

		// Three countdown boxes at X -190, 0 and 190. hiddenRecursive=false shows their children,
		// then hidden=true hides the box itself, so only the contents show.
		for (int i=minLev; i < 3; i++)
		{
			QuizQuestCreate.comp.timeToUnlock[i].picture.hiddenRecursive = false;

			QuizQuestCreate.comp.timeToUnlock[i].picture.hidden = true;

			QuizQuestCreate.comp.timeToUnlock[i].picture.localPositionX = xStart;

			QuizQuestCreate.comp.timeToUnlock[i].picture.localPositionY = -50;

			xStart += xAdd;
		}

		// Fills the countdown texts; the return value is not used here.
		setTimeToUnlock();

		PopupQQ.comp.popuptext1.text = Supersonic.TextHandler.GetString("orwaitMess");

		PopupQQ.comp.popuptext1.hiddenRecursive = false;
			
		PopupQQ.comp.popuptext1.localPositionY = 65;
			
		// The Facebook option appears only after Example has initialised and while no one is
		// logged in. fromPaywall records where the login started, and the token picture and text
		// are hidden.
		if (Example.comp.isInitialised == true)
		{
			if (FB.IsLoggedIn == false)
			{
				QuizQuestCreate.comp.facebookButton.hiddenRecursive = false;

				QuizQuestCreate.comp.facebookButton.localPositionY = -250;
				
				QuizQuestCreate.comp.facebookToken.hidden = true;
				QuizQuestCreate.comp.facebookTokenText.hidden = true;

				PopupQQ.comp.popuptext2.text = Supersonic.TextHandler.GetString("orconnecttofacebookMess");

				PopupQQ.comp.popuptext2.hiddenRecursive = false;
				PopupQQ.comp.popuptext2.localPositionY = -135; 

				Example.comp.fromPaywall = true;
			}
		}
	}

	/// <summary>
	/// Checks the three paywalls in order and handles only the first whose status is 0; both
	/// branches break. If enough time has passed since its start (PaywallContinueTime seconds from
	/// config), it is marked open with status 1, an analytics event is sent, and the method returns
	/// true. Otherwise the time left is split for the countdown boxes.
	/// </summary>
	public bool setTimeToUnlock()
	{
		bool unlockLevelFlag = false;

		int payWallTime = Supersonic.ConfigHandler.GetInt("PaywallContinueTime");

		int i=0;

		int days = 0;
		int hours = 0;
		int minutes = 0;
		int seconds = 0;

		for (i=0; i < 3; i++)
		{

			int paywallState = PlayerProgress.GetPaywallStatus(i);

			if (paywallState == 0)
			{
				int lastStartTime = PlayerProgress.GetPaywallStartTime(i);

				int nowStartTime = PlayerProgress.GetTimeStamp();

				int difference = nowStartTime-lastStartTime;

				if (difference >= payWallTime)
				{
					PlayerProgress.SetPaywallStatus(i, 1);
					unlockLevelFlag = true;

					if (i==0) 
					{
						Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_PASSED_PAYWALL1_TIMER_EXPIRED);
					}
					
					if (i==1) 
					{
						Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_PASSED_PAYWALL2_TIMER_EXPIRED);
					}
					
					if (i==2) 
					{
						Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_PASSED_PAYWALL3_TIMER_EXPIRED);
					}
					
					break;
				}
				else
				{
					// Time left is split into days, hours, minutes and seconds: 90061 seconds
					// gives 1 day, 1 hour, 1 minute and 1 second.
					difference = payWallTime - difference;

					days = difference/86400;
					hours = (difference%(86400))/(3600);
					minutes = ((difference%86400)%3600)/(60);
					seconds = ((difference%86400)%3600)%60;
					break;
				}
			}
		}

		// With at least a day left the boxes show days, hours and minutes; otherwise hours,
		// minutes and seconds. When no paywall is pending, or one just opened, every unit is still
		// 0, so the boxes show zeros.
		if (days > 0)
		{
			QuizQuestCreate.comp.timeToUnlock[0].text2.text = string.Empty+days;
			QuizQuestCreate.comp.timeToUnlock[1].text2.text = string.Empty+hours;
			QuizQuestCreate.comp.timeToUnlock[2].text2.text = string.Empty+minutes;

			QuizQuestCreate.comp.timeToUnlock[0].text1.text = Supersonic.TextHandler.GetString("daystimeMess");
			QuizQuestCreate.comp.timeToUnlock[1].text1.text = Supersonic.TextHandler.GetString("hourstimeMess");
			QuizQuestCreate.comp.timeToUnlock[2].text1.text = Supersonic.TextHandler.GetString("minutestimeMess");
		}
		else
		{
			QuizQuestCreate.comp.timeToUnlock[0].text2.text = string.Empty+hours;
			QuizQuestCreate.comp.timeToUnlock[1].text2.text = string.Empty+minutes;
			QuizQuestCreate.comp.timeToUnlock[2].text2.text = string.Empty+seconds;

			QuizQuestCreate.comp.timeToUnlock[0].text1.text = Supersonic.TextHandler.GetString("hourstimeMess");
			QuizQuestCreate.comp.timeToUnlock[1].text1.text = Supersonic.TextHandler.GetString("minutestimeMess");
			QuizQuestCreate.comp.timeToUnlock[2].text1.text = Supersonic.TextHandler.GetString("secondstimeMess");
		}

		return unlockLevelFlag;
	}

	/// <summary>
	/// Facebook promotion page. The first text is shown only to players who have not liked the
	/// page, and the token reward is hidden for those who have.
	/// </summary>
	public void setupPromoteFacebook()
	{
		DisableLotsOfButtons();

		TurnOffEverything();

		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("facebookMess");

		PopupQQ.comp.popupTitle.hiddenRecursive = false;

		PopupQQ.comp.popuptext1.text = Supersonic.TextHandler.GetString("facebookPromotionMess");

		if (!PlayerProgress.Getlikedonfacebook())
		{
		PopupQQ.comp.popuptext1.hiddenRecursive = false;
		}

		PopupQQ.comp.popuptext2.text = Supersonic.TextHandler.GetString("facebookPromotion2Mess");

		PopupQQ.comp.popuptext2.hiddenRecursive = false;

		PopupQQ.comp.popuptext2.localPositionY = 150;

		PopupQQ.comp.popuptext3.text = Supersonic.TextHandler.GetString("facebookPromotion3Mess");

		PopupQQ.comp.popuptext3.hiddenRecursive = false;

		PopupQQ.comp.popuptext3.localPositionY = 40;

		QuizQuestCreate.comp.facebookButton.hiddenRecursive = false;

		QuizQuestCreate.comp.facebookButton.localPositionY = -210;

		// The token caption takes the popup text colour, since the Facebook button is shared with
		// the paywall.
		QuizQuestCreate.comp.facebookTokenText.colour = PopupQQ.comp.textCol;

		if (PlayerProgress.Getlikedonfacebook())
		{
			QuizQuestCreate.comp.facebookToken.hidden = true;
			QuizQuestCreate.comp.facebookTokenText.hidden = true;
		}
	}

	/// <summary>
	/// Trophy-found popup: blocks game buttons and shows the trophy's name with its image moved to
	/// the centre at (0, 60). setTrophyStartPosAndScale places it back on the map the next time
	/// trophies are opened.
	/// </summary>
	public void setupTrophyFound()
	{
		DisableLotsOfButtons();

		TurnOffEverything();

		PopupQQ.popupButton[0].localPositionY = -250;
		
		PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString("continueMess");

		PopupQQ.popupButton[0].hiddenRecursive = false;

		PopupQQ.comp.popupTitle.hidden = false;

		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("trophywordfoundMess");

		PopupQQ.comp.popupTitle.scale = new Vector2(0.6f,0.6f);

		PopupQQ.comp.popupTitle.localPositionY = 350;
		
		PopupQQ.comp.popuptext2.hiddenRecursive = false;
		
		PopupQQ.comp.popuptext2.text = TextDataCreator.comp.getTrophyName(PlayerProgress.GetLastTrophyFound());
		
		PopupQQ.comp.popuptext2.scale = new Vector2(0.8f, 0.8f);
		
		PopupQQ.comp.popuptext2.localPositionY = -50;
		
		// The trophy number is converted through trophyOrder, the same mapping the trophy map
		// uses.
		int temp_index = getTrophyNumFromList(PlayerProgress.GetLastTrophyFound());
		PopupQQ.comp.trophyMapImage[temp_index].hidden = false;
		
		PopupQQ.comp.trophyMapImage[temp_index].localPosition = new Vector2(0,60);
		
		Music.instance.playFanfare("fanfare4",5.0f,2);
	}

	/// <summary>
	/// Returns the image index for a trophy number using trophyOrder; numbers outside 0 to 14
	/// throw.
	/// </summary>
	public int getTrophyNumFromList(int numOfTrophy)
	{
		return trophyOrder[numOfTrophy];
	}

	/// <summary>
	/// Stats page: chapter, level, trophies, quests, achievements, correct-answer rate and rank,
	/// with labels and values in matching rows.
	/// </summary>
	public void setupStats()
	{
		TurnOffEverything();

		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("statsMess");

		PopupQQ.statsLabel[0].text = Supersonic.TextHandler.GetString("chapterMess");

		PopupQQ.statsLabel[1].text = Supersonic.TextHandler.GetString("levelMess");

		PopupQQ.statsLabel[2].text = Supersonic.TextHandler.GetString("trophiescollectedMess");

		PopupQQ.statsLabel[3].text = Supersonic.TextHandler.GetString("questscompletedMess");

		PopupQQ.statsLabel[4].text = Supersonic.TextHandler.GetString("achievementsMess") + ":";

		PopupQQ.statsLabel[5].text = Supersonic.TextHandler.GetString("correctanswerMess");

		int zero_point = -120;
		
		// Seven rows from Y 70 down in steps of 45: 70, 25, -20, -65, -110, -155 and -200. The
		// label and value in each row share the same Y.
		for (int i=0; i < 7; i++)
		{
			PopupQQ.statsLabel[i].localPositionY = PopupQQ.statsDataLabel[i].localPositionY = 190+zero_point-45*i;
		}
		
		PopupQQ.comp.statsPanel.hidden = false;
		
		PopupQQ.statsDataLabel[0].text = "" + (PlayerProgress.GetChapter() + 1);
		PopupQQ.statsDataLabel[1].text = "" + (QuizQuestQuestions.comp.getLevelIndex() + 1);
		// The totals 15 trophies, 30 quests and 10 achievements are fixed in the text.
		PopupQQ.statsDataLabel[2].text = PlayerProgress.GetNumberOfTrophiesOwned() + "/15";
		PopupQQ.statsDataLabel[3].text = PlayerProgress.GetNumberOfQuestsBeaten() + "/30";
		PopupQQ.statsDataLabel[4].text = PlayerProgress.getNumberOfAchievements()  + "/10";
		
		int correct = 0;
		
		// Integer percentage, guarded against no questions asked: 45 correct of 60 gives 75%, and
		// 0 asked gives 0%.
		if (PlayerProgress.getNumberOfQuestionsAsked() > 0) correct = PlayerProgress.getNumberOfCorrectAnswers()*100/PlayerProgress.getNumberOfQuestionsAsked();
		
		PopupQQ.statsDataLabel[5].text = PlayerProgress.getNumberOfCorrectAnswers() + "/" + PlayerProgress.getNumberOfQuestionsAsked() + " (" + correct + "%)";

		string temp_stat = "statuslevel" + ((PlayerProgress.GetNumberOfQuestsBeaten()/3)+1) + "Mess";

			PopupQQ.statsDataLabel[7].text = Supersonic.TextHandler.GetString(temp_stat);

		PopupQQ.comp.statsMenuItemContainer.hiddenRecursive = false;
		
		// The chapter row is filled but then hidden, so the visible stats start with level.
		PopupQQ.statsLabel[0].hidden = true;
		PopupQQ.statsDataLabel[0].hidden = true;
	}

	/// <summary>
	/// Store front menu. On the first level the powerups entry is left hidden and specials moves up
	/// into the top slot. The lives entry appears only when the player has no lives.
	/// </summary>
	public void setupStoreMenu()
	{
		TurnOffEverything();

		if (QuizQuestQuestions.comp.getLevelIndex() > 0)
		{
			PopupQQ.popupButton[0].hiddenRecursive = false;
		}
		else
		{
			PopupQQ.popupButton[1].localPositionY = POP_UP_BUTTON_Y;
		}

		PopupQQ.popupButton[1].hiddenRecursive = false;
		
		PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString("powerups2Mess");

		PopupQQ.popupLabel[1].text = Supersonic.TextHandler.GetString("specialsMess");

		if (PlayerProgress.GetNumLives() == 0)
		{
			PopupQQ.popupButton[2].hiddenRecursive = false;
			
			PopupQQ.popupLabel[2].text = Supersonic.TextHandler.GetString("livesMess");
		}

		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("storeMess");
	}

	/// <summary>
	/// Powerup purchase prompt for the powerup chosen in QuizQuestCreate. It shows the icon with
	/// the count owned and an explanation, a continue button and a get-more button above it.
	/// holdFadeFlag is set before the reset.
	/// </summary>
	public void setupPowerupPurchase()
	{
		PopupQQ.comp.holdFadeFlag = true;

		TurnOffEverything();

		PopupQQ.comp.xButton.hidden = false;
		PopupQQ.comp.backButton.hidden = true;

		int which_power_up = (int)QuizQuestCreate.comp.purchasePowerupID;

		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString(QuizQuestCreate.powerupNames[which_power_up]);

		PopupQQ.comp.popupTitle.hiddenRecursive = false;
		
		QuizQuestCreate.powerupPic[which_power_up].button.hiddenRecursive = false;

		QuizQuestCreate.powerupPic[which_power_up].button.localPosition = new Vector2(0,215);
		
			QuizQuestCreate.powerupPic[which_power_up].info.text = "x" + PlayerProgress.GetNumPowerups(which_power_up);

		PopupQQ.comp.popuptext2.hiddenRecursive = false;

		PopupQQ.comp.popuptext2.scale = new Vector2(0.5f,0.5f);

		PopupQQ.comp.popuptext2.localPosition = new Vector2(0,160);

		string tempString;

		// With none left the text explains that the player tried to use this powerup, naming it in
		// quotes, before the usual description; otherwise only the description is shown.
		if (PlayerProgress.GetNumPowerups(which_power_up) == 0)
		{
			tempString = Supersonic.TextHandler.GetString("youtried1Mess") + " '";
			tempString = tempString + Supersonic.TextHandler.GetString(QuizQuestCreate.powerupNames[which_power_up]) + "' ";

			tempString = tempString + Supersonic.TextHandler.GetString("youtried2Mess") + " ";
			tempString = tempString + Supersonic.TextHandler.GetString(QuizQuestCreate.powerupInfo[which_power_up]);
		}
		else
		{
			tempString = Supersonic.TextHandler.GetString(QuizQuestCreate.powerupInfo[which_power_up]);
		}

		PopupQQ.comp.popuptext2.text = tempString;

		PopupQQ.popupButton[0].localPositionY = -290;

		PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString("continueMess");

		PopupQQ.popupButton[0].hiddenRecursive = false;
		
		PopupQQ.popupButton[1].localPositionY = -170;

		PopupQQ.popupLabel[1].text = Supersonic.TextHandler.GetString("getmoreMess");

		PopupQQ.popupButton[1].hiddenRecursive = false;
	}

	/// <summary>
	/// Info popup for the powerup at ButtonProcesses.buttonSelected. The count is prefixed with a
	/// plus sign, and the x button is the way out, with the back button hidden.
	/// </summary>
	public void setupPowerupInfo()
	{
		TurnOffEverything();

		PopupQQ.comp.xButton.hidden = false;
		PopupQQ.comp.backButton.hidden = true;

		int which_power_up = ButtonProcesses.comp.buttonSelected;

		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString( QuizQuestCreate.powerupNames[which_power_up]);

		PopupQQ.comp.popupTitle.hiddenRecursive = false;
		
		QuizQuestCreate.powerupPic[which_power_up].button.hiddenRecursive = false;

		QuizQuestCreate.powerupPic[which_power_up].button.localPosition = new Vector2(0,215);
		
		QuizQuestCreate.powerupPic[which_power_up].info.text = "+" + PlayerProgress.GetNumPowerups(which_power_up);
		
		PopupQQ.comp.popuptext2.hiddenRecursive = false;
		
		PopupQQ.comp.popuptext2.scale = new Vector2(0.5f,0.5f);
		
		PopupQQ.comp.popuptext2.localPosition = new Vector2(0,160);
		
		PopupQQ.comp.popuptext2.text = Supersonic.TextHandler.GetString(QuizQuestCreate.powerupInfo[which_power_up]);
		
		PopupQQ.popupButton[0].localPositionY = -290;
		
		PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString("cancelMess");
		
		PopupQQ.popupButton[0].hiddenRecursive = false;
		
		PopupQQ.popupButton[1].localPositionY = -170;

		PopupQQ.popupLabel[1].text = Supersonic.TextHandler.GetString("getmoreMess");
		
		PopupQQ.popupButton[1].hiddenRecursive = false;
	}

	/// <summary>
	/// Same content as setupPowerupInfo but with an x prefix on the count, and the back button
	/// replaces the x button, for use inside a menu that has a previous page.
	/// </summary>
	public void setupPowerupInfo2()
	{
		TurnOffEverything();

		PopupQQ.comp.xButton.hidden = true;
		PopupQQ.comp.backButton.hidden = false;

		int which_power_up = ButtonProcesses.comp.buttonSelected;

		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString( QuizQuestCreate.powerupNames[which_power_up]);

		PopupQQ.comp.popupTitle.hiddenRecursive = false;
		
		QuizQuestCreate.powerupPic[which_power_up].button.hiddenRecursive = false;

		QuizQuestCreate.powerupPic[which_power_up].button.localPosition = new Vector2(0,215);
		
		QuizQuestCreate.powerupPic[which_power_up].info.text = "x" + PlayerProgress.GetNumPowerups(which_power_up);
		
		PopupQQ.comp.popuptext2.hiddenRecursive = false;
		
		PopupQQ.comp.popuptext2.scale = new Vector2(0.5f,0.5f);
		
		PopupQQ.comp.popuptext2.localPosition = new Vector2(0,160);
		
		PopupQQ.comp.popuptext2.text = Supersonic.TextHandler.GetString(QuizQuestCreate.powerupInfo[which_power_up]);
		
		PopupQQ.popupButton[0].localPositionY = -290;
		
		PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString("cancelMess");
		
		PopupQQ.popupButton[0].hiddenRecursive = false;
		
		PopupQQ.popupButton[1].localPositionY = -170;
		
		PopupQQ.popupLabel[1].text = Supersonic.TextHandler.GetString("getmoreMess");
		
		PopupQQ.popupButton[1].hiddenRecursive = false;
	}
	
	/// <summary>
	/// Powerup selection before a quiz, four rows per page. A small continue button goes in the
	/// bottom left, and buttons 1 to 4 are narrowed rows at Y 190, 70, -50 and -170 (310 minus 120
	/// per row).
	/// </summary>
	public void setupPowerupintro(bool first)
	{
		TurnOffEverything();
		
		PopupQQ.comp.xButton.hidden = true;

		PopupQQ.comp.backButton.hiddenRecursive = true;
		
		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("selectpowerupsMess");

		PopupQQ.comp.popupTitle.hiddenRecursive = false;
		
		PopupQQ.popupButton[0].localPositionX = -150;
		PopupQQ.popupButton[0].localPositionY = -290;

		PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString("continueMess");

		PopupQQ.popupButton[0].hiddenRecursive = false;
		
		PopupQQ.popupButton[0].scale = new Vector2(0.5f, 1);


		int yStart = 310;

		// pageIndex is the first powerup on the current page; page 1 starts at powerup 4, so its
		// row 1 shows powerup 4's name.
		int pageIndex = QuizQuestCreate.comp.powerupPage * 4;
		for (int i=1; i < 5; i++)
		{
			PopupQQ.popupButton[i].localPositionY = yStart - i*120;

			PopupQQ.popupButton[i].scale = new Vector2(0.65f, 1);
		
			PopupQQ.popupButton[i].hiddenRecursive = false;
			
			// A row's name is set only when its powerup index exists, so a partly filled last page
			// leaves the extra rows without a new name.
			if (pageIndex+i-1 < QuizQuestCreate.NUMPOWERUPS)
			{
				QuizQuestCreate.comp.powerup[i-1].button.hiddenRecursive = false;
				PopupQQ.popupLabel[i].text = Supersonic.TextHandler.GetString(QuizQuestCreate.powerupNames[i-1 + pageIndex]);
			}
		}
		
		PopupQQ.comp.page1Button.localPositionX = 60;
		PopupQQ.comp.page2Button.localPositionX = 260;
		
		PopupQQ.comp.popuptext2.hiddenRecursive = false;
		
		PopupQQ.comp.popuptext2.scale = new Vector2(0.375f, 0.375f);
		
		PopupQQ.comp.popuptext2.localPosition = new Vector2(160, -280);
		
		PopupQQ.comp.popuptext3.hiddenRecursive = false;
		
		PopupQQ.comp.popuptext3.scale = new Vector2(0.375f, 0.375f);
		
		PopupQQ.comp.popuptext3.localPosition = new Vector2(0, 280);
		
		// Calls after the first one advance the page before the page-1 handler refreshes the
		// page's contents.
		if (!first) QuizQuestCreate.comp.powerupPage++;

		ButtonProcesses.comp.processpage1ButtonPressed();
	}

	/// <summary>
	/// Waiting screen shown while store products load. The title comes from whichever PRE_STORE id
	/// is on top of the menu stack, the id that the store methods push when they defer.
	/// </summary>
	public void setupPreStore()
	{
		TurnOffEverything();

		PopupQQ.comp.xButton.hiddenRecursive = false;
		PopupQQ.comp.backButton.hiddenRecursive = true;

		PopupQQ.comp.popupTitle.hiddenRecursive = false;

		if (PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] == PopupQQ.popupid.PRE_STORE_SPECIALS)
		{
			PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("specialsMess");
		}

		if (PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] == PopupQQ.popupid.PRE_STORE_LIVES)
		{
			PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("livesMess");
		}

		if (PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] == PopupQQ.popupid.PRE_STORE_POWERUPS)
		{
			PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("powerups2Mess");
		}

		if (PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] == PopupQQ.popupid.PRE_STORE_REPEAT)
		{
			PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("repeatMess");
		}

		if (PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] == PopupQQ.popupid.PRE_STORE_NEXT_LEVEL)
		{
			PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("nextlevelMess");
		}
		
		PopupQQ.comp.popuptext1.hiddenRecursive = false;

		PopupQQ.comp.popuptext1.localPositionY = 200;

		PopupQQ.comp.popuptext1.text = Supersonic.TextHandler.GetString("pleasewaitMess");
	}

	/// <summary>
	/// Receipt for the repeat purchase: the bought item is shown as a locked button with the
	/// purchased badge (texture 1) and no price, and continue is at the bottom. Both the x and back
	/// buttons are hidden.
	/// </summary>
	public void setupRepeatPurchaseSuccess()
	{
		TurnOffEverything();

		PopupQQ.comp.backButton.hidden = true;
		PopupQQ.comp.xButton.hidden = true;

		PopupQQ.comp.popuptext1.hiddenRecursive = false;
		
		PopupQQ.comp.popuptext1.text = Supersonic.TextHandler.GetString("youpurchasedMess");

		PopupQQ.comp.popuptext1.localPositionY = 200;
		
		PopupQQ.popupButton[0].localPositionY = 50;
		
		PopupQQ.popupButton[0].hiddenRecursive = false;
		PopupQQ.popupButton[0].locked = true;
		
		PopupQQ.popupLabel[0].scale = new Vector2(0.55f, 0.55f);
		
		PopupQQ.popupLabel[0].localPositionX = -50;
		PopupQQ.popupLabel[0].localPositionY = 25;

		PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString("repeatsameMess");
		
		PopupQQ.priceLabelPicture[0].textureIndex = 1;
		
		PopupQQ.priceLabelPicture[0].localPositionY = 50;
		
		PopupQQ.priceLabelPicture[0].hiddenRecursive = false;
		
		PopupQQ.priceLabelText[0].hidden = true;

		PopupQQ.popupButton[1].localPositionY = -290;
				
		PopupQQ.popupLabel[1].text = Supersonic.TextHandler.GetString("continueMess");

		PopupQQ.popupButton[1].hiddenRecursive = false;
	}

	/// <summary>
	/// Receipt for the next-level purchase, laid out like the repeat receipt with the unlock text.
	/// </summary>
	public void setupNextLevelPurchaseSuccess()
	{
		TurnOffEverything();
		
		PopupQQ.comp.backButton.hidden = true;
		PopupQQ.comp.xButton.hidden = true;
		
		PopupQQ.comp.popuptext1.hiddenRecursive = false;
		
		PopupQQ.comp.popuptext1.text = Supersonic.TextHandler.GetString("youpurchasedMess");

		PopupQQ.comp.popuptext1.localPositionY = 200;
		
		PopupQQ.popupButton[0].localPositionY = 50;
		
		PopupQQ.popupButton[0].hiddenRecursive = false;
		PopupQQ.popupButton[0].locked = true;
		
		PopupQQ.popupLabel[0].scale = new Vector2(0.55f, 0.55f);
		
		PopupQQ.popupLabel[0].localPositionX = -50;
		PopupQQ.popupLabel[0].localPositionY = 25;
		
		PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString("unlocknextlevelMess");

		PopupQQ.priceLabelPicture[0].textureIndex = 1;
		
		PopupQQ.priceLabelPicture[0].localPositionY = 50;
		
		PopupQQ.priceLabelPicture[0].hiddenRecursive = false;
		
		PopupQQ.priceLabelText[0].hidden = true;
		
		PopupQQ.popupButton[1].localPositionY = -290;
		
		PopupQQ.popupLabel[1].text = Supersonic.TextHandler.GetString("continueMess");

		PopupQQ.popupButton[1].hiddenRecursive = false;
	}

	/// <summary>
	/// Receipt for the powerup pack stored in whichPowerupPack. It shows the pack name with its
	/// base amount, for example "name x 5", and its second description line; the back button stays
	/// available.
	/// </summary>
	public void setupPowerupsPurchaseSuccess()
	{
		TurnOffEverything();

		PopupQQ.comp.backButton.hidden = false;

		PopupQQ.comp.popuptext1.hiddenRecursive = false;

		PopupQQ.comp.popuptext1.text = Supersonic.TextHandler.GetString("youpurchasedMess");

		PopupQQ.comp.popuptext1.localPositionY = 200;
		
		PopupQQ.popupButton[0].localPositionY = 50;
		
		PopupQQ.popupButton[0].hiddenRecursive = false;
		PopupQQ.popupLabel2[0].hiddenRecursive = false;

		PopupQQ.popupButton[0].locked = true;

		PopupQQ.popupLabel[0].scale = new Vector2(0.5f, 0.5f);

		int baseAmount  = Exchange.comp.GetBaseAmountForPupsPackNumber(PopupQQ.comp.whichPowerupPack);

		string tempString = Exchange.comp.GetItemNameForPupsNumber(PopupQQ.comp.whichPowerupPack, 0);

		PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString(tempString); 
		PopupQQ.popupLabel[0].text = PopupQQ.popupLabel[0].text + " x " + baseAmount;

		tempString = Exchange.comp.GetItemNameForPupsNumber(PopupQQ.comp.whichPowerupPack, 1);

		PopupQQ.popupLabel2[0].hiddenRecursive = false;
		
		PopupQQ.popupLabel2[0].text = Supersonic.TextHandler.GetString(tempString);
		
		PopupQQ.popupLabel2[0].scale = new Vector2(0.37f, 0.37f);

		PopupQQ.priceLabelPicture[0].textureIndex = 1;

		PopupQQ.priceLabelPicture[0].localPositionY = 50;

		PopupQQ.priceLabelPicture[0].hiddenRecursive = false;

		PopupQQ.priceLabelText[0].hidden = true;
	}

	/// <summary>
	/// Receipt for a lives purchase. Pack 0 uses the lives item names and hides the back button.
	/// Any other pack uses the special item names at that index, the same mapping setupStoreLives
	/// uses for row 1, and keeps back.
	/// </summary>
	public void setupLivesPurchaseSuccess()
	{
		TurnOffEverything();

		if (PopupQQ.comp.whichLivesPack == 0)
		{
			PopupQQ.comp.backButton.hidden = true;
		}
		else
		{
			PopupQQ.comp.backButton.hidden = false;
		}

		PopupQQ.comp.popuptext1.hiddenRecursive = false;

		PopupQQ.comp.popuptext1.text = Supersonic.TextHandler.GetString("youpurchasedMess");

		PopupQQ.comp.popuptext1.localPositionY = 200;

		PopupQQ.popupButton[0].localPositionY = 50;
		
		PopupQQ.popupButton[0].hiddenRecursive = false;

		PopupQQ.popupLabel2[0].hiddenRecursive = false;
		
		PopupQQ.popupButton[0].locked = true;
		
		PopupQQ.popupLabel[0].scale = new Vector2(0.5f, 0.5f);
		string tempString;

		if (PopupQQ.comp.whichLivesPack == 0)
		{
			tempString = Exchange.comp.GetItemNameForLivesNumber(PopupQQ.comp.whichLivesPack, 0);
		}
		else
		{
			tempString = Exchange.comp.GetItemNameForSpecialNumber(PopupQQ.comp.whichLivesPack, 0);
		}

		PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString(tempString); 
		
		PopupQQ.popupLabel2[0].hiddenRecursive = false;

		if (PopupQQ.comp.whichLivesPack == 0)
		{
			tempString = Exchange.comp.GetItemNameForLivesNumber(PopupQQ.comp.whichLivesPack, 1);
		}
		else
		{
			tempString = Exchange.comp.GetItemNameForSpecialNumber(PopupQQ.comp.whichLivesPack, 1);
		}

		PopupQQ.popupLabel2[0].text = Supersonic.TextHandler.GetString(tempString);
		
		PopupQQ.popupLabel2[0].scale = new Vector2(0.37f, 0.37f);
		
		PopupQQ.priceLabelPicture[0].textureIndex = 1;
		
		PopupQQ.priceLabelPicture[0].localPositionY = 50;
		
		PopupQQ.priceLabelPicture[0].hiddenRecursive = false;
		
		PopupQQ.priceLabelText[0].hidden = true;
	}
	
	/// <summary>
	/// Specials store. If products are not loaded, and a retry was not already requested, a failed
	/// request is restarted first. Then, if loading is under way, PRE_STORE_SPECIALS is pushed onto
	/// the menu stack, GOTO_MENU is set and the method returns without drawing. In any other state
	/// the page is drawn with a closed store.
	/// </summary>
	public void setupStoreSpecials()
	{
		Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_SPECIALS_MENU_CLICKED);

		if ((Example.comp.doWeHaveOurProducts() == false) && (PopupQQ.comp.tryProductsAgain == false))
		{
			if ((Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_FAIL)  || (Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_KICK_FAIL))
			{
				Example.comp.doRequestProducts();
			}

			if (Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_GETTING_PRODUCTS)
			{
				PopupQQ.comp.popupMenuArrayIndex++;
				
				PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.PRE_STORE_SPECIALS;

				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;

				return;
			}
		}

		TurnOffEverything();

		// The back button is hidden at the root of the menu stack, since there is no earlier page.
		if (PopupQQ.comp.popupMenuArrayIndex == 0)
		{
			PopupQQ.comp.backButton.hidden = true;
		}
		else
		{
			PopupQQ.comp.backButton.hidden = false;
		}
		
		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("specialsMess");
		
		PopupQQ.comp.popupID = PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex];
		PopupQQ.comp.popupStatus = PopupQQ.popupstatus.WAITING_FOR_INPUT;

		Vector2 sc;
		
		sc.x = 0.5f;
		sc.y = 0.5f;
		
		int i = 0;

		// One row per special item, 122 apart from Y 200. With no products each row is locked.
		for (; i < Exchange.comp.HowManySpecialItems(); i++)
		{
			PopupQQ.popupButton[i].localPositionY = 200-i*122;
			
			PopupQQ.popupButton[i].hiddenRecursive = false;

			PopupQQ.popupLabel2[i].hiddenRecursive = false;

			if (!Example.comp.doWeHaveOurProducts()) 
			{
				PopupQQ.popupButton[i].locked = true;
			}
	
			PopupQQ.popupLabel[i].scale = sc;

			string temp_string = Exchange.comp.GetItemNameForSpecialNumber(i, 0);
			
			string temp_id = Exchange.comp.GetItemIDForSpecialNumber(i);

			PopupQQ.popupLabel[i].text = Supersonic.TextHandler.GetString(temp_string);

			// The description line is shown when products are loaded, or when the player already
			// owns the item through either of the two flags checked here, so owned items still
			// read correctly offline. Otherwise it shows the connection message.
			bool flag = Example.comp.doWeHaveOurProducts();

			if ((temp_id == "drq.iap.special.incregenlives") && (PlayerProgress.GetIncMaxRegen() == 1)) flag = true;
			if ((temp_id == "drq.iap.special.removeads") && (PlayerProgress.GetNoAdverts() == 1)) flag = true;
			
			if (flag)
			{
				temp_string = Exchange.comp.GetItemNameForSpecialNumber(i, 1);
			
				PopupQQ.popupLabel2[i].text = Supersonic.TextHandler.GetString(temp_string);

				PopupQQ.popupLabel2[i].scale = new Vector2(0.37f, 0.37f);
			}
			else
			{
				PopupQQ.popupLabel2[i].text = Supersonic.TextHandler.GetString("unabletoconnectMess");
			}
			
			PopupQQ.priceLabelPicture[i].hiddenRecursive = false;
		
			string priceString = string.Empty;

			temp_string = Exchange.comp.GetItemIDForSpecialNumber(i);
			
			if (Example.comp.doWeHaveOurProducts()) 
			{
				for (int j=0; j < Exchange.comp.HowManyItems(); j++)
				{
					if (temp_string == Example.comp.allProducts[j].id)
					{
						priceString = Example.comp.allProducts[j].formattedPrice;
						
						break;
					}	
				}
			}	
		
			// Without products the price label drops 20 units and reads closed; TurnOffEverything
			// moves it back to Y 40 each time.
			if (Example.comp.doWeHaveOurProducts() == false)
			{
				PopupQQ.priceLabelText[i].localPositionY -= 20;

				PopupQQ.priceLabelText[i].text = Supersonic.TextHandler.GetString("closedMess");
			}
			else 
			{
				PopupQQ.priceLabelText[i].text = Supersonic.TextHandler.GetString("buyMess") + priceString;
			}

			// Items already owned are locked, get the purchased badge, and have no price.
			if (((temp_id == "drq.iap.special.incregenlives")  && (PlayerProgress.GetIncMaxRegen() == 1)) || ((temp_id == "drq.iap.special.removeads") && (PlayerProgress.GetNoAdverts() == 1)))
			{
				PopupQQ.popupButton[i].locked = true;		
				
				PopupQQ.priceLabelPicture[i].textureIndex = 1;
				
				PopupQQ.priceLabelText[i].hidden = true;
			}
		}

		PopupQQ.popupButton[i].localPositionY = 200-i*122-20;
			
		PopupQQ.popupButton[i].hiddenRecursive = false;
				
		PopupQQ.popupLabel[i].text = Supersonic.TextHandler.GetString("restorepurchasesMess");

		if (Example.comp.doWeHaveOurProducts() == false) 
		{
			PopupQQ.popupButton[i].locked = true;
		}	

		PopupQQ.popupButton[i].hiddenRecursive = true;
	}


	/// <summary>
	/// Receipt for the special pack stored in whichSpecialPack, with its name and second line, laid
	/// out like the other receipts.
	/// </summary>
	public void setupSpecialsSuccess()
	{
		TurnOffEverything();
		
		PopupQQ.comp.backButton.hidden = false;
		
		PopupQQ.comp.popuptext1.hiddenRecursive = false;
		
		PopupQQ.comp.popuptext1.text = Supersonic.TextHandler.GetString("youpurchasedMess");

		PopupQQ.comp.popuptext1.localPositionY = 200;
		
		PopupQQ.popupButton[0].localPositionY = 50;
		
		PopupQQ.popupButton[0].hiddenRecursive = false;

		PopupQQ.popupLabel2[0].hiddenRecursive = false;
		
		PopupQQ.popupButton[0].locked = true;
		
		PopupQQ.popupLabel[0].scale = new Vector2(0.5f, 0.5f);
		
		string tempString = Exchange.comp.GetItemNameForSpecialNumber(PopupQQ.comp.whichSpecialPack, 0);
		
		PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString(tempString);
		
		tempString = Exchange.comp.GetItemNameForSpecialNumber(PopupQQ.comp.whichSpecialPack, 1);
		
		PopupQQ.popupLabel2[0].text = Supersonic.TextHandler.GetString(tempString);

		PopupQQ.popupLabel2[0].scale = new Vector2(0.37f, 0.37f);
		
		PopupQQ.priceLabelPicture[0].textureIndex = 1;
		
		PopupQQ.priceLabelPicture[0].localPositionY = 50;
		
		PopupQQ.priceLabelPicture[0].hiddenRecursive = false;
		
		PopupQQ.priceLabelText[0].hidden = true;
	}

	/// <summary>
	/// Restore-purchases result. With nothing restored it shows one message and returns. Otherwise
	/// each restored product gets a locked row with the purchased badge from Y 50 down in steps of
	/// 122, named through restoreNameStringID.
	/// </summary>
	public void setupRestorePurchasesSuccess()
	{
		TurnOffEverything();
		
		PopupQQ.comp.backButton.hidden = false;
		
		PopupQQ.comp.popuptext1.hiddenRecursive = false;
		
		PopupQQ.comp.popuptext1.localPositionY = 200;

		if (PopupQQ.comp.numPurchasesRestored == 0)
		{
			PopupQQ.comp.popuptext1.text = Supersonic.TextHandler.GetString("nopurchasestorestoreMess");
		
			return;
		}

		PopupQQ.comp.popuptext1.text = Supersonic.TextHandler.GetString("yourestoredMess");
		
		for (int i=0; i < PopupQQ.comp.numPurchasesRestored; i++)
		{
			PopupQQ.popupButton[i].localPositionY = 50-i*122;
			
			PopupQQ.popupButton[i].hiddenRecursive = false;
			
			PopupQQ.popupLabel2[i].hiddenRecursive = false;
			
			PopupQQ.popupButton[i].locked = true;
			
			PopupQQ.popupLabel[i].scale = new Vector2(0.5f, 0.5f);
			
			string tempString = Exchange.comp.getNameStringFromProductID(PopupQQ.comp.restoreNameStringID[i], 0);
			
			PopupQQ.popupLabel[i].text = Supersonic.TextHandler.GetString(tempString);
			
			tempString = Exchange.comp.getNameStringFromProductID(PopupQQ.comp.restoreNameStringID[i], 1);
			
			PopupQQ.popupLabel2[i].text = Supersonic.TextHandler.GetString(tempString);
			
			PopupQQ.popupLabel2[i].scale = new Vector2(0.37f, 0.37f);
			
			PopupQQ.priceLabelPicture[i].hiddenRecursive = false;
			
			PopupQQ.popupButton[i].locked = true;
			PopupQQ.priceLabelPicture[i].textureIndex = 1;
			
			PopupQQ.priceLabelPicture[i].localPositionY = 50-i*122;
			
			PopupQQ.priceLabelText[i].hidden = true;
		}
	}

	/// <summary>
	/// Lives store, with the same deferral to a waiting screen as setupStoreSpecials but pushing
	/// PRE_STORE_LIVES.
	/// </summary>
	public void setupStoreLives()
	{
		if ((Example.comp.doWeHaveOurProducts() == false) && (PopupQQ.comp.tryProductsAgain == false))
		{
			if ((Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_FAIL)  || (Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_KICK_FAIL))
			{
				Example.comp.doRequestProducts();
			}

			if (Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_GETTING_PRODUCTS)
			{
				PopupQQ.comp.popupMenuArrayIndex++;
				
				PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.PRE_STORE_LIVES;

				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;

				return;
			}
		}

		TurnOffEverything();

		if (PopupQQ.comp.popupMenuArrayIndex == 0)
		{
			PopupQQ.comp.backButton.hidden = true;
		}
		else
		{
			PopupQQ.comp.backButton.hidden = false;
		}

		PopupQQ.comp.popupTitle.hiddenRecursive = false;
			
		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("livesMess");
		
		PopupQQ.comp.popupID = PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex];
		PopupQQ.comp.popupStatus = PopupQQ.popupstatus.WAITING_FOR_INPUT;
	
		Vector2 sc;
		
		sc.x = 0.5f;
		sc.y = 0.5f;
		
		int i = 0;

		// Row 0, the lives pack, appears only when the player has no lives; with any lives left
		// the loop starts at row 1. Row 1 is special item 1, which counts as owned when the
		// regeneration upgrade flag is 1.
		if (PlayerProgress.GetNumLives() > 0) i = 1;

		for (; i < 2; i++)
		{
			PopupQQ.popupButton[i].localPositionY = 200-i*122;
			
			PopupQQ.popupButton[i].hiddenRecursive = false;
			
			PopupQQ.popupLabel2[i].hiddenRecursive = false;
			
			if (!Example.comp.doWeHaveOurProducts()) 
			{
				PopupQQ.popupButton[i].locked = true;
			}
			
			PopupQQ.popupLabel[i].scale = sc;
		
			string tempString;

			// Row 0 reads the lives pack catalogue and row 1 reads the specials catalogue at index
			// 1, both for names and for the product id used in the price lookup.
			if (i == 0)
			{
				tempString = Exchange.comp.GetItemNameForLivesNumber(i, 0);
			}
			else
			{
				tempString = Exchange.comp.GetItemNameForSpecialNumber(i, 0);
			}

			PopupQQ.popupLabel[i].text = Supersonic.TextHandler.GetString(tempString);
			
			bool flag = Example.comp.doWeHaveOurProducts();
			
			if ((i == 1) && (PlayerProgress.GetIncMaxRegen() == 1)) flag = true;
			
			if (flag)
			{
				if (i == 0)
				{
					tempString = Exchange.comp.GetItemNameForLivesNumber(i, 1);
				}
				else
				{
					tempString = Exchange.comp.GetItemNameForSpecialNumber(i, 1);
				}
			
				PopupQQ.popupLabel2[i].text = Supersonic.TextHandler.GetString(tempString);
				
				PopupQQ.popupLabel2[i].scale = new Vector2(0.38f, 0.38f);
			}
			else
			{
				PopupQQ.popupLabel2[i].text = Supersonic.TextHandler.GetString("unabletoconnectMess");
			}
			
			PopupQQ.priceLabelPicture[i].hiddenRecursive = false;
			
			PopupQQ.priceLabelPicture[i].localPositionY = 200-i*122;
			
			string priceString = string.Empty;
			
			if (i == 0)
			{
				tempString = Exchange.comp.GetItemIDForLivesPackNumber(i);
			}
			else
			{
				tempString = Exchange.comp.GetItemIDForSpecialNumber(i);
			}
			
			if (Example.comp.doWeHaveOurProducts()) 
			{
				for (int j=0; j < Exchange.comp.HowManyItems(); j++)
				{
					if (tempString == Example.comp.allProducts[j].id)
					{
						priceString = Example.comp.allProducts[j].formattedPrice;
						
						break;
					}	
				}
			}	
			
			if (Example.comp.doWeHaveOurProducts() == false)
			{
				PopupQQ.priceLabelText[i].localPositionY -= 20;
				
				PopupQQ.priceLabelText[i].text = Supersonic.TextHandler.GetString("closedMess");
			}
			else 
			{
				PopupQQ.priceLabelText[i].text = Supersonic.TextHandler.GetString("buyMess") + priceString;
			}

			// The owned upgrade is locked, gets the purchased badge and has its price hidden, as
			// on the specials page.
			if ((i == 1) && (PlayerProgress.GetIncMaxRegen() == 1))
			{
				PopupQQ.popupButton[i].locked = true;		

				PopupQQ.priceLabelPicture[i].textureIndex = 1;
				
				PopupQQ.priceLabelText[i].hidden = true;
			}
		}

		// Button 6 opens the Tapjoy offer wall when the config turns Tapjoy on.
		if (PlayerProgress.GetTapjoyOn())
		{
			// This row is outside the lives loop, so it shows only when the player progress flag
			// is on.
			PopupQQ.popupLabel[6].text = Supersonic.TextHandler.GetString("tapjoyoffersMess");

			PopupQQ.popupButton[6].hiddenRecursive = false;
		}
	}

	/// <summary>
	/// Powerup store. special=true shows every powerup and pack regardless of level and hides the
	/// back button. It uses the same deferral as the other store pages, pushing PRE_STORE_POWERUPS.
	/// </summary>
	public void setupStorePowerups(bool special)
	{
		if ((Example.comp.doWeHaveOurProducts() == false) && (PopupQQ.comp.tryProductsAgain == false) )
		{
			if ((Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_FAIL)  || (Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_KICK_FAIL))
			{
				Example.comp.doRequestProducts();
			}

			if (Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_GETTING_PRODUCTS)
			{
				PopupQQ.comp.popupMenuArrayIndex++;
				
				PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.PRE_STORE_POWERUPS;

				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;

				return;
			}
		}

		TurnOffEverything();

		int pos = -44;

		// Powerup icons go in a column at X -260 from Y -44, 122 apart. Below level index 4
		// powerup 1 is skipped, and below 6 powerup 0, but the position still advances, so every
		// icon keeps the same place.
		for (int i=0; i < QuizQuestCreate.NUMPOWERUPS; i++)
		{

			if (!special)
			{
				if ((QuizQuestQuestions.comp.getLevelIndex() < 4) && (i == 1)) 
				{
					pos += 122;
					continue;
				}
				if ((QuizQuestQuestions.comp.getLevelIndex() < 6) && (i == 0)) 
				{	
					pos += 122;
					continue;
				}
			}
			QuizQuestCreate.powerupPic[i].button.hiddenRecursive = false;
			QuizQuestCreate.powerupPic[i].button.localPosition = new Vector2(-260,pos);

			QuizQuestCreate.powerupPic[i].info.text = "x" + PlayerProgress.GetNumPowerups(i);

			pos += 122;
		}

		PopupQQ.comp.xButton.hidden = false;

		if (PopupQQ.comp.popupMenuArrayIndex == 0)
		{
			PopupQQ.comp.backButton.hidden = true;
		}
		else
		{
			PopupQQ.comp.backButton.hidden = false;
		}

		if (special)
		{
			PopupQQ.comp.backButton.hidden = true;
		}

		PopupQQ.comp.popupTitle.hiddenRecursive = false;
			
		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("powerups2Mess");
		
		PopupQQ.comp.popupID = PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex];
		PopupQQ.comp.popupStatus = PopupQQ.popupstatus.WAITING_FOR_INPUT;
	
		Vector2 sc;
		
		sc.x = 0.5f;
		sc.y = 0.5f;
		
		int j = 0;

		// With N pup items the loop covers packs 0 to N-2, and k = N-2-count sets rows bottom-up.
		// For N = 4, packs 0, 1 and 2 go to Y -44, 78 and 200, level with the matching icons. The
		// same level rules skip packs 1 and 0, and j counts the rows actually laid out.
		for (int i = Exchange.comp.HowManyPupsItems() - 1, count=0; count < i; count++)
		{
			int  k = i - 1 - count;

			if (!special)
			{
				if ((QuizQuestQuestions.comp.getLevelIndex() < 4) && (count == 1)) continue;
				if ((QuizQuestQuestions.comp.getLevelIndex() < 6) && (count == 0)) continue;
			}

			PopupQQ.popupButton[count].localPositionY = 200-k*122;
			
			PopupQQ.popupButton[count].hiddenRecursive = false;
			
			PopupQQ.popupLabel2[count].hiddenRecursive = false;
			
			if (!Example.comp.doWeHaveOurProducts()) 
			{
				PopupQQ.popupButton[count].locked = true;
			}
			
			PopupQQ.popupLabel[count].scale = sc;
			
			string tempString;

			tempString = Exchange.comp.GetItemNameForPupsNumber(count, 0);
		
			PopupQQ.popupLabel[count].text = Supersonic.TextHandler.GetString(tempString);
			
			// With products loaded the label gains the pack's base amount, for example " x 5", and
			// the second line gets its description. Otherwise the second line shows the connection
			// message.
			if (Example.comp.doWeHaveOurProducts())
			{
				int baseAmount  = Exchange.comp.GetBaseAmountForPupsPackNumber(count);

				tempString = " x " + baseAmount;

				PopupQQ.popupLabel[count].text += tempString;

				tempString = Exchange.comp.GetItemNameForPupsNumber(count, 1);
				
				PopupQQ.popupLabel2[count].text = Supersonic.TextHandler.GetString(tempString);
				
				PopupQQ.popupLabel2[count].scale = new Vector2(0.38f, 0.38f);
			}
			else
			{
				PopupQQ.popupLabel2[count].text = Supersonic.TextHandler.GetString("unabletoconnectMess");
			}
			
			PopupQQ.priceLabelPicture[count].hiddenRecursive = false;
			
			PopupQQ.priceLabelPicture[count].localPositionY = 200-k*122;
			
			string priceString = string.Empty;
			
			tempString = Exchange.comp.GetItemIDForPupsPackNumber(count);
			
			if (Example.comp.doWeHaveOurProducts()) 
			{
				for (int x=0; x < Exchange.comp.HowManyItems(); x++)
				{
					if (tempString == Example.comp.allProducts[x].id)
					{
						priceString = Example.comp.allProducts[x].formattedPrice;
						
						break;
					}	
				}
			}	
			
			if (Example.comp.doWeHaveOurProducts() == false)
			{
				PopupQQ.priceLabelText[count].localPositionY -= 20;
				
				PopupQQ.priceLabelText[count].text = Supersonic.TextHandler.GetString("closedMess");
			}
			else 
			{
				PopupQQ.priceLabelText[count].text = Supersonic.TextHandler.GetString("buyMess") + priceString;
			}

			j++;
		}

		// The extra offer row at Y -220 uses j, the number of rows laid out above, as both its
		// button slot and its pack index. It also shows a picture of powerup 0 with the count
		// owned and a special-offer caption.
		if (PlayerProgress.allowPanicPillSuper())
		{
			int yStart = -220;
			
			PopupQQ.popupButton[j].localPositionY = yStart;
			
			PopupQQ.popupButton[j].hiddenRecursive = false;
			
			PopupQQ.popupLabel2[j].hiddenRecursive = false;
			
			if (!Example.comp.doWeHaveOurProducts()) 
			{
				PopupQQ.popupButton[j].locked = true;
			}
			
			PopupQQ.popupLabel[j].scale = sc;
			
			string tempString;
			
			tempString = Exchange.comp.GetItemNameForPupsNumber(j, 0);
			
			PopupQQ.popupLabel[j].text = Supersonic.TextHandler.GetString(tempString);
			
			if (Example.comp.doWeHaveOurProducts())
			{
				int baseAmount  = Exchange.comp.GetBaseAmountForPupsPackNumber(j);
				
				tempString = " x " + baseAmount;
				
				PopupQQ.popupLabel[j].text += tempString;
				
				tempString = Exchange.comp.GetItemNameForPupsNumber(j, 1);
				
				PopupQQ.popupLabel2[j].text = Supersonic.TextHandler.GetString(tempString);
				
				PopupQQ.popupLabel2[j].scale = new Vector2(0.38f, 0.38f);
			}
			else
			{
				PopupQQ.popupLabel2[j].text = Supersonic.TextHandler.GetString("unabletoconnectMess");
			}
			
			PopupQQ.priceLabelPicture[j].hiddenRecursive = false;
			
			PopupQQ.priceLabelPicture[j].localPositionY = yStart;
			
			string priceString = string.Empty;
			
			tempString = Exchange.comp.GetItemIDForPupsPackNumber(j);
			
			if (Example.comp.doWeHaveOurProducts()) 
			{
				for (int x=0; x < Exchange.comp.HowManyItems(); x++)
				{
					if (tempString == Example.comp.allProducts[x].id)
					{
						priceString = Example.comp.allProducts[x].formattedPrice;
						
						break;
					}	
				}
			}	
			
			if (Example.comp.doWeHaveOurProducts() == false)
			{
				PopupQQ.priceLabelText[j].localPositionY -= 20;
				PopupQQ.priceLabelText[j].text = Supersonic.TextHandler.GetString("closedMess");
			}
			else 
			{
				PopupQQ.priceLabelText[j].text = Supersonic.TextHandler.GetString("buyMess") + priceString;
			}

			QuizQuestCreate.comp.powerupPicPP.hiddenRecursive = false;
			QuizQuestCreate.comp.powerupPicPPText.text = "x" + PlayerProgress.GetNumPowerups(0);

			QuizQuestCreate.comp.powerupPicPP2.hiddenRecursive = false;
			QuizQuestCreate.comp.powerupPicPPText2.text = Supersonic.TextHandler.GetString("specialofferMess");
		}
	}

	/// <summary>
	/// Repeat purchase store: one buy row at the top slot with the repeat text, the price badge and
	/// a back button, or locked with the connection message while products are unavailable. It uses
	/// the same deferral as the other stores, pushing PRE_STORE_REPEAT.
	/// </summary>
	public void setupStoreRepeat()
	{
		if ((Example.comp.doWeHaveOurProducts() == false) && (PopupQQ.comp.tryProductsAgain == false) )
		{
			if ((Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_FAIL)  || (Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_KICK_FAIL))
			{
				Example.comp.doRequestProducts();
			}

			if (Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_GETTING_PRODUCTS)
			{
				PopupQQ.comp.popupMenuArrayIndex++;
				
				PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.PRE_STORE_REPEAT;

				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;

				return;
			}
		}

		TurnOffEverything();

		PopupQQ.comp.xButton.hidden = true;

		PopupQQ.comp.backButton.hidden = false;

		PopupQQ.comp.popupTitle.hiddenRecursive = false;
		
		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("repeatMess");
		
		PopupQQ.comp.popupID = PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex];
		PopupQQ.comp.popupStatus = PopupQQ.popupstatus.WAITING_FOR_INPUT;

		PopupQQ.popupButton[0].localPositionY = POP_UP_BUTTON_Y;
		
		PopupQQ.popupButton[0].hiddenRecursive = false;

		if (Example.comp.doWeHaveOurProducts() == false) 
		{
			PopupQQ.popupButton[0].locked = true;
		}

		Vector2 sc;
		
		sc.x = 0.55f;
		sc.y = 0.55f;

		PopupQQ.popupLabel[0].scale = sc;

		PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString("repeatsameMess");

		PopupQQ.popupLabel[0].localPositionX = -50;

		PopupQQ.popupLabel[0].localPositionY = 25;

		if (Example.comp.doWeHaveOurProducts() == false) 
		{
			PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString("unabletoconnectMess");
		}

		PopupQQ.priceLabelPicture[0].hiddenRecursive = false;
		
		PopupQQ.priceLabelPicture[0].localPositionY = 150;

		string priceString = string.Empty;
		// Same linear price lookup as setupPayToContinue, run only when products exist.
		string tempString = Exchange.comp.GetItemIDForRepeatPackNumber(0);
			
		if (Example.comp.doWeHaveOurProducts()) 
		{
			for (int i=0; i < Exchange.comp.HowManyItems(); i++)
			{
				if (tempString == Example.comp.allProducts[i].id)
				{
					priceString = Example.comp.allProducts[i].formattedPrice;
					
					break;
				}	
			}
		}	
		
		if (Example.comp.doWeHaveOurProducts() == false)
		{
			PopupQQ.priceLabelText[0].localPositionY -= 20;

			PopupQQ.priceLabelText[0].text = Supersonic.TextHandler.GetString("closedMess");
		}
		else 
		{
			PopupQQ.priceLabelText[0].text = Supersonic.TextHandler.GetString("buyMess") + priceString;
		}
	}

	/// <summary>
	/// Next-level store, the same as setupStoreRepeat but with the jump text and the next-level
	/// pack, deferring with PRE_STORE_NEXT_LEVEL.
	/// </summary>
	public void setupStoreNextLevel()
	{
		if ((Example.comp.doWeHaveOurProducts() == false) && (PopupQQ.comp.tryProductsAgain == false))
		{
			if ((Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_FAIL)  || (Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_KICK_FAIL))
			{
				Example.comp.doRequestProducts();
			}

			if (Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_GETTING_PRODUCTS)
			{
				PopupQQ.comp.popupMenuArrayIndex++;
				
				PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex] = PopupQQ.popupid.PRE_STORE_NEXT_LEVEL;

				PopupQQ.comp.popupStatus = PopupQQ.popupstatus.GOTO_MENU;

				return;
			}
		}
		
		TurnOffEverything();
		
		PopupQQ.comp.xButton.hidden = true;
		
		PopupQQ.comp.backButton.hidden = false;
		
		PopupQQ.comp.popupTitle.hiddenRecursive = false;
	
		PopupQQ.comp.popupTitle.text = Supersonic.TextHandler.GetString("nextlevelMess");
		
		PopupQQ.comp.popupID = PopupQQ.popupMenuArray[PopupQQ.comp.popupMenuArrayIndex];
		PopupQQ.comp.popupStatus = PopupQQ.popupstatus.WAITING_FOR_INPUT;

		PopupQQ.popupButton[0].localPositionY = POP_UP_BUTTON_Y;
		
		PopupQQ.popupButton[0].hiddenRecursive = false;
		
		if (Example.comp.doWeHaveOurProducts() == false) 
		{
			PopupQQ.popupButton[0].locked = true;
		}
		
		Vector2 sc;
		
		sc.x = 0.55f;
		sc.y = 0.55f;
		
		PopupQQ.popupLabel[0].scale = sc;
		
		PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString("jumptonextMess");
		
		PopupQQ.popupLabel[0].localPositionX = -50;
			
		PopupQQ.popupLabel[0].localPositionY = 25;
		
		if (Example.comp.doWeHaveOurProducts() == false) 
		{
			PopupQQ.popupLabel[0].text = Supersonic.TextHandler.GetString("unabletoconnectMess");
		}
		
		PopupQQ.priceLabelPicture[0].hiddenRecursive = false;
		
		PopupQQ.priceLabelPicture[0].localPositionY = 150;
		
		string priceString = string.Empty;
		// The next-level pack id is also the one the paywall prices, so both screens show the same
		// price.
		string tempString = Exchange.comp.GetItemIDForNextLevelPackNumber(0);
		
		if (Example.comp.doWeHaveOurProducts()) 
		{
			for (int i=0; i < Exchange.comp.HowManyItems(); i++)
			{
				if (tempString == Example.comp.allProducts[i].id)
				{
					priceString = Example.comp.allProducts[i].formattedPrice;
					
					break;
				}	
			}
		}	
		
		if (Example.comp.doWeHaveOurProducts() == false)
		{
			PopupQQ.priceLabelText[0].localPositionY -= 20;
			
			PopupQQ.priceLabelText[0].text = Supersonic.TextHandler.GetString("closedMess");
		}
		else 
		{
			PopupQQ.priceLabelText[0].text = Supersonic.TextHandler.GetString("buyMess") + priceString;
		}
	}
}
