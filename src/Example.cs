/*
 * Runs the quiz game's top-level loop as one MonoBehaviour. At start it fits the cameras to the
 * screen, loads text, config and saved progress, and builds the screen objects. Each frame it
 * compares gameStatus with newGameStatus to switch between the start menu, a scrolling level map
 * and question rounds. During a round it runs the clock, scores answers and animates passes;
 * afterwards it sends quest, trophy and achievement events, ending the frame after any one that
 * beats or advances a quest. Around that it handles product requests and restores, ad caching,
 * Flurry events, a Facebook-to-Parse friend flow, daily life rewards and timed paywalls, and other
 * classes reach it through the static comp set in Awake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Parse;
using Supersonic;

public class Example : MonoBehaviour {

    /// <summary>
    /// Screen state codes held in gameStatus and newGameStatus; the switch at the end of Update
    /// dispatches on them.
    /// </summary>
    public const int START_MENU = 0;
    public const int PLAYING_GAME = 1;
    public const int MAP_SELECTION = 2;
	/// <summary>
	/// Awake gives all three cameras the same widened orthographic size on screens narrower than
	/// 2:3, so their views stay in step; Start reads referenceCamera to size TouchBox.
	/// </summary>
	public Camera referenceCamera,pcam,mapcam;

    public NuiControlRenderer fontRenderer, mainBlendRenderer, mainSolidRenderer, fadeBlendRenderer, popupBlendRenderer,
     popupFontRenderer, popupFontDigitsRenderer, popupTrophyRenderer, mapBlendRenderer, mapFontRenderer, mapSolidRenderer, mapFadeBlendRenderer, 
	 backgroundSolidRenderer, mainBlend02Renderer, mainSolid02Renderer, characterBlendRenderer, character2BlendRenderer,
		 cutSceneBackgroundFadeBlendRenderer;

    /// <summary>
    /// Parent node made in Start and passed to QuizQuestCreate.comp.create, which builds the screen
    /// objects under it.
    /// </summary>
    private NuiRoot root;

    /// <summary>
    /// Fractional seconds carried between frames for the quiz clock. Update takes whole seconds out
    /// of it and zeroes it when a per-question clock restarts.
    /// </summary>
    public float timeDelta = 0.0f;
    /// <summary>
    /// Wraps back to 0 each time it reaches 5 seconds while a question is being answered.
    /// </summary>
    public float timeDelta5 = 0.0f;

    public float playTime = 0.0f;
    /// <summary>
    /// Leftover fraction of a second toward the next PlayerProgress.DecTokenTime call; see the
    /// whole-second loop in Update.
    /// </summary>
    public float tokentimeDelta;
    /// <summary>
    /// advertTime and chartboostTimer both count down in Update and stop at 0. A positive
    /// chartboostTimer stops an interstitial being planned when a round returns to the map.
    /// </summary>
    public float advertTime;
    public float chartboostTimer;



    /// <summary>
    /// Current screen state. Update only changes it by copying newGameStatus, after running the
    /// entry code for the new state, so writing newGameStatus is how a screen change is requested.
    /// </summary>
    public static int gameStatus;
    public static int newGameStatus;

    /// <summary>
    /// Start allocates 50 entries and puts START_MENU in the first slot.
    /// </summary>
    public int[] menuArray;
    public int menuArrayIndex;
// data
public IAP.ProductList allProducts = new IAP.ProductList();
/// <summary>
/// Replaced by the transaction list from a successful restore; didWeRestore searches it by product
/// id.
/// </summary>
public IAP.TransactionList allTransactions = new IAP.TransactionList();
public float musicVolume;
	public float sfxVolume;
	public int playCutsceneFanfareFlag;
	
	/// <summary>
	/// One-shot latch. On a non-Amazon build, the first frame the start menu is up pushes the
	/// achievement percentages to the Google Play lookup and clears it; Start sets it back to true.
	/// </summary>
	bool GooglePlaySetupValues = true;
	
    // Load Bundle Stuff
    public bool requestPurchaseOK = false;
    /// <summary>
    /// Set by OnPurchaseCompleted and OnRestoreCompleted when a purchase or restore answers. The OK
    /// flags say a reply arrived and the result fields hold its outcome; nothing in this class
    /// clears the OK flags.
    /// </summary>
    public bool requestRestoreOK = false;
    public IAP.PurchaseResult requestPurchaseResult = 0;
    public bool requestRestoreResult = false;
    /// <summary>
    /// Filled by IAPInit from Exchange in item order and passed whole to IAPManager.system.Request.
    /// </summary>
    public string[] productIds;
	/// <summary>
	/// Decided when a round returns to the map, from TextDataCreator and chartboostTimer. The next
	/// map entry uses it and clears it whether or not an interstitial was queued.
	/// </summary>
	public bool showChartboost = false;
	/// <summary>
	/// True from queueing the interstitial popup until the next map entry; while it is true
	/// OnApplicationPause skips the progress upload.
	/// </summary>
	public bool showingChartboost  = false;
	
	/// <summary>
	/// Cache state shared by the Chartboost interstitial, the more-apps page and the Flurry bottom
	/// banner. NOTREADY means a request is out, READY that it succeeded, and FAIL asks the callers
	/// for a retry.
	/// </summary>
	public enum CBStatus
		{
			CB_CACHE_NOTREADY =0,
			CB_CACHE_READY =1,
			CB_CACHE_FAIL =2,
		}
	public CBStatus CBMainInterstitialStatus;
	/// <summary>
	/// Raised by the show-finished callbacks; nothing here lowers these flags.
	/// </summary>
	public bool showingCBMainInterstitialCompletedFlag;
	public CBStatus CBMoreAppsStatus;
	public bool showingCBMoreAppsCompletedFlag;

	public CBStatus FlurryBottomBannerStatus;
	public static string bottomBannerAdSpace = "Dr.Q Google - Banner Bottom";
	public static string fullscreenAdSpace = "NONE";

	/// <summary>
	/// Product request lifecycle. doRequestProducts starts at KICK_FAIL and moves to
	/// GETTING_PRODUCTS if the request was accepted and no reply has come yet; OnRequestCompleted
	/// ends it at FAIL or SUCCESS.
	/// </summary>
	public enum PRODUCTSStatus {
	PRODUCTS_KICK_FAIL = 0,
		PRODUCTS_GETTING_PRODUCTS = 1,
	PRODUCTS_FAIL = 2,
	PRODUCTS_SUCCESS=3,
	};
	public PRODUCTSStatus requestProductsStatus;
// public stuff

	//When initialising Flurry, we use this userID.  Just the phone's anyway which should be reasonably unique, we could start providing our own if required.
	public string userID;
	

    /// <summary>
    /// Single instance written by Awake; a later Example would overwrite it.
    /// </summary>
    private static Example m_component;
    public static Example comp
    {
        get { return m_component; }
    }
	
    /// <summary>
    /// realAspectRatio is the reference camera's aspect before any clamp. realorthographicSize is
    /// its orthographic size before widening. orthosizescalefactor is the 2:3 ratio divided by that
    /// aspect, which is above 1 on narrower screens.
    /// </summary>
    public float realAspectRatio;
    public float realorthographicSize;
	public float orthosizescalefactor;
    public Rect BaseGridRect;

// gameplay data
	public struct QuizState
		{
			/// <summary>
			/// status drives the PLAYING_GAME branch of Update. numberList holds question numbers
			/// in asking order (20 slots from Awake), index is the position in it and
			/// questionNumber the value there. answerChosen is -1 while waiting for a tap, time is
			/// seconds left on the clock and timeTaken seconds spent this round.
			/// </summary>
			public QuizStatus status;
			public int correctAnswer;
			public int numQuestions;
			public int numCorrect;
			public int questionNumber;
			public int index;
			public int[] numberList;
			public int answerChosen;
			public float time;
			public float timeTaken;
			/// <summary>
			/// continuingQuestions and oldIndex make the answer statistics count only from oldIndex
			/// on; see the out-of-time, wrong-answer and finished branches in Update.
			/// </summary>
			public bool continuingQuestions;
			public int oldIndex;
		};

        public QuizState currentQuizStatus;

        /// <summary>
        /// END_STATS_POPUP is set when the end popup is queued. RETURN_TO_SELECT starts the quest
        /// and achievement pass in Update, and SELL_POWERUPS offers flagged power-ups for purchase
        /// before the end popup.
        /// </summary>
        public enum QuizStatus {INTRO_POPUP,ANSWERING_QUESTION,END_STATS_POPUP,RETURN_TO_SELECT,OUTOFTIME_POPUP, SELL_POWERUPS}

		public enum tutorial {TUTORIAL_NONE, TUTORIAL_FIRST_POWERUP_POWERPILL, TUTORIAL_FIRST_POWERUP_FIFTYFIFTY, TUTORIAL_FIRST_POWERUP_SECONDCHANCE};
        public tutorial doThisTutorial;
		
	/// <summary>
	/// Per-level guards for the return-to-map quest pass: false means that event still has to be
	/// sent, and true means it was sent or is not wanted. setEndOfLevelQuestCheckFlags sets them
	/// together.
	/// </summary>
	bool processedLevelEndEvent = false;
	bool processedSpecialLevelEndEvent = false;
	bool processedChapterEndEvent = false;	
	bool processedTimeQuestEvent = false;	
	bool processedTimeTakenQuestEvent = false; 	
	bool processedTrophy = false;	
	
	
	/// <summary>
	/// Cleared whenever a round ends here. The return pass sends level, special and chapter events
	/// only while it is true, and a true value on map entry starts the map transition.
	/// </summary>
	public bool levelUpFlag = false;
	public bool chapterUpFlag = false;
        /// <summary>
        /// Achievements found during the return pass that still need a COMPLETEXACHIEVEMENTS quest
        /// event; zeroed when a round ends.
        /// </summary>
        public int achievementCount;
        public int gainedTrophyCount = 0;
        /// <summary>
        /// Both are 0 at round start. The return pass sends a quest event when one reads 1 and
        /// moves it to 2, so the event is sent once.
        /// </summary>
        public int answerXQuestionsTypeYStatus;
        public int answerXQuestionsStatus;
		
// gameplay vars
		public float mapScrollY = 0.0f;
		/// <summary>
		/// Added to mapScrollY each frame by updateMapYCoords and divided by 1.05 per frame while
		/// the screen isn't touched.
		/// </summary>
		public float mapScrollYSpeed = 0.0f;
		public int mapScrollDir = 0;
		/// <summary>
		/// True while replaying a level below the current one, or after the game is finished. It
		/// turns off quest events and answer statistics, and it forces the end-of-level flags to
		/// handled.
		/// </summary>
		public bool oldLevelSelectedFlag = false;
        /// <summary>
        /// 0 means no mark is shown. 1 means the mark is shown and correctIncorrectTimer is
        /// counting down. 2 means the timer ran out and the answer can now be scored.
        /// </summary>
        public int showCorrectIncorrectStatus = 0;
        public float correctIncorrectTimer = 0.0f;
        /// <summary>
        /// Drives the clock pulse while 3 seconds or less remain; reset to 0 otherwise, so each
        /// pulse starts from normal size.
        /// </summary>
        public float clockPulseTimer = 0.0f;

		/// <summary>
		/// Sized NUM_MAP_ANIM_SPRITES in Awake. animSpriteNumList and animY are per-frame scratch
		/// lists of the visible animated background entries and their screen y; spriteTimer is the
		/// wobble time of each pool slot.
		/// </summary>
		public float[] spriteTimer;
		public int[] animSpriteNumList;
		public float[] animY;

	// passes stuff
		public bool secondAttemptFlag;
        /// <summary>
        /// Second-chance power-ups the player owns, capped at 3 when a round starts. numPassesUsed
        /// counts passes taken this round and offsets the swap slot in passOnCurrentQuestion.
        /// </summary>
        public int numPassesAvailable;
        public int numPassesUsed;
        /// <summary>
        /// 0 when no pass animation runs; processPass steps it from 1 through 10 and back to 0. The
        /// clock only ticks down at 0, and the power-up text slides in only below 5.
        /// </summary>
        public int passStatus;

		/// <summary>
		/// newSetOfQuests blocks the trophy, power-up and achievement quest events in the return
		/// pass. The two just flags are cleared each frame before that pass and end it early when
		/// set.
		/// </summary>
		public bool newSetOfQuests = false;
		public bool justBeatenAQuest = false;
		public bool justProgressedAQuest = false;
		public bool doneACutScene = false;
		public bool firstCutSceneShown = false;
// facebook variables
		public bool facebookFlag = false;
		/// <summary>
		/// Step of processFacebook: -1 before any login is seen, 0 to 5 for login through
		/// finishing, and 255 while a callback is awaited.
		/// </summary>
		public int facebookStatus;
		/// <summary>
		/// Set by OnInit, which Awake calls directly and also hands to
		/// FacebookHelper.Utils.Initialise. processFacebook and the promote check do nothing until
		/// it is true.
		/// </summary>
		public bool isInitialised = false;
		public bool promoteFacebookFlag = false;
		public bool doneFirstCheckFacebook = false;

	/// <summary>
	/// While true, Update checks the start-menu Facebook button and runs the one-time Google Play
	/// push.
	/// </summary>
	public bool doingStartMenu = false;
	/// <summary>
	/// When true, finishing the Facebook flow passes the first paywall still at status 0 and
	/// dismisses the popup, and the connection reward is withheld.
	/// </summary>
	public bool fromPaywall = false;

	/// <summary>
	/// True when Awake widened the cameras for a screen narrower than 2:3.
	/// </summary>
	public bool thinScreen;
	public int numReturnsToMap = 0;

	/// <summary>
	/// Set to 0 on map entry and to 1 on round entry.
	/// </summary>
	public int MENU = 0;
	/// <summary>
	/// One friend to draw on the map: Facebook id, stored level, whether its photo was drawn last
	/// frame, and the y it was drawn at.
	/// </summary>
	public struct frienddata
		{
			public string id;
			public int level;
			public bool active;
			public float y;
		}
		
		
	/// <summary>
	/// Capacity of Frienddata; pictures that arrive once it is full are dropped.
	/// </summary>
	public static int MAX_FRIENDS_REGISTERED = 100;
	public frienddata[] Frienddata;
	/// <summary>
	/// Entries of Frienddata in use, counted up by the profile-picture callbacks.
	/// </summary>
	public int totalFriends;
	
	/// <summary>
	/// 0 means idle. 1 means a server progress increment is outstanding, and updateMyFacebookLevel
	/// refuses to start another. -1 follows a failed increment, so the next map entry retries.
	/// </summary>
	int allowPlayerProgressUpdate = 0;
	


	// Parse user stuff

		bool _permissions = false;
		/// <summary>
		/// These stay null until their processFacebook step fills them, and each step's null check
		/// keeps it from running twice.
		/// </summary>
		List<FacebookHelper.FacebookFriend> _facebookFriends = null;
		ParseHelper.Player _localPlayer = null;
		List<ParseHelper.Player> _otherPlayers = null;
		List<ParseHelper.Player> _allPlayers = null;
		Dictionary<string, Texture> _profilePictures = null;

	/// <summary>
	/// Keys for setUpFlurryAnalyticsEvent, which logs the values in its switch under the same name
	/// as the value.
	/// </summary>
	public enum flurryEvent
		{
			FE_LEVEL_BEATEN,
			FE_DAILY_REWARD1,
			FE_DAILY_REWARD2,
			FE_DAILY_REWARD3,
			FE_DAILY_REWARD4,
			FE_DAILY_REWARD5,
			FE_TROPHY_FOUND,
			FE_QUEST_BEATEN,
			FE_ACHIEVEMENT_COMPLETED,
			FE_MORE_GAMES_CLICKED,
			FE_PROGRESS_PAGE_SHOWN,
			FE_QUESTS_PAGE_SELECTED,
			FE_TROPHIES_PAGE_SELECTED,
			FE_ACHIEVEMENTS_PAGE_SELECTED,
			FE_STATS_PAGE_SELECTED,
			FE_REACHED_PAYWALL1,
			FE_REACHED_PAYWALL2,
			FE_REACHED_PAYWALL3,
			FE_PASSED_PAYWALL1_TIMER_EXPIRED,
			FE_PASSED_PAYWALL2_TIMER_EXPIRED,
			FE_PASSED_PAYWALL3_TIMER_EXPIRED,
			FE_PASSED_PAYWALL1_FACEBOOK,
			FE_PASSED_PAYWALL2_FACEBOOK,
			FE_PASSED_PAYWALL3_FACEBOOK,
			FE_FACEBOOK_CONNECTION_REWARD,
			FE_FACEBOOK_CONNECTION,
			FE_FACEBOOK_REMINDER,
			FE_STORE_MENU_CLICKED,
			FE_STORE_POWERUPS_CLICKED,
			FE_CHARTBOOST_INTERSTITIAL_CLICK,
			FE_SPECIALS_MENU_CLICKED,
			FE_PURCHASE_MADE,
			FE_LIVES_PURCHASED_ITEM1,
			FE_POWERUPS_PURCHASED_ITEM1,
			FE_POWERUPS_PURCHASED_ITEM2,
			FE_POWERUPS_PURCHASED_ITEM3,
			FE_POWERUPS_PURCHASED_ITEM4,
			FE_REPEAT_PURCHASED,
			FE_PAYWALL_PURCHASED,
			FE_EXTRAREGEN_PURCHASED,
			FE_REMOVEADS_PURCHASED
		}

    /// <summary>
    /// Runs before Start. It registers the singleton, sizes the quiz and map-animation arrays, fits
    /// the cameras to the aspect, and starts Facebook and Parse setup. Worked case: a 9:16 screen
    /// has aspect 0.5625, so scalef is 0.666667/0.5625 ≈ 1.185, and an orthographic size of 5
    /// becomes about 5.93 on all three cameras. The visible width then matches a 2:3 screen (about
    /// 6.67 units), with extra height.
    /// </summary>
    void Awake () {
        m_component = this;
		// The 20 slots hold the round's questions plus the slots passes swap in.
		// passOnCurrentQuestion swaps with slot numQuestions+numPassesUsed-1, so that index must
		// stay below 20.
		currentQuizStatus.numberList = new int[20];
		
		animSpriteNumList = new int[QuizQuestCreate.NUM_MAP_ANIM_SPRITES];
		animY = new float[QuizQuestCreate.NUM_MAP_ANIM_SPRITES];
		spriteTimer = new float[QuizQuestCreate.NUM_MAP_ANIM_SPRITES];
		realAspectRatio = referenceCamera.aspect;
// this is to sort out bad ratio screens - 3:2 ratio, number given here is x/y ratio - so 3/2 = 666667
		float scalef = (0.666667f / referenceCamera.aspect);
		orthosizescalefactor = scalef;
		if (orthosizescalefactor > 1.0f)
			{
			realorthographicSize = referenceCamera.orthographicSize;
			scalef *= referenceCamera.orthographicSize;
			referenceCamera.orthographicSize = scalef;
			pcam.orthographicSize = scalef;
			mapcam.orthographicSize = scalef;
			thinScreen = true;
			}
		else
			{
			// In this branch the reference aspect is already at least 2:3. The pcam and mapcam
			// checks apply to those cameras' own aspects, which are raised to 2:3 if lower.
			if (referenceCamera.aspect < 0.666667f) referenceCamera.aspect = 0.666667f;
			if (pcam.camera.aspect < 0.666667f) pcam.camera.aspect = 0.666667f;
			if (mapcam.camera.aspect < 0.666667f) mapcam.camera.aspect = 0.666667f;	
			realorthographicSize = referenceCamera.orthographicSize;
			thinScreen = false;
			}
		



// Parse user
		Frienddata = new frienddata[MAX_FRIENDS_REGISTERED];
		totalFriends = 0;
		ParseHelper.Player.Register();
		// OnInit runs straight away, so isInitialised is true before Facebook initialisation
		// reports back, and it runs again when it does.
		OnInit();
		FacebookHelper.Utils.Initialise(OnInit);
		// -1 means no Facebook state yet. Update jumps to step 1 when it sees a login, and
		// processFacebook stays idle until facebookFlag is set.
		facebookStatus = -1;
		facebookFlag = false;
		allowPlayerProgressUpdate = 0;
		
		// Map friction in updateMapYCoords works per frame, so its feel follows this rate.
		Application.targetFrameRate = 60;
    }

    // Use this for initialization
    void Start () {

        // Runs after every Awake, so it sees the widened size. The orthographic height is twice
        // the size: with size 5 and aspect 0.6667, TouchBox gets (about 6.67, 10).
        float orthoHeight = referenceCamera.orthographicSize * 2.0f;
        float orthoWidth = orthoHeight * referenceCamera.aspect;
        TouchBox.orthoSize = new Vector2(orthoWidth, orthoHeight);

        root = NuiRoot.Create("root", transform);

		// The A/B choice comes first, because SetupAllExternalData picks its text file and
		// ReloadConfig its config file by PlayerProgress.GetAorB.
		PlayerProgress.DecideAorBConsideringSaveState();
		SetupAllExternalData();
		
		// Saved progress loads after the text, level, quest, achievement and exchange data are set
		// up.
		PlayerProgress.LoadProgress();
		showChartboost = false;
		timeDelta = 0.0f;
		timeDelta5 = 0.0f;
		tokentimeDelta = 0.0f;
		playTime = 0.0f;
		gainedTrophyCount = 0;
		chartboostTimer = 0.0f;
		passStatus = 0;
		firstCutSceneShown = false;
	numReturnsToMap = 0;

		// Clears this session's per-power-up usage counts, which the return pass later drains into
		// quest events.
		for (int powerCounter = 0; powerCounter < QuizQuestCreate.NUMPOWERUPS; powerCounter++)
			{
				QuizQuestCreate.powerupUsedListCount[powerCounter] = 0;
			}
			
		// The screen objects are built, and then only the start menu is left visible.
		QuizQuestCreate.comp.create(root);
		QuizQuestCreate.comp.setStartMenuObjectsHidden(false);
		QuizQuestCreate.comp.setMapSelectObjectsHidden(true);
        QuizQuestCreate.comp.setQuizObjectsHidden(true);
		oldLevelSelectedFlag = false;
	QuizQuestQuestions.comp.setQuestionStatus(true);
		QuizQuestQuestions.comp.setQuestionNumberStringForInfo();
		
		Quests.comp.ensureCurrentQuestsAreBeatable();
        menuArray = new int[50];
        menuArrayIndex = 0;
        menuArray[menuArrayIndex] = START_MENU; // start menu
		doThisTutorial = tutorial.TUTORIAL_NONE;
		QuizQuestCreate.comp.mapTransition = QuizQuestCreate.MAP_TRANSITION.TRANSITION_NONE;
        // IAP setup and ad caching each wait one second inside their coroutines before touching
        // the stores; the Flurry user id also waits a second.
        StartCoroutine(IAPInit());
		StartCoroutine(CBandFlurryInit());
		
		// Accepting the rating prompt stops later prompts from DealWithRateThisApp.
		RateThisApp.onRateNowOk += delegate() {
				PlayerProgress.SetNoMoreRateThisApp();
		};
		
		
		// Flurry is all set - give it a sec to get bootstrapped and then try for the banner
		StartCoroutine(FlurryBootStuff());
		StartCoroutine(SwitchOffSplash());
		GooglePlaySetupValues = true;
    }

    /// <summary>
    /// Half a second after Start, hides and destroys the splash object if one exists.
    /// </summary>
    IEnumerator SwitchOffSplash()
    {
        yield return new WaitForSeconds(0.5f);
        if (Splash.instance != null)
        {
            Splash.instance.gameObject.SetActive(false);
            Destroy(Splash.instance.gameObject);
        }
    }

	/// <summary>
	/// Waits a second, then gives Flurry the device's unique identifier as user id.
	/// setUpFlurryAnalyticsEvent sends the same field as playerID, so events logged before this
	/// carry null.
	/// </summary>
	IEnumerator FlurryBootStuff()
	{
		yield return new WaitForSeconds(1.0f);
		userID = SystemInfo.deviceUniqueIdentifier;
		FlurryManager.system.SetUserInfo(userID, null, null);
    }

    /// <summary>
    /// After a one-second wait, copies every Exchange item id into productIds and starts the
    /// product request. HowManyItems is read on each loop test, so the item count must not change
    /// while copying.
    /// </summary>
    IEnumerator IAPInit()
        {
// ask for things from the database
		yield return new WaitForSeconds(1.0f);

		productIds = new string[Exchange.comp.HowManyItems()];
	int i;
		for (i=0;i<Exchange.comp.HowManyItems();i++)
		{
			productIds[i] = Exchange.comp.GetItemID(i);
		}
            doRequestProducts();
        }

    /// <summary>
    /// Amazon builds also restore first, applying remove-ads or extra-regen purchases through
    /// OnRestoreCompletedAmazon. The status is set to KICK_FAIL before Request, so a refused
    /// request leaves it there.
    /// </summary>
    public void doRequestProducts()
    {
		if (AndroidUtils.isAmazonBuild)
		{
		// restore on Amazon init
			IAPManager.system.Restore(OnRestoreCompletedAmazon);
		}
			
         requestProductsStatus = PRODUCTSStatus.PRODUCTS_KICK_FAIL;
            bool success = IAPManager.system.Request(productIds, OnRequestCompleted);
					if (success)
					{
						// The callback may reply before Request returns. This check keeps such a
						// SUCCESS or FAIL from being overwritten with GETTING_PRODUCTS.
						if (requestProductsStatus != PRODUCTSStatus.PRODUCTS_SUCCESS && requestProductsStatus != PRODUCTSStatus.PRODUCTS_FAIL)
						{
							// getting a response!
							requestProductsStatus = PRODUCTSStatus.PRODUCTS_GETTING_PRODUCTS;
						}
					}
    }

	/// <summary>
	/// After a second, caches the level-complete interstitial unless adverts are off, and caches
	/// the more-apps page in any case. On non-Amazon builds with adverts on, it fetches the bottom
	/// banner and starts its 30-second retry loop.
	/// </summary>
	IEnumerator CBandFlurryInit()
	{
// now start building the CB and Flurry banner ads if approved.
		yield return new WaitForSeconds(1.0f);
		
			CBMainInterstitialStatus = CBStatus.CB_CACHE_NOTREADY;
			if (PlayerProgress.GetNoAdverts()==0)
			{
				startCBMainInterstitialCache ();
			}
	
			CBMoreAppsStatus = CBStatus.CB_CACHE_NOTREADY;
			CBManager.system.CacheMoreApps(OnCBCacheMoreAppsCompleted);
			
			
			FlurryBottomBannerStatus =  CBStatus.CB_CACHE_NOTREADY;

			if (PlayerProgress.GetNoAdverts()==0 && AndroidUtils.isAmazonBuild == false)
			{
				FlurryManager.system.FetchAd(bottomBannerAdSpace, Flurry.AdType.BannerBottom, onFlurryFetchCompleted);
				StartCoroutine(FlurryBottomBannerInit());
			}
    }

	/// <summary>
	/// Marks the banner FAIL unless the fetch succeeded, in which case it is marked READY and shown
	/// at once. FAIL makes FlurryBottomBannerInit fetch again on its next 30-second tick.
	/// </summary>
	public void onFlurryFetchCompleted(bool success ,string s)
	{
		FlurryBottomBannerStatus =  CBStatus.CB_CACHE_FAIL;
		if (success)
		{
			FlurryBottomBannerStatus =  CBStatus.CB_CACHE_READY;
			FlurryManager.system.ShowBannerAd(bottomBannerAdSpace, Flurry.AdType.BannerBottom);
		}
	}
	
	/// <summary>
	/// Called after remove-ads is bought or restored. FAIL keeps the retry loop ticking, but it
	/// only refetches while PlayerProgress.GetNoAdverts is 0, and the callers here set no-adverts
	/// first.
	/// </summary>
	public void RemoveBannerAd()
	{
		FlurryBottomBannerStatus =  CBStatus.CB_CACHE_FAIL;
		FlurryManager.system.RemoveAd(bottomBannerAdSpace);
		if (AndroidUtils.isAmazonBuild)
		{
			AmazonAds.removeAds();
		}
	}
	
	/// <summary>
	/// Polls every 30 seconds. A failed banner is reset to NOTREADY and refetched when adverts are
	/// on, and the loop ends once the banner is READY. A fetch that never answers leaves it
	/// NOTREADY, and the loop keeps polling without refetching.
	/// </summary>
	IEnumerator FlurryBottomBannerInit()
	{
		while(true)
		{
		yield return new WaitForSeconds(30.0f);
			if (FlurryBottomBannerStatus == CBStatus.CB_CACHE_FAIL)
			{
			FlurryBottomBannerStatus =  CBStatus.CB_CACHE_NOTREADY;

			if (PlayerProgress.GetNoAdverts()==0 )
			{
				FlurryManager.system.FetchAd(bottomBannerAdSpace, Flurry.AdType.BannerBottom, onFlurryFetchCompleted);
			}
			}
			if (FlurryBottomBannerStatus == CBStatus.CB_CACHE_READY)
			break;
		}
	}

		// CB listen to things!
	public void startCBMainInterstitialCache()
		{
			// An interstitial already cached under LevelComplete is READY at once. Otherwise it
			// stays NOTREADY until OnCBCacheInterstitialCompleted reports READY or FAIL; Update
			// calls this again on map entry while it is FAIL.
			if (CBManager.system.IsInterstitialCached ("LevelComplete"))
			{
			CBMainInterstitialStatus = CBStatus.CB_CACHE_READY;
			}
			else
			{
			CBMainInterstitialStatus = CBStatus.CB_CACHE_NOTREADY;	
			CBManager.system.CacheInterstitial("LevelComplete", OnCBCacheInterstitialCompleted);
			}
		}
		
		public void OnCBCacheInterstitialCompleted(bool success, string location)
		{
			if (success)
			{
				CBMainInterstitialStatus = CBStatus.CB_CACHE_READY;
			}
			else
			{
				CBMainInterstitialStatus = CBStatus.CB_CACHE_FAIL;
 			}
		}
		
		public void OnCBCacheMoreAppsCompleted(bool success)
		{
			if (success)
			{
				CBMoreAppsStatus = CBStatus.CB_CACHE_READY;
			}
			else
			{
				CBMoreAppsStatus = CBStatus.CB_CACHE_FAIL;
 			}
		}
	

	/// <summary>
	/// Logs the click event only when the interstitial was closed by a click; any finish raises the
	/// completed flag.
	/// </summary>
	public void onShowingCBMainInterstitialCompleted(CB.FinishType type)
	{
		if (type == CB.FinishType.Click)
		{
		comp.setUpFlurryAnalyticsEvent(flurryEvent.FE_CHARTBOOST_INTERSTITIAL_CLICK);
		}
		
	showingCBMainInterstitialCompletedFlag = true;	
	}
	
	public void onShowingCBMoreAppsCompleted(CB.FinishType type)
	{
	showingCBMoreAppsCompletedFlag = true;	
	}
	
    /// <summary>
    /// Sets FAIL first, so any failed reply ends there, and tells PopupQQ it may try again. On
    /// success outside Amazon, it marks each product consumable or not from Exchange. Purchased
    /// special items turn on extra life regeneration, or turn adverts off and remove the banner,
    /// before the list is stored and the status becomes SUCCESS. Amazon builds apply those
    /// purchases from the restore in doRequestProducts instead.
    /// </summary>
    public void OnRequestCompleted(bool success, string error, IAP.ProductList products)
    {
        PopupQQ.comp.tryProductsAgain = true;
        requestProductsStatus = PRODUCTSStatus.PRODUCTS_FAIL;
        if (success) {
			if (AndroidUtils.isAmazonBuild == false)
			{
				foreach (var product in products)
					{
// this is to stop re-buying the non-consumables with amazon if you are still connected but without connecting to amazon (i.e. if you left the phone overnight))
						if (Exchange.comp.getConsumableFromProductID (product.id))
						{
							product.isConsumable = true;
						}
						else
						{
							product.isConsumable = false;
						}
						// purchaseState is nullable; products without a state are left alone.
						if (product.purchaseState.HasValue)
						{
						if (product.purchaseState.Value == IAP.PurchaseState.Purchased)
						{
							// if we have purchased a item, we need to set it if it is consued to us!
							if (product.id == "drq.iap.special.incregenlives")
							{
								PlayerProgress.SetIncMaxRegen();
							}
							if (product.id == "drq.iap.special.removeads")
							{
								PlayerProgress.SetNoAdverts();
								//Flurry banner might still be there for stores without consumables so take it off now!
								RemoveBannerAd();
							}

						}
						}

					}
			}
			
			//after we are sure we have purchased items set, or not!
            allProducts = products;
            requestProductsStatus = PRODUCTSStatus.PRODUCTS_SUCCESS;
        }
     }


	/// <summary>
	/// True only after a successful product reply; the waiting and failure states return false.
	/// </summary>
	public bool doWeHaveOurProducts()
	{
		if (requestProductsStatus == PRODUCTSStatus.PRODUCTS_SUCCESS)
			return true;
		return false;
	}


    public void OnPurchaseCompleted(IAP.PurchaseResult result, string error, IAP.Transaction transaction)
    {
		requestPurchaseOK = true;
		requestPurchaseResult = result;
    }


    /// <summary>
    /// A failed restore keeps the previous allTransactions.
    /// </summary>
    public void OnRestoreCompleted(bool success, string error, IAP.TransactionList transactions)
    {
        requestRestoreOK = true;
        requestRestoreResult = success;
        if (success) {
            allTransactions = transactions;
        }
    }

	/// <summary>
	/// The success flag is not checked. Each returned transaction carrying one of the two special
	/// ids is applied, and remove-ads also takes the banner down.
	/// </summary>
	public void OnRestoreCompletedAmazon(bool success, string error, IAP.TransactionList transactions)
    {
	
	foreach (var tx in transactions)
		{
		if (tx.productId == "drq.iap.special.incregenlives")
			{
				PlayerProgress.SetIncMaxRegen();
			}
		if (tx.productId == "drq.iap.special.removeads")
			{
				PlayerProgress.SetNoAdverts();
				//Flurry banner might still be there for stores without consumables so take it off now!
				RemoveBannerAd();
			}
		}
	}

	/// <summary>
	/// Linear search of the last successful restore; returns false before any restore, as the list
	/// starts empty.
	/// </summary>
	public bool didWeRestore(string itemID)
	{
		foreach (var tx in allTransactions)
		{
		if (itemID == tx.productId)
		{
		return true;	
		}
		}
		return false;
	}

	/// <summary>
	/// Refreshes the achievement percentages, then reports each to the social gaming service under
	/// the matching id. achIDList has ten ids and the loop runs to PlayerProgress.MAXACHIEVEMENTS,
	/// so that count must not exceed ten, and achievementPerCent must follow the same order. Update
	/// calls this on every map entry.
	/// </summary>
	public void GameCenterReportManager()
	{
		string[] achIDList = {
			"drq_ach_levelbeginning",	
			"drq_ach_newchapter",	
			"drq_ach_questmaster",	
			"drq_ach_trophymaster",	
			"drq_ach_powerupmaster",	
			"drq_ach_halfwaythere",	
			"drq_ach_questionmaster",	
			"drq_ach_specialroundmaster",	
			"drq_ach_questexpert",	
			"drq_ach_questionexpert"		
           };
           
           Achievements.comp.getAchievementPerCent();
           int i;
           for (i=0;i<PlayerProgress.MAXACHIEVEMENTS;i++)
           {
           	SocialGamingManager.system.ReportAchievement(achIDList[i],Achievements.achievementPerCent[i]);
           }
	}


// events for quests etc - to stop duplication!
	public void setEndOfLevelQuestCheckFlags(bool status)
		{
		// true marks every end-of-level event as handled, so the return pass sends nothing; false
		// arms them all. A replayed old level is forced to true. Update calls this with true on
		// each answering frame without a popup, and with false when the end popup is queued.
		if (oldLevelSelectedFlag)
			status = true;
		processedLevelEndEvent = status;
		processedSpecialLevelEndEvent = status;
		processedChapterEndEvent = status;
		processedTimeQuestEvent = status;
		processedTimeTakenQuestEvent = status;
		processedTrophy = status;
		newSetOfQuests = false;
		}
		
	/// <summary>
	/// Same as setEndOfLevelQuestCheckFlags, but processedTrophy keeps its value.
	/// </summary>
	public void setEndOfLevelQuestCheckFlags2(bool status)
		{
		if (oldLevelSelectedFlag)
			status = true;
		processedLevelEndEvent = status;
		processedSpecialLevelEndEvent = status;
		processedChapterEndEvent = status;
		processedTimeQuestEvent = status;
		processedTimeTakenQuestEvent = status;
		newSetOfQuests = false;
		}
	
	/// <summary>
	/// Deactivates every power-up, hides the companion text and clears secondAttemptFlag. It runs
	/// when a round ends and before each new question.
	/// </summary>
	void turnOffActivePowerups()
		{
		int i;
		for (i=0;i<QuizQuestCreate.NUMPOWERUPS;i++)
			{
			QuizQuestCreate.comp.powerup[i].active = false;
			}
		
		QuizQuestCreate.comp.pupCompanion.textBox.hiddenRecursive = true;
		secondAttemptFlag = false;

		}

    /// <summary>
    /// Does nothing unless ButtonProcesses.comp.bodgePurchases is true. Otherwise it wipes and
    /// saves progress, then sets newGameStatus to MAP_SELECTION and gameStatus to PLAYING_GAME, so
    /// they differ and the next Update runs the full map entry.
    /// </summary>
    public void reset()
    {
		if (ButtonProcesses.comp.bodgePurchases == false) return;
		PlayerProgress.InitialisePlayerProgress();
		PlayerProgress.SetToSaveEverything();
		firstCutSceneShown = false;

		newGameStatus = MAP_SELECTION;
		gameStatus = PLAYING_GAME;
		levelUpFlag = chapterUpFlag = false;
    }

	/// <summary>
	/// Leaves a round straight for the map, skipping the quest and achievement pass. It clears the
	/// selected button and the replay flag, swaps the screen objects and centres the scroll on the
	/// current level. Only newGameStatus is set, so the next Update also runs the map entry code.
	/// </summary>
	public void backToMapAndroidBack()
	{
		ButtonProcesses.comp.mapButtonSelected = -1;
		oldLevelSelectedFlag = false;
		QuizQuestQuestions.comp.setQuestionStatus(true);
		QuizQuestQuestions.comp.setQuestionNumberStringForInfo();
		newGameStatus = MAP_SELECTION;
        QuizQuestCreate.comp.setQuizObjectsHidden(true);
		QuizQuestCreate.comp.pauseButton.hiddenRecursive = false;
		QuizQuestCreate.comp.setMapSelectObjectsHidden(false);

		QuizQuestCreate.comp.solidBackground.textureIndex = 1;
		int levelNum = QuizQuestQuestions.comp.getLevelIndex();
		// Scrolling by minus the button's y puts the current level's button at y 0 before
		// testYBounds clamps it.
		mapScrollY = -QuizQuestLeveldata.comp.buttonMapSpriteCoordData[levelNum].y;
		testYBounds();
		mapScrollYSpeed = 0.0f;
	}
    // Update is called once per frame
    void Update () {
		// A login seen before the flow has started moves it to the permissions step and turns
		// processFacebook on.
		if (isInitialised && FB.IsLoggedIn && facebookStatus == -1)
		{
		facebookStatus = 1;
		facebookFlag = true;
		}
		if (doingStartMenu == true)
			QuizQuestCreate.comp.seeIfWeShouldPrintFacebook();

		if (AndroidUtils.isAmazonBuild == false)
		{
			// Once per Start on non-Amazon builds, the first start-menu frame copies the
			// achievement percentages into the Google Play lookup, using GameCenterReportManager's
			// id order, and then clears the latch.
			if (doingStartMenu && GooglePlaySetupValues)
			{
		string[] achIDList = {
			"drq_ach_levelbeginning",	
			"drq_ach_newchapter",	
			"drq_ach_questmaster",	
			"drq_ach_trophymaster",	
			"drq_ach_powerupmaster",	
			"drq_ach_halfwaythere",	
			"drq_ach_questionmaster",	
			"drq_ach_specialroundmaster",	
			"drq_ach_questexpert",	
			"drq_ach_questionexpert"		
           };

           Achievements.comp.getAchievementPerCent();
           int i;
           for (i=0;i<PlayerProgress.MAXACHIEVEMENTS;i++)
           {
           	    // GooglePlayGames
				GoogleSocialGamingLookUpData.instance.SetAchievementCurrentValue (achIDList[i],Achievements.achievementPerCent[i]);
           	}
           	GooglePlaySetupValues = false;
           	}
		}

		// Outside the map the Google Play check is given true; on the map it is given
		// doingStartMenu.
		if (gameStatus == MAP_SELECTION)
			QuizQuestCreate.comp.seeIfWeShouldShowGooglePlay(doingStartMenu);
		else
			QuizQuestCreate.comp.seeIfWeShouldShowGooglePlay(true);
			
		
		
	// fluCol pulses the current level button. (int)(Time.time*32)&31 counts 0..31 each second and
	// is folded into 0..15..0, then mapped to a grey from 0.33 to about 0.955. At Time.time 0.25
	// the count is 8, giving 8/24+0.33 ≈ 0.663.
	Color fluCol = Color.white;
	int fluTimer = (int)(Time.time * 32.0f);
	fluTimer &= 31;
	if (fluTimer > 15)
		fluTimer = 31 - fluTimer;
	float col = fluTimer / 24.0f;
	col += 0.33f;
	fluCol.r = col;
	fluCol.g = col;
	fluCol.b = col;

	// Current level index read once per frame; the map entry scroll, the highlight tests and the
	// parseLevelCheck test all use it.
	int buttonMapSelected = QuizQuestQuestions.comp.getLevelIndex();

	// Popups, tutorials, the map transition, saving and cutscenes are serviced every frame before
	// the screen state logic.
	PopupQQ.comp.processPopup();
	Tutorials.comp.processTutorial();
	QuizQuestCreate.comp.processMapTransition();
	PlayerProgress.SaveProgress();
	
	Quests.comp.updateCutscene();
	
	if (facebookFlag == true)
		{
		processFacebook();	
		}


        // Each whole second pays out one DecTokenTime call: a 2.5-second frame calls it twice and
        // leaves 0.5.
        tokentimeDelta += Time.deltaTime;
        while (tokentimeDelta >= 1.0f)
        {
            tokentimeDelta = tokentimeDelta - 1.0f;
		PlayerProgress.DecTokenTime();
        }

		advertTime -= Time.deltaTime;
		if (advertTime < 0.0f)
		advertTime = 0.0f;
		
		chartboostTimer -= Time.deltaTime;
		if (chartboostTimer < 0.0f)
		chartboostTimer = 0.0f;
		
        // Entry code for a new state runs once, in the first frame newGameStatus differs from
        // gameStatus; gameStatus is updated at the end of this block.
        if (newGameStatus != gameStatus)
        {

            if (newGameStatus == MAP_SELECTION)
            {
			// Map entry: start and quiz objects are hidden, the map is shown, and the view is
			// centred on the current level with its momentum stopped.
			MENU = 0;
                QuizQuestCreate.comp.setStartMenuObjectsHidden(true);
                QuizQuestCreate.comp.setQuizObjectsHidden(true);
	QuizQuestCreate.comp.pauseButton.hiddenRecursive = false;	                
		QuizQuestCreate.comp.setMapSelectObjectsHidden(false);

				QuizQuestCreate.comp.solidBackground.textureIndex = 1;

		mapScrollY = -QuizQuestLeveldata.comp.buttonMapSpriteCoordData[buttonMapSelected].y;
                testYBounds();			
		mapScrollYSpeed = 0.0f;
		showingChartboost = false;
		// An interstitial is queued only when adverts are on, the cache was reported READY and the
		// last round asked for one. If it turns out not to be cached after all, caching restarts
		// instead.
		if (PlayerProgress.GetNoAdverts() == 0 && comp.CBMainInterstitialStatus == CBStatus.CB_CACHE_READY  && showChartboost == true)
			{
			if (CBManager.system.IsInterstitialCached ("LevelComplete"))
				{
				PopupQQ.comp.QueueAPopup(PopupQQ.popupid.SHOWING_CHARTBOOST);
				PopupQQ.comp.processPopup();
				showingChartboost = true;
				}
			else
				{
				startCBMainInterstitialCache();
				}
			}
			showChartboost = false;
		// A failed cache is retried on every map entry.
		if (CBMainInterstitialStatus == CBStatus.CB_CACHE_FAIL)
			{
				startCBMainInterstitialCache();
			}
		playCutsceneFanfareFlag = 0;
		// A fanfare cutscene may start here; the MAP_SELECTION branch below looks for a map
		// cutscene only if this found none.
		doneACutScene = Quests.comp.seeIfCutScene(eventTypeID.QFanfareMenu);
		// A level-up starts the map transition animation unless the game is finished.
		if (levelUpFlag == true)
			{
				if (PlayerProgress.haveWeFinishedGame() == false)
					QuizQuestCreate.comp.mapTransition = QuizQuestCreate.MAP_TRANSITION.TRANSITION_START;
			}

			// Decided once per map entry; the MAP_SELECTION branch shows the promotion when the
			// screen is free and then clears it.
			promoteFacebookFlag = seeIfWeShouldPromoteFacebook();
			// reset facebook photos - - show only when there
			int i;
			// Clearing active makes each friend photo start from its level's current y rather than
			// a y from an earlier visit.
			for (i=0;i<totalFriends;i++)
				{
				Frienddata[i].active = false;
				}
				QuizQuestCreate.comp.tapscreen = false;
				
// alright, we have come in from playing game - see if we are going to update the server
				if (allowPlayerProgressUpdate == -1)
				{
				updateMyFacebookLevel();
				}
				// Server progress is pushed in three cases: after a failed increment, on levels
				// whose index is a multiple of parseLevelCheck, and on each entry until
				// doneFirstCheckFacebook is set. With parseLevelCheck 5, level index 15 pushes and
				// 16 does not. The config value is a divisor, so it must not be 0.
				int round = Supersonic.ConfigHandler.GetInt ("parseLevelCheck");
				if (buttonMapSelected % round == 0)
				{
				updateMyFacebookLevel();	
				}
				if (doneFirstCheckFacebook == false)
				updateMyFacebookLevel();
				
				// GameCenter stuff - needs to deal with iOS and Android
				
			GameCenterReportManager();	
			}

            // This state plays the actual sum questions
            if (newGameStatus == PLAYING_GAME)
			{
			// Round entry. oldLevelSelectedFlag marks a replay: it is false only when the chosen
			// map button is the current level index and the game is not finished.
			MENU = 1;
                QuizQuestCreate.comp.setMapSelectObjectsHidden(true);
                QuizQuestCreate.comp.setQuizObjectsHidden(false);
            QuizQuestCreate.comp.pauseButton.hiddenRecursive = true;		                
		oldLevelSelectedFlag = true;
			if (ButtonProcesses.comp.mapButtonSelected == QuizQuestQuestions.comp.getLevelIndex())
				{
				oldLevelSelectedFlag = false;
				}
				
			if (PlayerProgress.haveWeFinishedGame())
				oldLevelSelectedFlag = true;

		// The round starts in INTRO_POPUP with its popup queued, and the clock and statistics are
		// zeroed.
		currentQuizStatus.status = QuizStatus.INTRO_POPUP;
		PopupQQ.comp.QueueAPopup(PopupQQ.popupid.QUIZ_INTRO_POPUP);
		QuizQuestQuestions.comp.setQuestionStatus(true);
		QuizQuestQuestions.comp.setQuestionNumberStringForInfo();
                timeDelta = 0.0f;
                timeDelta5 = 0.0f;
		currentQuizStatus.timeTaken = 0.0f;
		            answerXQuestionsTypeYStatus = 0;
            answerXQuestionsStatus = 0;
			numPassesAvailable = PlayerProgress.GetNumPowerups((int)QuizQuestCreate.POWERUPID.SECONDCHANCE);
			// Passes are capped at 3 per round: owning 5 second-chance power-ups still gives 3.
			int max = 3;
			if (numPassesAvailable > max)
				numPassesAvailable = max;
			numPassesUsed = 0;
				QuizQuestCreate.comp.powerup[(int)QuizQuestCreate.POWERUPID.SECONDCHANCE].button.lockedRecursive = false;
		ButtonProcesses.comp.setPowerUpBowtieMarkers();
            PopupQQ.comp.processPopup();
			}

			// Setting gameStatus last keeps this block from running again. The resets below apply
			// to both states.
			gameStatus = newGameStatus;
			QuizQuestQuestions.comp.UpDateTimeToNextLifeText();
			QuizQuestCreate.comp.pupCompanion.textBox.hiddenRecursive = true;
			showCorrectIncorrectStatus = 0;
			currentQuizStatus.continuingQuestions = false;
        }



        switch (gameStatus)
        {
		// 0 - start menu
		case START_MENU: break;
            // 2 - Level selection screen
            case MAP_SELECTION: // Map selection'
		// A map cutscene is tried each frame while none has run, but only when no transition is
		// playing.
		if ( doneACutScene == false)
		{
			if (QuizQuestCreate.comp.mapTransition == QuizQuestCreate.MAP_TRANSITION.TRANSITION_NONE)
			doneACutScene = Quests.comp.seeIfCutScene(eventTypeID.QFanfareMap);
		}
			// The Facebook promotion waits until no transition, popup or cutscene is active, then
			// is queued once.
			if (promoteFacebookFlag == true && QuizQuestCreate.comp.mapTransition == QuizQuestCreate.MAP_TRANSITION.TRANSITION_NONE && PopupQQ.comp.doingPopup == false && Quests.comp.cutSceneStatus.active == false)
			{
			PopupQQ.comp.QueueAPopup(PopupQQ.popupid.PROMOTE_FACEBOOK);
                    PopupQQ.comp.processPopup();
					promoteFacebookFlag = false;
			}
		
			if (QuizQuestCreate.comp.mapTransition == QuizQuestCreate.MAP_TRANSITION.TRANSITION_NONE && PopupQQ.comp.doingPopup == false && Quests.comp.cutSceneStatus.active == false)
			{
			DealWithRateThisApp();
			}
			
		
		// Checked every frame on the map and in rounds. SeeIfDailyRewardToBeGiven stores today's
		// date, so a reward is given at most once per new day.
		DealWithGivingDailyRewards();
		int i;
			// Buttons are reset to white with full text alpha every frame. After updateMapYCoords
			// lays them out, the current level's button and its chapter-end or paywall marker are
			// tinted with fluCol.
			for (i=0;i<QuizQuestCreate.NUM_MAP_BUTTONS;i++)
				{
				QuizQuestCreate.comp.mapButtons[i].button.upColour = Color.white;
				
				Color mapTextColor = QuizQuestCreate.comp.mapButtons[i].text.colour;
				mapTextColor.a = 1.0f;
				QuizQuestCreate.comp.mapButtons[i].text.colour = mapTextColor;
				}
			QuizQuestCreate.comp.buttonPaywall.upColour = Color.white;
			QuizQuestCreate.comp.buttonChapterEnd.upColour = Color.white;
			
			updateMapYCoords();
			
			if (QuizQuestCreate.comp.mapTransition == QuizQuestCreate.MAP_TRANSITION.TRANSITION_NONE && PlayerProgress.haveWeFinishedGame() == false)
			{
				// getCurrentMapButton gives the pool slot showing the current level, or -1 when it
				// has no slot.
				int currentbuttonnum = getCurrentMapButton();
				if (currentbuttonnum != -1)
					{
					QuizQuestCreate.comp.mapButtons[currentbuttonnum].button.upColour = fluCol;

					// Level indices ending in 9 are chapter ends, matching the shared chapter-end
					// button placed in updateMapYCoords.
					if (((buttonMapSelected % 10) == 9) && isButtonOnScreen())
						QuizQuestCreate.comp.buttonChapterEnd.upColour = fluCol;
					
					if (isThisAPaywallButton(buttonMapSelected))
						QuizQuestCreate.comp.buttonPaywall.upColour = fluCol;
					}
			}
            // A held fade is dropped once no popup is up; the fade background stays visible while
            // a cutscene runs.
            if (PopupQQ.comp.holdFadeFlag == true && PopupQQ.comp.doingPopup == false)
				{
				if (Quests.comp.cutSceneStatus.active == false)
					{
					QuizQuestCreate.comp.fadebackground.hidden = true;
					}
                PopupQQ.comp.holdFadeFlag = false;
            	}
            break;

		// 1 - playing game
            case PLAYING_GAME:

		DealWithGivingDailyRewards();
	// While the correct/incorrect mark is up (status 1) the frame ends here. After 0.5 seconds the
	// status becomes 2, and the answer is scored further down.
	if (currentQuizStatus.status == QuizStatus.ANSWERING_QUESTION && showCorrectIncorrectStatus == 1)
		{

			QuizQuestCreate.comp.correctIncorrect.hiddenRecursive = false;
			if (currentQuizStatus.correctAnswer == currentQuizStatus.answerChosen)
				QuizQuestCreate.comp.AnswerGreen[currentQuizStatus.correctAnswer].hidden = false;

			correctIncorrectTimer -= Time.deltaTime;
			if (correctIncorrectTimer < 0.0f)
				{
				showCorrectIncorrectStatus = 2;
				}
			else
				break;
		}
			// Reached once the mark phase is over or was never started; the mark and all four
			// green highlights are hidden.
			QuizQuestCreate.comp.correctIncorrect.hiddenRecursive = true;
		
			for (i=0;i<4;i++)
				{
				QuizQuestCreate.comp.AnswerGreen[i].hidden = true;
				}

	// power pill stuff
		if (currentQuizStatus.status == QuizStatus.SELL_POWERUPS && PopupQQ.comp.doingPopup == false)
		{
					// Once no popup is up, offers the first power-up whose zero-count flag is 1
					// and clears that flag. The next popup-free frame offers the next flagged one.
					// With none left, the end popup is queued and the end-of-level flags are
					// armed.
					turnOffActivePowerups();
		
			bool processedDeal = false;
				for ( i = 0; i < QuizQuestCreate.NUMPOWERUPS; i++)
				{
					if (QuizQuestCreate.powerupSelectedZeroCount[i] == 1)
					{
						// call subroutine for buying 1 powerup
						QuizQuestCreate.comp.purchasePowerupID = (QuizQuestCreate.POWERUPID)i;
						PopupQQ.comp.QueueAPopup(PopupQQ.popupid.QUIZ_POWERUP_PURCHASE);
						QuizQuestCreate.powerupSelectedZeroCount[i] = 0;
						processedDeal = true;
						break;
					}
				}
			if (processedDeal == false)
			{
				levelUpFlag = chapterUpFlag = false;
				currentQuizStatus.status = QuizStatus.END_STATS_POPUP;
				PopupQQ.comp.QueueAPopup(PopupQQ.popupid.QUIZ_END_POPUP);
				setEndOfLevelQuestCheckFlags(false);
				achievementCount = 0;
			}
		}
		
            // Playing the game!
	if (currentQuizStatus.status == QuizStatus.ANSWERING_QUESTION && PopupQQ.comp.doingPopup == false)
		{
		// countdown
                setEndOfLevelQuestCheckFlags(true);
                // Marking end-of-level events handled on every answering frame keeps the return
                // pass quiet until a round end arms them with false. Frame time then feeds the
                // per-second loop.
                timeDelta += Time.deltaTime;
		// scale the clock if 3 seconds or less left on clock
		if (currentQuizStatus.time <= 3.0f)
			{
			// The pulse scale is 1+|sin(5t)|/6, swinging between 1 and about 1.167 roughly 1.6
			// times a second.
			clockPulseTimer += Time.deltaTime;
			float clockf = Mathf.Sin (clockPulseTimer * 5.0f);
			clockf /= 6.0f;
			if (clockf < 0)
				clockf = -clockf;
			Vector2 scale;
			scale.x = 1.0f + clockf;
			scale.y = 1.0f + clockf;
			QuizQuestCreate.comp.Clock.picture.scale = scale;
			}
			else
			{
			clockPulseTimer = 0.0f;
			}
                // For each whole second the clock drops by one unless a pass animation is running,
                // while timeTaken rises in every case. A long frame can tick several seconds.
                while (timeDelta >= 1.0f)
                {
                    timeDelta = timeDelta - 1.0f;
		if (passStatus == 0)
                    currentQuizStatus.time--;
                currentQuizStatus.timeTaken++;

			// test for out of time
		      if (currentQuizStatus.time == 0.0f)
                    {
				
				// play sounds for end of quick game
					Sfx.instance.Play("InCorrect1");
                        // The clock runs out on exactly 0. Unless replaying, statistics are
                        // stored. With continuingQuestions only questions from oldIndex on count,
                        // so index 7 and oldIndex 4 record 4 asked and 3 correct.
                        if (!oldLevelSelectedFlag)
                        {
							if (currentQuizStatus.continuingQuestions)
								{
								int tempnumQ = currentQuizStatus.index-currentQuizStatus.oldIndex;
								if (tempnumQ >= 0)
								{
									PlayerProgress.setNumberOfQuestionsAsked(tempnumQ+1);
									PlayerProgress.setNumberOfCorrectAnswers(tempnumQ);
								}
								}
							else
							{
                            PlayerProgress.setNumberOfQuestionsAsked(currentQuizStatus.index + 1);
                            PlayerProgress.setNumberOfCorrectAnswers(currentQuizStatus.numCorrect);
							}
				}
		//check for powerups sell
			int powerTotal = QuizQuestCreate.powerupSelectedZeroCount[0]+QuizQuestCreate.powerupSelectedZeroCount[1]+QuizQuestCreate.powerupSelectedZeroCount[2];
		// Any of the first three power-up flags sends the round to SELL_POWERUPS first. This break
		// leaves only the per-second loop, not the switch, so the rest of the PLAYING_GAME branch
		// still runs this frame.
		if (powerTotal > 0)
			{
			currentQuizStatus.status = QuizStatus.SELL_POWERUPS;
                            PopupQQ.comp.outoftimeFlag = true;
			break;
			}
                        levelUpFlag = chapterUpFlag = false;
                        currentQuizStatus.status = QuizStatus.END_STATS_POPUP;
                        PopupQQ.comp.QueueAPopup(PopupQQ.popupid.QUIZ_END_POPUP);
                        PopupQQ.comp.outoftimeFlag = true;
                        setEndOfLevelQuestCheckFlags(false);
                        achievementCount = 0;
				turnOffActivePowerups();
                    }

                    QuizQuestQuestions.comp.UpDateTimeText();

                }

                timeDelta5 += Time.deltaTime;

                if (timeDelta5 >= 5.0f)
                {
                    timeDelta5 = 0.0f;
                }
            }

            // this section is for the crazy power pill power - 4-way moving text
		if (currentQuizStatus.answerChosen == -1 && currentQuizStatus.status == QuizStatus.ANSWERING_QUESTION)
		{
			// see if we time in the text
		if (QuizQuestCreate.comp.powerup[(int)QuizQuestCreate.POWERUPID.POWERPILL].active == true || QuizQuestCreate.comp.powerup[(int)QuizQuestCreate.POWERUPID.FIFTYFIFTY].active == true || QuizQuestCreate.comp.powerup[(int)QuizQuestCreate.POWERUPID.SECONDCHANCE].active == true)
			{
				// An active power-up slides the companion text left at 1500 units per second until
				// it rests at x -20 and is shown. This stops once a pass animation reaches its
				// question stage (5 or more).
				if (passStatus < 5)
					{
	QuizQuestCreate.comp.pupCompanion.textBox.localPositionX -= Time.deltaTime * 1500.0f;	
		if (QuizQuestCreate.comp.pupCompanion.textBox.localPositionX < -20.0f)
			{
			QuizQuestCreate.comp.pupCompanion.textBox.localPositionX = -20.0f;
			QuizQuestCreate.comp.pupCompanion.textBox.hiddenRecursive = false;
			}
					}
					
		}
			// Runs every frame an answer is awaited; at passStatus 0 it does nothing.
			processPass();
		}

            if (currentQuizStatus.answerChosen > -1 && currentQuizStatus.status == QuizStatus.ANSWERING_QUESTION)
            {

			// First frame after a tap: shows the mark (texture 0 for correct, 1 for wrong) for 0.5
			// seconds, plays the sound and ends the frame. The mark sits at y 100-130*answer, so
			// answer 2 is at -160.
			if (showCorrectIncorrectStatus == 0) // sort out and draw the correct/incorrect sign
				{


					showCorrectIncorrectStatus = 1;
					correctIncorrectTimer = 0.5f;
					QuizQuestCreate.comp.correctIncorrect.textureIndex = 0;
										if (currentQuizStatus.answerChosen != currentQuizStatus.correctAnswer)
											{
												QuizQuestCreate.comp.correctIncorrect.textureIndex = 1;
												Sfx.instance.Play("InCorrect1");
											}
										else
											{
											Sfx.instance.Play("CORRECT");
											}
	QuizQuestCreate.comp.correctIncorrect.localPositionY = 100-currentQuizStatus.answerChosen * 130;
					break;
				}
			// Status 2 means the mark time is over; it is reset for the next question and the
			// answer is scored below.
			if (showCorrectIncorrectStatus == 2)
				showCorrectIncorrectStatus = 0;



                // processAnswer
                if (currentQuizStatus.answerChosen == currentQuizStatus.correctAnswer)
                {
                    // Unless replaying, a correct answer sends both answer-count quest events.
                    currentQuizStatus.numCorrect++;
                    if (!oldLevelSelectedFlag)
                    {
			Quests.comp.EventHappened(Quests.questType.ANSWERXQUESTIONSTYPEY);
			Quests.comp.EventHappened(Quests.questType.ANSWERXQUESTIONS);
                    }
					QuizQuestCreate.comp.pupCompanion.textBox.hiddenRecursive = true;
                }
                else
                {
                    // Record incorrect answer
                    if (!oldLevelSelectedFlag)
                    {
						// Unless replaying, a wrong answer sends its quest event and stores
						// statistics the same way as running out of time.
						Quests.comp.EventHappened(Quests.questType.ANSWERXQUESTIONSINCORRECT);
					if (currentQuizStatus.continuingQuestions)
					{
						int tempnumQ = currentQuizStatus.index-currentQuizStatus.oldIndex;
						if (tempnumQ >= 0)
							{
								PlayerProgress.setNumberOfQuestionsAsked(tempnumQ+1);
								PlayerProgress.setNumberOfCorrectAnswers(tempnumQ);
							}
							}
					else
					
					{
                            PlayerProgress.setNumberOfQuestionsAsked(currentQuizStatus.index + 1);
                            PlayerProgress.setNumberOfCorrectAnswers(currentQuizStatus.numCorrect);
					}
                    }
		//check for powerups sell
			int powerTotal = QuizQuestCreate.powerupSelectedZeroCount[0]+QuizQuestCreate.powerupSelectedZeroCount[1]+QuizQuestCreate.powerupSelectedZeroCount[2];
		// A wrong answer ends the round here, through SELL_POWERUPS or the end popup; each break
		// leaves the switch.
		if (powerTotal > 0)
			{
			currentQuizStatus.status = QuizStatus.SELL_POWERUPS;
			break;
			}
					// finished all the questions
                        levelUpFlag = chapterUpFlag = false;
                        currentQuizStatus.status = QuizStatus.END_STATS_POPUP;
                        PopupQQ.comp.QueueAPopup(PopupQQ.popupid.QUIZ_END_POPUP);
                        setEndOfLevelQuestCheckFlags(false);
                        achievementCount = 0;
				turnOffActivePowerups();
					break;
                }

                // The next question number is read before the end test, so
                // numberList[numQuestions] is read on the last question; numQuestions must stay
                // below 20.
                currentQuizStatus.index++;
                currentQuizStatus.questionNumber = currentQuizStatus.numberList[currentQuizStatus.index];
                // All questions answered: unless replaying, logs the level as beaten and stores
                // statistics. With continuingQuestions both counts are index-oldIndex, so 10 and 6
                // record 4 asked and 4 correct.
                if (currentQuizStatus.index == currentQuizStatus.numQuestions)
                {
                    // finished all the questions
					if (!oldLevelSelectedFlag)
						{
					comp.setUpFlurryAnalyticsEvent(flurryEvent.FE_LEVEL_BEATEN);
					if (currentQuizStatus.continuingQuestions)
					{
						int tempnumQ = currentQuizStatus.index-currentQuizStatus.oldIndex;
						if (tempnumQ >= 0)
							{
								PlayerProgress.setNumberOfQuestionsAsked(tempnumQ);
								PlayerProgress.setNumberOfCorrectAnswers(tempnumQ);
							}
						}
					else
					
					{
	PlayerProgress.setNumberOfQuestionsAsked(currentQuizStatus.numQuestions);
						PlayerProgress.setNumberOfCorrectAnswers(currentQuizStatus.numCorrect);
						}
						}

		//check for powerups sell
		int powerTotal = QuizQuestCreate.powerupSelectedZeroCount[0]+QuizQuestCreate.powerupSelectedZeroCount[1]+QuizQuestCreate.powerupSelectedZeroCount[2];
		// No break is needed here, because SELL_POWERUPS takes over from the next frame.
		if (powerTotal > 0)
			{
			currentQuizStatus.status = QuizStatus.SELL_POWERUPS;
			}
			else
			{
                        levelUpFlag = chapterUpFlag = false;
                        currentQuizStatus.status = QuizStatus.END_STATS_POPUP;
                        PopupQQ.comp.QueueAPopup(PopupQQ.popupid.QUIZ_END_POPUP);
                        setEndOfLevelQuestCheckFlags(false);
                        achievementCount = 0;
				turnOffActivePowerups();
			}
			}
                else
                {
                    // A level time of 0 means a per-question clock, reset here to timePerQuestion;
                    // other levels carry the same clock on.
                    int curLevel = ButtonProcesses.comp.mapButtonSelected;
                    if (QuizQuestLeveldata.comp.levelData[curLevel].time == 0)
                    {
                        currentQuizStatus.time = QuizQuestLeveldata.comp.levelData[curLevel].timePerQuestion;
                        QuizQuestQuestions.comp.UpDateTimeText();
                        timeDelta = 0.0f;
				QuizQuestCreate.comp.setClockStartScale();
                    }
				turnOffActivePowerups();
                    QuizQuestCreate.comp.setQuestionAndAnswers(currentQuizStatus.questionNumber);
                    currentQuizStatus.answerChosen = -1; // wait for another button press
		QuizQuestQuestions.comp.setQuestionNumberStringForInfo();
                }

            }

		// Cleared each frame before the return pass. Each step below ends the frame when either is
		// true after its event, so each quest result can show before the next event is sent. The
		// pass itself runs only with no popup and no quest popup, and each break leaves the
		// switch, so the next frame resumes at the first unhandled step.
		justBeatenAQuest = false;
		justProgressedAQuest = false;
            // If finished answering, draw the popup and then the main menu. Also frees the sums
		if (currentQuizStatus.status == QuizStatus.RETURN_TO_SELECT && PopupQQ.comp.doingPopup == false && PopupQQ.comp.doingQuestPopup == false)
		{
			// impacts on quests - need to choose to only do each one once per level
			// do we have a new trophy won?
			// any cutscenes!
		if (levelUpFlag == true)
			{
                	// Level, special and chapter events are sent only after a level-up, each once
                	// per level by its processed flag.
                	if (processedLevelEndEvent == false)
                		{
				Quests.comp.EventHappened(Quests.questType.COMPLETEXLEVELS);
                        processedLevelEndEvent = true;
                        if (justBeatenAQuest == true || justProgressedAQuest == true)
                    		break;
			}
	                if (processedSpecialLevelEndEvent == false)
	                {
                        processedSpecialLevelEndEvent = true;
                        // The special-level test looks at the level before the current level
                        // index.
                        int levelNum = QuizQuestQuestions.comp.getLevelIndex() - 1;
                        if (QuizQuestLeveldata.comp.levelData[levelNum].specialLevel == 1)
                        {
                            Quests.comp.EventHappened(Quests.questType.COMPLETEXSPECIALS);
                            if (justBeatenAQuest == true || justProgressedAQuest == true)
                                break;
                        }
                    }
                    if (chapterUpFlag == true && processedChapterEndEvent == false)
                    {
                        Quests.comp.EventHappened(Quests.questType.COMPLETEXCHAPTERS);
                        processedChapterEndEvent = true;
                        if (justBeatenAQuest == true || justProgressedAQuest == true)
                            break;
                    }
                    
             }
		if (processedTimeQuestEvent == false)
                     {
                    Quests.comp.QuestTimeProgressed(currentQuizStatus.timeTaken);
                    processedTimeQuestEvent = true;
                        if (justBeatenAQuest == true || justProgressedAQuest == true)
                     	break;
                     }
		if (processedTimeTakenQuestEvent == false)
                     {
                    if (currentQuizStatus.index == currentQuizStatus.numQuestions && !oldLevelSelectedFlag)
                    {
                        Quests.comp.EventHappened(Quests.questType.COMPLETEROUNDINXTIME);
                    }
                    processedTimeTakenQuestEvent = true;
                        if (justBeatenAQuest == true || justProgressedAQuest == true)
                     	break;
                     }
		// A trophy found ends the frame whatever the quest result; newSetOfQuests suppresses only
		// the quest event.
		if (processedTrophy == false && levelUpFlag == true)
                    {
				if (TextDataCreator.comp.seeIfTrophyWon() > -1)
					{
						if (newSetOfQuests == false)
                    				Quests.comp.EventHappened(Quests.questType.FINDXTROPHIES);
				processedTrophy = true;
				break;
					}
				}

		bool alreadyDone = false;
			// Power-up uses are fed to quests one at a time, in pill, fifty-fifty, second-chance
			// order. When PowerUpEvent returns true the frame ends, and the remaining counts wait
			// for the next frame.
			if (newSetOfQuests == false)
				{
				// see if we have finished a powerup!
				while (QuizQuestCreate.powerupUsedListCount[(int)QuizQuestCreate.POWERUPID.POWERPILL] > 0)
					{
					alreadyDone = Quests.comp.PowerUpEvent ((int)QuizQuestCreate.POWERUPID.POWERPILL);
					QuizQuestCreate.powerupUsedListCount[(int)QuizQuestCreate.POWERUPID.POWERPILL]--;
					if (alreadyDone == true)
						break;
					}
				if (alreadyDone == false)
				while (QuizQuestCreate.powerupUsedListCount[(int)QuizQuestCreate.POWERUPID.FIFTYFIFTY] > 0)
					{
					alreadyDone = Quests.comp.PowerUpEvent ((int)QuizQuestCreate.POWERUPID.FIFTYFIFTY);
					QuizQuestCreate.powerupUsedListCount[(int)QuizQuestCreate.POWERUPID.FIFTYFIFTY]--;
					if (alreadyDone == true)
						break;
					}
				if (alreadyDone == false)
				while (QuizQuestCreate.powerupUsedListCount[(int)QuizQuestCreate.POWERUPID.SECONDCHANCE] > 0)
					{
					alreadyDone = Quests.comp.PowerUpEvent ((int)QuizQuestCreate.POWERUPID.SECONDCHANCE);
					QuizQuestCreate.powerupUsedListCount[(int)QuizQuestCreate.POWERUPID.SECONDCHANCE]--;
					if (alreadyDone == true)
						break;
					}
				}
				if (alreadyDone == true)
				break;

 		// A pending answer-count quest event is sent here once, and the status moves to 2.
 		if (answerXQuestionsTypeYStatus == 1)
    		    {
                    answerXQuestionsTypeYStatus = 2;
                    Quests.comp.EventHappened(Quests.questType.ANSWERXQUESTIONSTYPEY);
                        if (justBeatenAQuest == true || justProgressedAQuest == true)
                            break;

                }
                if (answerXQuestionsStatus == 1)
                {
                    answerXQuestionsStatus = 2;
                    Quests.comp.EventHappened(Quests.questType.ANSWERXQUESTIONS);
                        if (justBeatenAQuest == true || justProgressedAQuest == true)
                            break;
                }


		
		


            // While seeIfAchievement returns true, achievementCount rises and the frame ends, so
            // achievements are gathered one per frame. Once it returns false, the count is paid
            // out as COMPLETEXACHIEVEMENTS events, stopping early if a quest moved.
            if (Achievements.comp.seeIfAchievement() == false)
                {


			bool done = false;
			while (achievementCount > 0 && done == false)
				{
				if (newSetOfQuests == false)
                    			Quests.comp.EventHappened(Quests.questType.COMPLETEXACHIEVEMENTS);
				achievementCount--;
                        if (justBeatenAQuest == true || justProgressedAQuest == true)
					done = true;
				}
                        if (done == true)
                            break;
			// Returning to the map waits until the popup queue is empty.
			if (PopupQQ.comp.isPopQueueEmpty() == false)
				break;
			

                 ButtonProcesses.comp.mapButtonSelected = -1;
		oldLevelSelectedFlag = false;
		QuizQuestQuestions.comp.setQuestionStatus(true);
		QuizQuestQuestions.comp.setQuestionNumberStringForInfo();
		// Whether an interstitial follows is decided now from the level index, and a running
		// chartboostTimer vetoes it. The map entry code in the next frame acts on the decision.
		showChartboost = TextDataCreator.comp.seeIfChartBoostAd(QuizQuestQuestions.comp.getLevelIndex());
		if (chartboostTimer > 0.0f)
			showChartboost = false;
                newGameStatus = MAP_SELECTION;
                QuizQuestCreate.comp.setQuizObjectsHidden(true);
	QuizQuestCreate.comp.pauseButton.hiddenRecursive = false;
                QuizQuestCreate.comp.setMapSelectObjectsHidden(false);
				QuizQuestCreate.comp.solidBackground.textureIndex = 1;
				mapScrollY = -QuizQuestLeveldata.comp.buttonMapSpriteCoordData[buttonMapSelected].y;
				testYBounds();
				mapScrollYSpeed = 0.0f;
		}
		else
			{
				achievementCount++;
			}
			}
            break;
        }
    }




	/// <summary>
	/// Called by processPass once the question has faded out. It swaps the current question with
	/// slot numQuestions+numPassesUsed-1: with 10 questions the first pass swaps with slot 10. It
	/// then loads the new question and makes all its text transparent, so processPass can fade it
	/// in. numPassesUsed must already be at least 1 here.
	/// </summary>
	public void passOnCurrentQuestion()
		{
		// put current onto end of queue and pick up the next number after this	
		int newindex = currentQuizStatus.numQuestions + (numPassesUsed-1);
		int temp = currentQuizStatus.numberList[currentQuizStatus.index];

		currentQuizStatus.numberList[currentQuizStatus.index] = currentQuizStatus.numberList[newindex];
		currentQuizStatus.numberList[newindex] = temp;
        currentQuizStatus.questionNumber = currentQuizStatus.numberList[currentQuizStatus.index];
		QuizQuestCreate.comp.setQuestionAndAnswers(currentQuizStatus.questionNumber);
		Color textcol;
		int i;
		for (i=0;i<4;i++)
			{
			textcol = QuizQuestCreate.comp.Answer[i].line1.colour;
			textcol.a = 0.0f;
			QuizQuestCreate.comp.Answer[i].line1.colour = textcol;
			QuizQuestCreate.comp.Answer[i].line2.colour = textcol;
			}
			textcol = QuizQuestCreate.comp.Question.line1.colour;
			textcol.a = 0.0f;
			QuizQuestCreate.comp.Question.line1.colour = textcol;
			QuizQuestCreate.comp.Question.line2.colour = textcol;
			QuizQuestCreate.comp.Question.line3.colour = textcol;
		}


	/// <summary>
	/// Steps a pass animation by passStatus. Stages 1-4 fade out answers 3, 2, 1, 0 in turn, 5
	/// fades out the question and swaps it, 6 fades it back in, and 7-10 fade in answers 0, 1, 2,
	/// 3. Reaching 11 returns to 0 and deactivates the second-chance power-up. At fadeSpeed 5 each
	/// fade takes about 0.2 seconds, so a pass lasts about 2 seconds.
	/// </summary>
	public void processPass()
		{
		Color textcol;
		Color textcol2;
		Color textcol3;
		Color textcol4;
		int fadeSpeed = 5;
		switch (passStatus)
			{
			case 0:
			break;
			case 1:
			case 2:
			case 3:
			case 4:
			case 7:
			case 8:
			case 9:
			case 10:
			// Answer per stage: 1 and 10 use 3, 2 and 9 use 2, 3 and 8 use 1, 4 and 7 use 0.
			// Answers therefore fade out from the last to the first and back in from the first.
			int answerindex = 3 ;
			if (passStatus == 2 || passStatus == 9)
				answerindex = 2;
			if (passStatus == 3 || passStatus == 8)
				answerindex = 1;
			if (passStatus == 4 || passStatus == 7)
				answerindex = 0;
			
			// fade out/in answersgreen

			textcol = QuizQuestCreate.comp.Answer[answerindex].button.upColour;
			textcol2 = QuizQuestCreate.comp.Answer[answerindex].line1.colour;
			textcol3 = QuizQuestCreate.comp.Answer[answerindex].line2.colour;
			if (passStatus >= 1 && passStatus <= 4)
				{
				
				textcol.a -= Time.deltaTime * fadeSpeed;
				if (textcol.a < 0.0f)
					{
						textcol.a = 0.0f;
						passStatus++;
					}
				}
			if (passStatus >= 7 && passStatus <= 10)
			{
				
				textcol.a += Time.deltaTime * fadeSpeed;
				if (textcol.a > 1.0f)
				{
					textcol.a = 1.0f;
					passStatus++;
					if (passStatus == 11)
						{
						passStatus = 0;
						QuizQuestCreate.comp.powerup[(int)QuizQuestCreate.POWERUPID.SECONDCHANCE].active = false;
						}
				}
				
			}
					// Both text lines take the button's alpha, so each answer fades as one piece.
					textcol2.a = textcol3.a = textcol.a;
					
				QuizQuestCreate.comp.Answer[answerindex].button.upColour = textcol;
				QuizQuestCreate.comp.Answer[answerindex].line1.colour = textcol2;
				QuizQuestCreate.comp.Answer[answerindex].line2.colour = textcol3;
			break;
			case 5:
			case 6:
			textcol = QuizQuestCreate.comp.Question.picture.colour;
			textcol2 = QuizQuestCreate.comp.Question.line1.colour;
			textcol3 = QuizQuestCreate.comp.Question.line2.colour;
			textcol4 = QuizQuestCreate.comp.Question.line3.colour;
			// The stage 6 test comes before the stage 5 test, so the frame that ends the fade-out
			// does not also start the fade-in.
			if (passStatus == 6)
			{
				textcol.a += Time.deltaTime * fadeSpeed;
				if (textcol.a > 1.0f)
					{
						textcol.a = 1.0f;
						passStatus++;
					}
				}
				if (passStatus == 5)
					{
					textcol.a -= Time.deltaTime * fadeSpeed;
					if (textcol.a < 0.0f)
						{
						textcol.a = 0.0f;
						passStatus++;
						passOnCurrentQuestion();
						}
					}
					textcol2.a = textcol3.a = textcol4.a = textcol.a;
					QuizQuestCreate.comp.Question.picture.colour = textcol;
					QuizQuestCreate.comp.Question.line1.colour = textcol2;
					QuizQuestCreate.comp.Question.line2.colour = textcol3;
					QuizQuestCreate.comp.Question.line3.colour = textcol4;
			break;
			}
		// At stage 10 the companion text moves right at 1500 units per second and is hidden, and
		// the companion itself shows.
		if (passStatus > 9)
		{
	QuizQuestCreate.comp.pupCompanion.textBox.localPositionX += Time.deltaTime * 1500.0f;	
	QuizQuestCreate.comp.pupCompanion.textBox.hiddenRecursive = true;
	QuizQuestCreate.comp.pupCompanion.companion.hidden = false;

		}
		}



	/// <summary>
	/// Lays out the map for the current scroll every map frame. It applies momentum and bounds and
	/// places the next-chapter fade. It then fills pools of solid, blend and animated background
	/// sprites, level buttons, path dots and friend photos from the level data, and hides unused
	/// pool slots. Pools fill in data order, so items past a pool's size are not drawn.
	/// </summary>
	public void updateMapYCoords()
		{
		// Friction: without a touch, speed shrinks by 1.05 per frame, so 10 falls to about 6.1
		// after ten frames.
		if (QuizQuestCreate.comp.touchingscreen == false)
			mapScrollYSpeed /= 1.05f;
		
		mapScrollY += mapScrollYSpeed;
                testYBounds();
		// The fade sits 130 below the first button of the next chapter: chapter 2 gives level 30.
		// From chapter 9 on, num is capped at 99 and the fade is hidden; it is also hidden when
		// more than 800 below centre.
		int num = (PlayerProgress.GetChapter()+1) * 10;
		
		if (num > 99)
		num = 99;
		float tempY = QuizQuestLeveldata.comp.buttonMapSpriteCoordData[num].y + mapScrollY-130;
		QuizQuestCreate.comp.fadeToBlackMapHide.localPositionY = tempY;
		if (num == 99)
			QuizQuestCreate.comp.fadeToBlackMapHide.hidden = true;
		else
		if (tempY < -800.0f)
			QuizQuestCreate.comp.fadeToBlackMapHide.hidden = true;
		else
			QuizQuestCreate.comp.fadeToBlackMapHide.hidden = false;

		int mapBackgroundSolidSpritesCounter = 0;
		int mapBackgroundBlendSpritesCounter = 0;
		int animspriteCounter = 0;
		
		int i;
		
		// Background entries within 1100 of the view are sorted by renderer. 0 is solid, with
		// scale and rotation; 1 is blend; 2 is animated, which is only listed here and placed
		// after the buttons.
		for (i=0;i<QuizQuestCreate.NUM_MAP_BACKGROUND_SPRITES;i++)
			{
			tempY = QuizQuestLeveldata.comp.backgroundMapSpriteCoordData[i].y + mapScrollY;
			if (tempY <= 1100.0f && tempY >= -1100.0f)
				{
				if (QuizQuestLeveldata.comp.backgroundMapSpriteCoordData[i].renderer == 0)
					{
					if (mapBackgroundSolidSpritesCounter >= QuizQuestCreate.NUM_MAP_SOLID_SPRITES)
						continue;
			QuizQuestCreate.comp.mapBackgroundSolidSprites[mapBackgroundSolidSpritesCounter].picture.localPositionX = QuizQuestLeveldata.comp.backgroundMapSpriteCoordData[i].x;
			QuizQuestCreate.comp.mapBackgroundSolidSprites[mapBackgroundSolidSpritesCounter].picture.localPositionY = tempY;
			Vector2 tempScale;
			tempScale.x = QuizQuestLeveldata.comp.backgroundMapSpriteCoordData[i].xsize;
			tempScale.y = QuizQuestLeveldata.comp.backgroundMapSpriteCoordData[i].ysize;
			QuizQuestCreate.comp.mapBackgroundSolidSprites[mapBackgroundSolidSpritesCounter].picture.scale = tempScale;
			QuizQuestCreate.comp.mapBackgroundSolidSprites[mapBackgroundSolidSpritesCounter].picture.textureIndex = QuizQuestLeveldata.comp.backgroundMapSpriteCoordData[i].spriteNum;
			QuizQuestCreate.comp.mapBackgroundSolidSprites[mapBackgroundSolidSpritesCounter].picture.depth = QuizQuestLeveldata.comp.backgroundMapSpriteCoordData[i].depth;
			QuizQuestCreate.comp.mapBackgroundSolidSprites[mapBackgroundSolidSpritesCounter].picture.hiddenRecursive = false;
			// Certain sprite numbers are drawn rotated. All others are set back to 0 rotation, as
			// pool slots are reused for different entries.
			if (QuizQuestLeveldata.comp.backgroundMapSpriteCoordData[i].spriteNum == 4 || QuizQuestLeveldata.comp.backgroundMapSpriteCoordData[i].spriteNum == 9)
				{
			QuizQuestCreate.comp.mapBackgroundSolidSprites[mapBackgroundSolidSpritesCounter].picture.localRotation = 180.0f;
				}
			else if (QuizQuestLeveldata.comp.backgroundMapSpriteCoordData[i].spriteNum == 29)
				QuizQuestCreate.comp.mapBackgroundSolidSprites[mapBackgroundSolidSpritesCounter].picture.localRotation = 90.0f;
			else
				{
			QuizQuestCreate.comp.mapBackgroundSolidSprites[mapBackgroundSolidSpritesCounter].picture.localRotation = 0.0f;
				}
			mapBackgroundSolidSpritesCounter++;
					}
				if (QuizQuestLeveldata.comp.backgroundMapSpriteCoordData[i].renderer == 1)
					{
					if (mapBackgroundBlendSpritesCounter >= QuizQuestCreate.NUM_MAP_BLEND_SPRITES)
						continue;
			QuizQuestCreate.comp.mapBackgroundBlendSprites[mapBackgroundBlendSpritesCounter].picture.localPositionX = QuizQuestLeveldata.comp.backgroundMapSpriteCoordData[i].x;
			QuizQuestCreate.comp.mapBackgroundBlendSprites[mapBackgroundBlendSpritesCounter].picture.localPositionY = tempY;
			// scales are trivial
			QuizQuestCreate.comp.mapBackgroundBlendSprites[mapBackgroundBlendSpritesCounter].picture.textureIndex = QuizQuestLeveldata.comp.backgroundMapSpriteCoordData[i].spriteNum;
			QuizQuestCreate.comp.mapBackgroundBlendSprites[mapBackgroundBlendSpritesCounter].picture.hiddenRecursive = false;
			QuizQuestCreate.comp.mapBackgroundBlendSprites[mapBackgroundBlendSpritesCounter].picture.depth = QuizQuestLeveldata.comp.backgroundMapSpriteCoordData[i].depth;
			if (QuizQuestLeveldata.comp.backgroundMapSpriteCoordData[i].spriteNum == 14)
				{
			QuizQuestCreate.comp.mapBackgroundBlendSprites[mapBackgroundBlendSpritesCounter].picture.localRotation = 180.0f;
				}
			else
			{
			QuizQuestCreate.comp.mapBackgroundBlendSprites[mapBackgroundBlendSpritesCounter].picture.localRotation = 0.0f;
			}
			mapBackgroundBlendSpritesCounter++;
					}
				if (QuizQuestLeveldata.comp.backgroundMapSpriteCoordData[i].renderer == 2)
					{
					if (animspriteCounter >= QuizQuestCreate.NUM_MAP_ANIM_SPRITES)
						continue;
					animSpriteNumList[animspriteCounter] = i;
					animY[animspriteCounter] = tempY;
					animspriteCounter++;
					}
		
				}
			}
		int levelIndex = QuizQuestQuestions.comp.getLevelIndex();

	// draw displaycontrol etc.
	int mapdotstaken = 0;
	int mapButtonCounter = 0;
        int minButton = -1;
        int maxButton = 0;
        QuizQuestCreate.comp.buttonChapterEnd.hiddenRecursive = true;
        QuizQuestCreate.comp.buttonPaywall.hiddenRecursive = true;
        QuizQuestCreate.comp.buttonChapterEnd.lockedRecursive = false;
        QuizQuestCreate.comp.buttonPaywall.lockedRecursive = false;
			// Levels within 800 of the view take button slots in level order. minButton and
			// maxButton record the visible range even past the pool's size, for the friend photo
			// filter.
			for (i=0;i<100;i++)
				{
// setup buttons first so we can get paywall/chapter end after
			float buttonXdisp = QuizQuestLeveldata.comp.buttonMapSpriteCoordData[i].x;
			tempY = QuizQuestLeveldata.comp.buttonMapSpriteCoordData[i].y + mapScrollY;
				if (tempY <= 800.0f && tempY >= -800.0f)
					{
                        if (minButton == -1)
                        {
                            minButton = i;
                        }
                        maxButton = i;
					if (mapButtonCounter >= QuizQuestCreate.NUM_MAP_BUTTONS)
						continue;
{
			QuizQuestCreate.comp.mapButtons[mapButtonCounter].button.hiddenRecursive = false;
                        bool chapterEndButton = false;
                        // There is one shared chapter-end button and one shared paywall button,
                        // moved onto the matching visible level.
                        if (i % 10 == 9)
                        {
                            QuizQuestCreate.comp.buttonChapterEnd.hiddenRecursive = false;
                            QuizQuestCreate.comp.buttonChapterEnd.localPositionY = tempY;
                            QuizQuestCreate.comp.buttonChapterEnd.localPositionX = buttonXdisp;
                            chapterEndButton = true;
                        }
                        bool paywallButton = false;
                        if (isThisAPaywallButton(i))
                        {
                            QuizQuestCreate.comp.buttonPaywall.hiddenRecursive = false;
                            QuizQuestCreate.comp.buttonPaywall.localPositionY = tempY;
                            QuizQuestCreate.comp.buttonPaywall.localPositionX = buttonXdisp;
                            paywallButton = true;
                        }
			bool uninterupptedlevel = false;
			int ifirst = 0;
			
			// Reached levels are unlocked and, except level 0, get the path dots from the level
			// before. Unreached ones are locked with half-alpha text, and they lock any shared
			// marker placed on them.
			if (i <= levelIndex)
				{
			QuizQuestCreate.comp.mapButtons[mapButtonCounter].button.lockedRecursive = false;
		ifirst = i-1;
            if (ifirst > -1)
				{
					uninterupptedlevel = true;
				}
				}
			else
				{
			QuizQuestCreate.comp.mapButtons[mapButtonCounter].button.lockedRecursive = true;
                Color tempText = QuizQuestCreate.comp.mapButtons[mapButtonCounter].text.colour;
                tempText.a = 0.5f;
                QuizQuestCreate.comp.mapButtons[mapButtonCounter].text.colour = tempText;
                        if (paywallButton)
                            QuizQuestCreate.comp.buttonPaywall.lockedRecursive = true;
                        if (chapterEndButton)
                            QuizQuestCreate.comp.buttonChapterEnd.lockedRecursive = true;
                }

			// Buttons ignore input during popups, tutorials, map transitions and cutscenes.
			if (PopupQQ.comp.doingPopup == true || Tutorials.comp.doingTutorial == true || QuizQuestCreate.comp.mapTransition != QuizQuestCreate.MAP_TRANSITION.TRANSITION_NONE || Quests.comp.cutSceneStatus.active == true)
				{
				QuizQuestCreate.comp.mapButtons[mapButtonCounter].button.disabledRecursive = true;
				}
			else
				{
				QuizQuestCreate.comp.mapButtons[mapButtonCounter].button.disabledRecursive = false;
				}

 	QuizQuestCreate.comp.mapButtons[mapButtonCounter].button.localPositionY = tempY;
	QuizQuestCreate.comp.mapButtons[mapButtonCounter].button.localPositionX = buttonXdisp;
			// Buttons show 1-based level numbers.
			QuizQuestCreate.comp.mapButtons[mapButtonCounter].text.text = "" + (i+1);
			mapButtonCounter++;
{
			if (uninterupptedlevel == true)
				{
				// Each level has four dot entries starting at ifirst*4, and an entry at (0,0)
				// means no dot; tempY briefly holds the x here. A dot hidden by
				// isThisAMapTransitionLittleDot does not use up its pool slot, so the next dot
				// takes it.
				int j;
				for (j=0;j<4;j++)
					{
					tempY = QuizQuestLeveldata.comp.dotMapSpriteCoordData[ifirst*4+j].x;
					float ydot = QuizQuestLeveldata.comp.dotMapSpriteCoordData[ifirst*4+j].y ;
				if (tempY != 0 || ydot != 0.0f)
					{
						//to draw
						if (mapdotstaken >= QuizQuestCreate.NUM_MAP_PROGRESSION_DOTS)
							continue;
					tempY = QuizQuestLeveldata.comp.dotMapSpriteCoordData[ifirst*4+j].y + mapScrollY;
					QuizQuestCreate.comp.mapDotSprites[mapdotstaken].picture.localPositionX = QuizQuestLeveldata.comp.dotMapSpriteCoordData[ifirst*4+j].x;
					QuizQuestCreate.comp.mapDotSprites[mapdotstaken].picture.localPositionY = tempY;
					if (isThisAMapTransitionLittleDot(ifirst,j))
					{
					QuizQuestCreate.comp.mapDotSprites[mapdotstaken].picture.hidden = true;
					}
					else
					{
					QuizQuestCreate.comp.mapDotSprites[mapdotstaken].picture.hidden = false;
						mapdotstaken++;
					}
					}
					}
				}
}
					}
			}
				}
		

		
		// lastly draw friends images for those at the right level
			int[] facebookphotosatthislevel = new int[100];
			int k;
			for (k=0;k<100;k++)
			{
			 facebookphotosatthislevel[k] = 0;
			}
		int photosdone = 0;
		// Friends at visible levels get a photo while slots remain and no transition runs; the
		// local player is skipped. A friend drawn last frame uses the y recorded then for its
		// picture, while its frame uses this frame's button y.
		for (k=0;k<totalFriends;k++)
			{
				if (Frienddata[k].level >= minButton && Frienddata[k].level <= maxButton)
				{
					bool transiton = false;
					if (QuizQuestCreate.comp.mapTransition != QuizQuestCreate.MAP_TRANSITION.TRANSITION_NONE)
						transiton = true;
					if (photosdone < QuizQuestCreate.NUM_FRIENDS_SPRITES && transiton == false)
						{
							int level = Frienddata[k].level;
						// don't draw yourself on there!
							string localplayerfacebookid = null;
							if (_localPlayer != null)
								localplayerfacebookid = _localPlayer.facebookId;
							
							// need to draw them!
							if ( localplayerfacebookid != Frienddata[k].id)
								{
						Vector2 tempPos;
						// if this is the second one, move the photo right and so on
						tempPos.x = QuizQuestLeveldata.comp.buttonMapSpriteCoordData[level].x + 75 + 60*facebookphotosatthislevel[level];
					if (Frienddata[k].active == true)
						tempPos.y = Frienddata[k].y;
					else
						tempPos.y = QuizQuestLeveldata.comp.buttonMapSpriteCoordData[level].y + mapScrollY;
						QuizQuestCreate.comp.facebookPlayerImages[photosdone].transform.localPosition = tempPos;
						
						

						// Frienddata entries are only created together with a stored picture in
						// processFacebook, so each id is a key here.
						QuizQuestCreate.comp.facebookPlayerImages[photosdone].meshRenderer.material.mainTexture = _profilePictures[Frienddata[k].id];
						QuizQuestCreate.comp.facebookPlayerImages[photosdone].gameObject.SetActive(true);


				// need a white photo frame to put it in
						
						QuizQuestCreate.comp.facebookPlayerImageFrame[photosdone].localPositionX = tempPos.x;
						QuizQuestCreate.comp.facebookPlayerImageFrame[photosdone].localPositionY = QuizQuestLeveldata.comp.buttonMapSpriteCoordData[level].y + mapScrollY;
						QuizQuestCreate.comp.facebookPlayerImageFrame[photosdone].hidden = false;
					photosdone++;
					facebookphotosatthislevel[level]++;
					// record where it is - size 100 cos of 100 levels
					Frienddata[k].active = true;
					Frienddata[k].y = QuizQuestLeveldata.comp.buttonMapSpriteCoordData[level].y + mapScrollY;
						}
					else
						{
						Frienddata[k].active = false;
						}
						}
					else
					{
					Frienddata[k].active = false;
					}
				}
					else
					{
					Frienddata[k].active = false;
					}
					
			}
		// Photo slots from photosdone up to totalFriends are turned off; the image arrays must
		// hold at least totalFriends entries.
		for (k=photosdone;k<totalFriends;k++)
			{
					QuizQuestCreate.comp.facebookPlayerImages[k].gameObject.SetActive(false);
						QuizQuestCreate.comp.facebookPlayerImageFrame[k].hidden = true;
			}
		
		for (i=mapdotstaken;i<QuizQuestCreate.NUM_MAP_PROGRESSION_DOTS;i++)
			{
			QuizQuestCreate.comp.mapDotSprites[i].picture.hidden = true;
			}

		for (i=mapButtonCounter;i<QuizQuestCreate.NUM_MAP_BUTTONS;i++)
			{
			QuizQuestCreate.comp.mapButtons[i].button.hiddenRecursive = true;
			}

		for (i=mapBackgroundSolidSpritesCounter;i<QuizQuestCreate.NUM_MAP_SOLID_SPRITES;i++)
			{
			QuizQuestCreate.comp.mapBackgroundSolidSprites[i].picture.hiddenRecursive = true;
			}
		for (i=mapBackgroundBlendSpritesCounter;i<QuizQuestCreate.NUM_MAP_BLEND_SPRITES;i++)
			{
			QuizQuestCreate.comp.mapBackgroundBlendSprites[i].picture.hiddenRecursive = true;
			}
		// Animated pool: all slots are first marked inactive. A slot already showing the same
		// background entry keeps it and gets its new y and wobble, remaining entries take free
		// slots, and slots still inactive are hidden.
		for (i=0;i<QuizQuestCreate.NUM_MAP_ANIM_SPRITES;i++)
			{
			QuizQuestCreate.comp.mapBackgroundAnimSprites[i].active = false;
			QuizQuestCreate.comp.mapBackgroundAnimSprites[i].picture.hiddenRecursive = false;
			}
				for (i=0;i<animspriteCounter;i++)
					{
						num = animSpriteNumList[i];
						int j;
						for (j=0;j<QuizQuestCreate.NUM_MAP_ANIM_SPRITES;j++)
							{
							if (QuizQuestCreate.comp.mapBackgroundAnimSprites[j].spriteNum == num)
								{
								animSpriteNumList[i] = -1;
								QuizQuestCreate.comp.mapBackgroundAnimSprites[j].active  = true;
							QuizQuestCreate.comp.mapBackgroundAnimSprites[j].picture.localPositionY = animY[i];
								// spin the spinner
									if (QuizQuestLeveldata.comp.backgroundMapSpriteCoordData[num].spriteNum == 6 ||
									QuizQuestLeveldata.comp.backgroundMapSpriteCoordData[num].spriteNum == 19 ||
									QuizQuestLeveldata.comp.backgroundMapSpriteCoordData[num].spriteNum == 20 ||
										QuizQuestLeveldata.comp.backgroundMapSpriteCoordData[num].spriteNum == 21 )
									{
										// The wobble angle is 4.5*sin(1.25t) degrees, swinging
										// between -4.5 and 4.5 about every 5 seconds.
										spriteTimer[j] += Time.deltaTime;
										float spriteangle = Mathf.Sin (spriteTimer[j] * 1.25f);
										spriteangle *= 4.5f;
										QuizQuestCreate.comp.mapBackgroundAnimSprites[j].picture.localRotation = spriteangle;
									}
								break;
								}
							}
					}
// not updated - so new item and have to find where to put
		for (i=0;i<animspriteCounter;i++)
		{
			num = animSpriteNumList[i];
			if (num > -1)
			{
			int j;
			for (j=0;j<QuizQuestCreate.NUM_MAP_ANIM_SPRITES;j++)
				{
				if (QuizQuestCreate.comp.mapBackgroundAnimSprites[j].active == false)
					{
						QuizQuestCreate.comp.mapBackgroundAnimSprites[j].active = true;
						QuizQuestCreate.comp.mapBackgroundAnimSprites[j].picture.localRotation = 0.0f;
						spriteTimer[j] = 0.0f;
					QuizQuestCreate.comp.mapBackgroundAnimSprites[j].picture.localPositionX = QuizQuestLeveldata.comp.backgroundMapSpriteCoordData[num].x;
						QuizQuestCreate.comp.mapBackgroundAnimSprites[j].picture.localPositionY = animY[i];
			QuizQuestCreate.comp.mapBackgroundAnimSprites[j].picture.textureIndex = QuizQuestLeveldata.comp.backgroundMapSpriteCoordData[num].spriteNum;
					QuizQuestCreate.comp.mapBackgroundAnimSprites[j].picture.hiddenRecursive = false;
					QuizQuestCreate.comp.mapBackgroundAnimSprites[j].spriteNum = num;
						break;
				}
				}
			}
		}
		for (i=0;i<QuizQuestCreate.NUM_MAP_ANIM_SPRITES;i++)
			{
			if (QuizQuestCreate.comp.mapBackgroundAnimSprites[i].active == false)
				{
							QuizQuestCreate.comp.mapBackgroundAnimSprites[i].picture.hiddenRecursive = true;
							QuizQuestCreate.comp.mapBackgroundAnimSprites[i].picture.localRotation = 0.0f;
				}
			}
		}




/// <summary>
/// Pushes the local player's level to its Parse record when the level is ahead, sending only the
/// increase: stored 12 and level index 15 send 3. It does nothing while an increment is outstanding
/// or before the players are known. allowPlayerProgressUpdate stays 1 until onIncPlayerProgress
/// answers.
/// </summary>
public void updateMyFacebookLevel()
	{
		if (allowPlayerProgressUpdate == 1) return;
		if (_allPlayers == null) return;
		
		doneFirstCheckFacebook = true;
	// go through players to find me
	string localplayerfacebookid = null;
		if (_localPlayer != null)
			localplayerfacebookid = _localPlayer.facebookId;
		foreach (var p in _allPlayers)
			{
				if (localplayerfacebookid == p.facebookId)
					{
					// have found local player - see if me has score we need to update and then update
					int parseLevel = p.progress;
					int myLevel = QuizQuestQuestions.comp.getLevelIndex();
					int levelDif = myLevel-parseLevel;
					if (levelDif > 0)
						{
						// need to update the database
					ParseHelper.Utils.IncrementPlayerProgress(p, levelDif, onIncPlayerProgress);
					allowPlayerProgressUpdate = 1; // doing it until returns
						}
					}
			}

	}


	/// <summary>
	/// On resume, when the config value CheckUnpauseForParseUpdate is 1, tries a progress upload,
	/// unless an interstitial from the map is up. Before the config is ready nothing happens.
	/// </summary>
	void OnApplicationPause(bool paused)
		{
		if (Supersonic.ConfigHandler.isReady == false) return;

		if (Supersonic.ConfigHandler.GetInt ("CheckUnpauseForParseUpdate") == 1)
		{
			if (showingChartboost == true) return;
			// we have come from play - update the Parse value
			if (paused == false)
			{
			updateMyFacebookLevel();
			}
		}
		
		}

	/// <summary>
	/// Success allows the next update; failure sets -1, so the next map entry retries.
	/// </summary>
	void onIncPlayerProgress(bool done)
	{
		if (done == true)
			{
				allowPlayerProgressUpdate = 0;
			}
			else
				{
				allowPlayerProgressUpdate = -1;
				}
			
	}

 	/// <summary>
 	/// Maps the current level to its button pool slot. Slots fill from the first visible level, so
 	/// first visible level 20 and current level 23 give slot 3. Results outside the pool give -1,
 	/// and with no level visible num stays 0.
 	/// </summary>
 	public int getCurrentMapButton()
		{
		int i;
 		int num = 0;

		for (i=0;i<100;i++)
			{
			float tempY = QuizQuestLeveldata.comp.buttonMapSpriteCoordData[i].y + mapScrollY;
				if (tempY >= -800.0f && tempY <= 800.0f)
				{
				num = i;
				break;
				}
			}
			int levelIndex = QuizQuestQuestions.comp.getLevelIndex();
			int retNum = levelIndex-num;
			if (retNum < 0 || retNum >= QuizQuestCreate.NUM_MAP_BUTTONS)
				return -1;
			return retNum;

		
 	}
 	
 	/// <summary>
 	/// Index of the first level within 800 of the view, or 0 if none is.
 	/// </summary>
 	public int getFirstMapButton()
		{
		int i;
 		int num = 0;

		for (i=0;i<100;i++)
			{
			float tempY = QuizQuestLeveldata.comp.buttonMapSpriteCoordData[i].y + mapScrollY;
				if (tempY >= -800.0f && tempY <= 800.0f)
				{
				num = i;
				break;
				}
			}
			return num;

		
 	}

 	/// <summary>
 	/// True when the current level's button is within 800 of the view centre.
 	/// </summary>
 	public bool isButtonOnScreen()
		{
		int levelIndex = QuizQuestQuestions.comp.getLevelIndex();
		float tempY = QuizQuestLeveldata.comp.buttonMapSpriteCoordData[levelIndex].y + mapScrollY;
		if (tempY >= -800.0f && tempY <= 800.0f)
			{
			return true;
			}
		return false;
 		
 		}


	/// <summary>
	/// Decides whether a path dot is hidden during the map transition. Only dots leaving the
	/// previous level or later are affected. Before the SMALL_DOTS stage they are all hidden, after
	/// it all shown, and during it only dots past currentdot are hidden.
	/// </summary>
	public bool isThisAMapTransitionLittleDot(int button, int dot)
		{
		// disallow the last march dot
		int previousLevelIndex = QuizQuestQuestions.comp.getLevelIndex()-1;
		if (button < previousLevelIndex)
			return false;

		if (QuizQuestCreate.comp.mapTransition == QuizQuestCreate.MAP_TRANSITION.TRANSITION_NONE)
			return false;

		if (QuizQuestCreate.comp.mapTransition < QuizQuestCreate.MAP_TRANSITION.TRANSITION_SMALL_DOTS)
			return true;

		if (QuizQuestCreate.comp.mapTransition  > QuizQuestCreate.MAP_TRANSITION.TRANSITION_SMALL_DOTS)
			return false;
		
		if (dot <= QuizQuestCreate.comp.mapTransitionVars.currentdot)
			return false;
		return true;
			
		}


/// <summary>
/// Limits scrolling to between -300 and the next chapter's first button y negated minus 150, with
/// the limit capped at 13900. With that button at y 2000 the limit is -2150; the lower clamp runs
/// last, so -300 wins when the two cross.
/// </summary>
public void testYBounds()
    {
    int num = (PlayerProgress.GetChapter()+1) * 10;
	
	if (num > 99)
		num = 99;
		
		float limit = -QuizQuestLeveldata.comp.buttonMapSpriteCoordData[num].y;
// to account for the popup boxes lower down screen
		limit -=150.0f;
		
                limit = Mathf.Min(limit, 14050.0f-150.0f);


                if (comp.mapScrollY >= limit )
                {
                    comp.mapScrollY = limit;
                }
                if (comp.mapScrollY < -300.0f)
                    comp.mapScrollY = -300.0f;
    }


/// <summary>
/// Loads the A or B text into the text handler, then builds text, questions and level data, loads
/// the config, and sets up quests, achievements and the exchange, in that order.
/// </summary>
public void SetupAllExternalData()
    {
		string textfile;
		if (PlayerProgress.GetAorB() == 0)
			textfile = Data.instance.GetText("WBWS_Text");
		else
			textfile = Data.instance.GetText("WBWS_Text_B");
	Supersonic.TextHandler.SetUpTextFile(textfile,"ENGLISH");

		TextDataCreator.comp.setupText();
		QuizQuestQuestions.comp.setupQuestions();
		QuizQuestLeveldata.comp.setupLevelData();


	ReloadConfig();
	
	Quests.comp.setupQuests();
	Achievements.comp.setupAchievements();
	Exchange.comp.setupExchange();
	}


/// <summary>
/// Initialises the config handler from the config or config_B text, chosen by the A/B value.
/// </summary>
public void ReloadConfig()
    {
		string configfile;
		if (PlayerProgress.GetAorB() == 0)
			configfile = "config";
		else
			configfile = "config_B";
	
	Supersonic.ConfigHandler.Init(Data.instance.GetText(configfile));
	}


	/// <summary>
	/// Refills today's free advert tokens when the day number is later than the saved last play
	/// date; it does not store the new date.
	/// </summary>
	private void seeIfRefreshRewardAds()
	{
	System.DateTime theTime = System.DateTime.Now;
	// The day number is 365*Year+DayOfYear, so consecutive days within a year differ by 1.
	int currLastPlayDate = 365*theTime.Year+theTime.DayOfYear;
		int oldLastPlayDate = PlayerProgress.GetLastPlayDate();
	if (currLastPlayDate > oldLastPlayDate)
		{
		// reset advert counters on new day
		PlayerProgress.SetNumFreeTokensLeftForWatchingAdverts(Supersonic.ConfigHandler.GetInt ("MaxWatchableAdvertsForFreeTokenPerDay"));
		}
	}

	/// <summary>
	/// Returns true when a new day has begun since an earlier play, and never for premium players.
	/// It also stores the date, advances the 1-5 streak and refills advert tokens. The next day
	/// continues the streak (5 wraps to 1), a longer gap resets it to 1, and a first play stores
	/// day 0 with no reward.
	/// </summary>
	private bool SeeIfDailyRewardToBeGiven()
		{
		bool rewarding = false;
		if (PlayerProgress.GetPremium() == 1)
			return rewarding;
			
	System.DateTime theTime = System.DateTime.Now;
	int currLastPlayDate = 365*theTime.Year+theTime.DayOfYear;
		int oldLastPlayDate = PlayerProgress.GetLastPlayDate();
	if (currLastPlayDate > oldLastPlayDate)
		{
		int day = 0;
		int dif = currLastPlayDate-oldLastPlayDate;
		if (dif == 1)
			{
			day = PlayerProgress.GetTodaysDayNum()+1;
			if (day > 5)
				day = 1;
			}
		else if (oldLastPlayDate != 0)
			day = 1;
		
		PlayerProgress.SetTodaysDayNum(day);
		PlayerProgress.SetLastPlayDate(currLastPlayDate);
		// reset advert counters on new day
		PlayerProgress.SetNumFreeTokensLeftForWatchingAdverts(Supersonic.ConfigHandler.GetInt ("MaxWatchableAdvertsForFreeTokenPerDay"));

		// we have possibly won some lives
		if (oldLastPlayDate != 0)
			rewarding = true;
		}
		return rewarding;
		}


void OnInit()
{
    isInitialised = true;
}

	/// <summary>
	/// Builds the shared parameters (player id, A/B group and test number), adds any event-specific
	/// ones, and logs under the value's name; levelNumber is 1-based. Values without a case here
	/// are not logged.
	/// </summary>
	public void setUpFlurryAnalyticsEvent(flurryEvent fEvent)
		{
		Flurry.EventParameters ecparams = new Flurry.EventParameters();
		ecparams.Add ("playerID", userID);
		ecparams.Add ("AorB", PlayerProgress.GetAorB().ToString());
		ecparams.Add ("ABTestNumber", PlayerProgress.ABTestNumber.ToString());
		int levelNumber = QuizQuestQuestions.comp.getLevelIndex()+1;
		int current_lives = PlayerProgress.GetLives();
		switch (fEvent)
			{
			case flurryEvent.FE_LEVEL_BEATEN:
				ecparams.Add ("Level Beaten", levelNumber.ToString());
				FlurryManager.system.LogEvent("FE_LEVEL_BEATEN",ecparams,false);
				break;
			case flurryEvent.FE_DAILY_REWARD1:
				ecparams.Add ("Lives reward", Supersonic.ConfigHandler.GetInt ("day1liferewards").ToString ());
				ecparams.Add ("Total lives", current_lives.ToString ());
				FlurryManager.system.LogEvent("FE_DAILY_REWARD1",ecparams,false);
				break;
			case flurryEvent.FE_DAILY_REWARD2:
				ecparams.Add ("Lives reward", Supersonic.ConfigHandler.GetInt ("day2liferewards").ToString ());
				ecparams.Add ("Total lives", current_lives.ToString ());
				FlurryManager.system.LogEvent("FE_DAILY_REWARD2",ecparams,false);
				break;
			case flurryEvent.FE_DAILY_REWARD3:
				ecparams.Add ("Lives reward", Supersonic.ConfigHandler.GetInt ("day3liferewards").ToString ());
				ecparams.Add ("Total lives", current_lives.ToString ());
				FlurryManager.system.LogEvent("FE_DAILY_REWARD3",ecparams,false);
				break;
			case flurryEvent.FE_DAILY_REWARD4:
				ecparams.Add ("Lives reward", Supersonic.ConfigHandler.GetInt ("day4liferewards").ToString ());
				ecparams.Add ("Total lives", current_lives.ToString ());
				FlurryManager.system.LogEvent("FE_DAILY_REWARD4",ecparams,false);
				break;
			case flurryEvent.FE_DAILY_REWARD5:
				ecparams.Add ("Lives reward", Supersonic.ConfigHandler.GetInt ("day5liferewards").ToString ());
				ecparams.Add ("Total lives", current_lives.ToString ());
				FlurryManager.system.LogEvent("FE_DAILY_REWARD5",ecparams,false);
				break;
			case flurryEvent.FE_SPECIALS_MENU_CLICKED:
				FlurryManager.system.LogEvent("FE_SPECIALS_MENU_CLICKED",ecparams,false);
				break;
			case flurryEvent.FE_TROPHY_FOUND:
				ecparams.Add ("Trophy number", PlayerProgress.GetLastTrophyFound().ToString());
				ecparams.Add ("Total number found", PlayerProgress.GetNumberOfTrophiesOwned().ToString());
				FlurryManager.system.LogEvent("FE_TROPHY_FOUND",ecparams,false);
				break;
			case flurryEvent.FE_QUEST_BEATEN:
				ecparams.Add ("Number", PlayerProgress.GetNumberOfQuestsBeaten().ToString());
				FlurryManager.system.LogEvent("FE_QUEST_BEATEN",ecparams,false);
				break;
			case flurryEvent.FE_ACHIEVEMENT_COMPLETED:
				ecparams.Add ("Achievement just won", PlayerProgress.LastAchievementWon.ToString());
				ecparams.Add ("Number", PlayerProgress.getNumberOfAchievements().ToString());
				FlurryManager.system.LogEvent("FE_ACHIEVEMENT_COMPLETED",ecparams,false);
				break;
			case flurryEvent.FE_MORE_GAMES_CLICKED:
				FlurryManager.system.LogEvent("FE_MORE_GAMES_CLICKED",ecparams,false);
				break;
			case flurryEvent.FE_PROGRESS_PAGE_SHOWN:
				FlurryManager.system.LogEvent("FE_PROGRESS_PAGE_SHOWN",ecparams,false);
				break;
			case flurryEvent.FE_QUESTS_PAGE_SELECTED:
				ecparams.Add ("total quests beaten", PlayerProgress.GetNumberOfQuestsBeaten().ToString());
				FlurryManager.system.LogEvent("FE_QUESTS_PAGE_SELECTED",ecparams,false);
				break;
			case flurryEvent.FE_TROPHIES_PAGE_SELECTED:
				ecparams.Add ("Total trophies owned", PlayerProgress.GetNumberOfTrophiesOwned().ToString());
				FlurryManager.system.LogEvent("FE_TROPHIES_PAGE_SELECTED",ecparams,false);
				break;
			case flurryEvent.FE_ACHIEVEMENTS_PAGE_SELECTED:
				ecparams.Add ("Total achievements gained", PlayerProgress.getNumberOfAchievements().ToString());
				FlurryManager.system.LogEvent("FE_ACHIEVEMENTS_PAGE_SELECTED",ecparams,false);
				break;
			case flurryEvent.FE_STATS_PAGE_SELECTED:
				FlurryManager.system.LogEvent("FE_STATS_PAGE_SELECTED",ecparams,false);
				break;
			case flurryEvent.FE_PURCHASE_MADE:
				ecparams.Add ("Date first played", PlayerProgress.GetDateFirstPlayed().ToString());
					System.DateTime theTime = System.DateTime.Now;
					// Days since first play use the same 365*Year+DayOfYear number as the daily
					// reward.
					int currDate = 365*theTime.Year+theTime.DayOfYear;
				int datedif = currDate - PlayerProgress.GetDateFirstPlayed();
				ecparams.Add ("Days since first played", datedif.ToString());
				ecparams.Add ("PurchaseID", PopupQQ.comp.PurchaseID);
				FlurryManager.system.LogEvent("FE_PURCHASE_MADE",ecparams,false);
				break;
			case flurryEvent.FE_LIVES_PURCHASED_ITEM1:
				ecparams.Add ("Total lives", current_lives.ToString ());
				FlurryManager.system.LogEvent("FE_LIVES_PURCHASED_ITEM1",ecparams,false);
				break;
			case flurryEvent.FE_POWERUPS_PURCHASED_ITEM1:
				ecparams.Add ("Total Panic Pill PUPs", PlayerProgress.GetNumPowerups((int)QuizQuestCreate.POWERUPID.POWERPILL).ToString ());
				FlurryManager.system.LogEvent("FE_POWERUPS_PURCHASED_ITEM1",ecparams,false);
				break;
			case flurryEvent.FE_POWERUPS_PURCHASED_ITEM2:
				ecparams.Add ("Total Fifty Fifty PUPs", PlayerProgress.GetNumPowerups((int)QuizQuestCreate.POWERUPID.FIFTYFIFTY).ToString ());
				FlurryManager.system.LogEvent("FE_POWERUPS_PURCHASED_ITEM2",ecparams,false);
				break;
			case flurryEvent.FE_POWERUPS_PURCHASED_ITEM3:
				ecparams.Add ("Total Pass PUPs", PlayerProgress.GetNumPowerups((int)QuizQuestCreate.POWERUPID.SECONDCHANCE).ToString ());
				FlurryManager.system.LogEvent("FE_POWERUPS_PURCHASED_ITEM3",ecparams,false);
				break;
			case flurryEvent.FE_POWERUPS_PURCHASED_ITEM4:
				ecparams.Add ("Total Panic Pill PUPs", PlayerProgress.GetNumPowerups((int)QuizQuestCreate.POWERUPID.POWERPILL).ToString ());
				FlurryManager.system.LogEvent("FE_POWERUPS_PURCHASED_ITEM4",ecparams,false);
				break;
			case flurryEvent.FE_REPEAT_PURCHASED:
				FlurryManager.system.LogEvent("FE_REPEAT_PURCHASED",ecparams,false);
				break;
			case flurryEvent.FE_PAYWALL_PURCHASED:
				ecparams.Add ("Level at", levelNumber.ToString());
				FlurryManager.system.LogEvent("FE_PAYWALL_PURCHASED",ecparams,false);
				break;
			case flurryEvent.FE_REMOVEADS_PURCHASED:
				FlurryManager.system.LogEvent("FE_REMOVEADS_PURCHASED",ecparams,false);
				break;
			case flurryEvent.FE_EXTRAREGEN_PURCHASED:
				FlurryManager.system.LogEvent("FE_EXTRAREGEN_PURCHASED",ecparams,false);
				break;
			case flurryEvent.FE_REACHED_PAYWALL1:
				FlurryManager.system.LogEvent("FE_REACHED_PAYWALL1",ecparams,false);
				break;
			case flurryEvent.FE_REACHED_PAYWALL2:
				FlurryManager.system.LogEvent("FE_REACHED_PAYWALL2",ecparams,false);
				break;
			case flurryEvent.FE_REACHED_PAYWALL3:
				FlurryManager.system.LogEvent("FE_REACHED_PAYWALL3",ecparams,false);
				break;
			case flurryEvent.FE_PASSED_PAYWALL1_TIMER_EXPIRED:
				FlurryManager.system.LogEvent("FE_PASSED_PAYWALL1_TIMER_EXPIRED",ecparams,false);
				break;
			case flurryEvent.FE_PASSED_PAYWALL2_TIMER_EXPIRED:
				FlurryManager.system.LogEvent("FE_PASSED_PAYWALL2_TIMER_EXPIRED",ecparams,false);
				break;
			case flurryEvent.FE_PASSED_PAYWALL3_TIMER_EXPIRED:
				FlurryManager.system.LogEvent("FE_PASSED_PAYWALL3_TIMER_EXPIRED",ecparams,false);
				break;
			case flurryEvent.FE_PASSED_PAYWALL1_FACEBOOK:
				FlurryManager.system.LogEvent("FE_PASSED_PAYWALL1_FACEBOOK",ecparams,false);
				break;
			case flurryEvent.FE_PASSED_PAYWALL2_FACEBOOK:
				FlurryManager.system.LogEvent("FE_PASSED_PAYWALL2_FACEBOOK",ecparams,false);
				break;
			case flurryEvent.FE_PASSED_PAYWALL3_FACEBOOK:
				FlurryManager.system.LogEvent("FE_PASSED_PAYWALL3_FACEBOOK",ecparams,false);
				break;
			case flurryEvent.FE_FACEBOOK_CONNECTION_REWARD:
				FlurryManager.system.LogEvent("FE_FACEBOOK_CONNECTION_REWARD",ecparams,false);
				break;
			case flurryEvent.FE_FACEBOOK_CONNECTION:
				FlurryManager.system.LogEvent("FE_FACEBOOK_CONNECTION",ecparams,false);
				break;
			case flurryEvent.FE_FACEBOOK_REMINDER:
				FlurryManager.system.LogEvent("FE_FACEBOOK_REMINDER",ecparams,false);
				break;
			case flurryEvent.FE_STORE_MENU_CLICKED:
				FlurryManager.system.LogEvent("FE_STORE_MENU_CLICKED",ecparams,false);
				break;
			case flurryEvent.FE_STORE_POWERUPS_CLICKED:
				FlurryManager.system.LogEvent("FE_STORE_POWERUPS_CLICKED",ecparams,false);
				break;
			}
		}


	/// <summary>
	/// When a reward is due, queues its popup and adds that streak day's configured lives, with the
	/// day clamped to 1-5. It then refreshes the lives and timer text and logs the matching daily
	/// event.
	/// </summary>
	void DealWithGivingDailyRewards()
		{
		if (SeeIfDailyRewardToBeGiven())
			{
			PopupQQ.comp.QueueAPopup(PopupQQ.popupid.GIVE_DAILY_REWARDS);
			int lives_reward = Supersonic.ConfigHandler.GetInt ("day1liferewards");
			int day = PlayerProgress.GetTodaysDayNum();
			if (day < 1)
				day = 1;
			if (day > 5)
				day = 5;
			if (day == 2)
				lives_reward = Supersonic.ConfigHandler.GetInt ("day2liferewards");
			if (day == 3)
				lives_reward = Supersonic.ConfigHandler.GetInt ("day3liferewards");
			if (day == 4)
				lives_reward = Supersonic.ConfigHandler.GetInt ("day4liferewards");
			if (day == 5)
				lives_reward = Supersonic.ConfigHandler.GetInt ("day5liferewards");
			int lives = PlayerProgress.GetLives();
			lives += lives_reward;
			PlayerProgress.SetLives (lives);
			QuizQuestQuestions.comp.UpDateNumLivesText();
			QuizQuestQuestions.comp.UpDateTimeToNextLifeText();
			if (day == 1)
				comp.setUpFlurryAnalyticsEvent(flurryEvent.FE_DAILY_REWARD1);
			if (day == 2)
				comp.setUpFlurryAnalyticsEvent(flurryEvent.FE_DAILY_REWARD2);
			if (day == 3)
				comp.setUpFlurryAnalyticsEvent(flurryEvent.FE_DAILY_REWARD3);
			if (day == 4)
				comp.setUpFlurryAnalyticsEvent(flurryEvent.FE_DAILY_REWARD4);
			if (day == 5)
				comp.setUpFlurryAnalyticsEvent(flurryEvent.FE_DAILY_REWARD5);
			}
		}
        public int getCorrectAnswer()
        {
		return currentQuizStatus.correctAnswer;
        }
    
// facebook stuff
	public void processFacebook()
		{
		// Runs from Update while facebookFlag is set. Each step starts one request and parks at
		// 255 until its callback moves it on, and a failed callback leaves it at 255. Step 5 runs
		// every frame afterwards, its work guarded by fromPaywall and the liked flag.
		if (isInitialised == false)
			return;
		switch (facebookStatus)
			{
			// 0 set
			// 1 login -> access permissions
			// 2 get permissions -> getting friends
			// 3 get friends -> getting profile pictures
			// 4 get profile pictures -> set
			// 255 wait
			
			case 0:
				if (FB.IsLoggedIn == true)
					{
						facebookStatus = 1;
					}
				else
					{
						
				if (FB.IsLoggedIn == false)
				{
					facebookStatus = 255;
					FacebookHelper.Utils.Login("user_friends", OnLogInFacebook);
				}
						break;
				}
			break;


			
			case 1:
				if (_permissions == false)
				{
					facebookStatus = 255;
					FacebookHelper.Utils.GetPermissions(OnGetPermissionsFacebook);
				}
				break;
			
			case 2:
				if (_facebookFriends == null)
				{
					facebookStatus = 255;
					FacebookHelper.Utils.GetFriends(OnGetFriendsFacebook);
				}
				break;
			
			case 3:
				if (_localPlayer == null && _otherPlayers == null)
				{
					// Looks up the friends plus the local user in the Parse database.
					List<string> facebookIds = _facebookFriends.Select(f => f.id).ToList();
					facebookIds.Add (FB.UserId);
					facebookStatus = 255;
					ParseHelper.Utils.FindPlayersInDatabase(facebookIds, OnFindPlayersFacebook);
				}
				break;

			case 4:
				if (_profilePictures == null)
				{
					// Each player's picture request captures its own id and progress, since both
					// are declared inside the loop. A picture that arrives adds the friend to
					// Frienddata, up to the cap. Step 5 is set at once, without waiting for
					// pictures.
					_profilePictures = new Dictionary<string, Texture>(_allPlayers.Count);
				foreach(var p in _allPlayers)
					{
					var facebookId = p.facebookId;
					int curProgress = p.progress;
					
				FacebookHelper.Utils.GetProfilePicture(facebookId, 50, 50, (success, texture) =>
					{
						if (success)
						// set up local data
						{
						if (totalFriends < MAX_FRIENDS_REGISTERED)
							{
							_profilePictures.Add(facebookId, texture);
							Frienddata[totalFriends].id = facebookId;
							Frienddata[totalFriends].level = curProgress;
							totalFriends++;
							}
						}
					});
					}
				facebookStatus = 5;
				}
				break;
				
			case 5:
				if (fromPaywall)
				{
					// check the zero to sort out first time in bit - then send on to the appropriate statistic!
					int i;
					// Passes the first paywall still in its timer stage (status 0) and logs which
					// one it was.
					for (i=0;i<3;i++)
					{
						int paywallStatus = PlayerProgress.GetPaywallStatus (i);
						if (paywallStatus == 0)
						{
							PlayerProgress.SetPaywallStatus(i,1);
							if (i == 0)
				comp.setUpFlurryAnalyticsEvent(flurryEvent.FE_PASSED_PAYWALL1_FACEBOOK);
							if (i == 1)
				comp.setUpFlurryAnalyticsEvent(flurryEvent.FE_PASSED_PAYWALL2_FACEBOOK);
							if (i == 2)
				comp.setUpFlurryAnalyticsEvent(flurryEvent.FE_PASSED_PAYWALL3_FACEBOOK);
							break;
						}
					}
					PopupQQ.comp.popupStatus = PopupQQ.popupstatus.DISMISS_POPUP;
				}
				
				// On the first connection, hides the button and marks it liked. From level index 6
				// on, and not from a paywall, the Facebook and Twitter rewards are given.
				if (PlayerProgress.Getlikedonfacebook() == false)
					{
					PlayerProgress.Setlikedonfacebook(1);
					QuizQuestCreate.comp.facebookButton.hiddenRecursive = true;
					int level = QuizQuestQuestions.comp.getLevelIndex();
					if (level >= 6 && !fromPaywall)
					{
						QuizQuestCreate.comp.sortFacebookAndTwitterRewards();
				comp.setUpFlurryAnalyticsEvent(flurryEvent.FE_FACEBOOK_CONNECTION_REWARD);
					}
				else
					{
				comp.setUpFlurryAnalyticsEvent(flurryEvent.FE_FACEBOOK_CONNECTION);
					}
					}
				break;

				case 255:
					break;
			}
		}
		
	
/// <summary>
/// Success moves to the permissions step; failure leaves the flow parked at 255.
/// </summary>
void OnLogInFacebook(bool success)
{
    if (success)
    {
        facebookStatus = 1;
        Debug.Log("LOGGED IN");
    }
    else
    {
        Debug.Log("DID NOT LOG IN");
    }
}

/// <summary>
/// Moves on to fetching friends only when user_friends was granted.
/// </summary>
void OnGetPermissionsFacebook(bool success, List<string> permissions)
{
    if (success)
    {
        foreach (var permission in permissions)
        {
            if (permission == "user_friends")
            {
                _permissions = true;
            }
        }
        if (_permissions == true)
        {
            facebookStatus = 2;
        }
    }
}

void OnGetFriendsFacebook(bool success, List<FacebookHelper.FacebookFriend> friends)
{
    if (success)
    {
		facebookStatus = 3;
		_facebookFriends = friends;
		}
}


/// <summary>
/// Matches the local player by FB.UserId and splits the rest into _otherPlayers. _allPlayers is
/// built with the local player first when known, and the flow moves to the picture step.
/// </summary>
void OnFindPlayersFacebook(bool found, IEnumerable<ParseHelper.Player> players)
{
    if (found)
    {
		// A player not found on the server is added. _localPlayer is then filled in, and added to
		// _allPlayers, by OnAddNewPlayerToDatabase.
		ParseHelper.Player localPlayer = players.FirstOrDefault(p => (p.facebookId.CompareTo(FB.UserId)) == 0);
        if (localPlayer == null)
        {
				ParseHelper.Utils.AddNewPlayerToDatabase(FB.UserId, OnAddNewPlayerToDatabase);
				_otherPlayers = players.ToList();
		}
        else
        {
        	_localPlayer = localPlayer;
            _otherPlayers = players.Where(p => p != localPlayer).ToList();
        }

        _allPlayers = new List<ParseHelper.Player>();
        if (_localPlayer != null)
        {
            _allPlayers.Add(_localPlayer);
        }
        _allPlayers.AddRange(_otherPlayers);
        facebookStatus = 4;
	}
}




/// <summary>
/// Fills _localPlayer and appends it to _allPlayers if that list exists.
/// </summary>
void OnAddNewPlayerToDatabase(bool added, ParseHelper.Player player)
{
    if (added)
    {
       _localPlayer = player;
       if (_allPlayers != null)
           _allPlayers.Add(player);
 	} 
}


/// <summary>
/// Promotes only while Facebook is initialised and not logged in.
/// </summary>
private bool seeIfWeShouldPromoteFacebook()
	{
	if (isInitialised == false)
		return false;
	if (FB.IsLoggedIn == true)
		return false;

	int levelnum = QuizQuestQuestions.comp.getLevelIndex();
	// promote at levels 7,17,27
	if (levelnum == 7 || levelnum == 17 || levelnum == 27)
		return true;

	return false;
	}

/// <summary>
/// Paywalls are off when PaywallContinueTime is 0. A button counts as a paywall when it equals one
/// of the three configured levels and that paywall is not passed (status 1).
/// </summary>
public bool isThisAPaywallButton(int button)
	{
		// 0 start, 1 complete, 2 blocked
		
	int paywallTime = Supersonic.ConfigHandler.GetInt ("PaywallContinueTime");
	if (paywallTime == 0)
		return false;
		
	int paywall1 = Supersonic.ConfigHandler.GetInt ("Paywall1");
	int paywall2 = Supersonic.ConfigHandler.GetInt ("Paywall2");
	int paywall3 = Supersonic.ConfigHandler.GetInt ("Paywall3");
		if (button ==  paywall1)
		{
			int paywallStatus = PlayerProgress.GetPaywallStatus (0);
			if (paywallStatus == 1)
				return false;
			return true;
		}
		if (button ==  paywall2)
		{
			int paywallStatus = PlayerProgress.GetPaywallStatus (1);
			if (paywallStatus == 1)
				return false;
			return true;
		}
		if (button ==  paywall3)
		{
			int paywallStatus = PlayerProgress.GetPaywallStatus (2);
			if (paywallStatus == 1)
				return false;
			return true;
		}
		return false;
	}

/// <summary>
/// Checks the current level against the three paywalls. Status 1 returns false. Status 0 returns
/// true until start time plus PaywallContinueTime is passed, then marks it passed, logs and returns
/// false: start 1000, continue time 3600 and timestamp 4601 pass it. Times are in the units of
/// GetTimeStamp.
/// </summary>
public bool checkPaywallStatus()
	{
	// 0 start, 1 complete, 2 blocked
	int paywallTime = Supersonic.ConfigHandler.GetInt ("PaywallContinueTime");
	if (paywallTime == 0)
		return false;
		
	int paywall1 = Supersonic.ConfigHandler.GetInt ("Paywall1");
	int paywall2 = Supersonic.ConfigHandler.GetInt ("Paywall2");
	int paywall3 = Supersonic.ConfigHandler.GetInt ("Paywall3");
	int buttonMapSelected = QuizQuestQuestions.comp.getLevelIndex();

	if (buttonMapSelected == paywall1)
	{
			int paywallStatus = PlayerProgress.GetPaywallStatus (0);
			do //put this in as a do so that it only checks test once - no loops please!
			{
			if (paywallStatus == 1) return false;
			
			// start paywall
			if (paywallStatus == -1)
				{
				// Starting stores the start time and sets status 0, but the local copy still reads
				// -1, so this call returns true and the timer is first checked on the next call.
				PlayerProgress.SetPaywallStartTime(0);
				PlayerProgress.SetPaywallStatus(0,0);
				comp.setUpFlurryAnalyticsEvent(flurryEvent.FE_REACHED_PAYWALL1);
				}

			// see if test status
			if (paywallStatus == 0)
				{
					// we are within testing for click through
				int pwTime = PlayerProgress.GetPaywallStartTime(0);
				int timestamp = PlayerProgress.GetTimeStamp();
				if (pwTime + paywallTime < timestamp)
					{
					PlayerProgress.SetPaywallStatus(0,1);
					comp.setUpFlurryAnalyticsEvent(flurryEvent.FE_PASSED_PAYWALL1_TIMER_EXPIRED);
					return false;
					}
				}
			}while (false);
			return true; // yep - we are within time period
	}
	if (buttonMapSelected == paywall2)
	{
			int paywallStatus = PlayerProgress.GetPaywallStatus (1);
			do //put this in as a do so that it only checks test once - no loops please!
			{
			if (paywallStatus == 1) return false;
			
			// start paywall
			if (paywallStatus == -1)
				{
				PlayerProgress.SetPaywallStartTime(1);
				PlayerProgress.SetPaywallStatus(1,0);
				comp.setUpFlurryAnalyticsEvent(flurryEvent.FE_REACHED_PAYWALL2);
				}

			// see if test status
			if (paywallStatus == 0)
				{
					// we are within testing for click through
				int pwTime = PlayerProgress.GetPaywallStartTime(1);
				int timestamp = PlayerProgress.GetTimeStamp();
				if (pwTime + paywallTime < timestamp)
					{
					PlayerProgress.SetPaywallStatus(1,1);
					comp.setUpFlurryAnalyticsEvent(flurryEvent.FE_PASSED_PAYWALL2_TIMER_EXPIRED);
					return false;
					}
				}
			}while (false);
			return true; // yep - we are within time period
	}
	if (buttonMapSelected == paywall3)
	{
			int paywallStatus = PlayerProgress.GetPaywallStatus (2);
			do //put this in as a do so that it only checks test once - no loops please!
			{
			if (paywallStatus == 1) return false;
			
			// start paywall
			if (paywallStatus == -1)
				{
				PlayerProgress.SetPaywallStartTime(2);
				PlayerProgress.SetPaywallStatus(2,0);
				comp.setUpFlurryAnalyticsEvent(flurryEvent.FE_REACHED_PAYWALL3);
				}

			// see if test status
			if (paywallStatus == 0)
				{
					// we are within testing for click through
				int pwTime = PlayerProgress.GetPaywallStartTime(2);
				int timestamp = PlayerProgress.GetTimeStamp();
				if (pwTime + paywallTime < timestamp)
					{
					PlayerProgress.SetPaywallStatus(2,1);
					comp.setUpFlurryAnalyticsEvent(flurryEvent.FE_PASSED_PAYWALL3_TIMER_EXPIRED);
					return false;
					}
				}
			}while (false);
			return true; // yep - we are within time period
	}
	return false; // no paywalls - carry on as usual
	}


/// <summary>
/// Past level index 10, unless turned off, shows the rating prompt once Time.time passes the stored
/// timer, then sets the next prompt timeBetweenRateThisAppPopUps seconds later. Time.time counts
/// from app start.
/// </summary>
void DealWithRateThisApp()
	{
		// any time we want - check every level.
		if (PlayerProgress.GetNoMoreRateThisApp() == false && QuizQuestQuestions.comp.getLevelIndex() > 10)
			{
			if (Time.time > PlayerProgress.ratethisapptimer)
				{
				// don't check every level though!
                   RateThisApp.instance.RateNow();
				PlayerProgress.ratethisapptimer = (int)(Time.time + Supersonic.ConfigHandler.GetInt ("timeBetweenRateThisAppPopUps"));
				}

			}
		
	}
}
