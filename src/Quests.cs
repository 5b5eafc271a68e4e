/*
 * Loads quest and cutscene definitions from a tab-separated text asset, tracks the player's
 * progress through groups of three quests, and plays cutscenes by animating a fixed pool of
 * sprites. setupQuests fills questdata and cutSceneData. findFirstNonCompleteQuestGroup picks the
 * first group whose three stored values are not all the 65535 beaten marker. The event methods
 * raise that group's counts through PlayerProgress, and SetQuestBeaten and SetQuestProgressed
 * queue popups and refresh the strings those popups read. For cutscenes, seeIfCutScene or
 * setUpCutScene picks a run from cutSceneList, initCutscene and addACutscene load its frames into
 * sprite slots, and updateCutscene must then be called each frame until it clears
 * cutSceneStatus.active; Awake has to run first, since it allocates the slot arrays and sets the
 * static comp.
 */
using System;
using UnityEngine;

using Parse;

using Supersonic;

/// <summary>
/// Single scene instance reached through the static comp; it holds both the quest tables and the
/// cutscene player, and works on objects held by other singletons: sprites and buttons in
/// QuizQuestCreate, saved counts in PlayerProgress, shared flags in Example.
/// </summary>
public class Quests : MonoBehaviour 
{
	/// <summary>
	/// One parsed CUTSCENE line: which texture a sprite shows, where it enters and lands, when it
	/// appears on the cutscene clock, up to three speech text keys with their own start and end
	/// times, and where and how tall the single shared speech bubble is drawn while one of them is
	/// showing.
	/// </summary>
	public struct CutSceneData
	{
		public int imageNo;
		public int startX;
		public int startY;
		public int endX;
		public int endY;
		/// <summary>
		/// Seconds on the cutscene clock before the sprite is shown; from then it flies from start
		/// to end over 0.5 seconds.
		/// </summary>
		public float startTime;
		public string speech1;
		/// <summary>
		/// A start of -1 keeps that speech from being drawn; while the clock is between a speech's
		/// start and end, updateCutscene pins the clock at the start so the speech holds until a
		/// tap.
		/// </summary>
		public float startSpeech1;
		public float endSpeech1;
		public string speech2;
		public float startSpeech2;
		public float endSpeech2;
		public string speech3;
		public float startSpeech3;
		public float endSpeech3;
		public int speechX;
		public int speechY;
		/// <summary>
		/// Vertical scale of the bubble; the text inside is raised 100 units per unit above 1, so
		/// 1.5 puts the text at y = 35 + 50 = 85.
		/// </summary>
		public float yscale;
	}

	/// <summary>
	/// Runtime state shared by initCutscene, addACutscene and updateCutscene. Slot i is free when
	/// sceneNum[i] is -1; otherwise sceneNum[i] is a cutSceneData index and spriteNum[i] the
	/// QuizQuestCreate sprite it drives. time is the cutscene clock in seconds, and active gates
	/// updateCutscene.
	/// </summary>
	public struct CutSceneStatus
	{
		public float time;
		/// <summary>
		/// Both arrays have NUM_CUT_SCENE_SPRITES entries and are allocated in Awake; until then
		/// they are null.
		/// </summary>
		public int[] sceneNum;
		public int[] spriteNum;
		public bool active;
	}

	/// <summary>
	/// Quest rows in file order; row group*3+slot holds the quest for that slot of that group, so
	/// the order of '#' lines in the asset decides the grouping.
	/// </summary>
	private questData[] questdata = new questData[100];
	/// <summary>
	/// Frames in CUTSCENE line order; the numbers in cutSceneList are indices into this array, so
	/// reordering the asset lines changes which frames every cutscene uses.
	/// </summary>
	private CutSceneData[] cutSceneData = new CutSceneData[150];
	
	/// <summary>
	/// Set by the two SetQuestBeaten methods before the beaten marker is stored and read back
	/// through GetQuestInfoString; null until the first quest is beaten.
	/// </summary>
	private string questinfostring;
	/// <summary>
	/// Set after each progress store and read back through GetQuestProgressInfoString.
	/// </summary>
	private string questprogressinfostring;

	/// <summary>
	/// Quest kinds; setupQuests maps each column-3 name to the member of the same name, and
	/// EventHappened compares the incoming member against the quest's own.
	/// ANSWERXQUESTIONSINCORRECT has no name case in setupQuests and is handled as an incoming
	/// event for ANSWERXQUESTIONS quests.
	/// </summary>
	public enum questType
	{
		/// <summary>
		/// Given to any row whose type name matches no case; no event method advances it and the
		/// display methods add no count for it.
		/// </summary>
		INVALIDTYPE,
		FINDXHORIZONTAL,
		FINDXVERTICAL,
		FINDXDIAGONAL,
		FINDXWORDS,
		FINDWORDBEGINNINGWITH,
		FINDWORDENDINGWITH,
		FINDWORDSTARTANDENDWITH,
		COMPLETETHEMEDSECTION,
		FINDSECRETMESSAGEWORD,
		FINDATROPHY,
		COMPLETEATROPHYSET,
		FINDXDIAGONALINAROW,
		FINDTHEWORDXXX,
		USEGOLDENFRAME,
		COMPLETEXXXPUZZLE,
		COMPLETETOPROW,
		COMPLETEBOTTOMROW,
		COMPLETELEFTCOLUMN,
		COMPLETERIGHTCOLUMN,
		USEHINT,
		PLAYFORXMOREMINUTES,
		TIMEDCOMPLETETHEMED,
		FINDXHORIZONTALINAROW,
		FINDXVERTICALINAROW,
		EARNXCOINS,
		COMPLETEXLEVELS,
		FINDXTROPHIES,
		COMPLETEXSPECIALS,
		USEXPOWERUPSTYPEY,
		COMPLETEXACHIEVEMENTS,
		PLAYXMOREMINUTES,
		COMPLETEXCHAPTERS,
		COMPLETEROUNDINXTIME,
		ANSWERXQUESTIONSTYPEY,
		ANSWERXQUESTIONS,
		ANSWERXQUESTIONSINCORRECT,
		FINDATROPHYSET
	}

	/// <summary>
	/// One '#' line. type picks how events advance it, subtype is passed to checkValidQuest as the
	/// category, title is a text key for TextHandler, M1 is the target and M2 a second parameter.
	/// </summary>
	public struct questData
	{
		public int slot;
		public int number;
		public questType type;
		public string subtype;
		public string title;
		/// <summary>
		/// Target: a count for most types, seconds for the play-time types (shown as mm:ss), and
		/// the round time limit in whole seconds for COMPLETEROUNDINXTIME.
		/// </summary>
		public int M1;
		/// <summary>
		/// Question category for ANSWERXQUESTIONSTYPEY and power-up number for USEXPOWERUPSTYPEY;
		/// no other type's code here reads it.
		/// </summary>
		public int M2;
	}

	/// <summary>
	/// Ten groups cover questdata rows 0 to 29. findFirstNonCompleteQuestGroup returns this value
	/// once all are beaten, and each caller treats that as no quest left to track.
	/// </summary>
	public static int MAX_GAME_QUESTS = 10; // The number of sequential questsets  (made up of three quests)
	/// <summary>
	/// EventHappened ignores every event while the level index is below this; the other event
	/// methods do not check it.
	/// </summary>
	public static int START_QUESTS_AT_THIS_LEVEL = 12;
	/// <summary>
	/// Size of the cutscene sprite pool and of the sceneNum and spriteNum arrays; listSceneTimes
	/// takes 7 floats per slot, the start time plus three speech start/end pairs.
	/// </summary>
	public static int NUM_CUT_SCENE_SPRITES = 10;

	/// <summary>
	/// Runs of cutSceneData indices, each closed by -1. setUpCutScene(n) plays run n counted from
	/// zero, so the 34 runs here are numbered 0 to 33, and that numbering is what levelCutScenes
	/// and seeIfCutScene use; inserting a run shifts every later number. Frames of a run are put
	/// into slots in the order listed.
	/// </summary>
	private int[] cutSceneList =
	{
		21, 18, 72, 0, 1, -1,		// Start cutscene
		19, 0, 2, -1,				// LevelCutscene

		19, 16, 73, 3, 4, -1,		// OpralCutscenes
		19, 17, 16, 74, 5, 6, -1,
		
		19, 20, 7, 8, 9, 10, -1,	// BonusCutscenes
		22, 18, 20, 11, 12, 13, -1,
		19, 20, 14, 15, -1,

		19, 63, 20, 23, 24, 25, -1,	// SuperLiteraryTourCutScenes
		64, 62, 20, 26, 27, 28, 29, -1,
		65, 62, 20, 30, 31, 32, -1,

		67, 66, 16, 33, 34, 35, -1, // Opral stories
		68, 66, 16, 36, 37, 38, 39, -1,
		70, 69, 16, 40, 41, 42, -1,
		71, 69, 16, 43, 44, 45, -1,

		75, 76, 79, 46, 47, 48, 49, -1,	// Chapter:CompletedStart
		77, 78, 79, 50, 51, 52, -1,		// Chapter:GotAllWords

		// AchievementCutScenes
		19, 83, 82, 53, 54, 55, -1,	// AllWordsInTimeGiven
		19, 20, 56, 57, -1,			// HitTenAtOnceQuizQuestWords
		19, 20, 58, 59, -1,			// SpeedyAsKeenAndPippin
		19, 20, 60, 61, -1,			// GetAllWordsInSpecialQuest
		19, 16, 56, 57, -1,			// HitTenAtOnceQuizWords
		19, 16, 58, 59, -1,			// 5HintsScored10QuizQuestWords
		19, 16, 60, 61, -1,			// 1HintScored10QuizWords

		80, 81, 84, 85, -1,			// OpralRewardLetterTap
		80, 81, 86, 87, -1,			// OpralRewardLetterRows

		19, 82, 56, 85, -1,			// OpralRewardLetterTap
		19, 82, 102, 103, -1,		// Dic2OpralRewardLetterTap

		19, 82, 88, 89, -1,			// Dic2Status
		19, 20, 90, 91, -1,			// Cutscene21
		19, 16, 92, 93, -1,			// LetterPowerup
		19, 16, 94, 95, -1,			// FinishChapter3English
		19, 16, 96, 97, -1,			// FinishChapter3Spanish
		19, 16, 98, 99, -1,			// FinishChapter3English2
		19, 16, 100, 101, -1		// FinishChapter3Spanish2
	};

