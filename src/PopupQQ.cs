/*
 * Runs the game's modal popups and a sliding quest-progress banner from one per-frame call,
 * processPopup; Update here is empty, so that call has to come from outside this class. Requests
 * arrive through two ten-slot FIFO queues: popupQueue with its parallel whichAchievement, and
 * questprogressQueue of message strings. processPopup takes one entry at a time. Each popup then
 * moves through popupStatus: PRESTART resets the shared widgets and calls a PopupQQ2 setup,
 * WAITING_FOR_INPUT animates and polls purchase or ad results, GOTO_MENU opens the page on top of
 * popupMenuArray, and DISMISS_POPUP hides everything so the next queued popup can start. The
 * static widget arrays are read here but filled outside this class, and other code reaches this
 * instance through comp.
 */
using UnityEngine;using System;using System.IO;using System.Text;using System.Collections;using System.Collections.Generic;
using Supersonic;
using Parse;

public class PopupQQ : MonoBehaviour
{
	/// <summary>
	/// Container of the quest-progress banner. processPopup hides it while no banner is active and
	/// sets its localPositionY every frame while one is showing.
	/// </summary>
	public NuiContainer	questprogressContainer;
	/// <summary>
	/// True while a banner is on screen. doingQuestPopupTime counts down from 2.5 at 1.5 units per
	/// second, so each banner lasts about 1.67 seconds.
	/// </summary>
	public bool doingQuestPopup;
	public float doingQuestPopupTime;
	public NuiPicture questprogressbackground;
	public NuiFlowingText questprogresstext0;
	public NuiFlowingText questprogresstext1;





	//-----------------------------
	public NuiContainer	popupContainer;
	public NuiPicture popupbackground;
	/// <summary>
	/// Set from the frame a popup is dequeued until DISMISS_POPUP. While it is true, nothing more
	/// is taken from popupQueue, so only one popup runs at a time.
	/// </summary>
	public bool doingPopup;
	/// <summary>
	/// Phase of the active popup. It only matters while doingPopup is true, because processPopup
	/// returns before the state switch otherwise.
	/// </summary>
	public popupstatus popupStatus;
	public float popupDelayTimer;
	/// <summary>
	/// Popup whose per-frame behaviour WAITING_FOR_INPUT runs. GOTO_MENU copies it from the top of
	/// popupMenuArray, so it can differ from the popup that was first dequeued.
	/// </summary>
	public popupid popupID;
	/// <summary>
	/// Index of the top of popupMenuArray. PRESTART sets it to -1 so the first push lands at 0.
	/// Backward moves such as MORE_GAMES and the pre-store pages decrement it before overwriting
	/// that slot.
	/// </summary>
	public int popupMenuArrayIndex;
	/// <summary>
	/// Time since the popup began waiting for input, and the clock for every fade and pulse.
	/// QUEST_BEATEN adds half a frame more each frame, so it runs at 1.5x real time. The reward
	/// pages add a full frame more, so they run at 2x.
	/// </summary>
	public float popupTimer;
	public static NuiButton startButton;
	public NuiPicture timerIcon;
	public NuiText timerIconLabel;
	public NuiText timerIconLabel2;
	public static NuiText startLabel;
	public static NuiText startLabel2;
	public NuiFlowingText popuptext1;
	public NuiFlowingText popuptext2;
	public NuiFlowingText popuptext3;
	public NuiFlowingText popuptext4;
	public NuiFlowingText popuptext5;
	public NuiFlowingText popuptext6;
	public NuiFlowingText popuptext7;
	public NuiFlowingText popuptext8;

	public NuiText popupTitle;
	public NuiButton xButton;	
	public NuiButton backButton;
	/// <summary>
	/// One-shot flag read when PROFILE_ACHIEVEMENTS opens. It decides whether backButton is hidden
	/// and is then cleared, so it affects only that one opening.
	/// </summary>
	public bool disableBackButton;
	/// <summary>
	/// Colour given to all eight popup text lines in PRESTART, before any setup routine can
	/// recolour them.
	/// </summary>
	public Color textCol;
	public NuiPicture timerIconLabel2Bkgd;

	public NuiPicture statsPanel;

	public NuiContainer statsMenuItemContainer;
	public NuiContainer volumeContainer;
	public volumeControls[] volume = new volumeControls[2];
	public NuiButton	page1Button;
	public NuiText		page1ButtonText;
	public NuiButton	page2Button;
	public NuiText		page2ButtonText;

	public NuiContainer achievementsMenuItemContainer;
	public NuiMultiPicture quizingtonHead;
	/// <summary>
	/// Trophy slots. The first five also serve as day markers that pulse on the daily-rewards
	/// pages, and currentAchievement indexes this array on the achievements page.
	/// </summary>
	public achievement[] achievements = new achievement[10];
	public NuiPicture[] trophyMapImage = new NuiPicture[15]; 
	/// <summary>
	/// Copied from whichAchievement when a popup is dequeued. A value of -1 means
	/// PROFILE_ACHIEVEMENTS has no trophy to pulse.
	/// </summary>
	public int currentAchievement;
	/// <summary>
	/// Number of heart-blink toggles made on the broken-heart page. Once it reaches 11, the heart
	/// for the current life count stays hidden.
	/// </summary>
	public int onOff;

	public NuiButton quest1background;
	public NuiButton quest2background;
	public NuiButton quest3background;

	public NuiFlowingText quest1Label;
	public NuiFlowingText quest2Label;
	public NuiFlowingText quest3Label;

	public NuiFlowingText quest1Label2;
	public NuiFlowingText quest2Label2;
	public NuiFlowingText quest3Label2;
	public NuiContainer questMenuItemContainer;

	/// <summary>
	/// Set on QUEST_BEATEN when none of the three quest slots reports a beaten quest, which the
	/// code treats as a whole group finished.
	/// </summary>
	public bool gBeatenGroup;
	/// <summary>
	/// One less than the first incomplete quest group, worked out on QUEST_BEATEN. The reward pages
	/// pass it to getQuestReward.
	/// </summary>
	public int questGroup;
	public Color brown = new Color(0.43f,0.26f,0.09f,2.0f);

	/// <summary>
	/// Product IDs restored in the last successful restore. They are written from slot 0 upward,
	/// and numPurchasesRestored says how many are valid.
	/// </summary>
	public string[] restoreNameStringID = new string[8];
	//-----------------------------

	private bool donetokens;



	/// <summary>
	/// Pending popups in FIFO order. NONE marks an empty slot. Entries stay packed from index 0,
	/// because enqueue fills the first NONE slot and dequeue shifts every slot down by one.
	/// </summary>
	public static popupid[]	popupQueue = new popupid[10];
	/// <summary>
	/// Pending banner messages in the same packed FIFO layout, with string.Empty as the empty
	/// marker.
	/// </summary>
	public static string[]	questprogressQueue = new string[10];

	//-----------------------------
	private int treasureSFXCount;
	/// <summary>
	/// Navigation stack of pages inside the current popup. GOTO_MENU switches on the entry at
	/// popupMenuArrayIndex, so changing that entry and setting GOTO_MENU is how pages move.
	/// </summary>
	public static popupid[]	popupMenuArray = new popupid[20];

	/// <summary>
	/// popupButton[0] is the main action button. PRESTART parks it at y 150, the paywall unlocks it
	/// once products load, and the quest and reward pages fade it in as the continue button.
	/// </summary>
	public static NuiButton[] popupButton = new NuiButton[8];
	public static NuiMultiPicture[] questionButton = new NuiMultiPicture[12];
	public static NuiMultiPicture[] questionTickCross = new NuiMultiPicture[12];
	public static NuiFlowingText[] popupLabel = new NuiFlowingText[8];
	public static NuiFlowingText[] popupLabel2 = new NuiFlowingText[8];
	public static NuiText[] statsLabel = new NuiText[9];
	public static NuiText[] statsDataLabel = new NuiText[9];
	/// <summary>
	/// Parallel to popupQueue: the achievement number queued with each popup, or -1. It shifts in
	/// step with popupQueue, so slots holding NONE also hold -1.
	/// </summary>
	public static int[] whichAchievement = new int[10];
	public static int questtoskip = 0;


	public NuiMultiPicture TreasureChestPicture;
	public NuiMultiPicture TreasureChestRewardPicture;
	public NuiPicture TreasureBoxPanel;

	public bool updatedRewards;
	/// <summary>
	/// When false, QUIZ_END_POPUP stops after the answer reveal and does not run the treasure
	/// sequence, which SHOW_QUEST_REWARD runs straight away.
	/// </summary>
	public bool doingReward;


	/// <summary>
	/// Indexed by PlayerProgress.GetNumLives() on the broken-heart page, so the life count must
	/// stay below 13 there.
	/// </summary>
	public static NuiPicture[] heartIcon = new NuiPicture[13];



	public bool returnToQuizIntroFlag;
	/// <summary>
	/// Together these drive the tick/cross reveal on QUIZ_END_POPUP: one answer every 0.25 seconds,
	/// with tickCrossShowingCount as the next index. The broken-heart page reuses
	/// displayAnswersTimer as its blink timer.
	/// </summary>
	public bool displayingAnswersFlag;
	public float displayAnswersTimer;
	public int tickCrossShowingCount;

	//used for continue quiz powerup
	public bool allowContinueChallengeFlag;


	public NuiContainer trophyContainer;
	public NuiPicture trophyFrame;
	public NuiPicture brokenHeart;

	//-----------------------------
	public bool tryProductsAgain;


	/// <summary>
	/// Five sale badges. While any popup waits for input they are all rocked by the same rotation,
	/// between -15 and 15 degrees.
	/// </summary>
	public static NuiMultiPicture[] saleLabelPicture = new NuiMultiPicture[5];
	public static NuiFlowingText[] saleLabelText = new NuiFlowingText[5];

	/// <summary>
	/// priceLabelPicture[3] rocks on the powerup store when allowPanicPillSuper is true.
	/// priceLabelText[0] receives the paywall price.
	/// </summary>
	public static NuiMultiPicture[] priceLabelPicture = new NuiMultiPicture[5];
	public static NuiFlowingText[] priceLabelText = new NuiFlowingText[5];

	public int whichTokenPack;
	public int whichCoinPack;
	/// <summary>
	/// Special pack chosen before a purchase: 0 grants ad removal, and 1 calls SetIncMaxRegen and
	/// refills lives to getMaxRegenTokens.
	/// </summary>
	public int whichSpecialPack;

