/// <summary>
/// Builds and then drives most of the game's screen: create, given the root node, makes every
/// widget (start menu, scrolling puzzle map with its sprite pools and level buttons, quiz panels,
/// cut-scene pieces, HUD, the popup widgets stored on PopupQQ.comp, power-up buttons and a pool of
/// friend picture sprites), wires their touch events to ButtonProcesses.comp and leaves most of
/// them hidden. Awake must run before anything reads comp, and create must run before the show and
/// hide methods, which switch widget groups between start menu, map and quiz. setQuestionAndAnswers
/// shuffles and word-wraps each question, and processMapTransition, called repeatedly, animates
/// level progress through a small state machine.
/// </summary>
public class QuizQuestCreate : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Singleton reference, assigned in Awake and read through comp; it is null until this
	/// component's Awake has run.
	/// </summary>
	private static QuizQuestCreate m_component;
	
	/*
	 * Buttons for the Puzzle Map 
	 */
	
	public QuizQuestCreate.infoButton[] mapButtons = new QuizQuestCreate.infoButton[QuizQuestCreate.NUM_MAP_BUTTONS];
	
	/// <summary>
	/// Sizes both mapButtons and the trophy fragment loop in create, which reads
	/// possibletrophyfrags[i2] for each button, so a larger value needs matching entries in that
	/// 15-name list.
	/// </summary>
	public const int NUM_MAP_BUTTONS = 15;
	/*
	 * Background puzzle map
	 */
	public const int NUM_MAP_BACKGROUND_SPRITES = 199;
	/// <summary>
	/// Each solid sprite is given the whole mapsolidpics list in create, so any of the 28 can show
	/// any of those images; this count only sets how many such sprites exist.
	/// </summary>
	public const int NUM_MAP_SOLID_SPRITES = 28;
	/// <summary>
	/// mapSprite is a struct, so changes must go through the array element, as create does with
	/// mapBackgroundSolidSprites[i2].picture; changing a copy held in a local leaves the array
	/// untouched.
	/// </summary>
	public QuizQuestCreate.mapSprite[] mapBackgroundSolidSprites = new QuizQuestCreate.mapSprite[QuizQuestCreate.NUM_MAP_SOLID_SPRITES];
	public const int NUM_MAP_BLEND_SPRITES = 20;
	public QuizQuestCreate.mapSprite[] mapBackgroundBlendSprites = new QuizQuestCreate.mapSprite[QuizQuestCreate.NUM_MAP_BLEND_SPRITES];
	public const int NUM_MAP_ANIM_SPRITES = 5;
	/// <summary>
	/// The animated sprites use the same renderer and image list as the blend sprites but are
	/// created at depth 97 instead of 98, each starting with spriteNum 0 and active false.
	/// </summary>
	public QuizQuestCreate.mapSprite[] mapBackgroundAnimSprites = new QuizQuestCreate.mapSprite[QuizQuestCreate.NUM_MAP_ANIM_SPRITES];
	
	public const int NUM_MAP_PROGRESSION_DOTS = 40;
	/// <summary>
	/// Each of the 40 progression dots is created with the MapPuzzleDot_01 image inside
	/// puzzleMapContainer, so hiding that container hides them too.
	/// </summary>
	public QuizQuestCreate.infoButton[] mapDotSprites = new QuizQuestCreate.infoButton[QuizQuestCreate.NUM_MAP_PROGRESSION_DOTS];
	
	public NuiPicture fadebackground;              						  		// background fader
	public NuiPicture cutSceneFadeBackground;              					// background fader
	public NuiMultiPicture solidBackground;              						// solid background
	
	public NuiButton mainMenuButton;                      						// Play button
	public NuiText  mainMenuLabel;                        						// TEXT On the Play button
	
	public NuiTouchArea mapSelectionTouch;										// Touch Area for the puzzle map
	public NuiButton pauseButton;                         						// Pause button
	/*
		The touch location
	*/
	public static UnityEngine.Vector2 touchpos;
	/// <summary>
	/// touchingscreen is true from the map touch area's began, moved and not-moved events and false
	/// on its ended event; tapscreen is set true on ended and is not cleared in this class.
	/// </summary>
	public bool touchingscreen;
	public bool tapscreen;
	/// <summary>
	/// Cleared by both cut-scene buttons' handlers in create; nothing in this class sets it true.
	/// </summary>
	public bool overrideTap;
	
	public NuiButton  googleSignIn;                       						// Button Link to Google Sign-in
	public NuiButton  googleAchievements;                 						// Button Link to Google Achievements
	
	public QuizQuestCreate.infoButton Clock;                                    // Clock icon in top left corner of the screen
	/// <summary>
	/// Shares the row of Clock, at x -90, showing the question counter; setQuizObjectsHidden shows
	/// it and setMapSelectObjectsHidden hides it.
	/// </summary>
	public QuizQuestCreate.infoButton questionNum;
	public QuizQuestCreate.infoButton Lives;                                    // Lives icon in top left corner of the screen (Heart in Grass)
	public NuiButton buttonChapterEnd;
	public NuiButton buttonPaywall;
	
	public NuiPicture livesIcon;                                          // picture
	public NuiText livesIconX;
	public NuiText livesTimeToNextToken;                                  // Text holding Timer
	
	public QuizQuestCreate.Companion pupCompanion;
	
	public QuizQuestCreate.CutSceneSpeech cutSceneSpeech1;
	public QuizQuestCreate.infoButton cutSceneBox1;
	public QuizQuestCreate.infoButton cutSceneBox2;
	
	public NuiPicture fadeToBlackMapHide;											// Used to hide the map at the start of a level,
	
	public NuiContainer quizContainer;												// container for question and answers
	public NuiContainer puzzleMapContainer;                       					// container for the puzzle map
	public QuizQuestCreate.QuestionBody Question;
	
	public const int ANSWER_BUTTON_Y = 250;
	
	/// <summary>
	/// The index is the button's screen position, not the answer's place in the question data;
	/// setQuestionAndAnswers writes the position holding the correct answer to
	/// Example.comp.currentQuizStatus.correctAnswer.
	/// </summary>
	public QuizQuestCreate.AnswerBody[] Answer = new QuizQuestCreate.AnswerBody[4]; // Answer Buttons for the quiz
	public int powerupPage = 0;
	
	public NuiMultiPicture correctIncorrect;
	
	public NuiButton facebookButton;
	public NuiPicture facebookBackground;
	public NuiPicture facebookToken;
	public NuiText facebookTokenText;
	
	
	/// <summary>
	/// One green image per answer button, created at the same position as that button and parented
	/// to quizContainer.
	/// </summary>
	public NuiPicture[] AnswerGreen = new NuiPicture[4];
	/*
	 * PopUp
	 */
	
	
	public NuiPicture CreativeUK;                                // Made in Creative UK picture
	
	/*
	 * Cut Scenes
	 */
	
	public QuizQuestCreate.CutSceneSprite[] cutsceneSprite = new QuizQuestCreate.CutSceneSprite[Quests.NUM_CUT_SCENE_SPRITES];
	
	/*
	 * Unlock Popups
	 */
	
	public QuizQuestCreate.timetounlock[] timeToUnlock = new QuizQuestCreate.timetounlock[3];
	
	/*
	 * PowerUps
	 */
	
	public const int NUMPOWERUPS = 3, POWERPILL_USED = 1, FIFTYFIFTY_USED = 2, SECONDCHANCE_USED = 4;
	
	public static int[] powerupUsedListCount = new int[QuizQuestCreate.NUMPOWERUPS];
	
	public static int[] powerupSelectedZeroCount = new int[QuizQuestCreate.NUMPOWERUPS];
	
	/// <summary>
	/// Filled with string keys in Start. Being static, these arrays are shared by every instance
	/// and outlive any one component.
	/// </summary>
	public static string[] powerupNames = new string[QuizQuestCreate.NUMPOWERUPS];
	public static string[] powerupInfo = new string[QuizQuestCreate.NUMPOWERUPS];
	public static QuizQuestCreate.PowerUp[] powerupPic = new QuizQuestCreate.PowerUp[QuizQuestCreate.NUMPOWERUPS];
	
	/// <summary>
	/// POWERUPID values are 0, 1 and 2, matching the indexes of the powerup, powerupPic and bowtie
	/// arrays; sortFacebookAndTwitterRewards casts POWERPILL to int for that reason.
	/// </summary>
	public QuizQuestCreate.POWERUPID powerupID;
	public QuizQuestCreate.POWERUPID purchasePowerupID;
	
	
	/// <summary>
	/// The in-quiz power-up buttons, placed across the top at y 450 and calling
	/// ButtonProcesses.comp.processPowerup; the static powerupPic set holds the info copies that
	/// call processPowerupGameInfo instead.
	/// </summary>
	public QuizQuestCreate.PowerUp[] powerup = new QuizQuestCreate.PowerUp[QuizQuestCreate.NUMPOWERUPS];
	public NuiPicture powerupPicPP, powerupPicPP2;
	public NuiText powerupPicPPText, powerupPicPPText2;
	
	/*
	 * Bow Tie Counter
	 */
	
	public NuiMultiPicture[] bowtiePic = new NuiMultiPicture[QuizQuestCreate.NUMPOWERUPS];
	
	/*
	 * Facebook picture launch guide back bits
	 */
	
		public SuSprite[] facebookPlayerImages;
		/// <summary>
		/// Both friend arrays are allocated in create with NUM_FRIENDS_SPRITES entries and are null
		/// until then, so SetpuzzleMapContainerHiddenRecursive must not run before create.
		/// </summary>
		public NuiPicture[] facebookPlayerImageFrame;
	
	
	
	/// <summary>
	/// Size of the friend picture pool; create makes this many cloned sprites and frames, and
	/// SetpuzzleMapContainerHiddenRecursive resets the same number.
	/// </summary>
	public const int NUM_FRIENDS_SPRITES = 20;
	
	/// <summary>
	/// Working values of processMapTransition; TRANSITION_START resets scale, dir and currentdot
	/// before they are used.
	/// </summary>
	public QuizQuestCreate.MapTransitionVars mapTransitionVars;
	/// <summary>
	/// Starts at TRANSITION_NONE, the enum's first value; setting it to TRANSITION_START makes the
	/// next processMapTransition call begin the progress animation.
	/// </summary>
	public QuizQuestCreate.MAP_TRANSITION mapTransition;
	
	/// <summary>
	/// Read-only access to the singleton; every show and hide method here goes through it, even for
	/// its own fields.
	/// </summary>
	public static QuizQuestCreate comp
	{
		get
		{
			return QuizQuestCreate.m_component;
		}
	}
	
	/// <summary>
	/// Groups a picture, button and label for one item; create fills only the members an item uses
	/// (Clock uses picture and text, map buttons use button and text, Lives uses button and text),
	/// leaving the others null.
	/// </summary>
	public struct infoButton
	{
		public NuiPicture picture;
		
		public NuiButton button;
		
		public NuiText text;
	}

	public struct mapSprite
	{
		public NuiMultiPicture picture;

		public int spriteNum;
		
		public bool active;
		
	}
	
	public struct CutSceneSprite
	{
		public NuiMultiPicture picture;
		
		public float x;
		
		public float y;
		
	}
	
	/// <summary>
	/// line2 only holds text when setQuestionAndAnswers has to wrap an answer; isLocked is set
	/// false for all four buttons in create.
	/// </summary>
	public struct AnswerBody
	{
		public NuiButton button;
		
		public NuiText line1;
		
		public NuiText line2;
		
		public bool isLocked;
		
	}
	
	/// <summary>
	/// create places the three lines at y 60, 25 and -10 inside the question picture;
	/// setQuestionAndAnswers moves them up or down to centre one or two lines.
	/// </summary>
	public struct QuestionBody
	{
		public NuiPicture picture;
		
		public NuiText line1;
		
		public NuiText line2;
		
		public NuiText line3;
		
	}
	 
	public struct timetounlock
	{
		public NuiPicture picture;
		
		public NuiText text1;
		
		public NuiText text2;
		
	}
	
	/// <summary>
	/// The names match the power-up button images in create: index 0 the brain, 1 the magnifying
	/// glass, 2 the bow tie.
	/// </summary>
	public enum POWERUPID
	{
		POWERPILL,
		FIFTYFIFTY,
		SECONDCHANCE
	}
	
	public struct PowerUp
	{		
		public NuiButton button;
		
		public NuiText info;
		
		public bool active;
		
	}
	
	public struct Companion
	{
		public NuiMultiPicture companion;
		
		public NuiPicture textBox;
		
		public NuiFlowingText text;
		
	}
	
	/// <summary>
	/// processMapTransition moves through these in declared order, START, FIRST_DOT, SMALL_DOTS,
	/// LAST_DOT, then back to NONE.
	/// </summary>
	public enum MAP_TRANSITION
	{
		TRANSITION_NONE,
		TRANSITION_START,
		TRANSITION_FIRST_DOT,
		TRANSITION_SMALL_DOTS,
		TRANSITION_LAST_DOT
	}
	
	/// <summary>
	/// dir 0 means the pulsing button is growing and 1 that it is shrinking; time counts down
	/// between dots; currentdot is -1 before the first dot.
	/// </summary>
	public struct MapTransitionVars
	{
		public float scale;
		
		public int dir;
		
		public float time;
		
		public int currentdot;
		
	}
	
	public struct CutSceneSpeech
	{
		public NuiMultiPicture textBox;
		
		public NuiFlowingText text;
		
	}
	
	/// <summary>
	/// Runs before Start and before any create call, so other components can reach this one through
	/// comp from their Start.
	/// </summary>
	private void Awake()
	{
		QuizQuestCreate.m_component = this;
	}
	
	/// <summary>
	/// Fills the shared power-up name and info arrays with keys, indexed by POWERUPID.
	/// </summary>
	private void Start()
	{
		QuizQuestCreate.powerupNames[0] = "powerpillMess";
		QuizQuestCreate.powerupNames[1] = "fiftyfiftyMess";
		QuizQuestCreate.powerupNames[2] = "secondchanceMess";
		QuizQuestCreate.powerupInfo[0] = "powerpillinfoMess";
		QuizQuestCreate.powerupInfo[1] = "fiftyfiftyinfoMess";
		QuizQuestCreate.powerupInfo[2] = "secondchanceinfoMess";
	}
	
	private void Update()
	{
	}
	
	/// <summary>
	/// Creates every widget and hooks up its handlers. It needs Example.comp, PopupQQ.comp,
	/// SpriteExample.instance and Tutorials.comp to exist; ButtonProcesses.comp and the other
	/// handler targets are read only when a handler fires.
	/// </summary>
	public void create(NuiRoot root)
	{
		 // Doubles as a depth value: it is 5 when the popup title is created, 4 for later popup
		 // widgets and 5 again for the quest progress text.
		 int i = 5;
		
		 
		UnityEngine.Vector2 vector2;
		float textScale = 0.5f;
		
		// Brown label colour used for HUD counters and cut-scene buttons; all four channels are
		// set before use, which C# requires for a struct local read as a whole.
		UnityEngine.Color colour;
		colour.r = 0.46666667f;
		colour.g = 0.20392157f;
		colour.b = 0.16862746f;
		colour.a = 1;
		
		// The popup text colour is set here on PopupQQ.comp and copied into textColour below, so
		// most labels in this method share it.
		PopupQQ.comp.textCol.r = 0.43137255f;
		PopupQQ.comp.textCol.g = 0.2627451f;
		PopupQQ.comp.textCol.b = 0.09411765f;
		PopupQQ.comp.textCol.a = 1;
		
		
		UnityEngine.Color textColour = PopupQQ.comp.textCol;
		
		
		// These arrays must exist before SetpuzzleMapContainerHiddenRecursive runs at the end of
		// this method, since it walks both.
		facebookPlayerImages = new SuSprite[QuizQuestCreate.NUM_FRIENDS_SPRITES];
		facebookPlayerImageFrame = new NuiPicture[QuizQuestCreate.NUM_FRIENDS_SPRITES];
		
		string[] menubackname = new string[] {
			"BackgroundTitle_An.png",
			"Background_An.png",
		};
		
		// Two backgrounds, title and normal, held in one multi-picture so the shown image can be
		// switched without new objects.
		solidBackground = NuiMultiPicture.Create("background", Example.comp.backgroundSolidRenderer, new UnityEngine.Vector2(0f, 0f), menubackname, 90f);	// solid background
		solidBackground.parent = root;
		
		UnityEngine.Color fadecolour;
		fadecolour.r = 0.55f;
		fadecolour.g = 0.27f;
		fadecolour.b = 0.07f;
		fadecolour.a = 0.75f;
		// A 1200 by 1200 tinted overlay at 75% alpha, created hidden.
		fadebackground = NuiPicture.Create("mainmenubackground", Example.comp.fadeBlendRenderer, new UnityEngine.Vector2(0f, 0f), null, 50f);	// fade background
		fadebackground.parent = root;
		fadebackground.size = new UnityEngine.Vector2(1200f, 1200f);
		fadebackground.colour = fadecolour;
		fadebackground.hidden = true;
		
		mainMenuButton = NuiButton.Create("mainmenubutton", Example.comp.mainBlend02Renderer, new UnityEngine.Vector2(0f, -100f), "Button_Menu_An.png", "Button_Menu_Ap.png", 90f);
		mainMenuButton.parent = root;
		// The Play button hands control to ButtonProcesses.comp.StartMenuPlayButtonProcess; its
		// label below is a child, so hiding the button with hiddenRecursive hides the label too.
		mainMenuButton.onTouchEnded += delegate(NuiButton a, CustomTouch b)
		{
			ButtonProcesses.comp.StartMenuPlayButtonProcess();
		};
		
		mainMenuLabel = NuiText.Create("mainmenulabel", Example.comp.fontRenderer, new UnityEngine.Vector2(0f, 40f), Supersonic.TextHandler.GetString("playMess"), 0.75f, textColour, 90f);
		mainMenuLabel.parent = mainMenuButton;
		
		// Resets map scrolling so a new map starts at the top with no leftover drag speed.
		Example.comp.mapScrollY = 0f;
		Example.comp.mapScrollYSpeed = 0f;
		
		puzzleMapContainer = NuiContainer.Create("mapContainer", new UnityEngine.Vector2(0f, 0f));
		puzzleMapContainer.parent = root;
		
		 
		// The touch area is sized to the camera view in world units: for an orthographic size of
		// 480 and aspect 0.6667 the half width is 320, giving an area of 640 by 960.
		float orthographicsize = Example.comp.referenceCamera.orthographicSize;
		 
		float halfscreenwidth = orthographicsize * Example.comp.referenceCamera.aspect;
		 
		float screenwidth = halfscreenwidth * 2;
		 
		float screenheight = orthographicsize * 2;
		mapSelectionTouch = NuiTouchArea.Create("gridtouch", Example.comp.mainBlendRenderer, new UnityEngine.Vector2(0f, 0f), new UnityEngine.Vector2(screenwidth, screenheight));

 		mapSelectionTouch.parent = root;
		
		// Converts the touch to world units by scaling touch.position by the half extents: with
		// half extents (320, 480), a touch.position of (0.5, -1) becomes (160, -480). Y is divided
		// by orthosizescalefactor when it is above 1.
		mapSelectionTouch.onTouchBegan += delegate(NuiTouchArea area, CustomTouch touch)
		{
			 float halfheight = Example.comp.referenceCamera.orthographicSize;
			 float halfwidth = halfheight * Example.comp.referenceCamera.aspect;
			 UnityEngine.Vector2 halfextents = new UnityEngine.Vector2(halfwidth, halfheight);
			 UnityEngine.Vector2 position = UnityEngine.Vector2.Scale(touch.position, halfextents);
			if (Example.comp.orthosizescalefactor > 1){
				position.y /= Example.comp.orthosizescalefactor;
			}
			QuizQuestCreate.touchpos = position;
			
			touchingscreen = true;
		};
		
		// Does the same conversion as the began handler so the y values here are comparable to the
		// stored touchpos.
		mapSelectionTouch.onTouchMoved += delegate(NuiTouchArea area, CustomTouch touch)
		{
			 float halfheight = Example.comp.referenceCamera.orthographicSize;
			 float halfwidth = halfheight * Example.comp.referenceCamera.aspect;
			 UnityEngine.Vector2 halfextents = new UnityEngine.Vector2(halfwidth, halfheight);
			 UnityEngine.Vector2 position = UnityEngine.Vector2.Scale(touch.position, halfextents);
			if (Example.comp.orthosizescalefactor > 1){
				position.y /= Example.comp.orthosizescalefactor;
			}
			
			if (Quests.comp.cutSceneStatus.active == false){							// stop touch movement when the cutscene is enabled
				// Scroll speed is the y change since the last touch event, e.g. 120 to 135 gives
				// 15. While a cut scene runs the speed is left alone so the map does not move.
				Example.comp.mapScrollYSpeed = position.y - QuizQuestCreate.touchpos.y;
			}
			
			// Stored even during a cut scene, so the first move after it ends measures from the
			// current finger position instead of jumping.
			QuizQuestCreate.touchpos.y = position.y;
			
			touchingscreen = true;
		};
		
		// Holding a finger still stops the scroll at once rather than letting the last speed carry
		// on.
		mapSelectionTouch.onTouchNotMoved += delegate(NuiTouchArea area, CustomTouch touch)
		{
			Example.comp.mapScrollYSpeed = 0f;
			
			touchingscreen = true;
		};
		
		// Marks a completed tap; whatever reads tapscreen decides what the tap does.
		mapSelectionTouch.onTouchEnded += delegate(NuiTouchArea area, CustomTouch touch)
		{
			touchingscreen = false;
			tapscreen = true;
		};
		// Map touches stay off until SetpuzzleMapContainerHiddenRecursive(false) shows the map and
		// unlocks this area.
		mapSelectionTouch.locked = true;
		
		string[] mapsolidpics = new string[] {
			"MapColour_01",
			"MapColour_02",
			"MapColour_03",
			"MapBackground_A",
			"MapBackground_A",
			"MapBackground_B",
			"London",
			"Milan",
			"Rome",
			"MapBackground_B",
			"Cairo",
			"Luxor",
			"Rusumo",
			"MapIcon_FranceGite",
			"MapIcon_FranceHouse",
			"MapIcon_FranceSunflowers",
			"MapIcon_ItalyHouse",
			"MapIcon_ItalyVillage",
			"MapIcon_ItalyFountain",
			"MapIcon_OastHouse",
			"MapIcon_Lighthouse",
			"MapIcon_Castle",
			"MapIcon_Chateau",
			"MapIcon_Horse",
			"MapIcon_EgyptOasis",
			"MapIcon_EgyptRuin",
			"MapIcon_EgyptSand",
			"MapIcon_EgyptTent",
			"MapIcon_Island",
			"MapIcon_Island",
			"MapIcon_AfricaBushes",
			"MapIcon_AfricaHut",
			"MapIcon_AfricaZebra",
			"MapIcon_AfricaVillage",
			"MapIcon_EgyptPillar",
			"MapIcon_ItalyPillar"
		};
		
		string[] mapblendpics = new string[] {
			"MapIcon_BeechTree",
			"MapIcon_OakTree",
			"MapIcon_OastHouse",
			"MapIcon_Horse",
			"MapIcon_Lighthouse",
			"MapIcon_Castle",
			"MapIcon_Ship",
			"MapIcon_Chateau",
			"MapIcon_WhiteCliffs",
			"Paris",
			"Bari",
			"Athens",
			"MapIcon_CypressTree",
			"MapSideLake",
			"MapSideLake",
			"MapSideMountain",
			"MapIcon_GreeceChurch",
			"MapIcon_OliveTree",
			"MapIcon_PalmTree",
			"MapIcon_GreeceBoatA",
			"MapIcon_GreeceBoatB",
			"MapIcon_EgyptBoat",
			"MapIcon_AcaciaTree",
			"MapIcon_SourceX"
		};
		
		// Every pooled map sprite is parented to puzzleMapContainer, so scrolling or hiding the
		// container moves or hides all of them together.
		for (int i2 = 0; i2 < QuizQuestCreate.NUM_MAP_SOLID_SPRITES; i2++)
		{
			mapBackgroundSolidSprites[i2].picture = NuiMultiPicture.Create("picture", Example.comp.mapSolidRenderer, new UnityEngine.Vector2(0f, 0f), mapsolidpics, 100f);
			mapBackgroundSolidSprites[i2].picture.parent = puzzleMapContainer;
		}
		
		for (int i2 = 0; i2 < QuizQuestCreate.NUM_MAP_BLEND_SPRITES; i2++)
		{
			mapBackgroundBlendSprites[i2].picture = NuiMultiPicture.Create("picture", Example.comp.mapBlendRenderer, new UnityEngine.Vector2(0f, 0f), mapblendpics, 98f);
			mapBackgroundBlendSprites[i2].picture.parent = puzzleMapContainer;
		}
		
		for (int i2 = 0; i2 < QuizQuestCreate.NUM_MAP_ANIM_SPRITES; i2++)
		{
			mapBackgroundAnimSprites[i2].picture = NuiMultiPicture.Create("picture", Example.comp.mapBlendRenderer, new UnityEngine.Vector2(0f, 0f), mapblendpics, 97f);
			mapBackgroundAnimSprites[i2].spriteNum = 0;
			mapBackgroundAnimSprites[i2].active = false;
			mapBackgroundAnimSprites[i2].picture.parent = puzzleMapContainer;
		}
		
		// Dots are created at the origin; their positions come from elsewhere, and
		// processMapTransition reads dot coordinates from QuizQuestLeveldata.
		for (int i3 = 0; i3 < QuizQuestCreate.NUM_MAP_PROGRESSION_DOTS; i3++)
		{
			mapDotSprites[i3].picture = NuiPicture.Create("picture", Example.comp.mapBlendRenderer, new UnityEngine.Vector2(0f, 0f), "MapPuzzleDot_01", 90f);
			mapDotSprites[i3].picture.parent = puzzleMapContainer;
		}
		
		
		
		vector2.x = 0f;
		vector2.y = 0f;
		// The chapter-end and paywall buttons share one position and are created at depth 89, in
		// front of the ordinary level buttons at 90 if lower depth is drawn on top.
		buttonChapterEnd = NuiButton.Create("selectbutton", Example.comp.mapBlendRenderer, vector2, "MapPuzzleIcon_02", "MapPuzzleIcon_02", "MapPuzzleIcon_02", 89f);
		buttonPaywall = NuiButton.Create("selectbutton", Example.comp.mapBlendRenderer, vector2, "MapPuzzleIcon_03", "MapPuzzleIcon_03", "MapPuzzleIcon_03", 89f);
		buttonChapterEnd.parent = puzzleMapContainer;
		buttonPaywall.parent = puzzleMapContainer;
		buttonChapterEnd.downColour = UnityEngine.Color.gray;
		buttonPaywall.downColour = UnityEngine.Color.gray;
		// Locked buttons are drawn white at half alpha, and pressed ones grey; the same lockColour
		// is given to every map button below.
		UnityEngine.Color lockColour = UnityEngine.Color.white;
		lockColour.a = 0.5f;
		buttonChapterEnd.lockedColour = lockColour;
		buttonPaywall.lockedColour = lockColour;
		
		// Creates the 15 level buttons, each with a number label at y 22 that starts as "1".
		for (int i4 = 0; i4 < QuizQuestCreate.NUM_MAP_BUTTONS; i4++)
		{
			mapButtons[i4].button = NuiButton.Create("selectbutton", Example.comp.mapBlendRenderer, vector2, "MapPuzzleIcon_01", "MapPuzzleIcon_01", "MapPuzzleIcon_01", 90f);
			
			// A fresh local per pass gives each handler its own index, 0 to 14, for
			// MapSelectionButtonProcess.
			int curButton = i4;
			mapButtons[i4].button.onTouchEnded += delegate(NuiButton a, CustomTouch b)
			{
				ButtonProcesses.comp.MapSelectionButtonProcess(curButton);	
			};
			mapButtons[i4].button.parent = puzzleMapContainer;
			
			mapButtons[i4].text = NuiText.Create("line1", Example.comp.mapFontRenderer, new UnityEngine.Vector2(0f, 22f), "1", textScale, textColour, 88f);
			mapButtons[i4].text.parent = mapButtons[i4].button;
			
			mapButtons[i4].button.downColour = UnityEngine.Color.gray;
			mapButtons[i4].button.lockedColour = lockColour;
		}
		
		// A black gradient scaled 20 times wide and turned 180 degrees, kept inside the map
		// container so it scrolls with the map.
		fadeToBlackMapHide = NuiPicture.Create("picture", Example.comp.mapFadeBlendRenderer, new UnityEngine.Vector2(0f, 0f), "Gradient_A.png", 87f);
		fadeToBlackMapHide.parent = puzzleMapContainer;
		
		vector2.x = 20f;
		vector2.y = 1f;
		fadeToBlackMapHide.scale = vector2;
		fadeToBlackMapHide.localRotation = 180f;
		fadeToBlackMapHide.colour = UnityEngine.Color.black;
		
		string[] characterpics = new string[] {
            "Character_Quizington_Full.png",
            "Character_Butler_Full.png",
            "Character_Lady_Full.png",
            "Character_Robot_Full.png",
            "Character_Ground_Street.png",
            "Character_Ground_Beach.png",
            "Character_Sign_Paris100.png",
            "Character_Backdrop_City.png",
            "Character_GroundDetail_Grass.png",
			"Character_Ground_Cobbles.png",
			"Character_Backdrop_London.png",
			"Character_Backdrop_Paris.png",
			"Character_Backdrop_City_B.png",
			"Character_Sign_Milan15.png",
			"Character_Backdrop_Milan.png",
			"Character_Backdrop_Rome.png",
			"Character_Backdrop_City_C.png",
			"Character_Backdrop_Bari.png",
			"Character_Backdrop_Athens.png",
			"Character_Backdrop_City_D.png",
			"Character_Backdrop_Cairo.png",
			"Character_Backdrop_Luxor.png",
			"Character_Quizington_Arm.png",
			"Character_Lady_Arm.png",
			"Character_Robot_Arm.png",
			"Character_Backdrop_VictoriaMountains.png",
			"Character_Backdrop_Victoria.png",
			"Character_Backdrop_RusumoFalls.png",
			"Character_Backdrop_Rusumo.png",
			"Character_Ground_Lake.png",
			"Character_Ground_DirtTrack.png"
		};
		
		string[] shipscenepics = new string[] {
			"Character_Backdrop_ShipsRail.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_GiftShop.png",
			"Character_Backdrop_ShipsRail.png",
			"Character_Ground_ShipsDeck.png"
		};
		
		
		// The first two cut-scene sprites use the ship images on a second character renderer at
		// depth 6; the rest use the character list at depth 5. All start hidden.
		for (int i2 = 0; i2 < Quests.NUM_CUT_SCENE_SPRITES; i2++)
		{
			if (i2 < 2)
			{
				cutsceneSprite[i2].picture = NuiMultiPicture.Create("picture", Example.comp.character2BlendRenderer, new UnityEngine.Vector2(0f, 0f), shipscenepics, 6f);
			}
			else
			{
				cutsceneSprite[i2].picture = NuiMultiPicture.Create("picture", Example.comp.characterBlendRenderer, new UnityEngine.Vector2(0f, 0f), characterpics, 5f);
			}
			
			cutsceneSprite[i2].picture.parent = root;
			cutsceneSprite[i2].picture.hiddenRecursive = true;
		}
		
		
		
		string[] textboxname = new string[] {
			"Character_SpeechBubble_Main.png",
			"Character_SpeechBubble_Main.png",
		};
		
		// The speech bubble's text is a child of its box, so hiding the box with hiddenRecursive
		// hides the text too.
		cutSceneSpeech1.textBox  = NuiMultiPicture.Create("cutscenespeech", Example.comp.characterBlendRenderer, new UnityEngine.Vector2(0f, 0f), textboxname, 4f);
		cutSceneSpeech1.textBox.parent = root;
		
		cutSceneSpeech1.text = NuiFlowingText.Create("text", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 35f), 400f, "Hello", 0.4f, textColour, 4f);
		cutSceneSpeech1.text.parent = cutSceneSpeech1.textBox;
		cutSceneSpeech1.textBox.hiddenRecursive = true;
		
		// Two cut-scene buttons at x -150 and 150, y -350, labelled "Ok" and "Cancel".
		cutSceneBox1.button = NuiButton.Create("picture", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(-150f, -350f), "Button_Menu_Small.png", "Button_Menu_Small_Pr.png", 4f);
		cutSceneBox1.button.parent = root;
		
		cutSceneBox2.button = NuiButton.Create("picture", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(150f, -350f), "Button_Menu_Small.png", "Button_Menu_Small_Pr.png", 4f);
		cutSceneBox2.button.parent = root;
		
		cutSceneBox1.text = NuiText.Create("text", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 35f), "Ok", 0.7f, colour, 4f);
		cutSceneBox1.text.parent = cutSceneBox1.button;
		
		cutSceneBox2.text = NuiText.Create("text", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 35f), "Cancel", 0.7f, colour, 4f);
		cutSceneBox2.text.parent = cutSceneBox2.button;
		
		// "Ok" ends the cut scene, clears overrideTap and queues the power-up store popup;
		// "Cancel" below only plays a sound and clears overrideTap.
		cutSceneBox1.button.onTouchEnded += delegate(NuiButton a, CustomTouch b)
		{
			Sfx.instance.Play("select");
			Quests.comp.endCutScene();
			overrideTap = false;
			PopupQQ.comp.QueueAPopup(PopupQQ.popupid.STORE_POWERUPS);
		};

		cutSceneBox2.button.onTouchEnded += delegate(NuiButton a, CustomTouch b)
		{
			Sfx.instance.Play("xbutton");
			overrideTap = false;
		};
		
		
		
		cutSceneBox1.button.hiddenRecursive = true;
		cutSceneBox2.button.hiddenRecursive = true;
		
		// A second copy of the normal background, doubled in size and hidden, laid over the scene
		// during cut scenes.
		cutSceneFadeBackground = NuiPicture.Create("cutscenebackground", Example.comp.cutSceneBackgroundFadeBlendRenderer, new UnityEngine.Vector2(0f, 0f), "Background_An.png", 50f);	// fade background
		cutSceneFadeBackground.parent = root;
		cutSceneFadeBackground.scale = new UnityEngine.Vector2(2f, 2f);
		cutSceneFadeBackground.hidden = true;
		// Colour is a struct, so its alpha is changed on a copy and the copy is written back;
		// setting .a on the property directly would not change the picture.
		fadecolour = cutSceneFadeBackground.colour;
		fadecolour.a = 0.8f;
		cutSceneFadeBackground.colour = fadecolour;
		
		
		
		// Top-right corner of a 640 by 960 layout: 320 - 19 = 301 across and 480 - 15 = 465 up.
		float px = 320f - 19f;
		float py = 480f - 15f;
		
		// The pause button queues the in-game pause popup; upTouchOffset of -10 changes its touch
		// area on release.
		pauseButton = NuiButton.Create("pauseButton", Example.comp.mainBlend02Renderer, new UnityEngine.Vector2(px, py), "Button_Options.png", "Button_Options_Pr.png", 10f);
		pauseButton.parent = root;
		pauseButton.upTouchOffset = new Nui.TouchOffset(-10f);
		pauseButton.onTouchEnded += delegate(NuiButton a, CustomTouch b)
		{
			Sfx.instance.Play("select");
			PopupQQ.comp.QueueAPopup(PopupQQ.popupid.MAIN_GAME_PAUSE);
		};
		pauseButton.hiddenRecursive = true;
		
		//Google
		
		googleSignIn = NuiButton.Create("googlesignin", Example.comp.mainBlendRenderer, new UnityEngine.Vector2(297f, py - 90), "Icon_Android_A.png", "Icon_Android_A.png", "Icon_Android_A.png", 10f);
		googleSignIn.parent = root;
		googleSignIn.scale = new UnityEngine.Vector2(0.65f, 0.65f);
		// Both Google buttons ignore taps while a popup is showing; signing in goes through
		// PlayGameServices.authenticate.
		googleSignIn.onTouchEnded += delegate(NuiButton a, CustomTouch b)
		{
			if (PopupQQ.comp.doingPopup == false){
				PlayGameServices.authenticate();
			}					
		};
		
		googleAchievements = NuiButton.Create("googleachievements", Example.comp.mainBlendRenderer, new UnityEngine.Vector2(285f, py - 90), "Icon_AndroidController_An.png", "Icon_AndroidController_An.png", "Icon_AndroidController_An.png", 10f);
		googleAchievements.parent = root;
		googleAchievements.colour = UnityEngine.Color.red;
		googleAchievements.onTouchEnded += delegate(NuiButton a, CustomTouch b)
		{
			if (PopupQQ.comp.doingPopup == false){
				PlayGameServices.showAchievements();
			}
		};
		
		// Holds the question, answer buttons, green highlights, tick or cross and companion, so
		// setQuizObjectsHidden can hide them as one group.
		quizContainer = NuiContainer.Create("answerbuttonContainer", new UnityEngine.Vector2(0f, 0f));
		quizContainer.parent = root;
		
		// The clock sits at (-240, 455) with its text child at y 35; setClockStartScale resets its
		// scale.
		Clock.picture = NuiPicture.Create("picture", Example.comp.mainBlend02Renderer, new UnityEngine.Vector2(-240f, py- 10f), "Button_Time.png", 10f);
		Clock.text = NuiText.Create("text", Example.comp.fontRenderer, new UnityEngine.Vector2(0f, 35f), "00", 0.7f, colour, 10f);		
		Clock.picture.parent = root;
		Clock.text.parent = Clock.picture;
		
		questionNum.picture = NuiPicture.Create("picture", Example.comp.mainBlend02Renderer, new UnityEngine.Vector2(-90f, py- 10f), "Button_Progress.png", 10f);
		questionNum.text = NuiText.Create("text", Example.comp.fontRenderer, new UnityEngine.Vector2(0f, 35f), "1/5", 0.7f, colour, 10f);		
		questionNum.picture.parent = root;
		questionNum.text.parent = questionNum.picture;
		
		// Lives uses the same spot as Clock; setMapSelectObjectsHidden and setQuizObjectsHidden
		// show only one of the two. Tapping it queues the lives store popup.
		Lives.button = NuiButton.Create("picture", Example.comp.mainBlend02Renderer, new UnityEngine.Vector2(-240f, py-10f), "Button_Progress.png", "Button_Progress_Pr.png", "Button_Progress.png", 10f);
		Lives.button.onTouchEnded += delegate(NuiButton a, CustomTouch b)
		{
			Sfx.instance.Play("select");
				PopupQQ.comp.QueueAPopup(PopupQQ.popupid.STORE_LIVES);
		};
		
		// Left-anchored so the count grows rightward from x 15, beside the heart at x -30.
		Lives.text = NuiText.Create("text", Example.comp.fontRenderer, new UnityEngine.Vector2(15f, 30f), "00", 0.59999996f, colour, 10f);		
		Lives.text.horizontalAnchor = Nui.HorizontalAnchor.Left;
		
		Lives.button.parent = root;
		Lives.text.parent = Lives.button;
		
		livesIcon = NuiPicture.Create("livesicon", Example.comp.mainBlend02Renderer, new UnityEngine.Vector2(-30f, 0f), "Icon_Heart.png", 10f);
		livesIconX = NuiText.Create("text", Example.comp.fontRenderer, new UnityEngine.Vector2(0f, 26f), "x", 0.5f, colour, 10f);		
		livesTimeToNextToken = NuiText.Create("text", Example.comp.fontRenderer, new UnityEngine.Vector2(0f, 0f), "(0:00:00)", 0.375f, colour, 10f);
		livesIcon.parent = Lives.button;
		livesIconX.parent = Lives.button;
		livesTimeToNextToken.parent = Lives.button;
		
		
		// The HUD starts hidden until a map or quiz view is shown.
		Clock.picture.hiddenRecursive = true;
		questionNum.picture.hiddenRecursive = true;
		Lives.button.hiddenRecursive = true;
		
		
		Question.picture = NuiPicture.Create("picture", Example.comp.mainBlend02Renderer, new UnityEngine.Vector2(0f, 250f), "Button_Question.png", 91f);
		Question.picture.parent = quizContainer;
		
		Question.line1 = NuiText.Create("line1", Example.comp.fontRenderer, new UnityEngine.Vector2(0f, 60f), "This is line 1", textScale, UnityEngine.Color.white, 90f);		
		Question.line2 = NuiText.Create("line2", Example.comp.fontRenderer, new UnityEngine.Vector2(0f, 25f), "This is line 2", textScale, UnityEngine.Color.white, 90f);		
		Question.line3 = NuiText.Create("line3", Example.comp.fontRenderer, new UnityEngine.Vector2(0f, -10f), "This is line 3", textScale, UnityEngine.Color.white, 90f);		
		Question.line1.parent = Question.picture;
		Question.line2.parent = Question.picture;
		Question.line3.parent = Question.picture;
		
		// Top answer button y; buttons step down 130 each, giving 100, -30, -160 and -290.
		int header = 100; //actually y pos
		float fontsize = 0.75f;
		
		string[] answerbuttons = new string[] {
			"Button_Answer_A.png",
			"Button_Answer_A_Pr.png",
			"Button_Answer_A_Fd.png",
			"Button_Answer_B.png",
			"Button_Answer_B_Pr.png",
			"Button_Answer_B_Fd.png",
			"Button_Answer_C.png",
			"Button_Answer_C_Pr.png",
			"Button_Answer_C_Fd.png",
			"Button_Answer_D.png",
			"Button_Answer_D_Pr.png",
			"Button_Answer_D_Fd.png"
		};
		
		string[] greenbuttons = new string[] {
			"Button_Answer_A_Gr.png",
			"Button_Answer_B_Gr.png",
			"Button_Answer_C_Gr.png",
			"Button_Answer_D_Gr.png"
		};
			
		// num2 picks three images per button, so button 2 uses entries 6, 7 and 8, the C set.
		for (int i5 = 0; i5 < 4; i5++)
		{
			int num2 = i5 * 3;
			
			Answer[i5].button = NuiButton.Create("answerbutton", Example.comp.mainBlend02Renderer, new UnityEngine.Vector2(0f, header - i5 * 130), answerbuttons[0 + num2], answerbuttons[1 + num2], answerbuttons[2 + num2], 92f);
			Answer[i5].button.parent = quizContainer;
			
			AnswerGreen[i5] = NuiPicture.Create("answergreenbutton", Example.comp.mainBlend02Renderer, new UnityEngine.Vector2(0f, header - i5 * 130), greenbuttons[i5], 91f);
			AnswerGreen[i5].parent = quizContainer;
			
			Answer[i5].line1 = NuiText.Create("line1", Example.comp.fontRenderer, new UnityEngine.Vector2(0f, 35f), Supersonic.TextHandler.GetString("answerMess"), fontsize, UnityEngine.Color.white, 90f);
			Answer[i5].line1.parent = Answer[i5].button;
			
			Answer[i5].line2 = NuiText.Create("line2", Example.comp.fontRenderer, new UnityEngine.Vector2(0f, 35f), Supersonic.TextHandler.GetString("answerMess"), fontsize, UnityEngine.Color.white, 90f);
			Answer[i5].line2.parent = Answer[i5].button;
			
			Answer[i5].isLocked = false;
			
			
			// Copied per pass so each answer handler reports its own button position, 0 to 3.
			int curAnswer = i5;
			Answer[i5].button.onTouchEnded += delegate(NuiButton a, CustomTouch b)
			{
				ButtonProcesses.comp.answerChosen(curAnswer);
			};
			
		}
		
		string[] tickcrosspicname = new string[] {
			"Answer_Tick.png",
			"Answer_X.png",
		};
		
		// A tick and a cross in one multi-picture at x 290, so one object can show either mark.
		correctIncorrect = NuiMultiPicture.Create("correctincorrect", Example.comp.mainBlend02Renderer, new UnityEngine.Vector2(290f, 0f), tickcrosspicname, 90f);
		correctIncorrect.parent = quizContainer;

		
		//Popup Things
		
		PopupQQ.comp.popupContainer = NuiContainer.Create("popupContainer", new UnityEngine.Vector2(0f, 0f));
		// All popup widgets hang under this container; the last line of create hides it after
		// every child has been added.
		PopupQQ.comp.popupContainer.parent = root;
		
		PopupQQ.comp.popupbackground = NuiPicture.Create("popupbackground", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(0f, 0f), "PopupBox.png", 10f);
		PopupQQ.comp.popupbackground.parent = PopupQQ.comp.popupContainer;
		
		CreativeUK = NuiPicture.Create("CreativeUK", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(0f, -80f), "Logo_MadeInCreativeUk_An.png", 5f);
		CreativeUK.parent = PopupQQ.comp.popupContainer;
		
		// i is still 5 here, so the title is created at depth 5; the lines after it use 4.
		PopupQQ.comp.popupTitle = NuiText.Create("popupTitle", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 360f), Supersonic.TextHandler.GetString("pauseMess"), 0.75f, UnityEngine.Color.white, i);
		PopupQQ.comp.popupTitle.parent = PopupQQ.comp.popupContainer;
		
		i = 4; fontsize = 0.5f;
		// Eight flowing text lines, 615 wide, at y 260, 80, 40, 0, -60, -100, -140 and -180, each
		// starting empty.
		PopupQQ.comp.popuptext1 = NuiFlowingText.Create("popuptext1", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 260f), 615f, string.Empty, fontsize, textColour, i);
		PopupQQ.comp.popuptext1.parent = PopupQQ.comp.popupContainer;
		
		PopupQQ.comp.popuptext2 = NuiFlowingText.Create("popuptext2", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 80f), 615f, string.Empty, fontsize, textColour, i);
		PopupQQ.comp.popuptext2.parent = PopupQQ.comp.popupContainer;
		
		PopupQQ.comp.popuptext3 = NuiFlowingText.Create("popuptext3", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 40f), 615f, string.Empty, fontsize, textColour, i);
		PopupQQ.comp.popuptext3.parent = PopupQQ.comp.popupContainer;
		
		PopupQQ.comp.popuptext4 = NuiFlowingText.Create("popuptext4", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 0f), 615f, string.Empty, fontsize, textColour, i);
		PopupQQ.comp.popuptext4.parent = PopupQQ.comp.popupContainer;
		
		PopupQQ.comp.popuptext5 = NuiFlowingText.Create("popuptext5", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, -60f), 615f, string.Empty, fontsize, textColour, i);
		PopupQQ.comp.popuptext5.parent = PopupQQ.comp.popupContainer;
		
		PopupQQ.comp.popuptext6 = NuiFlowingText.Create("popuptext6", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, -100f), 615f, string.Empty, fontsize, textColour, i);
		PopupQQ.comp.popuptext6.parent = PopupQQ.comp.popupContainer;
		
		PopupQQ.comp.popuptext7 = NuiFlowingText.Create("popuptext7", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, -140f), 615f, string.Empty, fontsize, textColour, i);
		PopupQQ.comp.popuptext7.parent = PopupQQ.comp.popupContainer;
		
		PopupQQ.comp.popuptext8 = NuiFlowingText.Create("popuptext8", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, -180f), 615f, string.Empty, fontsize, textColour, i);
		PopupQQ.comp.popuptext8.parent = PopupQQ.comp.popupContainer;
		
		PopupQQ.comp.popuptext1.lineSpacingScale = 0.8f;
		PopupQQ.comp.popuptext2.lineSpacingScale = 0.8f;
		PopupQQ.comp.popuptext3.lineSpacingScale = 0.8f;
		PopupQQ.comp.popuptext4.lineSpacingScale = 0.8f;
		PopupQQ.comp.popuptext5.lineSpacingScale = 0.8f;
		PopupQQ.comp.popuptext6.lineSpacingScale = 0.8f;
		PopupQQ.comp.popuptext7.lineSpacingScale = 0.8f;
		PopupQQ.comp.popuptext8.lineSpacingScale = 0.8f;
		// The X and back buttons sit at (295, 350) and (-295, 350) and only forward to
		// ButtonProcesses.comp.
		PopupQQ.comp.xButton = NuiButton.Create("popupxbutton", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(295, 350f), "Button_X.png", "Button_X_Pr.png", 4f);
		PopupQQ.comp.xButton.parent = PopupQQ.comp.popupContainer;
		PopupQQ.comp.xButton.onTouchEnded += delegate(NuiButton a, CustomTouch b)
		{
			ButtonProcesses.comp.processXButtonPress();
		};
		
		PopupQQ.comp.backButton = NuiButton.Create("popupbackbutton", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(-295, 350f), "Button_Back.png", "Button_Back_Pr.png", 4f);
		PopupQQ.comp.backButton.parent = PopupQQ.comp.popupContainer;
		PopupQQ.comp.backButton.onTouchEnded += delegate(NuiButton a, CustomTouch b)
		{
			ButtonProcesses.comp.processBackButtonPress();
		};
		
		header = 150;
		
		// header is 150 here, so the start button is at y 150; the five popup buttons below use it
		// as their top row too.
		PopupQQ.startButton = NuiButton.Create("startbutton", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(0f, (float)header), "Button_MenuGreen.png", "Button_MenuGreen_Pr.png", "Button_MenuGreen_Pr.png", 4f);
		PopupQQ.startButton.parent = PopupQQ.comp.popupContainer;
		PopupQQ.startButton.onTouchEnded += delegate(NuiButton a, CustomTouch b)
		{
			ButtonProcesses.comp.processStartButton();
		};
		
		textScale = 0.75f;
		PopupQQ.startLabel = NuiText.Create("startlabel", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 40f), string.Empty, textScale, UnityEngine.Color.white, 3f);
		PopupQQ.startLabel.parent = PopupQQ.startButton;
		
		textScale = 0.425f;
		PopupQQ.startLabel2 = NuiText.Create("startlabel2", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 0f), string.Empty, textScale, textColour, 3f);
		PopupQQ.startLabel2.parent = PopupQQ.startButton;
		
		string[] questionbuttonpics = new string[] {
			"QuestionButton_Y.png",
			"QuestionButton_G.png",
			"QuestionButton_R.png",
		};
		
		string[] tickcrosspics = new string[] {
			"Answer_Tick.png",
			"Answer_X.png",
		};
		
		// Twelve question markers, each holding three coloured images, with a tick or cross child.
		for (int i6 = 0; i6 < 12; i6++)
		{
			PopupQQ.questionButton[i6] = NuiMultiPicture.Create("questionButton" + i6, Example.comp.popupBlendRenderer, new UnityEngine.Vector2(0f, 0f), questionbuttonpics, 4f);
			PopupQQ.questionTickCross[i6] = NuiMultiPicture.Create("questiontickcross" + i6, Example.comp.popupBlendRenderer, new UnityEngine.Vector2(0f, 0f), tickcrosspics, 4f);
			PopupQQ.questionButton[i6].parent = PopupQQ.comp.popupContainer;
			PopupQQ.questionTickCross[i6].parent = PopupQQ.questionButton[i6];
			
		}
		
		fontsize = 0.85f;
		
		// The timer icon groups its two labels and a tilted background; all three are parented to
		// it, so it is added to the popup container last.
		PopupQQ.comp.timerIcon = NuiPicture.Create("timerIcon", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(0f, 18f), "Icon_Time.png", 4f);
		PopupQQ.comp.timerIconLabel = NuiText.Create("timericonlabel", Example.comp.popupFontDigitsRenderer, new UnityEngine.Vector2(0f, 60f), string.Empty, fontsize, textColour, 3f);
		PopupQQ.comp.timerIconLabel2Bkgd = NuiPicture.Create("timerIconLabelBkgd", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(4f, -62f), "Button_Menu.png", 4f);
		vector2.x = 0.3f;
		vector2.y = 0.4f;
		PopupQQ.comp.timerIconLabel2Bkgd.scale = vector2;
		PopupQQ.comp.timerIconLabel2Bkgd.localRotation = 10f;
		
		
		textScale = 0.45f;
		PopupQQ.comp.timerIconLabel2 = NuiText.Create("timericonlabel2", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, -40f), Supersonic.TextHandler.GetString("quickfireMess"), textScale, textColour, 3f);
		PopupQQ.comp.timerIconLabel2.localRotation = 10f;
		
		
		PopupQQ.comp.timerIconLabel.parent = PopupQQ.comp.timerIcon;
		PopupQQ.comp.timerIconLabel2.parent = PopupQQ.comp.timerIcon;
		PopupQQ.comp.timerIconLabel2Bkgd.parent = PopupQQ.comp.timerIcon;
		PopupQQ.comp.timerIcon.parent = PopupQQ.comp.popupContainer;
		
		string[] poweruppicfaceetc = new string[] {
			"Character_Quizington_Happy.png",
			"Character_Quizington_Sad.png",
			"Character_Quizington_Shocked.png",
		};
		
		PopupQQ.comp.quizingtonHead = NuiMultiPicture.Create("poweruppic", Example.comp.characterBlendRenderer, new UnityEngine.Vector2(0f, 0f), poweruppicfaceetc, 5f);
		PopupQQ.comp.quizingtonHead.parent = PopupQQ.comp.popupContainer;
		
		PopupQQ.comp.brokenHeart = NuiPicture.Create("brokenheart", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(0f, 80f), "LifeLost.png", 4f);
		PopupQQ.comp.brokenHeart.parent = PopupQQ.comp.popupContainer;
		
		
		// Thirteen heart icons are created at the origin.
		for (int i7 = 0; i7 < 13; i7++)
		{
			PopupQQ.heartIcon[i7] = NuiPicture.Create("heartIcon", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(0f, 0f), "LifeRemaining.png", 4f);
			PopupQQ.heartIcon[i7].parent = PopupQQ.comp.popupContainer;
		}
		
		
		// Five full-width popup buttons at y 150 - 100 * i8: 150, 50, -50, -150 and -250.
		for (int i8 = 0; i8 < 5; i8++)
		{
			PopupQQ.popupButton[i8] = NuiButton.Create("popupbutton", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(0f, header - i8 * 100), "Button_Menu.png", "Button_Menu_Pr.png", "Button_Menu_Fd.png", 4f);
			PopupQQ.popupButton[i8].parent = PopupQQ.comp.popupContainer;
		}
		
		PopupQQ.popupButton[0].onTouchEnded += delegate(NuiButton a, CustomTouch b)
		{
			ButtonProcesses.comp.processPopupButtonPress0();
		};
		PopupQQ.popupButton[1].onTouchEnded += delegate(NuiButton a, CustomTouch b)
		{
			ButtonProcesses.comp.processPopupButtonPress1();
		};
		PopupQQ.popupButton[2].onTouchEnded += delegate(NuiButton a, CustomTouch b)
		{
			ButtonProcesses.comp.processPopupButtonPress2();
		};
		PopupQQ.popupButton[3].onTouchEnded += delegate(NuiButton a, CustomTouch b)
		{
			ButtonProcesses.comp.processPopupButtonPress3();
		};
		PopupQQ.popupButton[4].onTouchEnded += delegate(NuiButton a, CustomTouch b)
		{
			ButtonProcesses.comp.processPopupButtonPress4();
		};
		
		// Buttons 5 and 6 sit side by side at x 175 and -175, y 150 - 300 = -150.
		PopupQQ.popupButton[5] = NuiButton.Create("popupbutton", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(175f, header - 300f), "Button_Menu_Small.png", "Button_Menu_Small_Pr.png",  4f);
		PopupQQ.popupButton[5].parent = PopupQQ.comp.popupContainer;
		PopupQQ.popupButton[5].onTouchEnded += delegate(NuiButton a, CustomTouch b)
		{
			ButtonProcesses.comp.processPopupButtonPress5();
		};
		
		PopupQQ.popupButton[6] = NuiButton.Create("popupbutton", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(-175f, header - 300f), "Button_Menu_Small.png", "Button_Menu_Small_Pr.png",  4f);
		PopupQQ.popupButton[6].parent = PopupQQ.comp.popupContainer;
		PopupQQ.popupButton[6].onTouchEnded += delegate(NuiButton a, CustomTouch b)
		{
			ButtonProcesses.comp.processPopupButtonPress6();
		};
		
		// Button 7 sits at (-30, -287) and is squeezed to 70% width.
		PopupQQ.popupButton[7] = NuiButton.Create("popupbutton", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(-30f, header - 437f), "Button_Menu_Small.png", "Button_Menu_Small_Pr.png", 4f);
		PopupQQ.popupButton[7].parent = PopupQQ.comp.popupContainer;
		PopupQQ.popupButton[7].scale = new UnityEngine.Vector2(0.7f, 1f);
		PopupQQ.popupButton[7].onTouchEnded += delegate(NuiButton a, CustomTouch b)
		{
			ButtonProcesses.comp.processPopupButtonPress7();
		};
		
		// Main labels for buttons 0 to 4, 40 above centre and 500 wide.
		for (int i9 = 0; i9 < 5; i9++)
		{
			textScale = 0.75f;
			PopupQQ.popupLabel[i9] = NuiFlowingText.Create("popuplabel", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 40f), 500f, string.Empty, textScale, textColour, 3f);
			PopupQQ.popupLabel[i9].parent = PopupQQ.popupButton[i9];
		}
		
		// Second labels for buttons 0 to 6; buttons 5 and 6 already exist at this point.
		for (int i10 = 0; i10 < 7; i10++)
		{
			textScale = 0.45f;
			PopupQQ.popupLabel2[i10] = NuiFlowingText.Create("popuplabel2", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 0f), 500f, string.Empty, textScale, textColour, 3f);
			PopupQQ.popupLabel2[i10].parent = PopupQQ.popupButton[i10];
		}
		
		textScale = 0.75f;
		// Buttons 5 to 7 get narrower main labels sized to their smaller images.
		PopupQQ.popupLabel[5] = NuiFlowingText.Create("popuplabel", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 40f), 200f, Supersonic.TextHandler.GetString("moreMess"), textScale, textColour, 3f);
		PopupQQ.popupLabel[5].parent = PopupQQ.popupButton[5];
		
		textScale = 0.45f;
		PopupQQ.popupLabel[6] = NuiFlowingText.Create("popuplabel", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 40f), 100f, Supersonic.TextHandler.GetString("mainmenuMess"), textScale, textColour, 3f);
		PopupQQ.popupLabel[6].parent = PopupQQ.popupButton[6];
		PopupQQ.popupLabel[6].lineSpacingScale = 0.85f;
		
		textScale = 0.45f;
		PopupQQ.popupLabel[7] = NuiFlowingText.Create("popuplabel", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 40f), 150f, Supersonic.TextHandler.GetString("mainmenuMess"), textScale, textColour, 3f);
		PopupQQ.popupLabel[7].parent = PopupQQ.popupButton[7];
		PopupQQ.popupLabel[7].lineSpacingScale = 0.85f;
		// The label is created with mainmenuMess text and then replaced with freetokensFlurryMess.
		PopupQQ.popupLabel[7].text = Supersonic.TextHandler.GetString("freetokensFlurryMess");
		
		PopupQQ.comp.achievementsMenuItemContainer = NuiContainer.Create("achievementsmenuitemContainer", new UnityEngine.Vector2(0f, 0f));
		PopupQQ.comp.achievementsMenuItemContainer.parent = PopupQQ.comp.popupContainer;
		
		
		header = 215;
		int achieve = 0;
		string[] achievementboxpics = new string[] {
			"AchievementBox.png",
			"AchievementBox_Gn.png",
		};
		
			// Ten achievement boxes in two pages of five: header steps 215, 111, 7, -97, -201 and
			// is reset to 215 after the fifth, so boxes 5 to 9 reuse the same heights.
			for (int i11 = 0; i11 < 10; ++i11)
			{
				PopupQQ.comp.achievements[i11].trophyPic = NuiMultiPicture.Create("achievementspic", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(0f, (float)header),  achievementboxpics, i);
				
				textScale = 0.475f;
				PopupQQ.comp.achievements[i11].textTitle = NuiText.Create("achievementtitle", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 42f), string.Empty, textScale, textColour, (float)i);
				
				textScale = 0.4f;
				PopupQQ.comp.achievements[i11].textTask = NuiText.Create("achievementtask", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, -3f), string.Empty, textScale, textColour, (float)i);
				
				PopupQQ.comp.achievements[i11].textTitle.horizontalAnchor = Nui.HorizontalAnchor.Centre;
				PopupQQ.comp.achievements[i11].textTask.horizontalAnchor = Nui.HorizontalAnchor.Centre;
				PopupQQ.comp.achievements[i11].trophyPic.parent = PopupQQ.comp.achievementsMenuItemContainer;
				PopupQQ.comp.achievements[i11].textTitle.parent = PopupQQ.comp.achievements[i11].trophyPic;
				PopupQQ.comp.achievements[i11].textTask.parent = PopupQQ.comp.achievements[i11].trophyPic;
				
				header -= 104;
				if (i11 == 4){
					header = 215;
				}
				++achieve;
			}
			
			// Page buttons at the bottom corners of the achievements view, labelled 1 and 2 and
			// calling the page handlers.
			PopupQQ.comp.page1Button = NuiButton.Create("page1button", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(-220f, -300f), "Button_Page.png", "Button_Page.png", "Button_Page.png", i);
			PopupQQ.comp.page2Button = NuiButton.Create("page2button", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(220f, -300f), "Button_Page.png", "Button_Page.png", "Button_Page.png", i);
			
			PopupQQ.comp.page1Button.parent = PopupQQ.comp.achievementsMenuItemContainer;
			PopupQQ.comp.page2Button.parent = PopupQQ.comp.achievementsMenuItemContainer;
			
			PopupQQ.comp.page1Button.onTouchEnded += delegate(NuiButton a, CustomTouch b)
			{
				ButtonProcesses.comp.processpage1ButtonPressed();
			};
			
			PopupQQ.comp.page2Button.onTouchEnded += delegate(NuiButton a, CustomTouch b)
			{
				ButtonProcesses.comp.processpage2ButtonPressed();
			};
			
			
			PopupQQ.comp.page1ButtonText = NuiText.Create("page1buttontext", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 30f), "1", 0.7f, textColour, i);
			PopupQQ.comp.page1ButtonText.parent = PopupQQ.comp.page1Button;
			
			PopupQQ.comp.page2ButtonText = NuiText.Create("page2buttontext", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 30f), "2", 0.7f, textColour, i);
			PopupQQ.comp.page2ButtonText.parent = PopupQQ.comp.page2Button;
		
		
		PopupQQ.comp.volumeContainer = NuiContainer.Create("volumeContainer", new UnityEngine.Vector2(0f, 0f));
		PopupQQ.comp.volumeContainer.parent = PopupQQ.comp.popupContainer;
		
		
		PopupQQ.comp.volume[0].title = NuiText.Create("title", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 200f), Supersonic.TextHandler.GetString("musicvolumeMess"), 0.6f, textColour, 5f);
		PopupQQ.comp.volume[1].title = NuiText.Create("title", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 20f), Supersonic.TextHandler.GetString("sfxvolumeMess"), 0.6f, textColour, 5f);
		// Two slider rows, music at y 100 and effects at y 100 - 180 = -80. The slider is 576 long
		// and placed at x 288 on the left-anchored back bar.
		for (int i12 = 0; i12 < 2; i12++)
		{
			PopupQQ.comp.volume[i12].title.parent = PopupQQ.comp.volumeContainer;
			PopupQQ.comp.volume[i12].backBar = NuiPicture.Create("sliderback", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(-288f, (float)(100 - i12 * 180)), "SliderBack.png", 5f);
			PopupQQ.comp.volume[i12].backBar.scale = new UnityEngine.Vector2(1.05f, 1f);
			PopupQQ.comp.volume[i12].backBar.horizontalAnchor = Nui.HorizontalAnchor.Left;
			PopupQQ.comp.volume[i12].backBar.parent = PopupQQ.comp.volumeContainer;
			PopupQQ.comp.volume[i12].slideBar = NuiPicture.Create("sliderbar", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(10f, 2f), "SliderBar.png", 5f);
			PopupQQ.comp.volume[i12].slideBar.horizontalAnchor = Nui.HorizontalAnchor.Left;
			PopupQQ.comp.volume[i12].slideBar.parent = PopupQQ.comp.volume[i12].backBar;
			PopupQQ.comp.volume[i12].frontBar = NuiPicture.Create("sliderfront", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(-288f, (float)(100 - i12 * 180)), "SliderFront.png", 5f);
			PopupQQ.comp.volume[i12].frontBar.horizontalAnchor = Nui.HorizontalAnchor.Left;
			PopupQQ.comp.volume[i12].frontBar.parent = PopupQQ.comp.volumeContainer;
			PopupQQ.comp.volume[i12].slider = NuiSlider.Create("slider", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(288f, 0f), Nui.Orientation.Horizontal, 576f, "Button_Slider.png", "Button_Slider_Pr.png", 5f);
			PopupQQ.comp.volume[i12].slider.parent = PopupQQ.comp.volume[i12].backBar;
			PopupQQ.comp.volume[i12].slider.touchOffset = new Nui.TouchOffset(30f);
		}
		
		// The fill bar's x scale is the slider value, so 0.5 shows half the bar. Music volume is
		// applied through Music.instance.SetVolume; the effects value is only stored.
		PopupQQ.comp.volume[0].slider.onValueChanged += delegate(NuiSlider sender)
		{
			float currentValue = sender.currentValue;
			PopupQQ.comp.volume[0].slideBar.scale = new UnityEngine.Vector2(currentValue, 1f);
			Example.comp.musicVolume = currentValue;
			Music.instance.SetVolume();
		};
		PopupQQ.comp.volume[1].slider.onValueChanged += delegate(NuiSlider sender)
		{
			float currentValue = sender.currentValue;
			PopupQQ.comp.volume[1].slideBar.scale = new UnityEngine.Vector2(currentValue, 1f);
			Example.comp.sfxVolume = currentValue;
		};
		
		PopupQQ.comp.questMenuItemContainer = NuiContainer.Create("questmenuitemContainer", new UnityEngine.Vector2(0f, 0f));
		PopupQQ.comp.questMenuItemContainer.parent = PopupQQ.comp.popupContainer;
		
		string[] questboxpics = new string[] {
			"Quest.png",
			"Quest.png",
			"Quest_Gn.png"
		};
		
		// Three quest boxes at y 14, -92 and -198, using three images for the button states.
		PopupQQ.comp.quest1background = NuiButton.Create("quest1background", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(0f, 14f), questboxpics, i);
		PopupQQ.comp.quest1background.parent = PopupQQ.comp.questMenuItemContainer;
		PopupQQ.comp.quest1background.upTouchOffset = new Nui.TouchOffset(-10f);
		PopupQQ.comp.quest2background = NuiButton.Create("quest2background", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(0f, -92f), questboxpics, i);
		PopupQQ.comp.quest2background.parent = PopupQQ.comp.questMenuItemContainer;
		PopupQQ.comp.quest2background.upTouchOffset = new Nui.TouchOffset(-10f);
		PopupQQ.comp.quest3background = NuiButton.Create("quest3background", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(0f, -198f), questboxpics, i);
		PopupQQ.comp.quest3background.parent = PopupQQ.comp.questMenuItemContainer;
		PopupQQ.comp.quest3background.upTouchOffset = new Nui.TouchOffset(-10f);

		// A quest box tapped picks that quest to skip.
		PopupQQ.comp.quest1background.onTouchEnded += delegate(NuiButton a, CustomTouch b)
		{
			ButtonProcesses.comp.processQuest1ButtonPress();
		};
		PopupQQ.comp.quest2background.onTouchEnded += delegate(NuiButton a, CustomTouch b)
		{
			ButtonProcesses.comp.processQuest2ButtonPress();
		};
		PopupQQ.comp.quest3background.onTouchEnded += delegate(NuiButton a, CustomTouch b)
		{
			ButtonProcesses.comp.processQuest3ButtonPress();
		};

		// Quest labels and stats labels are created at depth 4.
		i = 4;
		
		textScale = 0.425f;
		PopupQQ.comp.quest1Label = NuiFlowingText.Create("quest1Label", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 40f), 620f, string.Empty, textScale, textColour, (float)i);
		PopupQQ.comp.quest1Label.parent = PopupQQ.comp.quest1background;
		
		PopupQQ.comp.quest2Label = NuiFlowingText.Create("quest2Label", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 40f), 620f, string.Empty, textScale, textColour, (float)i);
		PopupQQ.comp.quest2Label.parent = PopupQQ.comp.quest2background;
		
		PopupQQ.comp.quest3Label = NuiFlowingText.Create("quest3Label", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 40f), 620f, string.Empty, textScale, textColour, (float)i);
		PopupQQ.comp.quest3Label.parent = PopupQQ.comp.quest3background;
		
		textScale = 0.4f;
		
		PopupQQ.comp.quest1Label2 = NuiFlowingText.Create("quest1Label2", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, -8f), 600f, string.Empty, textScale, textColour, (float)i);
		PopupQQ.comp.quest1Label2.parent = PopupQQ.comp.quest1background;
		
		PopupQQ.comp.quest2Label2 = NuiFlowingText.Create("quest2Label2", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, -8f), 600f, string.Empty, textScale, textColour, (float)i);
		PopupQQ.comp.quest2Label2.parent = PopupQQ.comp.quest2background;
		
		PopupQQ.comp.quest3Label2 = NuiFlowingText.Create("quest3Label2", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, -8f), 600f, string.Empty, textScale, textColour, (float)i);
		PopupQQ.comp.quest3Label2.parent = PopupQQ.comp.quest3background;
		
		
		// Quest items start hidden even after the popup container is hidden below.
		PopupQQ.comp.questMenuItemContainer.hiddenRecursive = true;
		
		// Stats Menu
		
		textScale = 0.45f;
		PopupQQ.comp.statsMenuItemContainer = NuiContainer.Create("statsmenuitemContainer", new UnityEngine.Vector2(0f, 0f));
		PopupQQ.comp.statsMenuItemContainer.parent = PopupQQ.comp.popupContainer;
		
		// Shifts the stat rows down by 120: labels 0 to 6 land at y 70, 25, -20, -65, -110, -155
		// and -200, and row 8 at -245.
		int statcount = -120;
		
		PopupQQ.statsLabel[0] = NuiText.Create("stats0", Example.comp.popupFontRenderer, new UnityEngine.Vector2(-260f, (float)(190 + statcount)), string.Empty, textScale, textColour, (float)i);
		PopupQQ.statsLabel[1] = NuiText.Create("stats1", Example.comp.popupFontRenderer, new UnityEngine.Vector2(-260f, (float)(145 + statcount)), string.Empty, textScale, textColour, (float)i);
		PopupQQ.statsLabel[2] = NuiText.Create("stats2", Example.comp.popupFontRenderer, new UnityEngine.Vector2(-260f, (float)(100 + statcount)), string.Empty, textScale, textColour, (float)i);
		PopupQQ.statsLabel[3] = NuiText.Create("stats3", Example.comp.popupFontRenderer, new UnityEngine.Vector2(-260f, (float)(55 + statcount)), string.Empty, textScale, textColour, (float)i);
		PopupQQ.statsLabel[4] = NuiText.Create("stats4", Example.comp.popupFontRenderer, new UnityEngine.Vector2(-260f, (float)(10 + statcount)), string.Empty, textScale, textColour, (float)i);
		PopupQQ.statsLabel[5] = NuiText.Create("stats5", Example.comp.popupFontRenderer, new UnityEngine.Vector2(-260f, (float)(-35 + statcount)), string.Empty, textScale, textColour, (float)i);
		PopupQQ.statsLabel[6] = NuiText.Create("stats6", Example.comp.popupFontRenderer, new UnityEngine.Vector2(-260f, (float)(-80 + statcount)), string.Empty, textScale, textColour, (float)i);
		PopupQQ.statsLabel[8] = NuiText.Create("stats8", Example.comp.popupFontRenderer, new UnityEngine.Vector2(-260f, (float)(-125 + statcount)), string.Empty, textScale, textColour, (float)i);
		PopupQQ.statsLabel[8].horizontalAnchor = Nui.HorizontalAnchor.Left;
		PopupQQ.statsLabel[8].parent = PopupQQ.comp.statsMenuItemContainer;
		
		// Each data label matches its row with 190 + statcount - 45 * i2, right-anchored at x 260
		// opposite the left-anchored name at -260.
		for (int i2 = 0; i2 < 7; i2++)
		{
			PopupQQ.statsDataLabel[i2] = NuiText.Create("data" + i2, Example.comp.popupFontRenderer, new UnityEngine.Vector2(260f, (float)(190 + statcount - 45 * i2)), string.Empty, textScale, textColour, (float)i);
			PopupQQ.statsLabel[i2].horizontalAnchor = Nui.HorizontalAnchor.Left;
			PopupQQ.statsLabel[i2].parent = PopupQQ.comp.statsMenuItemContainer;
			PopupQQ.statsDataLabel[i2].horizontalAnchor = Nui.HorizontalAnchor.Right;
			PopupQQ.statsDataLabel[i2].parent = PopupQQ.comp.statsMenuItemContainer;
		}
		
		PopupQQ.statsDataLabel[8] = NuiText.Create("data8", Example.comp.popupFontRenderer, new UnityEngine.Vector2(260f, (float)(-125 + statcount)), string.Empty, textScale, textColour, (float)i);
		PopupQQ.statsDataLabel[8].horizontalAnchor = Nui.HorizontalAnchor.Right;
		PopupQQ.statsDataLabel[8].parent = PopupQQ.comp.statsMenuItemContainer;
		
		textScale = 0.5f;
		// Row 7 is the heading, a yellow level title at y 225 with its value just below at 180.
		PopupQQ.statsLabel[7] = NuiText.Create("stats7", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 225f), Supersonic.TextHandler.GetString("statuslevelMess"), textScale, UnityEngine.Color.yellow, (float)i);
		PopupQQ.statsLabel[7].parent = PopupQQ.comp.statsMenuItemContainer;
		
		textScale = 0.55f;
		PopupQQ.statsDataLabel[7] = NuiText.Create("data7", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 180f), string.Empty, textScale, UnityEngine.Color.white, (float)i);
		PopupQQ.statsDataLabel[7].parent = PopupQQ.comp.statsMenuItemContainer;
		
		PopupQQ.comp.statsPanel = NuiPicture.Create("statsPanel", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(0f, 170f), "LevelBox.png", 5f);
		PopupQQ.comp.statsPanel.parent = PopupQQ.comp.statsMenuItemContainer;
		
		
		// Quest progress is placed on root at y 440, not in the popup container, so it is not
		// hidden with popups.
		PopupQQ.comp.questprogressContainer = NuiContainer.Create("questprogressContainer", new UnityEngine.Vector2(0f, 440f));
		PopupQQ.comp.questprogressContainer.parent = root;
		
		i = 5;
		
		textScale = 0.375f;
		PopupQQ.comp.questprogresstext0 = NuiFlowingText.Create("questprogresstext0", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 40f), 600f, Supersonic.TextHandler.GetString("questprogressMess"), textScale, textColour, (float)i);
		PopupQQ.comp.questprogresstext0.parent = PopupQQ.comp.questprogressContainer;
		
		PopupQQ.comp.questprogresstext1 = NuiFlowingText.Create("questprogresstext1", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 0f), 600f, string.Empty, textScale, textColour, (float)i);
		PopupQQ.comp.questprogresstext1.parent = PopupQQ.comp.questprogressContainer;
		
		PopupQQ.comp.questprogressbackground = NuiPicture.Create("questprogressbackground", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(0f, 0f), "Button_Menu.png", 5f);
		PopupQQ.comp.questprogressbackground.parent = PopupQQ.comp.questprogressContainer;
		
		
		string[] buttoncheststates = new string[] {
			"TreasureChest_Closed.png",
			"TreasureChest_Open.png",
		};
		
		// A closed and an open chest image; the reward picture and panel are its children, so they
		// move and hide with it.
		PopupQQ.comp.TreasureChestPicture = NuiMultiPicture.Create("TreasureChestPicture", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(0f, -10f), buttoncheststates, 5f);
		PopupQQ.comp.TreasureChestPicture.parent = PopupQQ.comp.popupContainer;
		
				string[] trophychestrewardstates = new string[] {
			"Button_PU_Brain.png",
			"Button_PU_MGlass.png",
			"Button_PU_BowTie.png",
			"Icon_Heart.png",
		};
		
		
		
		// Four reward images: the three power-up icons and a heart.
		PopupQQ.comp.TreasureChestRewardPicture = NuiMultiPicture.Create("TreasureChestPicture", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(30f, 0f), trophychestrewardstates, 5f);
		PopupQQ.comp.TreasureChestRewardPicture.parent = PopupQQ.comp.TreasureChestPicture;
				
		PopupQQ.comp.TreasureBoxPanel = NuiPicture.Create("TreasureBoxPanel", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(0f, -190f), "RewardBox.png", 5f);
		PopupQQ.comp.TreasureBoxPanel.parent = PopupQQ.comp.TreasureChestPicture;
		
		string[] possibletrophyfrags = new string[] {
			"TrophyFragment_01.png",
			"TrophyFragment_02.png",
			"TrophyFragment_03.png",
			"TrophyFragment_04.png",
			"TrophyFragment_05.png",
			"TrophyFragment_06.png",
			"TrophyFragment_07.png",
			"TrophyFragment_08.png",
			"TrophyFragment_09.png",
			"TrophyFragment_010.png",
			"TrophyFragment_011.png",
			"TrophyFragment_012.png",
			"TrophyFragment_013.png",
			"TrophyFragment_014.png",
			"TrophyFragment_015.png",
		};
		
			// The trophy frame and its fragments share one container; fragments sit at the origin
			// at depth 1, frame at depth 2.
			PopupQQ.comp.trophyContainer = NuiContainer.Create("trophyContainer", new UnityEngine.Vector2(0f, 0f));
			PopupQQ.comp.trophyContainer.parent = PopupQQ.comp.popupContainer;
		
			PopupQQ.comp.trophyFrame = NuiPicture.Create("trophyFrame", Example.comp.popupTrophyRenderer, new UnityEngine.Vector2(0f, -39f), "TrophyFrame.png", 2f);
			PopupQQ.comp.trophyFrame.parent = PopupQQ.comp.trophyContainer;
		
			// Fragment i2 uses image i2 from possibletrophyfrags, one per map button.
			for (int i2 = 0; i2 < QuizQuestCreate.NUM_MAP_BUTTONS; i2++)
			{
				PopupQQ.comp.trophyMapImage[i2] = NuiPicture.Create("trophyMapImage", Example.comp.popupTrophyRenderer, new UnityEngine.Vector2(0f, 0f), possibletrophyfrags[i2], 1f);
				PopupQQ.comp.trophyMapImage[i2].parent = PopupQQ.comp.trophyContainer;
				
		}
		
		
		// Opens the platform achievements view through SocialGamingManager.system.
		PopupQQ.comp.iosAchievement = NuiButton.Create("iosachievement", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(0f, -285f), "Button_GameCircle_An.png", "Button_GameCircle_Ap.png", 4f);
		PopupQQ.comp.iosAchievement.parent = PopupQQ.comp.popupContainer;
		PopupQQ.comp.iosAchievement.onTouchEnded += delegate(NuiButton a, CustomTouch b)
		{
			SocialGamingManager.system.ShowAchievements();
		};
		
		textScale = 0.4f;
		
		string[] pricestickerpics = new string[] {
			"PriceSticker.png",
			"ItemOwned.png"
		};
		
		// Five price rows at y 200 - 122 * i3: 200, 78, -44, -166 and -288, each with a price
		// sticker at x 252 and a sale sticker at x -240.
		for (int i3 = 0; i3 < 5; ++i3)
		{
				
			PopupQQ.priceLabelPicture[i3] = NuiMultiPicture.Create("priceLabelPicture" + i3, Example.comp.popupBlendRenderer, new UnityEngine.Vector2(252f, (float)(200 - 122 * i3)), pricestickerpics, 3f);
			PopupQQ.priceLabelPicture[i3].parent = PopupQQ.comp.popupContainer;
			
			PopupQQ.priceLabelText[i3] = NuiFlowingText.Create("priceLabelText" + i3, Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 40f), 50f, string.Empty, textScale, textColour, 3f);
			PopupQQ.priceLabelText[i3].parent = PopupQQ.priceLabelPicture[i3];
			PopupQQ.priceLabelText[i3].lineSpacingScale = 0.9f;
			
			PopupQQ.saleLabelPicture[i3] = NuiMultiPicture.Create("saleLabelPicture" + i3, Example.comp.popupBlendRenderer, new UnityEngine.Vector2(-240f, (float)(200 - 122 * i3)), pricestickerpics, 3f);
			PopupQQ.saleLabelPicture[i3].parent = PopupQQ.comp.popupContainer;
			
			PopupQQ.saleLabelText[i3] = NuiFlowingText.Create("saleLabelText" + i3, Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 20f), 50f, string.Empty, textScale, textColour, 3f);
			PopupQQ.saleLabelText[i3].parent = PopupQQ.saleLabelPicture[i3];
			PopupQQ.saleLabelText[i3].lineSpacingScale = 0.9f;
		}
		
		// Three unlock-time panels, each a small button image at 75% width with labels at y 50 and
		// 10.
		for (int j = 0; j < 3; j++)
		{
			timeToUnlock[j].picture = NuiPicture.Create("unlock", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(0f, 0f), "Button_Menu_Small.png", 5f);
			timeToUnlock[j].picture.scale = new UnityEngine.Vector2(0.75f, 1f);
			timeToUnlock[j].picture.parent = PopupQQ.comp.popupContainer;
			
			if (j == 0)
			{
				timeToUnlock[j].text1 = NuiText.Create("timeunlock", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 50f), string.Empty, 0.4f, textColour);
				timeToUnlock[j].text2 = NuiText.Create("timeunlock", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 10f), string.Empty, .5f, textColour);
			}
			
			
			if (j == 1)
			{
				timeToUnlock[j].text1 = NuiText.Create("timeunlock", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 50f), string.Empty, 0.4f, textColour);
				timeToUnlock[j].text2 = NuiText.Create("timeunlock", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 10f), string.Empty, .5f, textColour);
			}
			
			if (j == 2)
			{
				timeToUnlock[j].text1 = NuiText.Create("timeunlock", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 50f), string.Empty, 0.4f, textColour);
				timeToUnlock[j].text2 = NuiText.Create("timeunlock", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 10f), string.Empty, .5f, textColour);
			}
			
			
			timeToUnlock[j].text1.parent = timeToUnlock[j].picture;
			timeToUnlock[j].text2.parent = timeToUnlock[j].picture;
		}
		
		facebookBackground = NuiPicture.Create("fbback", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(0f, -2f), "WBWS_LogoValterix_An.png", 6f);
		facebookToken = NuiPicture.Create("fbtoken", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(-17f, -78f), "Button_PU_Brain.png", 5f);
		
		facebookToken.scale = new UnityEngine.Vector2(0.5f, 0.5f);
		
		facebookTokenText = NuiText.Create("fbplus", Example.comp.popupFontRenderer, new UnityEngine.Vector2(28f, -58f), "+3", 0.4f, UnityEngine.Color.white);
		// The Facebook button and its background, token and "+3" text start hidden;
		// seeIfWeShouldPrintFacebook decides when to show them.
		facebookButton = NuiButton.Create("fblogo", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(0f, -280f), "Button_Facebook_An.png", "Button_Facebook_Ap.png", 5f);
		facebookButton.parent = root;
		// A tap sets facebookFlag, resets facebookStatus to 0 and hides the button; the login work
		// itself is done by code reading those fields.
		facebookButton.onTouchEnded += delegate
		{
			Example.comp.facebookFlag = true;
			facebookButton.hiddenRecursive = true;
			Example.comp.facebookStatus = 0;
			Sfx.instance.Play("select");
		};
		facebookBackground.parent = facebookButton;
		facebookToken.parent = facebookButton;
		facebookTokenText.parent = facebookButton;
		facebookButton.hiddenRecursive = true;
		
		// Do Facebook picture pool...

		UnityEngine.Transform spriteParent = SpriteExample.instance.MainAtlasSpriteToClone.transform.parent;
		// The oak tree size is read as a reference but then replaced by 50 by 50 for every friend
		// picture.
		TextureAtlas mapAtlas = Example.comp.mapBlendRenderer.textureAtlas;
		UnityEngine.Vector2 minUV = UnityEngine.Vector2.zero;
		UnityEngine.Vector2 maxUV = UnityEngine.Vector2.one;
		TextureAtlas.SubTexture subTexture = mapAtlas.GetSubTexture("MapIcon_OakTree"); // representative sprite size
		UnityEngine.Vector2 spriteSize = new UnityEngine.Vector2(subTexture.frame.width, subTexture.frame.height);
		spriteSize.x = 50f;
		spriteSize.y = 50f;
		
		// Friend sprites start off to the left at x = -50 * 4.5 = -225.
		float hitMoveDistance = -spriteSize.x * 4.5f;
		
		// Clones the template sprite 20 times under the template's own parent, with full UVs, then
		// deactivates each and adds a hidden frame on root.
		for (int i14 = 0; i14 < QuizQuestCreate.NUM_FRIENDS_SPRITES; i14++)
		{
			SuSprite friendSprite = (SuSprite)UnityEngine.Object.Instantiate(SpriteExample.instance.MainAtlasSpriteToClone);
			friendSprite.transform.parent = spriteParent;
			friendSprite.transform.localPosition = new UnityEngine.Vector3(hitMoveDistance, 0f, 5f);
			friendSprite.size = spriteSize;
			friendSprite.minUV = minUV;
			friendSprite.maxUV = maxUV;
			
			facebookPlayerImages[i14] = friendSprite;
			facebookPlayerImages[i14].gameObject.SetActive(false);
			facebookPlayerImageFrame[i14] = NuiPicture.Create("fbframe", Example.comp.mapBlendRenderer, new UnityEngine.Vector2(0f, 0f), "Button_PictureFrame_An", 5f);
			facebookPlayerImageFrame[i14].parent = root;
			facebookPlayerImageFrame[i14].hidden = true;
			
		}
		
		string[] powerupbuttonpics = new string[] {
			"Button_PU_Brain.png",
			"Button_PU_Brain_Pr.png",
			"Button_PU_Brain_Pr.png",
			"Button_PU_MGlass.png",
			"Button_PU_MGlass_Pr.png",
			"Button_PU_MGlass_Pr.png",
			"Button_PU_BowTie.png",
			"Button_PU_BowTie_Pr.png",
			"Button_PU_BowTie_Pr.png"
		};
		
		// Power-up buttons run right to left along y 450: index 0 at x 264, 1 at 157 and 2 at 50.
		px = 50f; py = 450f;
		
		for (int powerupNum = 0; powerupNum < QuizQuestCreate.NUMPOWERUPS; ++powerupNum)
		{
			if (powerupNum == 2){
				px = 50f;
			}
			if (powerupNum == 1){
				px = 50f + 107f;
			}
			if (powerupNum == 0){
				px = 50f + 107f + 107f;
			}
			
			// The info copy of each power-up is created at the origin, hidden, with a "x3" count
			// label.
			QuizQuestCreate.powerupPic[powerupNum].button = NuiButton.Create("powerup", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(0f, 0f), powerupbuttonpics[powerupNum * 3], powerupbuttonpics[powerupNum * 3 + 1], powerupbuttonpics[powerupNum * 3 + 2], 4f);
			QuizQuestCreate.powerupPic[powerupNum].button.parent = root;
			QuizQuestCreate.powerupPic[powerupNum].button.upTouchOffset = new Nui.TouchOffset(-10f);
			
			if (powerupNum == 0){
				QuizQuestCreate.powerupPic[powerupNum].info = NuiText.Create("poweruptext", Example.comp.popupFontRenderer, new UnityEngine.Vector2(40f, -15f), "x3", .4f, textColour, 4f);
			}else{
				QuizQuestCreate.powerupPic[powerupNum].info = NuiText.Create("poweruptext", Example.comp.popupFontRenderer, new UnityEngine.Vector2(15f, -15f), "x3", .4f, textColour, 4f);
			}
			QuizQuestCreate.powerupPic[powerupNum].info.parent = QuizQuestCreate.powerupPic[powerupNum].button;
			QuizQuestCreate.powerupPic[powerupNum].button.hiddenRecursive = true;
			QuizQuestCreate.powerupPic[powerupNum].info.horizontalAnchor = Nui.HorizontalAnchor.Left;
			
			// The in-quiz button uses the same three images as its info copy but a different
			// renderer and depth 5; it stays hidden until setQuizObjectsHidden shows it.
			powerup[powerupNum].button = NuiButton.Create("powerup", Example.comp.mainBlend02Renderer, new UnityEngine.Vector2(px, py), powerupbuttonpics[powerupNum * 3], powerupbuttonpics[powerupNum * 3 + 1], powerupbuttonpics[powerupNum * 3 + 2], 5f);
			powerup[powerupNum].button.parent = root;
			powerup[powerupNum].button.upTouchOffset = new Nui.TouchOffset(-10f);
			powerup[powerupNum].active = false;
			
			if (powerupNum == 0){
				powerup[powerupNum].info = NuiText.Create("poweruptext", Example.comp.fontRenderer, new UnityEngine.Vector2(-15f, -35f), "x3", .35f, textColour, 5f);
			}else
			if (powerupNum == 1){
				powerup[powerupNum].info = NuiText.Create("poweruptext", Example.comp.fontRenderer, new UnityEngine.Vector2(-10f, -35f), "x3", .35f, textColour, 5f);
			}else{
				powerup[powerupNum].info = NuiText.Create("poweruptext", Example.comp.fontRenderer, new UnityEngine.Vector2(-5f, -20f), "x3", .35f, textColour, 5f);
			} 

			powerup[powerupNum].info.parent = powerup[powerupNum].button;
			powerup[powerupNum].button.hiddenRecursive = true;
			powerup[powerupNum].info.horizontalAnchor = Nui.HorizontalAnchor.Left;
			
			
			// The loop index is copied into a local so each closure keeps its own power-up number.
			// Capturing powerupNum directly would not give each handler its own value.
			int curPowerup = powerupNum;
			powerup[powerupNum].button.onTouchEnded += delegate(NuiButton a, CustomTouch b)
			{
				ButtonProcesses.comp.processPowerup(curPowerup);
			};

			QuizQuestCreate.powerupPic[powerupNum].button.onTouchEnded += delegate(NuiButton a, CustomTouch b)
			{
				ButtonProcesses.comp.processPowerupGameInfo(curPowerup);
			};
		}
		
		// A power pill image with count label, and a scaled button image with an empty label, both
		// created hidden on root.
		powerupPicPP = NuiPicture.Create("poweruppic", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(-260f, -220f), "Button_PU_Brain.png", 4f);
		powerupPicPP.parent = root;
		powerupPicPPText = NuiText.Create("poweruptext", Example.comp.popupFontRenderer, new UnityEngine.Vector2(40f, -15f), "x3", .4f, textColour, 4f);
		powerupPicPPText.horizontalAnchor = Nui.HorizontalAnchor.Left;
		powerupPicPPText.parent = powerupPicPP;
		
		powerupPicPP2 = NuiPicture.Create("poweruppic", Example.comp.popupBlendRenderer, new UnityEngine.Vector2(0f, -280f), "Button_Menu.png", 4f);
		powerupPicPP2.parent = root;
		powerupPicPPText2 = NuiText.Create("poweruptext", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 20f), string.Empty, .4f, textColour, 4f);
												
		powerupPicPPText2.parent = powerupPicPP2;
		
		
		vector2.x = 0.4f;
		vector2.y = 0.4f;
		powerupPicPP2.scale = vector2;
		powerupPicPP.hiddenRecursive = true;
		powerupPicPP2.hiddenRecursive = true;
		
		
		
		px = -32f;
		py = -70f;
		
		// Three markers under the bow tie button at x -32, 0 and 32, each able to show a normal or
		// green state, all hidden at first.
		string[] bowtiestates = new string[2] { "Button_PowerupMarker.png", "Button_PowerupMarker_Gr.png" };
		for (int i20 = 0; i20 < 3; i20++)
		{
			bowtiePic[i20] = NuiMultiPicture.Create("poweruppic", Example.comp.mainBlend02Renderer, new UnityEngine.Vector2(px, py), bowtiestates, 4f);
			bowtiePic[i20].parent = powerup[2].button;
			bowtiePic[i20].hidden = true;
		
			px += 32f;
		}
		
		// The companion speech box sits in quizContainer at (-20, 365), squashed to 65% height,
		// with one of three character images to its right.
		pupCompanion.textBox = NuiPicture.Create("poweruppic", Example.comp.characterBlendRenderer, new UnityEngine.Vector2(-20f, 365f), "Character_SpeechBubble_Main.png", 5f);
		pupCompanion.textBox.parent = quizContainer;
		
		string[] companionnames = new string[3] { "Character_Robot.png", "Character_Lady.png", "Character_Butler.png" };
		pupCompanion.companion = NuiMultiPicture.Create("poweruppic", Example.comp.characterBlendRenderer, new UnityEngine.Vector2(300f, 0f), companionnames, 5f);
		pupCompanion.companion.parent = pupCompanion.textBox;

		vector2.x = 1f;
		vector2.y = 0.65f;
		pupCompanion.textBox.scale = vector2;
		
		pupCompanion.text = NuiFlowingText.Create("text", Example.comp.popupFontRenderer, new UnityEngine.Vector2(0f, 25f), 400f, "This is a test string to see what it looks like", 0.4f, textColour, 5f);
		pupCompanion.text.parent = pupCompanion.textBox;
		
		// The tutorial widgets are created last, after everything they might refer to.
		Tutorials.comp.CreateTutorial(root);
		
		// Hides the map, locks its touch area and resets the friend pool; this needs the friend
		// arrays filled above.
		SetpuzzleMapContainerHiddenRecursive(true);
		PopupQQ.comp.popupContainer.hiddenRecursive = true;			// this MUST be at the end of this function as Child objects of this parent must be declared before it can access this!
	}
	
	/// <summary>
	/// Shows the Facebook button only when the game and the Facebook SDK are both initialised and
	/// the player is not logged in.
	/// </summary>
	public void seeIfWeShouldPrintFacebook()
	{
		if (Example.comp.isInitialised == false){
			return;
		}
		
		if (FB.IsInitialized == false){
			return;
		}
		
			if (FB.IsLoggedIn){
				facebookButton.hiddenRecursive = true;
			}
			else
			{
			facebookButton.hiddenRecursive = false;
			int levelIndex = QuizQuestQuestions.comp.getLevelIndex();
			// Below level index 6, or once the like is recorded, the token and its "+3" text are
			// hidden, leaving only the button.
			if (levelIndex < 6 || PlayerProgress.Getlikedonfacebook()){
				facebookToken.hidden = true;
				facebookTokenText.hidden = true;
			}
		}
	}
	
	/// <summary>
	/// doingStartMenu is set to the opposite of state. Hiding the menu also hides the Facebook
	/// button; showing it leaves that button as it is, for seeIfWeShouldPrintFacebook to decide.
	/// </summary>
	public void setStartMenuObjectsHidden(bool state)
	{
		if (state == false){
			Example.comp.doingStartMenu = true;
		}
		else{
			Example.comp.doingStartMenu = false;
		}
		
		mainMenuButton.hiddenRecursive = state;
		if (state == true){
			facebookButton.hiddenRecursive = true;
		}
		
		
	}
	
	/// <summary>
	/// Shows or hides the map and switches the solid background the opposite way. Only showing the
	/// map changes the HUD; hiding it leaves the HUD alone.
	/// </summary>
	public void setMapSelectObjectsHidden(bool state)
	{

		SetpuzzleMapContainerHiddenRecursive(state);
		
		if (state == false){
			comp.solidBackground.hidden = true;
		}
		else{
			comp.solidBackground.hidden = false;
		}
		
		// On the map the lives counter replaces the clock and question counter, its text is
		// refreshed, and all three in-quiz power-ups are hidden.
		if (state == false)
		{
			comp.Clock.picture.hiddenRecursive = true;
			comp.questionNum.picture.hiddenRecursive = true;
			comp.Lives.button.hiddenRecursive = false;
			QuizQuestQuestions.comp.UpDateNumLivesText();
			for (int i = 0; i < QuizQuestCreate.NUMPOWERUPS; i++){
				comp.powerup[i].button.hiddenRecursive = true;
			}
			
			
		}
	}

	/// <summary>
	/// Clears the question and answer texts whether showing or hiding, so old text never flashes up
	/// before setQuestionAndAnswers fills it.
	/// </summary>
	public void setQuizObjectsHidden(bool state)
	{
		
		quizContainer.hiddenRecursive = state;
		Question.line1.text = string.Empty;
		Question.line2.text = string.Empty;
		Question.line3.text = string.Empty;
		
		for (int i = 0; i < 4; i++)
		{
			Answer[i].line1.text = string.Empty;
			Answer[i].line2.text = string.Empty;
		}
		
		if (state == false)
		{
			comp.Clock.picture.hiddenRecursive = false;
			comp.questionNum.picture.hiddenRecursive = false;
			comp.Lives.button.hiddenRecursive = true;
			QuizQuestQuestions.comp.UpDateTimeText();
			// Power-ups unlock by level index: above 0 the bow tie, from 4 the magnifying glass,
			// from 6 the brain. At level index 5, buttons 2 and 1 show and 0 stays hidden.
			if (QuizQuestQuestions.comp.getLevelIndex() > 0){
				comp.powerup[2].button.hiddenRecursive = false;
			}
			if (QuizQuestQuestions.comp.getLevelIndex() >= 4){
				comp.powerup[1].button.hiddenRecursive = false;
			}
			if (QuizQuestQuestions.comp.getLevelIndex() >= 6){
				comp.powerup[0].button.hiddenRecursive = false;
			}
			
		}
	}
	
	/// <summary>
	/// Fills the question panel and the four answer buttons for questionNumber. It shuffles the
	/// answer order, records where the correct answer ended up, and wraps or shrinks text that is
	/// too wide. All four answers are unlocked first, so a previous question's locks do not carry
	/// over.
	/// </summary>
	public void setQuestionAndAnswers(int questionNumber)
	{
		
		for (int buttonNum = 0; buttonNum < 4; buttonNum++)
		{
			ButtonProcesses.comp.setAnswerLocked(buttonNum, false);
		}
		string questionString;
		
		int[] numRandomL = new int[4] { 0, 1, 2, 3 };
		
		
		// Each slot j swaps with a slot drawn from j to 3 (the integer form of UnityEngine.Random.Range
		// excludes its upper bound), so every order is equally likely. Index 0 of the answer data is
		// the correct answer, so its final position decides which button counts as right.
		for (int j = 0; j < 4; j++)
		{
			int na = UnityEngine.Random.Range(j, 4);
			int ntemp = numRandomL[na];
			numRandomL[na] = numRandomL[j];
			numRandomL[j] = ntemp;
		}
		
		int answerWordsLeft = 0;
		// Answers are tried at scale 0.75 first; fscale is restored to 0.75 after each button so
		// one long answer does not shrink the next.
		float fscale = 0.75f;
		
		for (int buttonNum = 0; buttonNum < 4; buttonNum++)
		{
			Answer[buttonNum].line1.text = QuizQuestQuestions.comp.getAnswer(questionNumber, numRandomL[buttonNum]);
			// Data index 0 is the correct answer, so whichever button received it is recorded.
			if (numRandomL[buttonNum] == 0)
			{
				Example.comp.currentQuizStatus.correctAnswer = buttonNum;
			}
			
			float _twidth = NuiText.TextWidth(Answer[buttonNum].line1.text, Example.comp.fontRenderer.fontSheet, fscale);
			
			// Up to 520 wide the answer fits on one line at y 35; otherwise it is re-wrapped at
			// scale 0.575 over two lines at y 50 and 5.
			if (_twidth <= 520f)
			{
				Answer[buttonNum].line1.localPositionY = 35f;
				Answer[buttonNum].line2.text = string.Empty;
			}
			else
			{
				fscale = 0.575f;
				Answer[buttonNum].line1.localPositionY = 50f;
				Answer[buttonNum].line2.localPositionY = 5f;
				int t = 0;
				int n = 0;
				string s = string.Empty;
				questionString = QuizQuestQuestions.comp.getAnswer(questionNumber, numRandomL[buttonNum]);
				string[] answerlist = questionString.Split(new char[] { ' ' });
				answerWordsLeft = answerlist.Length;
				// This is a greedy word wrap. answerWordsLeft counts words not yet placed and n is the next
				// word. When adding a word pushes the width past 520, the line is cut back to its
				// length before that word (lineLength) and emitted. The word is then retried on an empty
				// line without advancing n.
				while (answerWordsLeft > 0)
				{
					int lineLength = s.Length;
					string str = answerlist[n];
					// Each word is added with a trailing space, so the measured width includes
					// that space.
					s = s + str + " ";
					_twidth = NuiText.TextWidth(s, Example.comp.fontRenderer.fontSheet, fscale);
					if (_twidth > 520f)
					{
						s = s.Substring(0, lineLength);
						if (t == 0)
						{
							Answer[buttonNum].line1.text = s;
						}
						if (t == 1)
						{
							Answer[buttonNum].line2.text = s;
						}
						t++;
						s = string.Empty;
						continue;
					}
					answerWordsLeft--;
					n++;
					if (answerWordsLeft == 0)
					{
						if (t == 0)
						{
							Answer[buttonNum].line1.text = s;
						}
						if (t == 1)
						{
							Answer[buttonNum].line2.text = s;
						}
					}
				}
				// If the smaller scale fits everything on one line, it is centred at y 30 and the
				// second line is cleared.
				if (t == 0)
				{
					Answer[buttonNum].line1.localPositionY = 30f;
					Answer[buttonNum].line2.text = string.Empty;
				}
			}
			
			Answer[buttonNum].line1.scale = new UnityEngine.Vector2(fscale, fscale);
			Answer[buttonNum].line2.scale = new UnityEngine.Vector2(fscale, fscale);
			fscale = 0.75f;
		}
		questionString = QuizQuestQuestions.comp.getQuestion(questionNumber);
		string[] textlist = questionString.Split(new char[] { ' ' });
		// Starts at 0.7 because each pass lowers the scale before wrapping.
		fscale = 0.7f;
		bool fitted = false;
		int i = 0;
		int lineCount = 0;
		// The question is fitted by repeated passes. Each pass lowers the scale by 0.1 before
		// wrapping at a width of 610, so the first try is about 0.6 and the next about 0.5. A pass
		// stops early once a fourth line would be needed, leaving fitted false so another smaller
		// pass runs.
		while (!fitted)
		{
			fscale -= 0.1f;
			i = 0;
			int wordIndex = 0;
			string s2 = string.Empty;
			int questionWordsLeft = textlist.Length;
			while (questionWordsLeft > 0)
			{
				int lineLength = s2.Length;
				string str = textlist[wordIndex];
				s2 = s2 + str + " ";
				float _twidth2 = NuiText.TextWidth(s2, Example.comp.fontRenderer.fontSheet, fscale);
				if (_twidth2 > 610f)
				{
					s2 = s2.Substring(0, lineLength);
					if (i == 0)
					{
						Question.line1.text = s2;
					}
					if (i == 1)
					{
						Question.line2.text = s2;
					}
					if (i == 2)
					{
						Question.line3.text = s2;
					}
					i++;
					// The question has three lines at most. Reaching a fourth breaks out with fitted
					// still false, which forces the outer loop to try again at the next smaller
					// scale.
					if (i == 3)
					{
						break;
					}
					s2 = string.Empty;
					continue;
				}
				questionWordsLeft--;
				wordIndex++;
				if (questionWordsLeft == 0)
				{
					if (i == 0)
					{
						Question.line1.text = s2;
					}
					if (i == 1)
					{
						Question.line2.text = s2;
					}
					if (i == 2)
					{
						Question.line3.text = s2;
					}
					fitted = true;
					// A three-line result is rejected while the scale is still above 0.5, so three
					// lines are only used at around 0.5 or below and larger questions get one more
					// pass.
					if (i == 2 && fscale > 0.5f)
					{
						fitted = false;
					}
					lineCount = i + 1;

				}
			}
		}
		// Vertical placement follows the accepted line count: three lines use 60, 25 and -10, and
		// one line sits at 35.
		if (lineCount == 3)
		{
			Question.line1.localPositionY = 60f;
			Question.line2.localPositionY = 25f;
			Question.line3.localPositionY = -10f;
		}
		if (lineCount == 2)
		{
			// Two lines sit lower, at 50 and 0, when the scale dropped below 0.55, and at 55 and 5
			// on the first pass.
			if (fscale < 0.55f)
			{
				Question.line1.localPositionY = 50f;
				Question.line2.localPositionY = 0f;
			}
			else
			{
				Question.line1.localPositionY = 55f;
				Question.line2.localPositionY = 5f;
			}
			
			Question.line3.text = string.Empty;
		}
		if (lineCount == 1)
		{
			Question.line1.localPositionY = 35f;
			Question.line2.text = string.Empty;
			Question.line3.text = string.Empty;
		}
		
		Question.line1.scale = new UnityEngine.Vector2(fscale, fscale);
		Question.line2.scale = new UnityEngine.Vector2(fscale, fscale);
		Question.line3.scale = new UnityEngine.Vector2(fscale, fscale);
		
		
	}
	
	/// <summary>
	/// Locks the map touch area whenever the map is hidden, and always resets the friend pool,
	/// deactivating every sprite and hiding every frame.
	/// </summary>
	public void SetpuzzleMapContainerHiddenRecursive(bool state)
	{
		puzzleMapContainer.hiddenRecursive = state;
		mapSelectionTouch.locked = state;
		
		
		for (int i14 = 0; i14 < QuizQuestCreate.NUM_FRIENDS_SPRITES; i14++)
		{
			facebookPlayerImages[i14].gameObject.SetActive(false);
			facebookPlayerImageFrame[i14].hidden = true;
		}
	}
	
	/// <summary>
	/// Adds three power pills to the saved count and saves at once, e.g. 2 becomes 5, then
	/// refreshes that power-up's label.
	/// </summary>
	public void sortFacebookAndTwitterRewards()
	{
		
		int powerupIndex = (int)QuizQuestCreate.POWERUPID.POWERPILL;

		//add the number to the existing powerups, this allows them to have more than the max 3
		//they would only be able to use 3 a level, but also need to take into account what the player already has
		PlayerProgress.SetNumPowerups(powerupIndex, PlayerProgress.GetNumPowerups(powerupIndex) + 3);
		PlayerProgress.ForcePrefsSave();
		QuizQuestQuestions.comp.UpDatePowerupText(powerupIndex);
	}

	/// <summary>
	/// Called repeatedly; does nothing while a popup shows, with no transition set, or during a cut
	/// scene, so the animation pauses and resumes rather than skipping.
	/// </summary>
	public void processMapTransition()
	{	
		if (PopupQQ.comp.doingPopup == true){
			return;
		}
		if (mapTransition == QuizQuestCreate.MAP_TRANSITION.TRANSITION_NONE){
			return;
		}
		
		if (Quests.comp.cutSceneStatus.active){
			return;
		}
		
		switch (mapTransition)
		{
			// Disables many buttons during the animation; restoreDisabledButtons undoes this when
			// LAST_DOT finishes.
			case QuizQuestCreate.MAP_TRANSITION.TRANSITION_START:
				Tutorials.comp.DisableLotsOfButtons();
			
				mapTransitionVars.scale = 1f;
				mapTransitionVars.dir = 0;
				mapTransitionVars.currentdot = -1;
				mapTransition = QuizQuestCreate.MAP_TRANSITION.TRANSITION_FIRST_DOT;
				Sfx.instance.Play("questprogress");
				break;
		
			// The button scale grows at 2 per second to 1.75 and shrinks back to 1, about 0.375
			// seconds each way, then SMALL_DOTS begins.
			case QuizQuestCreate.MAP_TRANSITION.TRANSITION_FIRST_DOT:
				if (mapTransitionVars.dir == 1)
				{
					mapTransitionVars.scale -= UnityEngine.Time.deltaTime * 2f;
					if (mapTransitionVars.scale <= 1f)
					{
						mapTransitionVars.scale = 1f;
						mapTransitionVars.time = 0.5f;
						mapTransition = QuizQuestCreate.MAP_TRANSITION.TRANSITION_SMALL_DOTS;
						Sfx.instance.Play("zoom");
					}
				}
				if (mapTransitionVars.dir == 0)
				{
					mapTransitionVars.scale += UnityEngine.Time.deltaTime * 2f;
					if (mapTransitionVars.scale >= 1.75f)
					{
						mapTransitionVars.scale = 1.75f;
						mapTransitionVars.dir = 1;
					}
				}
				UnityEngine.Vector2 vector;
				vector.x = mapTransitionVars.scale;
				vector.y = mapTransitionVars.scale;
				// The button before the current one is pulsed here, getCurrentMapButton() - 1,
				// while LAST_DOT pulses the current one.
				int i = Example.comp.getCurrentMapButton() - 1;
				QuizQuestCreate.comp.mapButtons[i].button.scale = vector;
				
				int rr = QuizQuestQuestions.comp.getLevelIndex() - 1;
				
				// Index 9 in each group of ten, e.g. 19, pulses the chapter-end button too.
				if ((rr % 10) == 9)
				{
					QuizQuestCreate.comp.buttonChapterEnd.scale = vector;
				}
				if (Example.comp.isThisAPaywallButton(rr) == true)
				{
					QuizQuestCreate.comp.buttonPaywall.scale = vector;
				}

				break;
			
			// Every 0.25 seconds (0.5 counted down at twice real time) the next dot is taken,
			// starting from currentdot -1.
			case QuizQuestCreate.MAP_TRANSITION.TRANSITION_SMALL_DOTS:
				mapTransitionVars.time -= UnityEngine.Time.deltaTime * 2f;
				if (mapTransitionVars.time < 0f)
				{
					mapTransitionVars.time = 0.5f;
					mapTransitionVars.currentdot++;
					bool dotsDone = false;

					if (mapTransitionVars.currentdot == 4)
					{
						dotsDone = true;
					}
					if (mapTransitionVars.currentdot < 4)
					{
						int dotLevel = QuizQuestQuestions.comp.getLevelIndex() - 1;
						// Each level has four dot slots, at dotLevel * 4 to dotLevel * 4 + 3;
						// level index 3 gives dotLevel 2 and slots 8 to 11.
						int dotX = QuizQuestLeveldata.comp.dotMapSpriteCoordData[dotLevel * 4 + mapTransitionVars.currentdot].x;
						int dotY = QuizQuestLeveldata.comp.dotMapSpriteCoordData[dotLevel * 4 + mapTransitionVars.currentdot].y;
						
						// A slot at (0, 0) marks no further dots, so levels with fewer than four
						// end early.
						if (dotX == 0 && dotY == 0)
						{
							dotsDone = true;
						}
					}
				
					if (dotsDone == true)
					{
						mapTransitionVars.scale = 1f;
						mapTransitionVars.dir = 0;
						mapTransition = QuizQuestCreate.MAP_TRANSITION.TRANSITION_LAST_DOT;
						Sfx.instance.Play("questprogress");
					}
					else
					{
						Sfx.instance.Play("zoom");
					}
				}
				break;
			
			// The same pulse as FIRST_DOT on the current button; when it settles at 1 the
			// transition ends and the disabled buttons are restored.
			case QuizQuestCreate.MAP_TRANSITION.TRANSITION_LAST_DOT:
				if (mapTransitionVars.dir == 1)
				{
					mapTransitionVars.scale -= UnityEngine.Time.deltaTime * 2f;
						if (mapTransitionVars.scale <= 1f)
					{
						mapTransitionVars.scale = 1f;
						mapTransition = QuizQuestCreate.MAP_TRANSITION.TRANSITION_NONE;
						
						Tutorials.comp.restoreDisabledButtons();
						
					}
				}
				if (mapTransitionVars.dir == 0)
				{
					mapTransitionVars.scale += UnityEngine.Time.deltaTime * 2f;
					if (mapTransitionVars.scale >= 1.75f)
					{
						mapTransitionVars.scale = 1.75f;
						mapTransitionVars.dir = 1;
					}
				}
				
				// vector and i were declared in the FIRST_DOT case; all switch sections share one
				// scope, and both fields are set before use.
				vector.x = mapTransitionVars.scale;
				vector.y = mapTransitionVars.scale;
				i = Example.comp.getCurrentMapButton();
				QuizQuestCreate.comp.mapButtons[i].button.scale = vector;
				
				int r = QuizQuestQuestions.comp.getLevelIndex();
				
				if ((r % 10) == 9)
				{
					QuizQuestCreate.comp.buttonChapterEnd.scale = vector;
				}
				if (Example.comp.isThisAPaywallButton(r) == true)
				{
					QuizQuestCreate.comp.buttonPaywall.scale = vector;
				}
			
				break;
		}
	}
	
	/// <summary>
	/// Resets the clock picture to full size, scale 1 on both axes.
	/// </summary>
	public void setClockStartScale()
	{
		UnityEngine.Vector2 vector;
		vector.x = vector.y = 1f;
		QuizQuestCreate.comp.Clock.picture.scale = vector;
	}
	
	/// <summary>
	/// Both Google buttons are hidden first, so the start menu shows neither and each later path
	/// shows at most one.
	/// </summary>
	public void seeIfWeShouldShowGooglePlay(bool doingStartMenu)
	{
			googleSignIn.hidden = true;
			googleAchievements.hidden = true;
				
			if (doingStartMenu)
			{
				return;
			}
				
			// When isAmazonBuild is true both stay hidden; otherwise achievements show when signed
			// in, and the sign-in button shows when not.
			if (AndroidUtils.isAmazonBuild == false)
			{
					if (PlayGameServices.isSignedIn())
					{
						googleAchievements.hidden = false;
						googleSignIn.hidden = true;
					}
					else
					{
						googleAchievements.hidden = true;
						googleSignIn.hidden = false;
					}
			}
	}
	
}