	/// <summary>
	/// One entry per level index, 100 in all, read by seeIfCutScene. Trace: index 10 holds 5, so
	/// run 5 plays on the pre-transition call; index 1 holds 101, so run 1 plays on the
	/// post-transition call; index 11 holds 106, giving run 6 after the transition.
	/// </summary>
	private int[] levelCutScenes =
		// FIRST ONE HAS no corresponding cutscene.
		// Each level transition after that has a cutscene which plays before the transition
		// -1 means there's no cutscene
		// +100 means it plays post transition - It just adds 100, and it is taken as a post transition cutscene
	{                 
		-1, 101,-1, -1,102,-1,103, -1, -1,104,
		 5, 106,-1, -1, -1, -1,-1, -1, -1, 7,
		  8,-1, -1, 17, -1, -1, -1, 18, -1, -1,
		  9,-1, 19, -1, -1, -1, -1, -1, 28, -1,
		 10,-1, -1, -1, 23, -1, -1, -1, -1, -1,
		 11, 29, -1, -1, -1, -1, 24, -1, -1, -1,
		 12, -1,30, -1, -1, -1, -1, -1, 31, -1,
		 13, -1,-1, -1, 32, -1, -1, -1, -1, -1,
		 14, -1,33, -1, -1, -1, 25, -1, -1, -1,
		 15, -1,26, -1, -1, -1, -1, -1, 27, -1
	};
	
	/// <summary>
	/// Scratch space for the tap-to-skip search: 10 slots times 7 times gives 70 entries.
	/// </summary>
	private float[] listSceneTimes = new float[NUM_CUT_SCENE_SPRITES * 7]; // space for start/end/info for each sprite
	/// <summary>
	/// active stays true from initCutscene until updateCutscene finishes or endCutScene runs.
	/// </summary>
	public CutSceneStatus cutSceneStatus;
	
	/// <summary>
	/// Set in Awake to this instance; comp returns null before any Quests has woken.
	/// </summary>
	private static Quests m_component;
	public static Quests comp
	{
		get
		{
			return m_component;
		}
	}

	/// <summary>
	/// Reset to 0 by initCutscene and stepped by each addACutscene call: 0 becomes 1, and from then
	/// on 1 becomes 2 and is pulled back to 1. So within one cutscene it is 0 only while the first
	/// frame is added and 1 afterwards.
	/// </summary>
	public int numDic2Sprites;

	/// <summary>
	/// Prepares for a new cutscene: clock to zero, active on, pause and lives buttons disabled,
	/// every slot freed, and each sprite hidden, unflipped and set back to full alpha, since the
	/// closing fade in updateCutscene lowers it. The dark background returns to 0.8 alpha, the
	/// value that fade starts from.
	/// </summary>
	public void initCutscene()
	{
		cutSceneStatus.time = 0;
		cutSceneStatus.active = true;

		DisableButtons();

		Color assign;
		for (int i=0; i<NUM_CUT_SCENE_SPRITES; i++)
		{
			cutSceneStatus.sceneNum[i] = -1;
			cutSceneStatus.spriteNum[i] = -1;
			QuizQuestCreate.comp.cutsceneSprite[i].picture.hiddenRecursive = true;
			// Color is a struct, so it is read, changed and written back; changing a field of the
			// returned copy alone would not reach the sprite.
			assign = QuizQuestCreate.comp.cutsceneSprite[i].picture.colour;
			assign.a = 1;
			QuizQuestCreate.comp.cutsceneSprite[i].picture.colour = assign;

			// updateCutscene flips a sprite that travels toward larger X, so the flag must start
			// cleared.
			QuizQuestCreate.comp.cutsceneSprite[i].picture.flippedX = false;
		}
		
		assign = QuizQuestCreate.comp.cutSceneFadeBackground.colour;
		assign.a = 0.8f;
		QuizQuestCreate.comp.cutSceneFadeBackground.colour = assign;

		numDic2Sprites = 0;
	}

	/// <summary>
	/// Puts frame num into the first free slot from 2 upward, giving the sprite the frame's texture
	/// and start position but leaving it hidden until updateCutscene reaches its startTime. A frame
	/// whose image is 31, 32 or 33 goes instead to slot numDic2Sprites, 0 for the first frame of a
	/// cutscene and 1 for later ones, and only while some slot from 2 up is still free. When slots
	/// 2 to 9 are all taken the frame is dropped without notice.
	/// </summary>
	public void addACutscene(int num)
	{
		// Look for unused sprite 
		for (int i=2; i<NUM_CUT_SCENE_SPRITES; i++) // Sprites 1 and 2 are used for background child and background
		{
			if (cutSceneStatus.sceneNum[i] == -1)
			{
				if (cutSceneData[num].imageNo == 31
                    || cutSceneData[num].imageNo == 32
                    || cutSceneData[num].imageNo == 33)
				{
					i = numDic2Sprites;
				}

				numDic2Sprites++;
				if (numDic2Sprites==2)
				{
					numDic2Sprites=1;
				}

				cutSceneStatus.sceneNum[i] = num;
				// spriteNum equals the slot index here, so updateCutscene's userSpriteNum names
				// the same sprite as the slot.
				cutSceneStatus.spriteNum[i] = i;

				QuizQuestCreate.comp.cutsceneSprite[i].picture.textureIndex = cutSceneData[num].imageNo;
				QuizQuestCreate.comp.cutsceneSprite[i].picture.localPositionX = cutSceneData[num].startX;
				QuizQuestCreate.comp.cutsceneSprite[i].picture.localPositionY = cutSceneData[num].startY;
				QuizQuestCreate.comp.cutsceneSprite[i].picture.hiddenRecursive = true;
				// Exactly one slot is filled per call.
				return;
			}
		}
	}

	/// <summary>
	/// Paired with restoreDisabledButtons, which runs when updateCutscene finishes a cutscene or
	/// endCutScene stops one.
	/// </summary>
	public void DisableButtons()
	{
		QuizQuestCreate.comp.pauseButton.disabledRecursive = true;
		QuizQuestCreate.comp.Lives.button.disabledRecursive = true;
	}

	public void restoreDisabledButtons()
	{
		QuizQuestCreate.comp.pauseButton.disabledRecursive = false;
		QuizQuestCreate.comp.Lives.button.disabledRecursive = false;
	}
	/// <summary>
	/// Starts run sceneNum of cutSceneList. It sets the fanfare flag that updateCutscene reads,
	/// resets all slots, skips sceneNum runs by scanning past each -1, then adds each frame of the
	/// target run. sceneNum must be 0 to 33; a larger value scans past the end of the list and
	/// throws IndexOutOfRangeException.
	/// </summary>
	public void setUpCutScene(int sceneNum)
	{
		Example.comp.playCutsceneFanfareFlag = 1;

		int i = 0;
		comp.initCutscene();

		// Trace for sceneNum 2: the scan stops on the -1 at index 5 and steps to 6, then stops on
		// the -1 at 9 and steps to 10, so frames 19, 16, 73, 3 and 4 are added.
		for (;sceneNum>0;sceneNum--)
		{
			// Skip a cutscene
			for (;cutSceneList[i]!=-1;i++)
			{
			}
			i++;
		}

		for (;cutSceneList[i]!=-1;i++)
		{
			comp.addACutscene(cutSceneList[i]);
		}
	}