	/// <summary>
	/// Lives pack chosen before a purchase: 0 sets lives to the configured regeneration cap, and 1
	/// calls SetIncMaxRegen and refills to getMaxRegenTokens.
	/// </summary>
	public int whichLivesPack;


	/// <summary>
	/// Picks how many powerups Exchange grants and which analytics event fires on success. Pack 0
	/// also calls SetPanicPillUsed.
	/// </summary>
	public int whichPowerupPack;

	/// <summary>
	/// Label of the last successful purchase. Each success page sets it before its setup runs.
	/// </summary>
	public string PurchaseID;
	/// <summary>
	/// Count of products restored in the last restore. It is reset to 0 before the product checks,
	/// so it ends between 0 and 2.
	/// </summary>
	public int numPurchasesRestored;

	public int adprovider;

	public bool outoftimeFlag;
	/// <summary>
	/// When true, DISMISS_POPUP leaves the dimming background visible after the popup closes.
	/// </summary>
	public bool holdFadeFlag;
	/// <summary>
	/// Which of up to three powerup icons pulses on the quiz intro. changePUPnumFlag remembers the
	/// sign of the last sine half, so pupNum advances once per sign change and not every frame.
	/// </summary>
	public int pupNum;
	public bool changePUPnumFlag = true;
	/// <summary>
	/// Reset to false in PRESTART. While it is true, the broken-heart blink stops updating.
	/// </summary>
	public bool shownBrokenHeartScreen;
	//-----------------------------
	//-----------------------------
	private static PopupQQ m_component = null;
	/// <summary>
	/// Set in Awake to the instance that woke, so it is null before then; if several instances
	/// wake, the last one wins.
	/// </summary>
	public static PopupQQ comp { get{ return m_component ;}}
	//-----------------------------
	public NuiButton iosAchievement;


	//-----------------------------
	//-----------------------------
	void Awake ()
	{
		m_component = this;

		//QUEUE INIT
		for(int i=0; i < 10; i++)
		{
			// The queues are static and shared, so Awake empties them. NONE is already the default
			// of a new popupid array, but whichAchievement has to become -1. The banner queue has
			// to hold string.Empty and not null, because processPopup treats any value other than
			// string.Empty as a waiting message.
			popupQueue[i] 		= popupid.NONE;
			whichAchievement[i] 	= -1;
			questprogressQueue[i]		= string.Empty;
		}
	}
	//-----------------------------
	void Start ()
	{
		outoftimeFlag = false;
		returnToQuizIntroFlag = false;
		holdFadeFlag = false;
	}
	//-----------------------------
	void Update ()
	{
	}

	//======================================================================================================================
	public void QueueAPopup(popupid type)
	{
		// Scans for the first NONE slot, which is the tail because the queue stays packed. For
		// example, with [A, B, NONE, ...] the loop checks 0 and 1 and writes at 2. There must be a
		// free slot among the ten. whichAchievement at that slot keeps its -1.
		bool gotit = false;
		int i=0;
		while(gotit == false)
		{
			if(popupQueue[i] == popupid.NONE)
			{
				popupQueue[i] 		= type;
				gotit = true;
			}
			i++;
		}
	}
	//======================================================================================================================
	public void QueueAPopup(popupid type, int num)
	{
		// Same tail append as above, but also stores num in the parallel slot so it becomes
		// currentAchievement when this popup is dequeued.
		bool gotit = false;
		int i=0;
		while(gotit == false)
		{
			if(popupQueue[i] == popupid.NONE)
			{
				popupQueue[i] 		= type;
				whichAchievement[i] = num;
				gotit = true;
			}
			i++;
		}
	}

	//======================================================================================================================
	public bool isPopQueueEmpty()
	{
		// Looking at slot 0 alone is enough, because entries are packed from the front and an
		// empty front means an empty queue.
		if(popupQueue[0] == popupid.NONE)
		{
			return true;
		}
		return false;
	}
	//======================================================================================================================
	public void processPopup()
	{
		Color topcol = Color.white;
		topcol.r = 0.5f;
		topcol.b = 0.5f;

		// Green used for completed quest rows on QUEST_BEATEN. All four channels are set because a
		// struct declared without an initializer must be fully assigned before use.
		Color bottomcol;
		bottomcol.r = 0;
		bottomcol.g = 0.5f;
		bottomcol.b = 0;
		bottomcol.a = 1;

		// Banner lifetime in countdown units. The countdown runs at 1.5x, so 2.5 units take about
		// 1.67 seconds.
		float popupTime = 2.5f;

		// With no banner active, keep the container hidden. If a message waits in slot 0, show it,
		// shift the queue down one and clear slot 9.
		if(doingQuestPopup == false)
		{
			questprogressContainer.hiddenRecursive = true;
			if(questprogressQueue[0] != string.Empty)
			{
				doingQuestPopup = true;
				doingQuestPopupTime = popupTime;
				questprogressContainer.hiddenRecursive = false;
				questprogresstext1.text = questprogressQueue[0];
				for(int i=1; i < 10; i++)
				{
					questprogressQueue[i-1] = questprogressQueue[i];
				}
				questprogressQueue[9] = string.Empty;
			}
		}
		else
		{
			// Offset curve: for the first 0.25 units it rises as 2.5 - t, it then holds at 0.25,
			// and for the last 0.25 units it falls as t. Times 800 gives 0 to 200, so y slides
			// from 650 down to 450, holds, and slides back. For example, t = 2.4 gives 0.1, then
			// 80, so y = 570.
			float posy = doingQuestPopupTime;
			if(posy > popupTime - 0.25f)
			{
				posy = popupTime - posy;
			}
			else
				if(posy > 0.25f)
				{
					posy = 0.25f;
				}
			posy *= 800;
			posy = 650 - posy;
			questprogressContainer.localPositionY = posy;

			// The banner ends once the countdown reaches zero. The next call can then take the
			// next message.
			doingQuestPopupTime -= Time.deltaTime * 1.5f;
			if(doingQuestPopupTime <= 0)
			{
				doingQuestPopup = false;
			}
		}

		// Start the next popup only when none is active: dim the background to 75% alpha, enter
		// PRESTART, and take slot 0 with its achievement number before shifting both parallel
		// arrays.
		if(doingPopup == false)
		{
			if(popupQueue[0] != popupid.NONE)
			{
				Color tc = QuizQuestCreate.comp.fadebackground.colour;
				tc.a = 0.75f;
				QuizQuestCreate.comp.fadebackground.colour = tc;
				QuizQuestCreate.comp.fadebackground.hidden = false;
				doingPopup = true;

				popupStatus = popupstatus.PRESTART;
				popupDelayTimer = 0.5f;
				popupID = popupQueue[0];	

				//Speed up some popups
				if(popupID == popupid.MAIN_GAME_PAUSE ||
				   popupID == popupid.ACHIEVEMENT_COMPLETEXLEVELS ||
				   popupID == popupid.GIVE_DAILY_REWARDS ||
				   popupID == popupid.SHOW_QUEST_REWARD ||
				   popupID == popupid.SHOWING_CHARTBOOST ||
				   popupID == popupid.QUIZ_INTRO_POPUP ||
				   popupID == popupid.QUIZ_END_POPUP ||
				   popupID == popupid.NO_LIVES_POPUP ||
				   popupID == popupid.PROFILE_MENU ||
				   popupID == popupid.QUIZ_POWERUP_PURCHASE ||
				   popupID == popupid.POWERUP_INFO ||
				   popupID == popupid.STORE_LIVES ||
				   popupID == popupid.STORE_POWERUPS ||
				   popupID == popupid.QUIZ_POWERUP_INTRO1_POPUP ||
				   popupID == popupid.PAYWALL ||
				   popupID == popupid.PROMOTE_FACEBOOK)	
				{			
					popupDelayTimer = 0.005f;
				}

				// Read before the shift below, so currentAchievement matches the popup just taken
				// and not the one behind it.
				currentAchievement = whichAchievement[0];
				
				for(int i=1; i < 10; i++)
				{
					popupQueue[i-1] = popupQueue[i];
					whichAchievement[i-1] = whichAchievement[i];
				}
				popupQueue[9] = popupid.NONE;
				whichAchievement[9] = -1;
			}
		}
		
		// With no active popup there is nothing to set up, animate or poll this frame. The banner
		// above still advances.
		if(doingPopup == false){return;}


		switch(popupStatus)
		{
		// Runs once per popup. It resets every shared widget to its defaults before the per-popup
		// setup below can override them. Status is set to WAITING_FOR_INPUT first, so a case such
		// as PROFILE_MENU can overwrite it with GOTO_MENU.
		case popupstatus.PRESTART :
			PopupQQ2.comp.DisableLotsOfButtons();
			popupTimer = 0;


			popupContainer.hiddenRecursive = false;
			popupStatus = popupstatus.WAITING_FOR_INPUT;

			popupButton[0].localPositionY = 150;

			popuptext1.hiddenRecursive = true;
			popuptext2.hiddenRecursive = true;
			popuptext3.hiddenRecursive = true;
			popuptext4.hiddenRecursive = true;
			popuptext5.hiddenRecursive = true;
			popuptext6.hiddenRecursive = true;
			popuptext7.hiddenRecursive = true;
			popuptext8.hiddenRecursive = true;

			popupTitle.hidden = true;

			// Empty the navigation stack. Cases that push raise the index from -1 to 0 before
			// writing.
			popupMenuArray[0] = popupid.NONE;
			popupMenuArrayIndex = -1;

			backButton.hidden = true;

			Vector2 ts;
			ts.x = 0.5f;
			ts.y = 0.5f;
			popuptext1.scale = ts;
			popuptext2.scale = ts;
			popuptext3.scale = ts;
			popuptext4.scale = ts;
			popuptext5.scale = ts;
			popuptext6.scale = ts;
			popuptext7.scale = ts;
			popuptext8.scale = ts;
			popuptext1.colour = textCol;
			popuptext2.colour = textCol;
			popuptext3.colour = textCol;
			popuptext4.colour = textCol;
			popuptext5.colour = textCol;
			popuptext6.colour = textCol;
			popuptext7.colour = textCol;
			popuptext8.colour = textCol;

			popuptext1.localPositionY = 260;
			popuptext2.localPositionY = 220;
			popuptext3.localPositionY = 80;
			popuptext4.localPositionY = 40;
			popuptext5.localPositionY = 0;
			popuptext6.localPositionY = -60;
			popuptext7.localPositionY = -100;
			popuptext8.localPositionY = -140;

			// Places buttons 5 and 6 at mirrored x positions, 175 and -175, before any setup moves
			// them.
			popupButton[5].localPositionX = 175;
			popupButton[6].localPositionX = -175;


			volumeContainer.hiddenRecursive = true;
			achievementsMenuItemContainer.hiddenRecursive = true;
			questMenuItemContainer.hiddenRecursive = true;
			statsMenuItemContainer.hiddenRecursive = true;
			achievementsMenuItemContainer.hiddenRecursive = true;
			trophyContainer.hiddenRecursive = true;

			tryProductsAgain = false;
			returnToQuizIntroFlag = false;

			shownBrokenHeartScreen = false;


			QuizQuestCreate.comp.setClockStartScale();
		
			// Most cases push their own id as the first stack entry. GIVE_DAILY_REWARDS,
			// QUEST_BEATEN and TROPHY_FOUND do not push, so the index stays -1. Ids with no case
			// here get only the reset widgets.
			switch(popupID)
			{
			case popupid.MAIN_GAME_PAUSE:
				PopupQQ2.comp.setupMainGamePause();
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.MAIN_GAME_PAUSE;
				break;
				
			case popupid.GIVE_DAILY_REWARDS:

				Sfx.instance.Play("fanfare2");

				PopupQQ2.comp.setupDailyRewards2();

				break;

			// Seeds the stack and switches to GOTO_MENU instead of building the page here, so the
			// profile page is built next frame through the shared menu path.
			case popupid.PROFILE_MENU:
				backButton.hidden = true;
				popupMenuArrayIndex = 0;
				popupMenuArray[popupMenuArrayIndex] = popupid.PROFILE_MENU;
				popupStatus = popupstatus.GOTO_MENU;
				break;
				
			case popupid.QUEST_BEATEN:
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_QUEST_BEATEN);
				Music.instance.playFanfare("fanfare4", 5, 2);
				PopupQQ2.comp.setupQuestBeaten();
				break;
				
			// Hides everything so the interstitial is visible. The completion flag is cleared
			// before the show request so that an old true value cannot end the wait at once.
			// WAITING_FOR_INPUT then polls the flag.
			case popupid.SHOWING_CHARTBOOST:
				PopupQQ2.comp.TurnOffEverything();
				popupContainer.hiddenRecursive = true;
				
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.SHOWING_CHARTBOOST;
				popupID = popupMenuArray[popupMenuArrayIndex];
				Example.comp.showingCBMainInterstitialCompletedFlag = false;
				CBManager.system.ShowInterstitial("LevelComplete",Example.comp.onShowingCBMainInterstitialCompleted);

				
				
				break;
				
			case popupid.QUIZ_INTRO_POPUP:
				PopupQQ2.comp.setupGameIntro();
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.QUIZ_INTRO_POPUP;
				popupStatus = popupstatus.WAITING_FOR_INPUT;

				break;
				
			case popupid.QUIZ_END_POPUP:
				PopupQQ2.comp.setupGameEnd(true);
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.QUIZ_END_POPUP;
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;
			case popupid.NO_LIVES_POPUP:
				PopupQQ2.comp.setupNoLives();
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.NO_LIVES_POPUP;
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;
			case popupid.QUIZ_POWERUP_INTRO1_POPUP:
				PopupQQ2.comp.setupPowerupintro(true);
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.QUIZ_POWERUP_INTRO1_POPUP;
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;
				
			case popupid.ACHIEVEMENT_COMPLETEXLEVELS:
				PopupQQ2.comp.setupAchievementNotification();
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.ACHIEVEMENT_COMPLETEXLEVELS;
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;
				
			case popupid.TROPHY_FOUND:
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_TROPHY_FOUND);
				PopupQQ2.comp.setupTrophyFound();
				break;
				
			case popupid.QUIZ_POWERUP_PURCHASE:
				PopupQQ2.comp.setupPowerupPurchase();
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.QUIZ_POWERUP_PURCHASE;
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;

			case popupid.POWERUP_INFO:
				PopupQQ2.comp.setupPowerupInfo();
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.POWERUP_INFO;
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;

			case popupid.STORE_LIVES:
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.STORE_LIVES;
				PopupQQ2.comp.setupStoreLives();
				break;

			case popupid.STORE_POWERUPS:
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.STORE_POWERUPS;
				PopupQQ2.comp.setupStorePowerups(true);
				break;
				
			case popupid.PROMOTE_FACEBOOK:
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.PROMOTE_FACEBOOK;
				PopupQQ2.comp.setupPromoteFacebook();
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_FACEBOOK_REMINDER);
				break;	
				
			case popupid.PAYWALL:
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.PAYWALL;
				PopupQQ2.comp.setupPaywall();
				break;
			}

			break;
		case popupstatus.WAITING_FOR_INPUT:
			popupTimer += Time.deltaTime;

			// Shared wobble: sin(time × 5) × 15 swings between -15 and 15 degrees about 0.8 times
			// per second. It is applied to the sale badges whatever popup is active.
			float temp = Mathf.Sin(Time.time * 5);
			temp *= 15;

			for(int i=0; i < 5; i++)
			{
				saleLabelPicture[i].localRotation = temp; 
			}

			switch(popupID)
			{
			case popupid.STORE_POWERUPS:
				// The fourth price badge rocks only when the PlayerProgress.allowPanicPillSuper
				// check passes.
				if(PlayerProgress.allowPanicPillSuper() == true)
				{
					priceLabelPicture[3].localRotation = temp; 
				}
				break;

			case popupid.QUIZ_INTRO_POPUP:
				//--------
				int limit = 1;

				// The number of icons taking turns grows with the level index: 1 below 4, 2 from
				// 4, and 3 from 6.
				if(QuizQuestQuestions.comp.getLevelIndex() >= 4)
				{
					limit = 2;
				}
				if(QuizQuestQuestions.comp.getLevelIndex() >= 6)
				{
					limit = 3;
				}

				// scale = |sin(t × 3)| / 5, from 0 to 0.2, so the chosen icon grows to at most
				// 1.2x. pupNum advances each time the sine changes sign, about every 1.05 seconds
				// of popupTimer, and wraps at limit: with limit 3 it goes 0, 1, 2, 0.
				float scale = Mathf.Sin(popupTimer * 3);
				scale /= 5;
				if(scale < 0)
				{ 
					scale = -scale;

					if(changePUPnumFlag == true)
					{
						pupNum++;
						if(pupNum == limit)
						{
							pupNum = 0;
						}
						changePUPnumFlag = false;
					}
				}
				else
				{
					if(changePUPnumFlag == false)
					{
						pupNum++;
						if(pupNum == limit)
						{
							pupNum = 0;
						}
						changePUPnumFlag = true;
					}
				}
				
				Vector2 tscale;
				tscale.x = 1+scale;
				tscale.y = 1+scale;
				
				// pupNum counts up while the icon index counts down: 0 pulses powerupPic[2], 1
				// pulses [1], and 2 pulses [0].
				if(pupNum == 0)
				{
					QuizQuestCreate.powerupPic[2].button.scale = tscale;
				}
				if(pupNum == 1)
				{
					QuizQuestCreate.powerupPic[1].button.scale = tscale;
				}
				if(pupNum == 2)
				{
					QuizQuestCreate.powerupPic[0].button.scale = tscale;
				}
				break;

			case popupid.PAYWALL:
				// Retries the product request only after a reported failure, and only while
				// tryProductsAgain is false.
				if(Example.comp.doWeHaveOurProducts() == false && tryProductsAgain == false)
				{
					if(Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_KICK_FAIL ||
					   Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_FAIL)
					{
						Example.comp.doRequestProducts();
					}
				}
				// Once products are present, the buy button unlocks and the price of the item for
				// next-level pack 0 is found by ID in the product list. priceS stays empty if no
				// ID matches.
				if(Example.comp.doWeHaveOurProducts() == true)
				{
					popupButton[0].locked = false;
					string priceS = string.Empty;
					string prodID = Exchange.comp.GetItemIDForNextLevelPackNumber(0);

					for(int i=0; i < Exchange.comp.HowManyItems(); i++)
					{
						if(prodID == Example.comp.allProducts[i].id)
						{
							priceS = Example.comp.allProducts[i].formattedPrice;
							break;
						}
					}
					
					priceLabelText[0].text = Supersonic.TextHandler.GetString("buyMess") + priceS;
				}
				// The paywall closes itself on any frame where PopupQQ2.comp.setTimeToUnlock()
				// returns true.
				if(PopupQQ2.comp.setTimeToUnlock() == true)
				{
					popupStatus = popupstatus.DISMISS_POPUP;
				}
				break;

			case popupid.SHOWING_CHARTBOOST:				
				// Polled each frame until the interstitial completion flag turns true. Then
				// another interstitial is cached, chartboostTimer is set to 60 and the popup
				// dismisses.
				if(Example.comp.showingCBMainInterstitialCompletedFlag == true)
				{
					Example.comp.startCBMainInterstitialCache();
					popupStatus = popupstatus.DISMISS_POPUP;
					Example.comp.chartboostTimer = 60;
				}
				break;
			
			case popupid.PRE_STORE_SPECIALS:
			case popupid.PRE_STORE_LIVES:
			case popupid.PRE_STORE_POWERUPS:
			case popupid.PRE_STORE_REPEAT:
			case popupid.PRE_STORE_NEXT_LEVEL:
				// On a retry request, step the index down one and overwrite that slot with the
				// matching store page, then let GOTO_MENU open it. For example, at index 1 the
				// index drops to 0 and slot 0 becomes the store page.
				if(tryProductsAgain == true)
				{
					popupMenuArrayIndex--;

					if(popupID == popupid.PRE_STORE_SPECIALS)
					{
						popupMenuArray[popupMenuArrayIndex] = popupid.STORE_SPECIALS;		
					}
					if(popupID == popupid.PRE_STORE_LIVES)
					{
						popupMenuArray[popupMenuArrayIndex] = popupid.STORE_LIVES;	
					}
					if(popupID == popupid.PRE_STORE_POWERUPS)
					{
						popupMenuArray[popupMenuArrayIndex] = popupid.STORE_POWERUPS;	
					}
					if(popupID == popupid.PRE_STORE_REPEAT)
					{
						popupMenuArray[popupMenuArrayIndex] = popupid.STORE_REPEAT_QUESTIONS;	
					}
					if(popupID == popupid.PRE_STORE_NEXT_LEVEL)
					{
						popupMenuArray[popupMenuArrayIndex] = popupid.STORE_NEXT_LEVEL;	
					}

					popupStatus = popupstatus.GOTO_MENU;
					break;
				}
				break;

			case popupid.GIVE_DAILY_REWARDS:	// special case, because there is a delay between the items being given,
				// so I need to make sure that the highlighting stays right for a second or 2
			case popupid.DAILY_REWARDS:
				Color microCol;

				// Triangle-wave alpha: floor(t × 40) & 31 cycles 0 to 31 every 0.8 seconds. Values
				// above 15 fold to 31 - n, and dividing by 24 and adding 0.3 gives 0.3 to 0.925.
				// For example, t = 0.5 gives 20, folded to 11, giving 0.458 + 0.3 ≈ 0.76.
				float ftemp = popupTimer * 40;
				int itemp = (int)ftemp; 
				itemp &= 31;
				if(itemp > 15)
				{
					itemp = 31 - itemp;
				}
				ftemp = itemp;
				ftemp /= 24;
				ftemp += 0.3f;

				float scale2 = ftemp;

				int dayNum = PlayerProgress.GetTodaysDayNum();


				// The DAILY_REWARDS page lights the marker one after GetTodaysDayNum. The result
				// is clamped to 1 to 5, and marker i is lit when dayNum equals i + 1; the other
				// markers stay fully opaque.
				if(popupID == popupid.DAILY_REWARDS)
				{
					dayNum += 1;
				}

				if(dayNum < 1) {dayNum = 1;}
				if(dayNum > 5) {dayNum = 5;}


				for(int i=0; i < 5; i++)
				{
					microCol = achievements[i].trophyPic.colour;
					if(dayNum == i+1)
					{
						microCol.a = scale2;
					}
					else
						microCol.a = 1;
					achievements[i].trophyPic.colour = microCol;
				}
				break;

			case popupid.MORE_GAMES:
				// When the more-apps screen reports completion, the index steps down one and that
				// slot becomes MAIN_GAME_PAUSE. The container reappears and GOTO_MENU rebuilds the
				// pause page.
				if(Example.comp.showingCBMoreAppsCompletedFlag == true)
				{
					popupMenuArrayIndex--;
					popupMenuArray[popupMenuArrayIndex] = popupid.MAIN_GAME_PAUSE;
					
					popupContainer.hiddenRecursive = false;
					popupStatus = popupstatus.GOTO_MENU;
				}
				break;	

			case popupid.QUIZ_END_TUTORIAL1:
			case popupid.QUIZ_END_TUTORIAL2:
			case popupid.QUIZ_END_TUTORIAL3:
				// The tutorial finger bobs at 10 ± 15, from -5 to 25, on the popupTimer clock.
				float fingerOffset = Mathf.Sin(popupTimer * 6);
				fingerOffset *= 15;
				Tutorials.comp.indexfinger.localPositionY = 10 + fingerOffset;
				break;
				
			case popupid.PROFILE_ACHIEVEMENTS:
				// Pulses the queued trophy with the same triangle-wave alpha as the daily rewards,
				// but only when a popup was queued with an achievement number.
				if(currentAchievement > -1)
				{
					// colour in trophy
					ftemp = popupTimer * 40;
					itemp = (int)ftemp; 
					itemp &= 31;
					if(itemp > 15)
					{
						itemp = 31 - itemp;
					}
					ftemp = itemp;
					ftemp /= 24;
					ftemp += 0.3f;
					
					microCol = comp.achievements[currentAchievement].trophyPic.colour;
					microCol.a = ftemp;
					comp.achievements[currentAchievement].trophyPic.colour = microCol;
				}
				break;	



				
			case popupid.QUEST_BEATEN:
				// Extra half-frame increment, so this page's timeline runs at 1.5x. The 11-unit
				// wait below is about 7.3 real seconds.
				popupTimer+=Time.deltaTime/2;
				
				// qb % 3 picks which quest row pulses. For example, qb = 7 gives 1, so the second
				// row's locked colour pulses.
				int qb = PlayerProgress.LastQuestBeaten;
				gBeatenGroup = false;
				
				bool forceflag = false;
				// No slot beaten is treated as a finished group. forceflag shows all three rows as
				// complete, records the group, and raises the end-of-level flags so new quests
				// follow.
				if(Quests.comp.hasPlayerBeatenQuestInSlot(0) == false 
				   && Quests.comp.hasPlayerBeatenQuestInSlot(1) == false  
				   && Quests.comp.hasPlayerBeatenQuestInSlot(2) == false)
				{


					forceflag = true;

					gBeatenGroup = true;
					
					questGroup = Quests.comp.findFirstNonCompleteQuestGroup();
					questGroup--;
					
					Example.comp.setEndOfLevelQuestCheckFlags2(true);
					Example.comp.newSetOfQuests = true;
				}
				
				
				// The continue button appears after popupTiming units: 1 normally, 11 when the
				// whole group is being replaced, to leave room for the sequence below.
				float popupTiming = 1;
				if(forceflag == true)
				{
					popupTiming = 11;
				}
				
				popuptext3.hiddenRecursive = false;
				popuptext3.text = Supersonic.TextHandler.GetString("currentquestsMess");
				popuptext3.localPositionY = 104;


				ftemp = popupTimer * 40;
				itemp = (int)ftemp; 
				itemp &= 31;
				if(itemp > 15)
				{
					itemp = 31 - itemp;
				}
				ftemp = itemp;
				ftemp /= 24;
				ftemp += 0.3f;

				scale2 = ftemp;




				quest1background.hiddenRecursive = false;
				// All three rows are rebuilt every frame. With forceflag, each row is shown as
				// complete whatever its own beaten state.
				string qName = Quests.comp.findTitleofValidQuestforSlotNum(0, false, forceflag);
				quest1Label.text = qName;
				if(Quests.comp.hasPlayerBeatenQuestInSlot(0) == true || forceflag == true)
				{
					quest1Label.colour = bottomcol;
					quest1background.locked = true;
					quest1Label2.text = Supersonic.TextHandler.GetString("completeMess");
					quest1Label2.colour = bottomcol;
				}
				else
				{
					quest1Label.colour = brown;
					quest1background.locked = false;
					quest1Label2.text = Quests.comp.findProgressofValidQuestforSlotNum(0, false, forceflag);
					quest1Label2.colour = brown;
				}
				// The row matching qb % 3 gets the pulsing alpha in its locked colour, and the
				// others get full alpha.
				microCol = quest1background.upColour;
				if(qb % 3 == 0)
				{
					microCol.a = scale2;
				}
				else
					microCol.a = 1;
				quest1background.lockedColour = microCol;

				// Premium players get the rows disabled here. Later re-enabling also skips premium
				// players.
				if(PlayerProgress.GetPremium() == 1)
				{
					quest1background.disabled = true;
				}


				quest2background.hiddenRecursive = false;
				qName = Quests.comp.findTitleofValidQuestforSlotNum(1, false, forceflag);
				quest2Label.text = qName;
				if(Quests.comp.hasPlayerBeatenQuestInSlot(1) == true || forceflag == true)
				{
					quest2Label.colour = bottomcol;
					quest2background.locked = true;
					quest2Label2.text = Supersonic.TextHandler.GetString("completeMess");
					quest2Label2.colour = bottomcol;
				}
				else
				{
					quest2Label.colour = brown;
					quest2background.locked = false;
					quest2Label2.text = Quests.comp.findProgressofValidQuestforSlotNum(1, false, forceflag);
					quest2Label2.colour = brown;
				}
				microCol = quest2background.upColour;
				if(qb % 3 == 1)
				{
					microCol.a = scale2;
				}
				else
					microCol.a = 1;
				quest2background.lockedColour = microCol;

				if(PlayerProgress.GetPremium() == 1)
				{
					quest2background.disabled = true;
				}

				quest3background.hiddenRecursive = false;
				qName = Quests.comp.findTitleofValidQuestforSlotNum(2, false, forceflag);
				quest3Label.text = qName;
				if(Quests.comp.hasPlayerBeatenQuestInSlot(2) == true || forceflag == true)
				{
					quest3Label.colour = bottomcol;
					quest3background.locked = true;
					quest3Label2.text = Supersonic.TextHandler.GetString("completeMess");
					quest3Label2.colour = bottomcol;
				}
				else
				{
					quest3Label.colour = brown;
					quest3background.locked = false;
					quest3Label2.text = Quests.comp.findProgressofValidQuestforSlotNum(2, false, forceflag);
					quest3Label2.colour = brown;
				}
				microCol = quest3background.upColour;
				if(qb % 3 == 2)
				{
					microCol.a = scale2;
				}
				else
					microCol.a = 1;
				quest3background.lockedColour = microCol;
				
				if(PlayerProgress.GetPremium() == 1)
				{
					quest3background.disabled = true;
				}

				if(forceflag == true)
				{
					// Because the rows are rebuilt above each frame, every fade here is recomputed
					// from popupTimer and not accumulated. From 4 to 4.25 units the header and old
					// rows fade out: alpha = 1 - (t - 4) × 4, so t = 4.1 gives 0.6.
					if(popupTimer > 4)
					{
						scale2 = popupTimer - 4;
						scale2 *= 4;
						if(scale2 > 1){scale2 = 1;}	// 5 -> 5.25
						scale2 = 1-scale2;

						microCol = popuptext3.colour;
						microCol.a = scale2;
						popuptext3.colour = microCol;

						
						microCol = quest1background.lockedColour;
						microCol.a = scale2;
						quest1background.lockedColour = microCol;

						microCol = quest2background.lockedColour;
						microCol.a = scale2;
						quest2background.lockedColour = microCol;

						microCol = quest3background.lockedColour;
						microCol.a = scale2;
						quest3background.lockedColour = microCol;

						microCol = quest1Label.colour;
						microCol.a = scale2;
						quest1Label.colour = microCol;

						microCol = quest2Label.colour;
						microCol.a = scale2;
						quest2Label.colour = microCol;

						microCol = quest3Label.colour;
						microCol.a = scale2;
						quest3Label.colour = microCol;

						
						microCol = quest1Label2.colour;
						microCol.a = scale2;
						quest1Label2.colour = microCol;

						microCol = quest2Label2.colour;
						microCol.a = scale2;
						quest2Label2.colour = microCol;

						microCol = quest3Label2.colour;
						microCol.a = scale2;
						quest3Label2.colour = microCol;
					}

					if(popupTimer > 5)
					{
						// From 5 units the header switches to the new-quests text and fades in
						// over 0.5 units. The rows refill with non-forced titles and fade in one
						// after another, starting at 5.5, 6 and 6.5, each over 0.5 units.
						popuptext3.text = Supersonic.TextHandler.GetString("newquestsMess");	
						microCol = popuptext3.colour;
						scale2 = popupTimer - 5;
						scale2 *= 2;
						if(scale2 > 1){scale2 = 1;}
						microCol.a = scale2;
						popuptext3.colour = microCol;

						

						quest1background.hiddenRecursive = false;
						quest1background.locked = false;
						qName = Quests.comp.findTitleofValidQuestforSlotNum(0, false, false);
						quest1Label.text = qName;
						quest1Label.colour = brown;
						quest1background.locked = false;
						quest1Label2.text = Quests.comp.findProgressofValidQuestforSlotNum(0, false, false);
						quest1Label2.colour = brown;

						scale2 = popupTimer - 5.5f;
						if(scale2 < 0) {scale2 = 0;}
						scale2 *= 2;
						if(scale2 > 1){scale2 = 1;}
						microCol = quest1background.upColour;
						microCol.a = scale2;
						quest1background.upColour = microCol;

						microCol = quest1Label.colour;
						microCol.a = scale2;
						quest1Label.colour = microCol;
						
						microCol = quest1Label2.colour;
						microCol.a = scale2;
						quest1Label2.colour = microCol;



						quest2background.hiddenRecursive = false;
						quest2background.locked = false;
						qName = Quests.comp.findTitleofValidQuestforSlotNum(1, false, false);
						quest2Label.text = qName;
						quest2Label.colour = brown;
						quest2background.locked = false;
						quest2Label2.text = Quests.comp.findProgressofValidQuestforSlotNum(1, false, false);
						quest2Label2.colour = brown;


						scale2 = popupTimer - 6;
						if(scale2 < 0) {scale2 = 0;}
						scale2 *= 2;
						if(scale2 > 1){scale2 = 1;}
						microCol = quest2background.upColour;
						microCol.a = scale2;
						quest2background.upColour = microCol;
						
						microCol = quest2Label.colour;
						microCol.a = scale2;
						quest2Label.colour = microCol;
						
						microCol = quest2Label2.colour;
						microCol.a = scale2;
						quest2Label2.colour = microCol;



						quest3background.hiddenRecursive = false;
						quest3background.locked = false;
						qName = Quests.comp.findTitleofValidQuestforSlotNum(2, false, false);
						quest3Label.text = qName;
						quest3Label.colour = brown;
						quest3background.locked = false;
						quest3Label2.text = Quests.comp.findProgressofValidQuestforSlotNum(2, false, false);
						quest3Label2.colour = brown;


						scale2 = popupTimer - 6.5f;
						if(scale2 < 0) {scale2 = 0;}
						scale2 *= 2;
						if(scale2 > 1){scale2 = 1;}
						microCol = quest3background.upColour;
						microCol.a = scale2;
						quest3background.upColour = microCol;
						
						microCol = quest3Label.colour;
						microCol.a = scale2;
						quest3Label.colour = microCol;
						
						microCol = quest3Label2.colour;
						microCol.a = scale2;
						quest3Label2.colour = microCol;
					}

					if(popupTimer > 8)
					{
						// From 8 to 8.25 units the status line statsLabel[7] and its value fade
						// out, before the new-level text replaces them.
						scale2 = popupTimer - 8;
						scale2 *= 4;
						if(scale2 > 1){scale2 = 1;}
						scale2 = 1-scale2;
						
						microCol = statsLabel[7].colour;
						microCol.a = scale2;
						statsLabel[7].colour = microCol;
						
						microCol = statsDataLabel[7].colour;
						microCol.a = scale2;
						statsDataLabel[7].colour = microCol;
					}
					
					if(popupTimer > 9)
					{
						statsLabel[7].hiddenRecursive = false;
						statsLabel[7].text = Supersonic.TextHandler.GetString("newlevelMess");
						microCol = statsLabel[7].colour;
						scale2 = popupTimer - 9;
						scale2 *= 2;
						if(scale2 > 1){scale2 = 1;}
						microCol.a = scale2;
						statsLabel[7].colour = microCol;

						statsDataLabel[7].hiddenRecursive = false;
						// Integer division gives the level key. For example, 7 quests beaten gives
						// 7 / 3 + 1 = 3, so the key is statuslevel3Mess.
						string s = "statuslevel" + (PlayerProgress.GetNumberOfQuestsBeaten() / 3 + 1) + "Mess";
						statsDataLabel[7].text = Supersonic.TextHandler.GetString(s);
						microCol = statsDataLabel[7].colour;
						scale2 = popupTimer - 9.5f;
						if(scale2 < 0) {scale2 = 0;}
						scale2 *= 2;
						if(scale2 > 1){scale2 = 1;}
						microCol.a = scale2;
						statsDataLabel[7].colour = microCol;
					}

					if(popupTimer > 10)
					{
					}
				}
				
				
				if(forceflag == true)
				{
					microCol = Color.white;
				}
				
				// During the one unit after popupTiming, the continue button fades in with alpha
				// (t - popupTiming) × 2, reaching full after half a unit. After that window it
				// keeps its last alpha.
				if(popupTimer > popupTiming && popupTimer < popupTiming+1)
				{
					popupButton[0].hiddenRecursive = false;
					popupButton[0].localPositionY = -310;
					popupLabel[0].text = Supersonic.TextHandler.GetString("continueMess");	
					microCol = popupButton[0].upColour;
					scale2 = popupTimer - popupTiming;
					scale2 *= 2;
					if(scale2 > 1){scale2 = 1;}
					microCol.a = scale2;
					popupButton[0].upColour = microCol;
					
					microCol = popupLabel[0].colour;
					microCol.a = scale2;
					popupLabel[0].colour = microCol;
				}
				
				// After popupTiming + 1, the rows become clickable only if page1Button is hidden
				// and the player is not premium, and progress labels show for every visible row.
				// Before then, the rows stay disabled and only completed (locked) visible rows
				// show their label.
				if(popupTimer >= popupTiming+1)
				{
					if(page1Button.hidden == true)
					{	

						if(PlayerProgress.GetPremium() != 1)
						{
							quest1background.disabled = false;
							quest2background.disabled = false;
							quest3background.disabled = false;
						}
					}

					quest1Label2.hidden = false;
					quest2Label2.hidden = false;
					quest3Label2.hidden = false;
					if(quest1background.hidden == true)
					{
						quest1Label2.hidden = true;
					}
					if(quest2background.hidden == true)
					{
						quest2Label2.hidden = true;
					}
					if(quest3background.hidden == true)
					{
						quest3Label2.hidden = true;
					}
				}
				else
				{
					quest1background.disabled = true;
					quest2background.disabled = true;
					quest3background.disabled = true;
					
					quest1Label2.hidden = true;
					quest2Label2.hidden = true;
					quest3Label2.hidden = true;
					if(quest1background.hidden == false)
					{
						if(quest1background.locked == true)
						{
							quest1Label2.hidden = false;
						}
					}
					if(quest2background.hidden == false)
					{
						if(quest2background.locked == true)
						{
							quest2Label2.hidden = false;
						}
					}
					if(quest3background.hidden == false)
					{
						if(quest3background.locked == true)
						{
							quest3Label2.hidden = false;
						}
					}
				}
				break;
				
				
				
			case popupid.QUIZ_BROKENHEART_POPUP:
				
				// Once the broken-heart screen is flagged as shown, the blink is frozen where it
				// is.
				if(shownBrokenHeartScreen == true)
				{
					break;
				}

				int ht = PlayerProgress.GetNumLives();
				
				// The blink alternates: hide, then wait 0.125; show, then wait 0.25. With toggles
				// 0 to 10, the waits between the first and last toggle add up to 5 × 0.125 + 5 ×
				// 0.25 = 1.875 seconds, and the heart then stays hidden.
				if(onOff >= 11)
				{
					heartIcon[ht].hiddenRecursive = true;

				}
				

				else
				{
					displayAnswersTimer -= Time.deltaTime;
					if(displayAnswersTimer < 0)
					{
						if( (onOff % 2)  == 0 )
						{
							displayAnswersTimer = 0.125f;
							heartIcon[ht].hiddenRecursive = true;
						}
						else
						{
							displayAnswersTimer = 0.25f;
							heartIcon[ht].hiddenRecursive = false;
						}
						onOff++;
					}
				}
				break;
				
			case popupid.SHOW_QUEST_REWARD:
			case popupid.QUIZ_END_POPUP:

				// Reveals one answer every 0.25 seconds. The first numCorrect answers are marked
				// correct and the next one wrong. Then the count jumps to numQuestions and the
				// reveal ends. For example, with numCorrect 3, indexes 0 to 2 show correct, 3
				// shows wrong, and the reveal stops at count 4.
				if(popupID == popupid.QUIZ_END_POPUP && displayingAnswersFlag == true)
				{
					displayAnswersTimer -= Time.deltaTime;
					if(displayAnswersTimer <= 0)
					{
						questionTickCross[tickCrossShowingCount].hidden = false;

						if(Example.comp.currentQuizStatus.numCorrect > tickCrossShowingCount)
						{
							questionButton[tickCrossShowingCount].textureIndex = 1;

							Sfx.instance.Play("CORRECT");
						}
						else
						{
							questionButton[tickCrossShowingCount].textureIndex = 2;

							Sfx.instance.Play("InCorrect1");
						}


						displayAnswersTimer = 0.25f;
						tickCrossShowingCount++;

						if(tickCrossShowingCount == Example.comp.currentQuizStatus.numCorrect+1)
						{	
							tickCrossShowingCount = Example.comp.currentQuizStatus.numQuestions;
							displayingAnswersFlag = false;
						}
					}
				}
				else
				{

					if(popupID == popupid.QUIZ_END_POPUP && doingReward == false)
					{
						break;
					}


					int rt;
					// Second increment in the same frame, so the reward timeline runs at 2x and
					// its 2, 3 and 4 unit marks come at about 1, 1.5 and 2 real seconds.
					popupTimer+=Time.deltaTime;
					if(popupTimer < 1)
					{
					}
										
					Color tc;
					float alpha;
					
					
					int qr = 0;
					qr = TextDataCreator.comp.getQuestReward(questGroup);
					
					// Up to 2 units, the token flag and sound counter are re-armed. After that,
					// treasureSFXCount counts down from 20 and plays the fanfare on odd values, 10
					// plays over 20 frames.
					if(popupTimer <= 2)
					{
						donetokens = false;
						treasureSFXCount = 20;
					}
					if(popupTimer > 2)
					{
						if(treasureSFXCount > 0)
						{
							treasureSFXCount--;
							if((treasureSFXCount % 2) == 1)
							{
								Sfx.instance.Play("fanfare3");
							}
						}
						TreasureChestPicture.textureIndex = 1;
						
						// The reward picture grows toward scale 1 at 5 per second while drifting
						// 800 right and 450 up per second. Once it reaches 1, it stops moving.
						Vector2 ts2 = comp.TreasureChestRewardPicture.scale;
						if(ts2.x < 1)
						{
							ts2.x+=Time.deltaTime * 5;
							if(ts2.x > 1) {ts2.x = 1;}
							ts2.y = ts2.x;
							comp.TreasureChestRewardPicture.scale = ts2;
							
							ts2 = comp.TreasureChestRewardPicture.localPosition;
							ts2.x += (Time.deltaTime * 800);
							ts2.y += (Time.deltaTime * 450);
							comp.TreasureChestRewardPicture.localPosition = ts2;
						}

						if(qr > 10)
						{							
							if(popupTimer < 3)
							{
								for(rt = 0; rt < 20; rt++)
								{

								}
							}
						}
						
						else
						{
							if(donetokens == false)
							{
								donetokens = true;

								for(rt = 0; rt < qr ; rt++)
								{

								}
							}
						}
					}
					
					
					if(popupTimer > 3)
					{


					// Past 3 units, unless PopupQQ2.comp.ShowPremiumDemoMessage(0) returns true,
					// the yellow text and treasure panel fade in with alpha (t - 3) × 2.
					if(PopupQQ2.comp.ShowPremiumDemoMessage(0) == false)
					{
						tc = Color.yellow;
						alpha = popupTimer - 3;
						alpha *= 2;
						if(alpha > 1) {alpha = 1;}
						tc.a = alpha;
						popuptext2.colour = tc;
						
						
						tc = TreasureBoxPanel.colour;
						tc.a = alpha;
						TreasureBoxPanel.colour = tc;
						TreasureBoxPanel.hidden = false;
						
						// Runs on the first eligible frame only. With a reward under 10 and
						// PremiumDemo set to 1 in config, the panel and text are forced opaque for
						// that frame, and the fade overwrites them on later frames.
						if(updatedRewards == false)
						{
							if(qr < 10)
							{

								if(Supersonic.ConfigHandler.GetInt("PremiumDemo") == 1)
								{
									TreasureBoxPanel.colour = Color.white;
									popuptext2.colour = Color.yellow;
								}
							}
							else
							{

							}
							updatedRewards = true;
						}
					}
					}
					
					// Past 4 units, the continue button and its label fade in over half a unit.
					if(popupTimer > 4)
					{
						popupButton[0].hiddenRecursive = false;
						tc = popupButton[0].upColour;
						alpha = popupTimer - 4;
						alpha *= 2;
						if(alpha > 1) {alpha = 1;}
						tc.a = alpha;
						popupButton[0].upColour = tc;
						
						tc = popupLabel[0].colour;
						tc.a = alpha;
						popupLabel[0].colour = tc;
					}
				}

				break;


			case popupid.STORE_MENU:				
				// Hidden again every frame so that nothing set up earlier can bring these two
				// lines back on the store menu.
				popuptext2.hiddenRecursive = true;
				popuptext3.hiddenRecursive = true;
				break;
				
				
			case popupid.PURCHASE_POWERUPS_PROCESSING:
				// Each processing page waits until requestPurchaseOK is true, then replaces its
				// own stack slot with the cancelled, failed or success page and moves to
				// GOTO_MENU, so back navigation skips the processing page.
				if(Example.comp.requestPurchaseOK == true)
				{
					if(Example.comp.requestPurchaseResult == IAP.PurchaseResult.Cancelled)
					{
						popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_CANCELLED;
						popupStatus = popupstatus.GOTO_MENU;
					}
					if(Example.comp.requestPurchaseResult == IAP.PurchaseResult.Failed)
					{
						popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_FAIL;
						popupStatus = popupstatus.GOTO_MENU;
					}
					if(Example.comp.requestPurchaseResult == IAP.PurchaseResult.Succeeded)
					{
						popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_POWERUPS_SUCCESS;
						popupStatus = popupstatus.GOTO_MENU;
						
						// Adds Exchange's count for the chosen pack to the selected powerup, then
						// saves. For example, holding 2 with a pack of 5 gives 7. The count text
						// is refreshed and the powerup's button is unlocked.
						int num = Exchange.comp.GetPupsForItemNumber(whichPowerupPack);
						int whichone = (int)QuizQuestCreate.comp.purchasePowerupID;
				
						int currentnum = PlayerProgress.GetNumPowerups(whichone);
						currentnum += num;
						PlayerProgress.SetNumPowerups(whichone,currentnum);
						PlayerProgress.ForcePrefsSave();
						
						QuizQuestQuestions.comp.UpDatePowerupText(whichone);
						
						QuizQuestCreate.comp.powerup[whichone].button.locked = false;				
					}
				}
				break;
				
			case popupid.PURCHASE_REPEAT_PROCESSING:
				if(Example.comp.requestPurchaseOK == true)
				{	
					if(Example.comp.requestPurchaseResult == IAP.PurchaseResult.Cancelled)
					{
						popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_CANCELLED;
						popupStatus = popupstatus.GOTO_MENU;
					}
					if(Example.comp.requestPurchaseResult == IAP.PurchaseResult.Failed)
					{
						popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_FAIL;
						popupStatus = popupstatus.GOTO_MENU;
					}
					if(Example.comp.requestPurchaseResult == IAP.PurchaseResult.Succeeded)
					{
						popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_REPEAT_SUCCESS;
						popupStatus = popupstatus.GOTO_MENU;

						// A successful repeat purchase adds exactly one life, then refreshes the
						// lives and timer text and saves.
						PlayerProgress.SetLives(PlayerProgress.GetNumLives()+1, false);

						QuizQuestQuestions.comp.UpDateNumLivesText();
						QuizQuestQuestions.comp.UpDateTimeToNextLifeText();
						PlayerProgress.ForcePrefsSave();
					}
				}
				break;

			case popupid.PURCHASE_PAYWALL_PROCESSING:
				if(Example.comp.requestPurchaseOK == true)
				{	
					if(Example.comp.requestPurchaseResult == IAP.PurchaseResult.Cancelled)
					{
						popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_CANCELLED;
						popupStatus = popupstatus.GOTO_MENU;
					}
					if(Example.comp.requestPurchaseResult == IAP.PurchaseResult.Failed)
					{
						popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_FAIL;
						popupStatus = popupstatus.GOTO_MENU;
					}
					if(Example.comp.requestPurchaseResult == IAP.PurchaseResult.Succeeded)
					{
						QuizQuestCreate.comp.facebookButton.hiddenRecursive = true;
						popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_PAYWALL_SUCCESS;
						popupStatus = popupstatus.GOTO_MENU;
						
						// look through the saved paywall status numbers to see if there's a slot free, and add the store status to it

						for(int i=0; i < 3; i++)
						{
							int	psp = PlayerProgress.GetPaywallStatus(i);
							if(psp == 0)
							{
								PlayerProgress.SetPaywallStatus(i, 1);
								break;
							}
						}
					}
				}
				break;

				
				
				
			case popupid.PURCHASE_LIVES_PROCESSING:
				if(Example.comp.requestPurchaseOK == true)
				{
					if(Example.comp.requestPurchaseResult == IAP.PurchaseResult.Cancelled)
					{
						popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_CANCELLED;
						popupStatus = popupstatus.GOTO_MENU;
					}
					if(Example.comp.requestPurchaseResult == IAP.PurchaseResult.Failed)
					{
						popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_FAIL;
						popupStatus = popupstatus.GOTO_MENU;
					}
					if(Example.comp.requestPurchaseResult == IAP.PurchaseResult.Succeeded)
					{
						popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_LIVES_SUCCESS;
						popupStatus = popupstatus.GOTO_MENU;

						
						if(whichLivesPack == 0)
						{
							// Pack 0 sets lives to the configured cap, plus the increase if the
							// upgrade is owned. For example, MaxRegenTokens 5 and IncRegenTokens 2
							// would give 7.
							int mr = Supersonic.ConfigHandler.GetInt("MaxRegenTokens");
							if(PlayerProgress.GetIncMaxRegen() == 1)
							{
								mr += Supersonic.ConfigHandler.GetInt("IncRegenTokens");
							}

							PlayerProgress.SetLives(mr, false);
							
							QuizQuestQuestions.comp.UpDateNumLivesText();
							QuizQuestQuestions.comp.UpDateTimeToNextLifeText();
							PlayerProgress.ForcePrefsSave();
						}

						if(whichLivesPack == 1)
						{
							// SetIncMaxRegen runs before getMaxRegenTokens is read for the refill.
							PlayerProgress.SetIncMaxRegen();

							PlayerProgress.SetLives(PlayerProgress.getMaxRegenTokens(), false);
							
							QuizQuestQuestions.comp.UpDateNumLivesText();
							QuizQuestQuestions.comp.UpDateTimeToNextLifeText();

						}
					}
				}
				break;
				
			case popupid.PURCHASE_SPECIALS_PROCESSING:
				if(Example.comp.requestPurchaseOK == true)
				{	
					if(Example.comp.requestPurchaseResult == IAP.PurchaseResult.Cancelled)
					{
						popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_CANCELLED;
						popupStatus = popupstatus.GOTO_MENU;
					}
					if(Example.comp.requestPurchaseResult == IAP.PurchaseResult.Failed)
					{
						popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_FAIL;
						popupStatus = popupstatus.GOTO_MENU;
					}
					if(Example.comp.requestPurchaseResult == IAP.PurchaseResult.Succeeded)
					{
						popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_SPECIALS_SUCCESS;
						popupStatus = popupstatus.GOTO_MENU;
						
						// Special pack 1 repeats the regeneration upgrade and refill of lives pack
						// 1. Pack 0 switches adverts off and removes the banner.
						if(whichSpecialPack == 1)
						{
							PlayerProgress.SetIncMaxRegen();
							
							PlayerProgress.SetLives(PlayerProgress.getMaxRegenTokens(), false);
							
							QuizQuestQuestions.comp.UpDateNumLivesText();
							QuizQuestQuestions.comp.UpDateTimeToNextLifeText();
						}
						
						if(whichSpecialPack == 0)
						{
							PlayerProgress.SetNoAdverts();
							Example.comp.RemoveBannerAd();
						}
					}
				}
				break;
				
			case popupid.PURCHASE_RESTORE_PROCESSING:
				// Waits for requestRestoreOK, then checks the two restorable product IDs in turn.
				// Each one found is applied, its ID is stored at
				// restoreNameStringID[numPurchasesRestored], and the count is raised, so the
				// success page can list them in order.
				if(Example.comp.requestRestoreOK == true)
				{
					if(Example.comp.requestRestoreResult == false)
					{
						popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_RESTORE_FAIL;
						popupStatus = popupstatus.GOTO_MENU;
					}
					if(Example.comp.requestRestoreResult == true)
					{
						popupMenuArray[popupMenuArrayIndex] = popupid.PURCHASE_RESTORE_SUCCESS;
						popupStatus = popupstatus.GOTO_MENU;
						
						
						numPurchasesRestored = 0;
						
						// now to restore my purchases
						if(Example.comp.didWeRestore("drq.iap.special.incregenlives") == true)
						{
							PlayerProgress.SetIncMaxRegen();
							QuizQuestQuestions.comp.UpDateNumLivesText();
							QuizQuestQuestions.comp.UpDateTimeToNextLifeText();
							restoreNameStringID[numPurchasesRestored] = ("drq.iap.special.incregenlives");
							numPurchasesRestored++;
						}
						if(Example.comp.didWeRestore("drq.iap.special.removeads") == true)
						{
							PlayerProgress.SetNoAdverts();
							restoreNameStringID[numPurchasesRestored] = ("drq.iap.special.removeads");
							numPurchasesRestored++;
							Example.comp.RemoveBannerAd();
						}

					}
				}
				break;
				
			case popupid.NO_LIVES_POPUP:
				// Called on every frame while this page is open.
				PopupQQ2.comp.createStringWithTimeInserted();
				// While the game waits on the map, this popup closes on its own once a life has
				// come back.
				if(Example.gameStatus == Example.MAP_SELECTION)
				{
					if(PlayerProgress.GetNumLives() > 0)
					{
						ButtonProcesses.comp.processXButtonPress();
					}
				}
				break;
				
			case popupid.QUIZ_END_TUTORIAL4:
				break;
				
				
			case popupid.PROMOTE_FACEBOOK:
				break;
				
			case popupid.PURCHASE_PAYWALL_SUCCESS:
				break;	
			}
			break;	

		// Tears down the popup: hides the powerup pictures, restores the buttons disabled in
		// PRESTART, hides the container and the fade unless holdFadeFlag is set, and clears
		// doingPopup so the next call can dequeue.
		case popupstatus.DISMISS_POPUP :
			for(int i=0; i < QuizQuestCreate.NUMPOWERUPS; i++)
			{
				QuizQuestCreate.powerupPic[i].button.hiddenRecursive = true;
			}
			QuizQuestCreate.comp.powerupPicPP.hiddenRecursive = true;
			QuizQuestCreate.comp.powerupPicPP2.hiddenRecursive = true;

			PopupQQ2.comp.restoreDisabledButtons();

			popupContainer.hiddenRecursive = true;
			
			if(holdFadeFlag == false)
			{
				QuizQuestCreate.comp.fadebackground.hidden = true;
			}
			
			QuizQuestCreate.comp.facebookButton.hiddenRecursive = true;
			Example.comp.fromPaywall = false;
			doingPopup = false;
			break;
			
			
		case popupstatus.GOTO_MENU :
			// Opens the page on top of the stack. Each case runs its PopupQQ2 setup, copies the
			// entry into popupID so WAITING_FOR_INPUT follows it, and returns to waiting.
			// STORE_SPECIALS is the one case that leaves both popupID and popupStatus unchanged.
			switch(popupMenuArray[popupMenuArrayIndex])
			{		
			case popupid.PAYWALL:
				PopupQQ2.comp.setupPaywall();
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;

			case popupid.QUIZ_PAY_TO_CONTINUE_CHALLENGE_POPUP:
				PopupQQ2.comp.setupPayToContinue();
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;

			case popupid.QUIZ_BROKENHEART_POPUP:
				PopupQQ2.comp.setupBrokenHeart();
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;
				
			case popupid.MAIN_GAME_PAUSE :
				PopupQQ2.comp.setupMainGamePause();
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				
				break;
				
			case popupid.SETTINGS_MENU :
				
				PopupQQ2.comp.setupInfoMenu();
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				
				break;
				
			case popupid.SETTINGS_CREDITS :
				PopupQQ2.comp.setupCredits();
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;
				
			case popupid.SETTINGS_NOTICES :
				
				PopupQQ2.comp.setupNotices();
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;
				
			case popupid.SETTINGS_AUDIO :
				PopupQQ2.comp.setupAudio();
				comp.backButton.hiddenRecursive = false;
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;
				
			case popupid.DAILY_REWARDS :
				PopupQQ2.comp.setupDailyRewards();
				comp.backButton.hiddenRecursive = false;
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;

			case popupid.MORE_GAMES :
				// Hides the popup and clears the completion flag before requesting the more-apps
				// screen. WAITING_FOR_INPUT under MORE_GAMES then polls for completion.
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_MORE_GAMES_CLICKED);
				popupContainer.hiddenRecursive = true; // turn off this popup
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				Example.comp.showingCBMoreAppsCompletedFlag = false;
				CBManager.system.ShowMoreApps(Example.comp.onShowingCBMoreAppsCompleted);
				break;


			case popupid.PROFILE_MENU :
				PopupQQ2.comp.setupProfileMenu();
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_PROGRESS_PAGE_SHOWN);
				break;
				
			case popupid.QUESTS_MENU :
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_QUESTS_PAGE_SELECTED);
				PopupQQ2.comp.setupQuests();
				backButton.hidden = false;
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;
				
				
			case popupid.SHOW_QUEST_REWARD :
				PopupQQ2.comp.setupQuestsReward();
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;

			case popupid.PROFILE_TROPHIES :
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				PopupQQ2.comp.setupTrophies();
				break;
				
			case popupid.PROFILE_ACHIEVEMENTS :
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_ACHIEVEMENTS_PAGE_SELECTED);
				backButton.hidden = disableBackButton;
				disableBackButton = false;
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				PopupQQ2.comp.setupAchievements();
				
				break;
				
			case popupid.PROFILE_STATS :
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_STATS_PAGE_SELECTED);
				backButton.hidden = false;
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				PopupQQ2.comp.setupStats();
				break;
				
			case popupid.STORE_MENU :
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_STORE_MENU_CLICKED);
				backButton.hidden = false;	
				PopupQQ2.comp.setupStoreMenu();
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;
				
			case popupid.PURCHASE_RESTORE_PROCESSING:
			case popupid.PURCHASE_SPECIALS_PROCESSING:
			case popupid.PURCHASE_LIVES_PROCESSING:
			case popupid.PURCHASE_POWERUPS_PROCESSING:
			case popupid.PURCHASE_REPEAT_PROCESSING:
			case popupid.PURCHASE_PAYWALL_PROCESSING:
				// When AndroidUtils.isAmazonBuild is false, every widget is cleared and a
				// purchasing or restoring message is shown with no back or close button, so the
				// player cannot leave mid-purchase. Otherwise only popupID and the state change.
				if(AndroidUtils.isAmazonBuild == false)
				{
					PopupQQ2.comp.TurnOffEverything();
									
					backButton.hidden = true;
					xButton.hidden = true;
					
					popuptext1.hiddenRecursive = false;
					if(popupMenuArray[popupMenuArrayIndex] == popupid.PURCHASE_RESTORE_PROCESSING)
					{
						popuptext1.text = Supersonic.TextHandler.GetString("purchasingrestoreMess");
					}
					else
					{
						popuptext1.text = Supersonic.TextHandler.GetString("purchasingitemMess");
					}
					popuptext1.localPositionY = 200;
				}
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;	
				break;
				
			case popupid.PURCHASE_LIVES_SUCCESS:
				
				if(whichLivesPack == 0)
				{
					Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_LIVES_PURCHASED_ITEM1);
					PurchaseID = "LivesPack1";
				}
				if(whichLivesPack == 1)
				{
					Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_EXTRAREGEN_PURCHASED);
					PurchaseID = "ExtraRegenLives";
				}
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_PURCHASE_MADE);
				PopupQQ2.comp.setupLivesPurchaseSuccess();

				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;
				
			case popupid.PURCHASE_POWERUPS_SUCCESS:
				
				
				if(whichPowerupPack == 0)
				{
					Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_POWERUPS_PURCHASED_ITEM1);
					PurchaseID = "PowerupPack1";
							
					// Pack 0 also marks the panic pill as used when the success page opens.
					PlayerProgress.SetPanicPillUsed();
				}
				if(whichPowerupPack == 1)
				{
					Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_POWERUPS_PURCHASED_ITEM2);
					PurchaseID = "PowerupPack2";
				}
				if(whichPowerupPack == 2)
				{
					Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_POWERUPS_PURCHASED_ITEM3);
					PurchaseID = "PowerupPack3";
				}
				if(whichPowerupPack == 3)
				{
					Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_POWERUPS_PURCHASED_ITEM4);
					PurchaseID = "PowerupPack4";
				}			
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_PURCHASE_MADE);
				PopupQQ2.comp.setupPowerupsPurchaseSuccess();
				
				
				
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;
				
			case popupid.PURCHASE_REPEAT_SUCCESS:
				
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_REPEAT_PURCHASED);
				PurchaseID = "RepeatLevel";
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_PURCHASE_MADE);
				
				PopupQQ2.comp.setupRepeatPurchaseSuccess();
				
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;

			case popupid.PURCHASE_PAYWALL_SUCCESS:
				
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_PAYWALL_PURCHASED);
				PurchaseID = "Paywall";
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_PURCHASE_MADE);
				
				PopupQQ2.comp.setupNextLevelPurchaseSuccess();
				
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;

			case popupid.PURCHASE_SPECIALS_SUCCESS:
				
				if(whichSpecialPack == 0)
				{
					Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_REMOVEADS_PURCHASED);
					PurchaseID = "RemoveAds";
				}
				if(whichSpecialPack == 1)
				{
					Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_EXTRAREGEN_PURCHASED);
					PurchaseID = "ExtraRegenLives";
				}
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_PURCHASE_MADE);
				
				PopupQQ2.comp.setupSpecialsSuccess();
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;
				
			case popupid.PURCHASE_RESTORE_SUCCESS:	
				
				PopupQQ2.comp.setupRestorePurchasesSuccess();
				
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;
				
				
			case popupid.PURCHASE_CANCELLED:
				// When AndroidUtils.isAmazonBuild is false, a cancelled message with a back button
				// is shown. Otherwise the back press is simulated at once and no message is shown.
				if(AndroidUtils.isAmazonBuild == false)
				{
					PopupQQ2.comp.TurnOffEverything();				
					backButton.hidden = false;
					
					popuptext1.hiddenRecursive = false;
					popuptext1.text = Supersonic.TextHandler.GetString("purchasecancelledMess");
					popuptext1.localPositionY = 200;
					
					popupID = popupMenuArray[popupMenuArrayIndex];
					popupStatus = popupstatus.WAITING_FOR_INPUT;
				}
				else
				{
					ButtonProcesses.comp.processBackButtonPress();
				}
				break;
				
			case popupid.PURCHASE_FAIL:
				if(AndroidUtils.isAmazonBuild == false)
				{
					PopupQQ2.comp.TurnOffEverything();					
					backButton.hidden = false;
					
					
					popuptext1.hiddenRecursive = false;
					popuptext1.text = Supersonic.TextHandler.GetString("purchasefailedMess");
					popuptext1.localPositionY = 200;
					
					popupID = popupMenuArray[popupMenuArrayIndex];
					popupStatus = popupstatus.WAITING_FOR_INPUT;
				}
				else
				{
					ButtonProcesses.comp.processBackButtonPress();
				}
				break;
				
				
			case popupid.PURCHASE_RESTORE_FAIL:
				// When AndroidUtils.isAmazonBuild is true, this case changes nothing, so the state
				// stays GOTO_MENU with this entry on top.
				if(AndroidUtils.isAmazonBuild == false)
				{
					PopupQQ2.comp.TurnOffEverything();
					backButton.hidden = false;
					
					popuptext1.hiddenRecursive = false;
					popuptext1.text = Supersonic.TextHandler.GetString("restorefailedMess");
					popuptext1.localPositionY = 200;
					
					popupID = popupMenuArray[popupMenuArrayIndex];
					popupStatus = popupstatus.WAITING_FOR_INPUT;
				}
				else
				{
				}
				break;
				
			case popupid.PRE_STORE_SPECIALS:
			case popupid.PRE_STORE_LIVES:
			case popupid.PRE_STORE_POWERUPS:
			case popupid.PRE_STORE_REPEAT:
			case popupid.PRE_STORE_NEXT_LEVEL:
				// Pre-store pages wait for tryProductsAgain in WAITING_FOR_INPUT.
				PopupQQ2.comp.setupPreStore();
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;
				
			case popupid.STORE_SPECIALS:
				PopupQQ2.comp.setupStoreSpecials();
				break;
				
			case popupid.QUIZ_END_POPUP :
				
				// Pages reopened through GOTO_MENU pass false where the first opening in PRESTART
				// passed true. setupPowerupintro and setupStorePowerups follow the same split.
				PopupQQ2.comp.setupGameEnd(false);
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;
				
			case popupid.QUIZ_END_TUTORIAL1 :
				
				PopupQQ2.comp.setupGameEndTutorial(0);
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;
				
			case popupid.QUIZ_END_TUTORIAL2 :
				
				PopupQQ2.comp.setupGameEndTutorial(1);
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;
				
			case popupid.QUIZ_END_TUTORIAL3 :
				
				PopupQQ2.comp.setupGameEndTutorial(2);
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;
				
			case popupid.QUIZ_END_TUTORIAL4 :
				
				PopupQQ2.comp.setupGameEndTutorial(3);
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;
				
			case popupid.NO_LIVES_POPUP :
				
				PopupQQ2.comp.setupNoLives();
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;
				
			case popupid.STORE_LIVES :
				
				PopupQQ2.comp.setupStoreLives();
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				
				break;
				
			case popupid.QUIZ_INTRO_POPUP :
				
				PopupQQ2.comp.setupGameIntro();
				popupMenuArray[popupMenuArrayIndex] = popupid.QUIZ_INTRO_POPUP;
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;
				
				
				
			case popupid.POWERUP_INFO:
				
				PopupQQ2.comp.setupPowerupInfo();
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;

			case popupid.POWERUP_INFO2:
				
				PopupQQ2.comp.setupPowerupInfo2();
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;

			case popupid.QUIZ_POWERUP_INTRO1_POPUP :
				
				PopupQQ2.comp.setupPowerupintro(false);
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;
				
			case popupid.STORE_POWERUPS :
				PopupQQ2.comp.setupStorePowerups(false);

				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				
				break;	
				
			case popupid.STORE_REPEAT_QUESTIONS :
				PopupQQ2.comp.setupStoreRepeat();
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;
				
			case popupid.STORE_NEXT_LEVEL :
				PopupQQ2.comp.setupStoreNextLevel();
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;
				
			case popupid.ACHIEVEMENT_COMPLETEXLEVELS:
				PopupQQ2.comp.setupAchievementNotification();
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				break;
				
			case popupid.QUIZ_POWERUP_PURCHASE :
				PopupQQ2.comp.setupPowerupPurchase();
				popupID = popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.WAITING_FOR_INPUT;
				
				break;
			}
			break;
		}
	}	

	//-----------------------------
	public struct achievement
	{
		/// <summary>
		/// Its alpha is pulsed on the daily-reward and achievement pages while the other colour
		/// channels are kept.
		/// </summary>
		public NuiMultiPicture trophyPic;
		public NuiText textTitle;
		public NuiText textTask;
	}
	//-----------------------------
	public enum popupid
	{
		/// <summary>
		/// Empty-slot marker in popupQueue and popupMenuArray. As the first member it is also the
		/// default value of a new popupid array.
		/// </summary>
		NONE,
		MAIN_GAME_PAUSE,
		SETTINGS_MENU,
		SETTINGS_AUDIO,
		SETTINGS_CREDITS,
		SETTINGS_NOTICES,
		GIVE_DAILY_REWARDS,
		DAILY_REWARDS,
		MORE_GAMES,
		PROFILE_MENU,
		QUESTS_MENU,
		QUEST_BEATEN,
		NOT_ENOUGH_COINS,
		SHOW_QUEST_REWARD,
		PROFILE_TROPHIES,
		SHOW_TROPHY,
		BUY_TROPHY,
		PROFILE_ACHIEVEMENTS,
		PROFILE_STATS,
		STORE_MENU,
		STORE_SPECIALS,
		PRE_STORE_SPECIALS,
		PURCHASE_FAIL,
		PURCHASE_CANCELLED,
		PURCHASE_RESTORE_PROCESSING,
		PURCHASE_SPECIALS_PROCESSING,
		PURCHASE_SPECIALS_SUCCESS,
		PURCHASE_RESTORE_SUCCESS,
		PURCHASE_RESTORE_FAIL,
		SHOWING_CHARTBOOST,
		QUIZ_INTRO_POPUP,
		QUIZ_END_POPUP,
		NO_LIVES_POPUP,
		STORE_LIVES,
		PRE_STORE_LIVES,
		PURCHASE_LIVES_PROCESSING,
		PURCHASE_LIVES_SUCCESS,
		QUIZ_POWERUP_INTRO1_POPUP,
		POWERUP_INFO,
		POWERUP_INFO2,
		STORE_POWERUPS,
		PRE_STORE_POWERUPS,
		PURCHASE_POWERUPS_PROCESSING,
		PURCHASE_POWERUPS_SUCCESS,
		STORE_REPEAT_QUESTIONS,
		PRE_STORE_REPEAT,
		PURCHASE_REPEAT_PROCESSING,
		PURCHASE_REPEAT_SUCCESS,
		STORE_NEXT_LEVEL,
		PRE_STORE_NEXT_LEVEL,
		PURCHASE_NEXT_LEVEL_PROCESSING,
		PURCHASE_NEXT_LEVEL_SUCCESS,
		ACHIEVEMENT_COMPLETEXLEVELS,
		TROPHY_FOUND,
		QUIZ_POWERUP_PURCHASE,
		QUIZ_END_TUTORIAL1,
		QUIZ_END_TUTORIAL2,
		QUIZ_END_TUTORIAL3,
		QUIZ_END_TUTORIAL4,
		PROMOTE_FACEBOOK,
		PAYWALL,
		PURCHASE_PAYWALL_PROCESSING,
		PURCHASE_PAYWALL_SUCCESS,
		QUIZ_BROKENHEART_POPUP,
		QUIZ_PAY_TO_CONTINUE_CHALLENGE_POPUP,
	}
	//-----------------------------
	public enum popupstatus
	{
		/// <summary>
		/// processPopup sets each popup to PRESTART when it is dequeued, and DISMISS_POPUP ends it;
		/// START is never assigned in this class.
		/// </summary>
		PRESTART,
		START,
		WAITING_FOR_INPUT,
		DISMISS_POPUP,
		GOTO_MENU,
	}
	//-----------------------------
	public struct volumeControls
	{
		public NuiSlider slider;
		public NuiPicture backBar;
		public NuiPicture frontBar;
		public NuiPicture slideBar;
		public NuiText title;
	}
}