	/// <summary>
	/// Starts a cutscene if one is due and returns whether one was chosen; the argument is 0 for
	/// the call before a map transition and 1 for the call after it. Checks run in order: level 0,
	/// then the finished-game value, then the level table, which is read only when levelUpFlag is
	/// set.
	/// </summary>
	public bool seeIfCutScene(int preOrPostMapTransition)
	{
		int lnum = QuizQuestQuestions.comp.getLevelIndex();
		// At level 0, run 0 is set up only while firstCutSceneShown is false, but true is returned
		// on every call at that level, so later level-0 calls also report a cutscene.
		if (lnum == 0)
		{
			if (!Example.comp.firstCutSceneShown)
			{
				setUpCutScene(0);
			}
			Example.comp.firstCutSceneShown = true;
			return true;
		}

		// Checked before the level table, so run 16 takes precedence over any level cutscene on
		// the call that sees the finished value.
		if (PlayerProgress.getFinishedGameVal()==1)
		{
			setUpCutScene(16);
			PlayerProgress.setFinishedGameCutScene();
			return true;
		}

		// When you go to the next map, see if there's a cutscene for that map
		if (Example.comp.levelUpFlag)
		{
			// The level index must be below 100, the table's length. With index 20 (value 8) the 0
			// call plays run 8 and the 1 call falls through to false.
			int csnum = levelCutScenes[lnum];
			if (csnum>-1)
			{
				// Values below 100 play before the transition; values above 100 play after it,
				// with 100 subtracted.
				if (preOrPostMapTransition==0 && csnum < 100)
				{
					setUpCutScene(csnum);
					return true;
				}
			
				if (preOrPostMapTransition==1 && csnum > 100)
				{
					setUpCutScene(csnum-100);
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Per-frame cutscene driver. It advances the clock, pins it at the start of any speech in
	/// progress so the text waits for a tap, lets a tap jump the clock to the next event time, then
	/// moves, shows and voices each occupied slot. After the latest speech end (largestSpeech) each
	/// sprite gets a 0.5-second exit while the dark background fades; once every occupied slot is
	/// past that, the sprites are hidden, active is cleared and the buttons are restored. With no
	/// occupied slot it finishes on its first call.
	/// </summary>
	public void updateCutscene()
	{
		// While a PopupQQ popup is up the clock does not advance and nothing moves, so the
		// cutscene pauses behind it.
		if (PopupQQ.comp.doingPopup)
		{
			return;
		}

		if (!cutSceneStatus.active)
		{
			return;
		}

		// Plays on every frame while the flag set by setUpCutScene is still 1.
		if (Example.comp.playCutsceneFanfareFlag==1)
		{
			Music.instance.playFanfare("cutscenefanfare",3.75f,1);
		}

		cutSceneStatus.time += Time.deltaTime;

		QuizQuestCreate.comp.fadebackground.hiddenRecursive = true;
		QuizQuestCreate.comp.cutSceneFadeBackground.hidden = false;

		// Look for longest speech
		float largestSpeech = 0.0f;
		// largestSpeech becomes the latest speech end over all occupied frames; it marks where the
		// exit phase begins.
		for (int i=0; i<NUM_CUT_SCENE_SPRITES; i++)
		{
			int sceneNum = cutSceneStatus.sceneNum[i];
			if (sceneNum == -1)
			{
				continue;
			}

			if (cutSceneData[sceneNum].endSpeech1>largestSpeech) largestSpeech = cutSceneData[sceneNum].endSpeech1;
			if (cutSceneData[sceneNum].endSpeech2>largestSpeech) largestSpeech = cutSceneData[sceneNum].endSpeech2;
			if (cutSceneData[sceneNum].endSpeech3>largestSpeech) largestSpeech = cutSceneData[sceneNum].endSpeech3;

			if (cutSceneStatus.time >= cutSceneData[sceneNum].startSpeech1
			    && cutSceneStatus.time < cutSceneData[sceneNum].endSpeech1)
			{
				// Pinning the clock keeps a speech on screen until a tap moves time past its
				// start. Example: speech 3 to 6 and clock 3.02 after this frame's delta, so the
				// clock goes back to 3.0.
				cutSceneStatus.time = cutSceneData[sceneNum].startSpeech1;
			}

			if (cutSceneStatus.time >= cutSceneData[sceneNum].startSpeech2
			    && cutSceneStatus.time < cutSceneData[sceneNum].endSpeech2)
			{
				cutSceneStatus.time = cutSceneData[sceneNum].startSpeech2;
			}

			if (cutSceneStatus.time >= cutSceneData[sceneNum].startSpeech3
			    && cutSceneStatus.time < cutSceneData[sceneNum].endSpeech3)
			{
				cutSceneStatus.time = cutSceneData[sceneNum].startSpeech3;
			}
		}

		// While overrideTap is set, taps are thrown away, so tapping cannot move the clock
		// forward.
		if (QuizQuestCreate.comp.overrideTap)
		{
			QuizQuestCreate.comp.tapscreen = false;
		}

		if (QuizQuestCreate.comp.tapscreen)
		{
			QuizQuestCreate.comp.tapscreen = false;
			// Skipping is possible only before largestSpeech; the exit phase always plays out by
			// time.
			if (cutSceneStatus.time < largestSpeech)
			{
				// Make a list of all significant float times
				int index = 0;
				// index ends at 7 times the number of occupied slots, 70 at most, which fits
				// listSceneTimes.
				for (int i=0; i<NUM_CUT_SCENE_SPRITES; i++)
				{
					int sceneNum = cutSceneStatus.sceneNum[i];
					if (sceneNum == -1)
					{
						continue;
					}

					listSceneTimes[index] = cutSceneData[sceneNum].startTime; index++;

					listSceneTimes[index] = cutSceneData[sceneNum].startSpeech1; index++;
					listSceneTimes[index] = cutSceneData[sceneNum].endSpeech1; index++;
					
					listSceneTimes[index] = cutSceneData[sceneNum].startSpeech2; index++;
					listSceneTimes[index] = cutSceneData[sceneNum].endSpeech2; index++;
					
					listSceneTimes[index] = cutSceneData[sceneNum].startSpeech3; index++;
					listSceneTimes[index] = cutSceneData[sceneNum].endSpeech3; index++;
				}

				// Bubble sort
				for (int i=0;i<index-1;i++)
				{
					// Ascending order, so the first entry above the clock is the nearest later
					// event.
					for (int j=0;  j<index-1-i ;  j++)
					{
						if (listSceneTimes[j] > listSceneTimes[j+1])
						{
							float temp = listSceneTimes[j];
							listSceneTimes[j] = listSceneTimes[j+1];
							listSceneTimes[j+1] = temp;
						}
					}
				}
				
				// Set next past current time
				for (int i=0;i<index;i++)
				{
					// Strictly greater, so a clock pinned at a speech start of 3.0 moves to the
					// next later time, such as that speech's end of 6.0, which hides the text. If
					// no time is later, the clock is left as it is.
					if (listSceneTimes[i] > cutSceneStatus.time)
					{
						cutSceneStatus.time = listSceneTimes[i];
						break;
					}
				}
			}
		}

		// Update the sprites
		bool usetap = true;
		// usetap stays true only if no slot is still before its end or in its exit; showedSpeech
		// limits the background fade to one write per frame.
		bool showedSpeech = false;

		// The bubble is hidden first each frame and shown again below only if some frame's speech
		// is in progress.
		QuizQuestCreate.comp.cutSceneSpeech1.textBox.hiddenRecursive = true;
		for (int i=0; i<NUM_CUT_SCENE_SPRITES; i++)
		{
			int sceneNum = cutSceneStatus.sceneNum[i];
			if (sceneNum == -1)
			{
				continue;
			}

			int userSpriteNum = cutSceneStatus.spriteNum[i];

			if (cutSceneStatus.time >= largestSpeech)
			{
				// End of Cutscene: Remove sprites
				QuizQuestCreate.comp.cutSceneSpeech1.textBox.hiddenRecursive = true;
				QuizQuestCreate.comp.cutSceneBox1.button.hiddenRecursive = true;
				QuizQuestCreate.comp.cutSceneBox2.button.hiddenRecursive = true;

				// Seconds into the exit, running from 0 to 0.5.
				float timeTaken = cutSceneStatus.time - largestSpeech;
				if (timeTaken < 0.5f)
				{ 
					usetap = false;

					// Runs the entry path backwards, from the end position toward the start.
					// Example: end X 200, start X -600 and exit time 0.25 give t 0.5 and X = 200 +
					// (-800 × 0.5) = -200.
					float startX = cutSceneData[sceneNum].endX;
					float startY = cutSceneData[sceneNum].endY;
					float t = (timeTaken) / 0.5f;
					float extraX = cutSceneData[sceneNum].startX - startX;
					float extraY = cutSceneData[sceneNum].startY - startY;
					extraX *=t;
					extraY *=t;

					// Dont fly away
					if ((QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.textureIndex >= 6 && QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.textureIndex <= 8)
                        || (QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.textureIndex >= 10 && QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.textureIndex <= 21)
                        || (QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.textureIndex >= 25 && QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.textureIndex <= 28)
                        || (QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.textureIndex >= 30 && QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.textureIndex <= 33))
					{
						// Textures 6–8, 10–21, 25–28 and 30–33 stay at their end position during
						// the exit.
						extraX = 0;
						extraY = 0;
					}

					QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.localPositionX = startX + extraX;
					QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.localPositionY = startY + extraY;

					// Dont fade out the poster in case it shows at the end
					if ((QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.textureIndex >= 4 && QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.textureIndex <= 21)
                        || (QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.textureIndex >= 25 && QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.textureIndex <= 33))
					{
						// Only textures 4–21 and 25–33 reach this fade; alpha goes from 1 to 0
						// across the 0.5 seconds, and other textures keep full alpha until hidden.
						Color assign;
						assign = QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.colour;
						assign.a = 1 - 1 * t;
						QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.colour = assign;
					}
					
					if (!showedSpeech)
					{
						showedSpeech = true;
						Color assign;
						// Background alpha falls from 0.8 to 0 over the exit, e.g. 0.6 at t 0.25.
						assign = QuizQuestCreate.comp.cutSceneFadeBackground.colour;
						assign.a = 0.8f - 0.8f * t;
						QuizQuestCreate.comp.cutSceneFadeBackground.colour = assign;
					}
				}
			}
			else
			{
				// Any slot before the exit phase keeps the cutscene alive, including one whose
				// startTime is not yet reached.
				usetap = false;
				if (cutSceneStatus.time >= cutSceneData[sceneNum].startTime)
				{
					// Get the x position to see which way it faces
					bool leftOrRight = false;
					// A sprite that travels toward larger X is drawn flipped, and its speech
					// bubble is flipped the same way.
					if (cutSceneData[sceneNum].startX < cutSceneData[sceneNum].endX)
					{
						leftOrRight = true;
					}

					QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.hiddenRecursive = false;

					float timeTaken = cutSceneStatus.time - cutSceneData[sceneNum].startTime;
					 
					// From 0.5 seconds on, the sprite sits at its end position.
					if (timeTaken >= 0.5f)
					{ 
						QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.localPositionX = cutSceneData[sceneNum].endX;
						QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.localPositionY = cutSceneData[sceneNum].endY;
						// See if we should bounce
						if (timeTaken < 1.0f)
						{
							if ((QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.textureIndex >= 6 && QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.textureIndex <= 8)
                                || (QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.textureIndex >= 10 && QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.textureIndex <= 21)
                                || (QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.textureIndex >= 25 && QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.textureIndex <= 28)
                                || (QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.textureIndex >= 31 && QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.textureIndex <= 32))
							{
								// Listed textures bounce after landing: the lift is |sin(clock ×
								// 20)| × 40 × (1 − timeTaken), so it can reach 20 units at 0.5
								// seconds and dies away at 1 second. These are the same textures
								// that skip the hop in flight, so each sprite either hops or
								// bounces.
								float left = 1f-timeTaken;
								float add = Mathf.Sin(cutSceneStatus.time * 20.0f);
								add*=40.0f*left;
								if (add<0.0f)
								{
									add=-add;
								}
								QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.localPositionY += add;
							}
						}
					}
					else
					{
						// Move twrds goal position
						float startX = cutSceneData[sceneNum].startX;
						// Linear move from start to end, with t going from 0 to 1 over the first
						// 0.5 seconds.
						float startY = cutSceneData[sceneNum].startY;
						float t = (timeTaken) / 0.5f;
						float extraX = cutSceneData[sceneNum].endX - startX;
						float extraY = cutSceneData[sceneNum].endY - startY;
						extraX *=t;
						extraY *=t;

						float extra2 = t;
						// Arc added to Y: sin(t × 3.14) × 250, so a sprite half way (t 0.5) is
						// about 250 units above the straight line; a sprite that does not move
						// gets no arc.
						extra2 = Mathf.Sin(extra2*3.14f);
						extra2*=250.0f;
						if (extraX == 0 && extraY == 0)
						{
							extra2 = 0;
						}

						QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.localPositionX = startX + extraX;
						if ((QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.textureIndex >= 6 && QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.textureIndex <= 8)
                            || (QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.textureIndex >= 10 && QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.textureIndex <= 21)
                            || (QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.textureIndex >= 25 && QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.textureIndex <= 28)
                            || (QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.textureIndex >= 31 && QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.textureIndex <= 32))
						{
							extra2 = 0; // DONT BOUNCE
						}
						QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.localPositionY = startY + extraY + extra2;
						// Facing is set only during flight, so the sprite keeps the value from its
						// last flight frame.
						QuizQuestCreate.comp.cutsceneSprite[userSpriteNum].picture.flippedX = leftOrRight;
					}

					Vector2 temp;
					temp.x = 1;
					// Text offset per unit of yscale above 1.
					int yIncrease = 100; // *(yscale-1)
					// The three speech checks can all pass in one frame; each rewrites the same
					// bubble, so speech 3 wins over 2 over 1, and a later slot wins over an
					// earlier one.
					if (cutSceneStatus.time >= cutSceneData[sceneNum].startSpeech1
					    && cutSceneStatus.time < cutSceneData[sceneNum].endSpeech1
					    && cutSceneData[sceneNum].startSpeech1 != -1)
					{
						QuizQuestCreate.comp.cutSceneSpeech1.textBox.hiddenRecursive = false;
						QuizQuestCreate.comp.cutSceneSpeech1.textBox.localPositionX = cutSceneData[sceneNum].speechX;
						QuizQuestCreate.comp.cutSceneSpeech1.textBox.localPositionY = cutSceneData[sceneNum].speechY;
						QuizQuestCreate.comp.cutSceneSpeech1.text.text = TextHandler.GetString(cutSceneData[sceneNum].speech1);

						temp.y = cutSceneData[sceneNum].yscale;
						QuizQuestCreate.comp.cutSceneSpeech1.textBox.scale = temp;
						QuizQuestCreate.comp.cutSceneSpeech1.text.localPositionY = 35 + (temp.y-1) * yIncrease;

						QuizQuestCreate.comp.cutSceneSpeech1.textBox.flippedX = leftOrRight;

						// Compares the raw text key, not the translated string. This speech also
						// shows the two message boxes and sets overrideTap, which stops taps from
						// advancing the clock.
						if (cutSceneData[sceneNum].speech1 =="cutscenespeech16Mess")
						{
							// Need to be able to see messages
							QuizQuestCreate.comp.cutSceneBox1.button.hiddenRecursive = false;
							QuizQuestCreate.comp.cutSceneBox2.button.hiddenRecursive = false;
							QuizQuestCreate.comp.overrideTap = true;
						}
					}

					if (cutSceneStatus.time >= cutSceneData[sceneNum].startSpeech2
					    && cutSceneStatus.time < cutSceneData[sceneNum].endSpeech2
					    && cutSceneData[sceneNum].startSpeech2 != -1)
					{
						QuizQuestCreate.comp.cutSceneSpeech1.textBox.hiddenRecursive = false;
						QuizQuestCreate.comp.cutSceneSpeech1.textBox.localPositionX = cutSceneData[sceneNum].speechX;
						QuizQuestCreate.comp.cutSceneSpeech1.textBox.localPositionY = cutSceneData[sceneNum].speechY;
						QuizQuestCreate.comp.cutSceneSpeech1.text.text = TextHandler.GetString(cutSceneData[sceneNum].speech2);
						
						temp.y = cutSceneData[sceneNum].yscale;
						QuizQuestCreate.comp.cutSceneSpeech1.textBox.scale = temp;
						QuizQuestCreate.comp.cutSceneSpeech1.text.localPositionY = 35 + (temp.y-1) * yIncrease;
						QuizQuestCreate.comp.cutSceneSpeech1.textBox.flippedX = leftOrRight;
					}

					if (cutSceneStatus.time >= cutSceneData[sceneNum].startSpeech3
					    && cutSceneStatus.time < cutSceneData[sceneNum].endSpeech3
					    && cutSceneData[sceneNum].startSpeech3 != -1)
					{
						QuizQuestCreate.comp.cutSceneSpeech1.textBox.hiddenRecursive = false;
						QuizQuestCreate.comp.cutSceneSpeech1.textBox.localPositionX = cutSceneData[sceneNum].speechX;
						QuizQuestCreate.comp.cutSceneSpeech1.textBox.localPositionY = cutSceneData[sceneNum].speechY;
						QuizQuestCreate.comp.cutSceneSpeech1.text.text = TextHandler.GetString(cutSceneData[sceneNum].speech3);
						
						temp.y = cutSceneData[sceneNum].yscale;
						QuizQuestCreate.comp.cutSceneSpeech1.textBox.scale = temp;
						QuizQuestCreate.comp.cutSceneSpeech1.text.localPositionY = 35 + (temp.y-1) * yIncrease;
						QuizQuestCreate.comp.cutSceneSpeech1.textBox.flippedX = leftOrRight;
					}
				}
			}
		}

		// Reached only when every occupied slot is at least 0.5 seconds past largestSpeech.
		if (usetap)
		{
			QuizQuestCreate.comp.fadebackground.hiddenRecursive = true;
			QuizQuestCreate.comp.cutSceneFadeBackground.hidden = true;

			cutSceneStatus.active = false;

			for (int i=0; i<NUM_CUT_SCENE_SPRITES; i++)
			{
				QuizQuestCreate.comp.cutsceneSprite[i].picture.hiddenRecursive = true;
			}

			restoreDisabledButtons();
		}
	}

	/// <summary>
	/// Stops the running cutscene at once, with no exit animation; unlike the end of updateCutscene
	/// it also hides the speech bubble and the two message boxes, and it leaves fadebackground
	/// alone.
	/// </summary>
	public void endCutScene()
	{
		QuizQuestCreate.comp.cutSceneFadeBackground.hidden = true;
		QuizQuestCreate.comp.cutSceneSpeech1.textBox.hiddenRecursive = true;
		QuizQuestCreate.comp.cutSceneBox1.button.hiddenRecursive = true;
		QuizQuestCreate.comp.cutSceneBox2.button.hiddenRecursive = true;
	
		cutSceneStatus.active = false;
		
		for (int i=0; i<NUM_CUT_SCENE_SPRITES; i++)
		{
			QuizQuestCreate.comp.cutsceneSprite[i].picture.hiddenRecursive = true;
		}

		restoreDisabledButtons();
	}
	
	/// <summary>
	/// Must run before any cutscene method: it sets comp and allocates the slot arrays that
	/// initCutscene writes.
	/// </summary>
	void Awake()
	{          
		m_component = this;

		cutSceneStatus.sceneNum = new int[NUM_CUT_SCENE_SPRITES];
		cutSceneStatus.spriteNum = new int[NUM_CUT_SCENE_SPRITES];
		cutSceneStatus.active = false;
	}
	
	// Use this for initialization
	void Start () 
	{
		// Marks every row with number -1; setupQuests overwrites the number of each row it parses.
		for (int i=0; i<100; i++)
		{
			questdata[i].number = -1;
		}
	}

	// Update is called once per frame
	void Update () 
	{
	}

	/// <summary>
	/// Reads the quest asset, the _B variant when GetAorB returns 1, and fills questdata from lines
	/// starting with '#' and cutSceneData from lines starting with CUTSCENE, each in file order
	/// from row 0. Column 0 is the marker and is not read. More than 100 quest lines or 150 frame
	/// lines, or a line with too few columns, throws IndexOutOfRangeException.
	/// </summary>
	public void setupQuests()
	{
		bool convert = false;

		string where = "WBWS_Quests";
		if (PlayerProgress.GetAorB()==1)
		{
			where = "WBWS_Quests_B";
		}

		string text = Data.instance.GetText(where);

		TextUtils.LineFilter lineFilter = new TextUtils.LineFilter();
        lineFilter.m_StartsWith.m_Require = new string[] { "#" };
        string[] questlines = TextUtils.Lines(text, lineFilter);

		int lnum = 0;
		foreach(string S in questlines)
		{
			// Empty entries are removed, so an empty column shifts every later field left; each
			// used column needs a value. A failed TryParse leaves the field at 0.
			string[] T = S.Split(new char[] {'\t'}, StringSplitOptions.RemoveEmptyEntries);

			convert = int.TryParse(T[1],out questdata[lnum].slot);
			convert = int.TryParse(T[2],out questdata[lnum].number);

			questType qType = questType.INVALIDTYPE;
			// Column 3 names the type; an unknown name leaves INVALIDTYPE.
			switch (T[3])
			{
			case "FINDXHORIZONTAL":
				qType = questType.FINDXHORIZONTAL;
				break;
			case "FINDXVERTICAL":
				qType = questType.FINDXVERTICAL;
				break;
			case "FINDXDIAGONAL":
				qType = questType.FINDXDIAGONAL;
				break;
			case "FINDXWORDS":
				qType = questType.FINDXWORDS;
				break;
			case "FINDWORDBEGINNINGWITH":
				qType = questType.FINDWORDBEGINNINGWITH;
				break;
			case "FINDWORDENDINGWITH":
				qType = questType.FINDWORDENDINGWITH;
				break;
			case "FINDWORDSTARTANDENDWITH":
				qType = questType.FINDWORDSTARTANDENDWITH;
				break;
			case "COMPLETETHEMEDSECTION":
				qType = questType.COMPLETETHEMEDSECTION;
				break;
			case "FINDSECRETMESSAGEWORD":
				qType = questType.FINDSECRETMESSAGEWORD;
				break;
			case "FINDATROPHY":
				qType = questType.FINDATROPHY;
				break;
			case "USEHINT":
				qType = questType.USEHINT;
				break;
			case "USEGOLDENFRAME":
				qType = questType.USEGOLDENFRAME;
				break;
			case "PLAYFORXMOREMINUTES":
				qType = questType.PLAYFORXMOREMINUTES;
				break;
				
			case "TIMEDCOMPLETETHEMED":
				qType = questType.TIMEDCOMPLETETHEMED;
				break;
			case "COMPLETEATROPHYSET":
				qType = questType.COMPLETEATROPHYSET;
				break;
			case "FINDXDIAGONALINAROW":
				qType = questType.FINDXDIAGONALINAROW;
				break;
			case "FINDXHORIZONTALINAROW":
				qType = questType.FINDXHORIZONTALINAROW;
				break;
			case "FINDXVERTICALINAROW":
				qType = questType.FINDXVERTICALINAROW;
				break;
			case "COMPLETETOPROW":
				qType = questType.COMPLETETOPROW;
				break;
			case "COMPLETEBOTTOMROW":
				qType = questType.COMPLETEBOTTOMROW;
				break;
			case "COMPLETELEFTCOLUMN":
				qType = questType.COMPLETELEFTCOLUMN;
				break;
			case "COMPLETERIGHTCOLUMN":
				qType = questType.COMPLETERIGHTCOLUMN;
				break;
			case "COMPLETEXXXPUZZLE":
				qType = questType.COMPLETEXXXPUZZLE;
				break;
			case "FINDTHEWORDXXX":
				qType = questType.FINDTHEWORDXXX;
				break;
			case "EARNXCOINS":
				qType = questType.EARNXCOINS;
				break;
			case "COMPLETEXLEVELS":
				qType = questType.COMPLETEXLEVELS;
				break;
			case "FINDXTROPHIES":
				qType = questType.FINDXTROPHIES;
				break;
			case "COMPLETEXSPECIALS":
				qType = questType.COMPLETEXSPECIALS;
				break;
			case "USEXPOWERUPSTYPEY":
				qType = questType.USEXPOWERUPSTYPEY;
				break;
			case "COMPLETEXACHIEVEMENTS":
				qType = questType.COMPLETEXACHIEVEMENTS;
				break;
			case "PLAYXMOREMINUTES":
				qType = questType.PLAYXMOREMINUTES;
				break;
			case "COMPLETEXCHAPTERS":
				qType = questType.COMPLETEXCHAPTERS;
				break;
			case "COMPLETEROUNDINXTIME":
				qType = questType.COMPLETEROUNDINXTIME;
				break;
			case "ANSWERXQUESTIONSTYPEY":
				qType = questType.ANSWERXQUESTIONSTYPEY;
				break;
			case "ANSWERXQUESTIONS":
				qType = questType.ANSWERXQUESTIONS;
				break;
			case "FINDATROPHYSET":
				qType = questType.FINDATROPHYSET;
				break;

			default:
				break;
			}

			questdata[lnum].type = qType;
			questdata[lnum].subtype = T[4];
			questdata[lnum].title = T[5];
			convert = int.TryParse(T[6],out questdata[lnum].M1);
			convert = int.TryParse(T[7],out questdata[lnum].M2);
			
			lnum++;
		}

        lineFilter.m_StartsWith.m_Require = new string[] { "CUTSCENE" };
        questlines = TextUtils.Lines(text, lineFilter);

		int csnum = 0;
		foreach(string S in questlines)
		{
			string[] T = S.Split(new char[] {'\t'}, StringSplitOptions.RemoveEmptyEntries);
			convert = int.TryParse(T[1],out cutSceneData[csnum].imageNo);
			convert = int.TryParse(T[2],out cutSceneData[csnum].startX);
			convert = int.TryParse(T[3],out cutSceneData[csnum].startY);
			convert = int.TryParse(T[4],out cutSceneData[csnum].endX);
			convert = int.TryParse(T[5],out cutSceneData[csnum].endY);
			// float.TryParse here uses the current culture's number format for the decimal
			// separator.
			convert = float.TryParse(T[6],out cutSceneData[csnum].startTime);
			cutSceneData[csnum].speech1 = T[7];
			convert = float.TryParse(T[8],out cutSceneData[csnum].startSpeech1);
			convert = float.TryParse(T[9],out cutSceneData[csnum].endSpeech1);

			cutSceneData[csnum].speech2 = T[10];
			convert = float.TryParse(T[11],out cutSceneData[csnum].startSpeech2);
			convert = float.TryParse(T[12],out cutSceneData[csnum].endSpeech2);
			
			cutSceneData[csnum].speech3 = T[13];
			convert = float.TryParse(T[14],out cutSceneData[csnum].startSpeech3);
			convert = float.TryParse(T[15],out cutSceneData[csnum].endSpeech3);
			convert = int.TryParse(T[16],out cutSceneData[csnum].speechX);
			convert = int.TryParse(T[17],out cutSceneData[csnum].speechY);
			convert = float.TryParse(T[18],out cutSceneData[csnum].yscale);

			// On a thin screen the frame's Y values and the bubble's Y move down by 100; X is
			// unchanged.
			if (Example.comp.thinScreen)
			{
				cutSceneData[csnum].startY -= 100; // only move Y
				cutSceneData[csnum].endY -= 100; // only move Y
				cutSceneData[csnum].speechY -= 100; // only move Y
			}

			csnum++;
		}
	}

	/// <summary>
	/// Returns the index of the first group, from 0, whose three stored values are not all 65535,
	/// or MAX_GAME_QUESTS when groups 0 to 9 are all complete. Example: groups 0 and 1 fully beaten
	/// and group 2 slot 1 at 3 gives 2. Every event method calls this afresh, so play moves to the
	/// next group as soon as the last quest of a group is stored as beaten.
	/// </summary>
	public int findFirstNonCompleteQuestGroup()
	{
		bool foundGroup = false;
		int qSetNum = 0;
		while (!foundGroup)
		{
			foundGroup = true; // Assume all done..
			if (
				(PlayerProgress.GetHasPlayerBeatenQuests(qSetNum*3+0) == 65535)
				&&
				(PlayerProgress.GetHasPlayerBeatenQuests(qSetNum*3+1) == 65535)
				&&
				(PlayerProgress.GetHasPlayerBeatenQuests(qSetNum*3+2) == 65535)
				)
			{
				// Group complete, so the next one is tried.
				foundGroup = false; // False
			}
			
			if (!foundGroup)
			{
				qSetNum++;
				if (qSetNum==MAX_GAME_QUESTS)
				{
					foundGroup = true;
				}
			}
		}

		return qSetNum;
	}

	/// <summary>
	/// True only once all MAX_GAME_QUESTS groups are complete.
	/// </summary>
	public bool hasPlayerBeatenLastQuestInSlot(int slot)
	{
		int qSetNum = findFirstNonCompleteQuestGroup();
		
		if (qSetNum == MAX_GAME_QUESTS)
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// A slot of the current group counts as beaten when its stored count equals the target M1 or
	/// holds the 65535 marker. Example: M1 5 and stored 5 give true even before the marker is
	/// written.
	/// </summary>
	public bool hasPlayerBeatenQuestInSlot(int slot)
	{
		int qSetNum = findFirstNonCompleteQuestGroup();

		int initialVal = PlayerProgress.GetHasPlayerBeatenQuests(qSetNum*3+slot);
		int maxVal = questdata[qSetNum*3+slot].M1;

		if (initialVal == maxVal)
		{ 
			return true;
		}
		else if (initialVal == 65535)
		{ 
			return true;
		}

		return false;
	}

	/// <summary>
	/// Builds only the progress suffix for a slot: " (3/5)" for a count quest at 3 of 5, " (01:30 /
	/// 05:00)" for a play-time quest, "---" when no quests are left, for one-step targets and for
	/// COMPLETEROUNDINXTIME, and an empty string for FINDTHEWORDXXX, COMPLETEXXXPUZZLE and unknown
	/// types. forcereportcompleted shows the target as reached; showlastgroup looks at the group
	/// before the current one, clamped at 0.
	/// </summary>
	public string findProgressofValidQuestforSlotNum(int slot, bool forcereportcompleted,bool showlastgroup)
	{
		int qSetNum = findFirstNonCompleteQuestGroup();

		// If we get here, we should be dealing with the last quest group
		if (qSetNum == MAX_GAME_QUESTS)
		{
			return "---";
		}

		if (showlastgroup)
		{
			qSetNum--;
			if (qSetNum < 0)
			{
				qSetNum = 0;
			}
		}

		string s = string.Empty;
		questType qType = questdata[qSetNum*3+slot].type;	
		int playerStatus = PlayerProgress.GetHasPlayerBeatenQuests(qSetNum*3+slot);
		int finalStatus = questdata[qSetNum*3+slot].M1;

		if (forcereportcompleted)
		{
			playerStatus = finalStatus;
		}

		switch (qType)
		{
		case questType.FINDXHORIZONTAL:
		case questType.FINDXVERTICAL:				
		case questType.FINDXDIAGONAL:				
		case questType.FINDXWORDS:				
		case questType.FINDWORDBEGINNINGWITH:
		case questType.FINDWORDENDINGWITH:			
		case questType.FINDWORDSTARTANDENDWITH:
		case questType.COMPLETETHEMEDSECTION:
		case questType.FINDSECRETMESSAGEWORD:			
		case questType.FINDATROPHY:
		case questType.COMPLETEATROPHYSET:			
		case questType.FINDXDIAGONALINAROW:
		case questType.USEGOLDENFRAME:
		case questType.COMPLETETOPROW:
		case questType.COMPLETEBOTTOMROW:
		case questType.COMPLETELEFTCOLUMN:
		case questType.COMPLETERIGHTCOLUMN:
		case questType.USEHINT:
		case questType.TIMEDCOMPLETETHEMED:
		case questType.FINDXHORIZONTALINAROW:
		case questType.FINDXVERTICALINAROW:
		case questType.EARNXCOINS:
		case questType.COMPLETEXLEVELS:
		case questType.FINDXTROPHIES:
		case questType.COMPLETEXSPECIALS:
		case questType.USEXPOWERUPSTYPEY:
		case questType.COMPLETEXACHIEVEMENTS:
		case questType.COMPLETEXCHAPTERS:
		case questType.ANSWERXQUESTIONSTYPEY:
		case questType.ANSWERXQUESTIONS:
		case questType.FINDATROPHYSET:
			if (playerStatus==65535)
			{
				// The beaten marker is shown as the target rather than as 65535.
				playerStatus = finalStatus;
			}
		// A target of 1 gives "---" instead of " (1/1)" or " (0/1)".
		if (finalStatus != 1) // else quest is go to this, cant see the point in stating 2/2
		{
			s = s + " ("+playerStatus+"/"+finalStatus+")";
		}
		if (finalStatus == 1)
		{
			s = "---";
		}
			break;
			
		case questType.FINDTHEWORDXXX:
			break;
			
		case questType.COMPLETEXXXPUZZLE:
			break;

		case questType.PLAYFORXMOREMINUTES:
		case questType.PLAYXMOREMINUTES:
			if (playerStatus==65535)
			{
				playerStatus = finalStatus;
			}
			s = s + " ("+getTimeString(playerStatus)+" / "+getTimeString(finalStatus)+")";
			break;
			
		case questType.COMPLETEROUNDINXTIME:
			s = "---";
			break;
			
		default:
			break;
		}
		
		return s;
	}

	/// <summary>
	/// Returns the translated title of the slot's quest. When every group is done it returns the
	/// no-more-quests text, unless showlastgroup is set, which steps back to group 9.
	/// </summary>
	public string findTitleofValidQuestforSlotNum(int slot,  bool forcereportcompleted,bool showlastgroup)
	{
		int qSetNum = findFirstNonCompleteQuestGroup();

		// If we get here, we should be dealing with the last quest group
		if ((qSetNum == MAX_GAME_QUESTS) && (!showlastgroup))
		{
			// When we beat the game, this is what we see....
			return TextHandler.GetString("nomorequestsMess");
		}

		if (showlastgroup)
		{
			qSetNum--;
			if (qSetNum < 0)
			{
				qSetNum = 0;
			}
		}

		return TextHandler.GetString(questdata[qSetNum*3+slot].title);

	}

	/// <summary>
	/// Title followed by the same count or time suffix as findProgressofValidQuestforSlotNum, but a
	/// one-step target adds nothing rather than "---", and FINDATROPHYSET and COMPLETEROUNDINXTIME
	/// show the title alone. The SetQuest methods store its result for the popups.
	/// </summary>
	public string findNameofValidQuestforSlotNum(int slot,  bool forcereportcompleted,bool showlastgroup)
	{
		int qSetNum = findFirstNonCompleteQuestGroup();
		
		// If we get here, we should be dealing with the last quest group
		if (qSetNum == MAX_GAME_QUESTS)
		{
			// When we beat the game, this is what we see....
			return TextHandler.GetString("nomorequestsMess");
		}

		if (showlastgroup)
		{
			qSetNum--;
			if (qSetNum < 0)
			{
				qSetNum = 0;
			}
		}

		string s = TextHandler.GetString(questdata[qSetNum*3+slot].title);
		
		questType qType = questdata[qSetNum*3+slot].type;
		
		int playerStatus = PlayerProgress.GetHasPlayerBeatenQuests(qSetNum*3+slot);
		int finalStatus = questdata[qSetNum*3+slot].M1;
		
		if (forcereportcompleted)
		{
			playerStatus = finalStatus;
		}

		switch (qType)
		{
		case questType.FINDXHORIZONTAL:
		case questType.FINDXVERTICAL:				
		case questType.FINDXDIAGONAL:				
		case questType.FINDXWORDS:				
		case questType.FINDWORDBEGINNINGWITH:
		case questType.FINDWORDENDINGWITH:			
		case questType.FINDWORDSTARTANDENDWITH:
		case questType.COMPLETETHEMEDSECTION:
		case questType.FINDSECRETMESSAGEWORD:			
		case questType.FINDATROPHY:
		case questType.COMPLETEATROPHYSET:			
		case questType.FINDXDIAGONALINAROW:
		case questType.USEGOLDENFRAME:
		case questType.COMPLETETOPROW:
		case questType.COMPLETEBOTTOMROW:
		case questType.COMPLETELEFTCOLUMN:
		case questType.COMPLETERIGHTCOLUMN:
		case questType.USEHINT:
		case questType.TIMEDCOMPLETETHEMED:
		case questType.FINDXHORIZONTALINAROW:
		case questType.FINDXVERTICALINAROW:
		case questType.EARNXCOINS:
		case questType.COMPLETEXLEVELS:
		case questType.FINDXTROPHIES:
		case questType.COMPLETEXSPECIALS:
		case questType.USEXPOWERUPSTYPEY:
		case questType.COMPLETEXACHIEVEMENTS:
		case questType.COMPLETEXCHAPTERS:
		case questType.ANSWERXQUESTIONSTYPEY:
		case questType.ANSWERXQUESTIONS:
			if (playerStatus==65535)
			{
				playerStatus = finalStatus;
			}
			if (finalStatus != 1) // else quest is go to this, cant see the point in stating 2/2
			{
				s = s + " ("+playerStatus+"/"+finalStatus+")";
			}
			break;
			
		case questType.FINDTHEWORDXXX:
			break;
			
		case questType.COMPLETEXXXPUZZLE:
			break;
			
		case questType.PLAYFORXMOREMINUTES:
		case questType.PLAYXMOREMINUTES:
			if (playerStatus==65535)
			{
				playerStatus = finalStatus;
			}
			s = s + " ("+getTimeString(playerStatus)+" / "+getTimeString(finalStatus)+")";
			break;

		default:
			break;
		}

		return s;
	}

	/// <summary>
	/// Formats seconds as mm:ss, dropping whole hours. Example: 3725 gives 3725 % 3600 = 125, shown
	/// as 02:05.
	/// </summary>
	private string getTimeString(int tm)
	{
		int t = tm;
		int mins = (t%(3600))/60;
		int secs = (t%(3600))%60;
		string s1,s2;
		
		if (mins < 10) 
		{
			s1 = "0"+mins.ToString();
		}
		else
		{
			s1 = mins.ToString();
		}
		
		
		if (secs < 10)
		{
			s2 = "0"+secs.ToString();
		}
		else
		{
			s2 = secs.ToString();
		}
		
		return s1 + ":" + s2;
	}

	/// <summary>
	/// Called per word found. For each unbeaten quest of the current group, the four counting types
	/// add one and are beaten when the count equals M1, otherwise stored with a progress popup; the
	/// three in-a-row types have their count reset to 0 without a popup; other types are left
	/// alone. Example: FINDXWORDS with M1 5 and stored 4 becomes 5 and is beaten.
	/// </summary>
	public void DealWithQuestsAfterWordFound()
	{
		int qSetNum = findFirstNonCompleteQuestGroup();

		// If we get here, dont deal with any more quests, theyre over
		if (qSetNum == MAX_GAME_QUESTS)
		{
			return;
		}
		
		for (int i=0; i<3; i++)
		{
			// Are we test unstarted quests...
			int playerStatus = PlayerProgress.GetHasPlayerBeatenQuests(qSetNum*3+i);
			// Skips quests already beaten.
			if (playerStatus == 65535)
			{
				continue;
			}

			questType qType = questdata[qSetNum*3+i].type;
			
			switch (qType)
			{
			case questType.FINDXHORIZONTAL:
				playerStatus++;
				if (playerStatus == questdata[qSetNum*3+i].M1)
				{
					SetQuestBeaten(qSetNum*3+i);
				}
				else
				{
					SetQuestProgressed(qSetNum*3+i, playerStatus);
				}
				break;
			case questType.FINDXVERTICAL:
				playerStatus++;
				if (playerStatus == questdata[qSetNum*3+i].M1)
				{
					SetQuestBeaten(qSetNum*3+i);
				}
				else
				{
					SetQuestProgressed(qSetNum*3+i, playerStatus);
				}
				break;
			case questType.FINDXDIAGONAL:
				playerStatus++;
				if (playerStatus == questdata[qSetNum*3+i].M1)
				{
					SetQuestBeaten(qSetNum*3+i);
				}
				else
				{
					SetQuestProgressed(qSetNum*3+i, playerStatus);
				}
				break;
			case questType.FINDXWORDS:
				playerStatus++;
				if (playerStatus == questdata[qSetNum*3+i].M1)
				{
					SetQuestBeaten(qSetNum*3+i);
				}
				else
				{
					SetQuestProgressed(qSetNum*3+i, playerStatus);
				}
				break;
			case questType.FINDWORDBEGINNINGWITH:
				break;
			case questType.FINDWORDENDINGWITH:
				break;
			case questType.FINDWORDSTARTANDENDWITH:
				break;
			case questType.FINDXDIAGONALINAROW:
				SetQuestProgressedNoInfo(qSetNum*3+i, 0);
				break;
			case questType.FINDXHORIZONTALINAROW:
				SetQuestProgressedNoInfo(qSetNum*3+i, 0);
				break;
			case questType.FINDXVERTICALINAROW:
				SetQuestProgressedNoInfo(qSetNum*3+i, 0);
				break;
			case questType.FINDTHEWORDXXX:
				break;
			}
		}
	}

	/// <summary>
	/// Stores a count and refreshes the progress string, with no popup, sound or flag. qnum % 3
	/// gives the slot because rows are group × 3 + slot, e.g. row 7 is slot 1. The string is built
	/// after the store, so it shows the new count.
	/// </summary>
	private void SetQuestProgressedNoInfo(int qnum, int qstatus)
	{
		PlayerProgress.SetHasBeatenQuest(qnum,qstatus);
		
		int sn = qnum%3;
		questprogressinfostring = comp.findNameofValidQuestforSlotNum(sn,false,false);
	}


	/// <summary>
	/// As SetQuestProgressedNoInfo, but also queues the progress popup, plays its sound and sets
	/// justProgressedAQuest.
	/// </summary>
	private void SetQuestProgressed(int qnum, int qstatus)
	{
		PlayerProgress.SetHasBeatenQuest(qnum,qstatus);

		int sn = qnum%3;
		questprogressinfostring = comp.findNameofValidQuestforSlotNum(sn,false,false);

		PopupQQ2.comp.QueueAQuestProgress();
		Sfx.instance.Play("questprogress");
		Example.comp.justProgressedAQuest = true;
	}

	// Used for quests started in the previously started questset
	public void SetQuestBeatenNoNewPopup(int qnum)
	{
		// The name string is built before 65535 is stored: once the marker is written the group
		// may count as complete, and findNameofValidQuestforSlotNum would then describe the next
		// group's slot.
		int sn = qnum%3;
		questinfostring = comp.findNameofValidQuestforSlotNum(sn,true,false);
		
		PlayerProgress.SetHasBeatenQuest(qnum,65535);
	}
	
	// Used for quests started in the current questset...
	public void SetQuestBeaten(int qnum)
	{
		// Same ordering as SetQuestBeatenNoNewPopup; afterwards it also queues the QUEST_BEATEN
		// popup and sets justBeatenAQuest.
		int sn = qnum%3;
		questinfostring = comp.findNameofValidQuestforSlotNum(sn,true,false);

		PlayerProgress.SetHasBeatenQuest(qnum,65535);
		PopupQQ.comp.QueueAPopup(PopupQQ.popupid.QUEST_BEATEN);
		Example.comp.justBeatenAQuest = true;
	}
	
	public string GetQuestProgressInfoString()
	{
		return questprogressinfostring;
	}
	
	public string GetQuestInfoString()
	{
		return questinfostring;
	}

	/// <summary>
	/// Routes a game event to the current group's unbeaten quests, ignoring events below
	/// START_QUESTS_AT_THIS_LEVEL or after all groups are done. A quest reacts only to an event of
	/// its own type, except that ANSWERXQUESTIONS quests also react to ANSWERXQUESTIONSINCORRECT.
	/// COMPLETEXSPECIALS, COMPLETEXCHAPTERS, COMPLETEXACHIEVEMENTS and FINDXTROPHIES are beaten on
	/// an exact match with M1.
	/// </summary>
	public void EventHappened(questType qtype)
	{
		if (QuizQuestQuestions.comp.getLevelIndex() < START_QUESTS_AT_THIS_LEVEL)
		{
			return;
		}

		int qSetNum = findFirstNonCompleteQuestGroup();
		
		// If we get here, dont deal with any more quests, theyre over
		if (qSetNum == MAX_GAME_QUESTS)
		{
			return;
		}
		
		for (int i=0; i<3; i++)
		{
			// Are we test unstarted quests...
			int playerStatus = PlayerProgress.GetHasPlayerBeatenQuests(qSetNum*3+i);
			if (playerStatus == 65535)
			{
				continue;
			}
			
			questType qType = questdata[qSetNum*3+i].type;
			
			switch (qType)
			{

			case questType.COMPLETEXLEVELS:
				if (qtype == questType.COMPLETEXLEVELS)
				{
					playerStatus++;
					// At or past the target: a quest swapped for this one may bring a higher count.
					if (playerStatus >= questdata[qSetNum*3+i].M1)
					{
						SetQuestBeaten(qSetNum*3+i);
					}
					else
					{
						SetQuestProgressed(qSetNum*3+i, playerStatus);
					}
				}
				break;
			case questType.COMPLETEXSPECIALS:
				if (qtype == questType.COMPLETEXSPECIALS)
				{
					playerStatus++;
					if (playerStatus == questdata[qSetNum*3+i].M1)
					{
						SetQuestBeaten(qSetNum*3+i);
					}
					else
					{
						SetQuestProgressed(qSetNum*3+i, playerStatus);
					}
				}
				break;
			case questType.COMPLETEXCHAPTERS:
				if (qtype == questType.COMPLETEXCHAPTERS)
				{
					playerStatus++;
					if (playerStatus == questdata[qSetNum*3+i].M1)
					{
						SetQuestBeaten(qSetNum*3+i);
					}
					else
					{
						SetQuestProgressed(qSetNum*3+i, playerStatus);
					}
				}
				break;
			case questType.COMPLETEXACHIEVEMENTS:
				if (qtype == questType.COMPLETEXACHIEVEMENTS)
				{
					playerStatus++;
					if (playerStatus == questdata[qSetNum*3+i].M1)
					{
						SetQuestBeaten(qSetNum*3+i);
					}
					else
					{
						SetQuestProgressed(qSetNum*3+i, playerStatus);
					}
				}
				break;
			case questType.COMPLETEROUNDINXTIME:
				if (qtype == questType.COMPLETEROUNDINXTIME)
				{
					// Lets work out the current time...
					int ct = (int)Example.comp.currentQuizStatus.timeTaken;
					// The round time is truncated to whole seconds and must be below M1: 41.7
					// seconds becomes 41, which beats a limit of 45; a slower round leaves the
					// quest unchanged.
					if (ct < questdata[qSetNum*3+i].M1)
					{
						SetQuestBeaten(qSetNum*3+i);
					}
				}
				break;
			case questType.FINDXTROPHIES:
				if (qtype == questType.FINDXTROPHIES)
				{
					playerStatus++;
					if (playerStatus == questdata[qSetNum*3+i].M1)
					{
						SetQuestBeaten(qSetNum*3+i);
					}
					else if (playerStatus <questdata[qSetNum*3+i].M1)
					{
						// A count already past M1 is not stored.
						SetQuestProgressed(qSetNum*3+i, playerStatus);
					}
				}
				break;
			case questType.ANSWERXQUESTIONSTYPEY:
				if (qtype == questType.ANSWERXQUESTIONSTYPEY)
				{
					// Two-step finish: reaching the target only moves answerXQuestionsTypeYStatus
					// from 0 to 1, without storing the count, and the quest is stored as beaten on
					// a later call that finds the status at 2.
					if (Example.comp.answerXQuestionsTypeYStatus == 2)
					{
						SetQuestBeaten(qSetNum*3+i);
					}
					else
					{
						int currQuestNum = Example.comp.currentQuizStatus.numberList[Example.comp.currentQuizStatus.index]; // Update the last index added
						// Only answers whose question category equals M2 count.
						if (QuizQuestQuestions.comp.getCategory(currQuestNum) == questdata[qSetNum*3+i].M2)
						{
							playerStatus++;
							if (playerStatus >= questdata[qSetNum*3+i].M1)
							{
								if (Example.comp.answerXQuestionsTypeYStatus == 0)
								{
									Example.comp.answerXQuestionsTypeYStatus = 1; // Celebrate and set off
								}
							}
							else
							{
								SetQuestProgressed(qSetNum*3+i, playerStatus);
							}
						}
					}
				}
				break;
			case questType.ANSWERXQUESTIONS:
				if (qtype == questType.ANSWERXQUESTIONSINCORRECT)
				{
					// A wrong answer resets progress to 0 without a popup, but only while the
					// status is still 0.
					if (Example.comp.answerXQuestionsStatus == 0)
					{
						// Wrong answer found above
						SetQuestProgressedNoInfo(qSetNum*3+i, 0);
					}
				}
				if (qtype == questType.ANSWERXQUESTIONS)
				{
					// Same two-step finish as ANSWERXQUESTIONSTYPEY, through
					// answerXQuestionsStatus; counts are stored without a popup.
					if (Example.comp.answerXQuestionsStatus == 2)
					{
						SetQuestBeaten(qSetNum*3+i);
					}
					else
					{
						playerStatus++;
						if (playerStatus >= questdata[qSetNum*3+i].M1)
						{
							if (Example.comp.answerXQuestionsStatus == 0)
							{
								Example.comp.answerXQuestionsStatus = 1; // Celebrate and set off
							}
						}
						else
						{
							SetQuestProgressedNoInfo(qSetNum*3+i, playerStatus);
						}
					}
				}
				break;
			case questType.FINDATROPHYSET:
				if (qtype == questType.FINDATROPHYSET)
				{
					// Counts owned trophies 0 to 14 and beats the quest when the count is a
					// multiple of 3: 6 owned beats it, 7 does not.
					int sz = 0;
					for (int trophyNum = 0 ; trophyNum < 15 ; trophyNum++)
					{
						if (PlayerProgress.GetDoesPlayerOwnTrophy(trophyNum)==1)
						{
							sz++;
						}
					}
					if (sz%3 == 0)
					{
						SetQuestBeaten(qSetNum*3+i);
					}
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Feeds a used power-up of number pNum to the current group's USEXPOWERUPSTYPEY quests. It
	/// stops at the first matching quest it stores and returns true; false means no quest was
	/// advanced. Example: M1 3, M2 2, stored 2: pNum 2 raises the count to 3 and beats the quest.
	/// </summary>
	public bool PowerUpEvent(int pNum)
	{
		int qSetNum = findFirstNonCompleteQuestGroup();
		
		// If we get here, dont deal with any more quests, theyre over
		if (qSetNum == MAX_GAME_QUESTS)
		{
			return false;
		}
		
		for (int i=0; i<3; i++)
		{
			// Are we test unstarted quests...
			int playerStatus = PlayerProgress.GetHasPlayerBeatenQuests(qSetNum*3+i);
			if (playerStatus == 65535)
			{
				continue;
			}
			
			questType qType = questdata[qSetNum*3+i].type;

			switch (qType)
			{
			case questType.USEXPOWERUPSTYPEY:
				// A power-up quest of another type is passed over for the later slots.
				if (pNum != questdata[qSetNum*3+i].M2)
				{
					// continue here applies to the enclosing for loop.
					continue;
				}
				playerStatus++;
				if (playerStatus == questdata[qSetNum*3+i].M1)
				{
					SetQuestBeaten(qSetNum*3+i);
					return true;
				}
				else if (playerStatus <questdata[qSetNum*3+i].M1)
				{
					SetQuestProgressed(qSetNum*3+i, playerStatus);
					return true;
				}
				// A count already above M1 falls through here and the loop goes on.
				break;
			}
		}

		return false;
	}

	/// <summary>
	/// Adds play time to the current group's play-time quests. The time is truncated per call, so
	/// 2.7 adds 2; counts are stored without a popup, and the quest is beaten once the total
	/// reaches M1 seconds.
	/// </summary>
	public void QuestTimeProgressed(float time)
	{
		int qSetNum = findFirstNonCompleteQuestGroup();
		
		// If we get here, dont deal with any more quests, theyre over
		if (qSetNum == MAX_GAME_QUESTS)
		{
			return;
		}
		
		for (int i=0; i<3; i++)
		{
			// Are we test unstarted quests...
			int playerStatus = PlayerProgress.GetHasPlayerBeatenQuests(qSetNum*3+i);
			if (playerStatus == 65535)
			{
				continue;
			}
			
			questType qType = questdata[qSetNum*3+i].type;
			
			switch (qType)
			{
				
			case questType.PLAYFORXMOREMINUTES:
			case questType.PLAYXMOREMINUTES:
				playerStatus+=(int)time;
				if (playerStatus >= questdata[qSetNum*3+i].M1)
				{
					SetQuestBeaten(qSetNum*3+i);
				}
				else
				{
					SetQuestProgressedNoInfo(qSetNum*3+i, playerStatus);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Checks each unbeaten quest of the current group with TextDataCreator.checkValidQuest,
	/// passing the amount still needed (M1 minus the stored count) and the subtype. A quest that
	/// fails is replaced, in questdata only and with PlayerProgress untouched, by a
	/// complete-5-levels quest titled extraquestMess; a later setupQuests call reloads the row from
	/// the asset.
	/// </summary>
	public void ensureCurrentQuestsAreBeatable()
	{
		int qSetNum = findFirstNonCompleteQuestGroup();
		
		// If we get here, dont deal with any more quests, theyre over
		if (qSetNum == MAX_GAME_QUESTS)
		{
			return;
		}
		
		for (int i=0; i<3; i++)
		{
			// Are we test unstarted quests...

			questType qType = questdata[qSetNum*3+i].type;

			int playerStatus = PlayerProgress.GetHasPlayerBeatenQuests(qSetNum*3+i);
			if (playerStatus == 65535)
			{
				continue;
			}

			int finalStatus = questdata[qSetNum*3+i].M1;
			int qVal = finalStatus - playerStatus;

			string category = questdata[qSetNum*3+i].subtype;

			if (!TextDataCreator.comp.checkValidQuest(qType,qVal, category))
			{
				questdata[qSetNum*3+i].type = questType.COMPLETEXLEVELS;
				questdata[qSetNum*3+i].subtype = "NULL";
				questdata[qSetNum*3+i].title = "extraquestMess";
				// The old quest's stored count is kept: with 7 stored, the next completed level
				// gives 8, which the at-or-above test in EventHappened accepts as beaten.
				questdata[qSetNum*3+i].M1 = 5;
				questdata[qSetNum*3+i].M2 = 0;
			}
		}
	}
}
