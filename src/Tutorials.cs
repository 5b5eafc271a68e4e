/*
 * Runs the in-game power-up tutorials as a state machine on a popup panel. CreateTutorial builds
 * the panel and must run first; processTutorial does the work, and since this class's Update is
 * empty, a caller has to invoke it each frame. While idle it queues requests read from
 * Example.comp.doThisTutorial and starts the oldest, then steps through PRESTART (game buttons
 * disabled), START (texts and finger set), WAITING_FOR_INPUT (panel slides in, finger bobs) and,
 * after the second X press, DISMISS_POPUP (buttons restored, panel hidden).
 */
using UnityEngine;
using Supersonic;

public class Tutorials : MonoBehaviour
{
	public NuiPicture		tutorialbackground;
	public NuiContainer		tutorialContainer;
	NuiFlowingText			tutorialtext1;
	public NuiPicture		indexfinger;
	NuiText					tutorialTitle;
	NuiButton				xButton;
	
	public bool				doingTutorial;
	
	public enum tutorialstatus
	{
		PRESTART,
		START,
		WAITING_FOR_INPUT,
		DISMISS_POPUP,
	}
	
	public tutorialstatus	tutorialStatus;
	/// <summary>
	/// Set to -1 when a tutorial starts and to 255 on an X press.
	/// </summary>
	public int				buttonPress;
	public bool				menuFromTutorial;
	
	public enum tutorialid
	{
		NONE,
		FIRST_POWERUP_POWERPILL,
		FIRST_POWERUP_FIFTYFIFTY,
		FIRST_POWERUP_SECONDCHANCE,
	}
	
	public tutorialid		tutorialID;
	
	public const int		TOP_BUTTONS_DISABLED	= 0;
	public const int		NAV_BUTTONS_DISABLED	= 1;
	public const int		GRID_DISABLED			= 2;
	
	public int[]			disabledButtonsArray = new int[50];
	public int				disabledButtonsArrayIndex;
	public bool				restartTimerFlag;
	
	/// <summary>
	/// lessonUserData counts X presses for the running tutorial; it is zeroed in START.
	/// </summary>
	public static int[]		lessonStatus = new int[20];
	public static int[]		lessonUserData = new int[20];
	public static float[]	lessonTimer = new float[20];
	
	float					tutorialTimer;
	float					scanForTutorialTimer;
	Color					textCol;
	Color					headingCol;
	
	/// <summary>
	/// First-in-first-out queue of ten slots; index 0 is next, and NONE marks an empty slot.
	/// </summary>
	public static tutorialid[]	tutorialQueue = new tutorialid[10];
	
	private static Tutorials m_component	= null;
	public static Tutorials comp
	{
		get
		{
			return m_component;
		}
	}
	
	void Awake()
	{
		m_component = this;
		// The queue is static, so it outlives this component and is cleared when a new one wakes.
		for (int kk=0;kk<10;kk++)
		{
			tutorialQueue[kk]=tutorialid.NONE;
		}

   }
	// Use this for initialization
	void Start ()
	{
		scanForTutorialTimer=0.0f;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	/// <summary>
	/// Set back to true on every pass and cleared once the panel reaches its resting x of 60; hides
	/// the finger while sliding.
	/// </summary>
	bool containerMoving = true;
	const int TUTORIAL_BUTTON_Y=-50;
	public void processTutorial()
	{
		Color sc=Color.white;
		sc.r=0.5f;
		sc.b=0.5f;

		// When idle, a dequeued tutorial only sets PRESTART and returns, so PRESTART runs on the
		// next call.
		if (comp.doingTutorial == false)
		{
			LookToSeeIfATutorialShouldBeStarted();
			if(tutorialQueue[0]!=tutorialid.NONE)
			{
				comp.doingTutorial=true;
				comp.tutorialStatus=tutorialstatus.PRESTART;
				comp.tutorialID=tutorialQueue[0];
				
				// Starts off to the right so WAITING_FOR_INPUT can slide it in.
				tutorialContainer.localPositionX=600;
				
				// Shifts the queue forward one slot and frees the last.
				for (int kk=1;kk<10;kk++)
				{
					tutorialQueue[kk-1]=tutorialQueue[kk];
				}
				
				tutorialQueue[9]=tutorialid.NONE;
				
			}
			return;
		}

		// While a popup shows, the panel and finger are hidden and the state is left as is, so the
		// tutorial resumes afterwards.
		if (PopupQQ.comp.doingPopup)
		{
			tutorialContainer.hiddenRecursive = true;
			indexfinger.hiddenRecursive=true;
			return;
		}
		else
		{
			tutorialContainer.hiddenRecursive = false;
		}

		containerMoving=true;
		// Hidden by default each pass; WAITING_FOR_INPUT shows it again once the panel stops.
		indexfinger.hiddenRecursive=true;
		
		switch(tutorialStatus)
		{
			case tutorialstatus.PRESTART:
			{
				buttonPress=-1;
				disabledButtonsArrayIndex=0;
				// Game buttons stay disabled until DISMISS_POPUP calls restoreDisabledButtons.
				DisableLotsOfButtons();
				comp.tutorialStatus=tutorialstatus.START;
				Sfx.instance.Play ("whoosh");
			}
			break;
			
			case tutorialstatus.START:
			{
				tutorialTimer=0;
				disabledButtonsArrayIndex=0;
				buttonPress=-1;
				tutorialStatus=tutorialstatus.WAITING_FOR_INPUT;
				
				tutorialTitle.hidden=false;
				tutorialTitle.text=TextHandler.GetString ("tutorialtext8Mess");
					
				
				// Each tutorial case below shows the text again with its own message.
				tutorialtext1.hiddenRecursive=true;

				Vector2 size=new Vector2 (0.5f,0.5f);
				tutorialtext1.scale = size;
				tutorialtext1.colour = textCol;

				tutorialtext1.localPositionY=68;
					
				switch(tutorialID)
				{
					case tutorialid.FIRST_POWERUP_POWERPILL:
					{
						TurnOffEverything();	
						
						tutorialtext1.hidden=false;
						tutorialtext1.text=TextHandler.GetString ("tutorialtext1Mess");
						
						// Zeroes the X press count, which also undoes the increment made when the
						// tutorial was queued.
						lessonUserData[(int)tutorialid.FIRST_POWERUP_POWERPILL]=0;
						// Finger x depends on the tutorial; its y is set while waiting.
						indexfinger.localPositionX=-340;
					}
					break;
					
				case tutorialid.FIRST_POWERUP_FIFTYFIFTY:
					{
						TurnOffEverything();	
						
						tutorialtext1.hidden=false;
						tutorialtext1.text=TextHandler.GetString ("tutorialtext3Mess");
						
						lessonUserData[(int)tutorialid.FIRST_POWERUP_FIFTYFIFTY]=0;
						indexfinger.localPositionX=-210;
					}
					break;
				
				case tutorialid.FIRST_POWERUP_SECONDCHANCE:
					{
						TurnOffEverything();	
						
						tutorialtext1.hidden=false;
						tutorialtext1.text=TextHandler.GetString ("tutorialtext4Mess");
						
						lessonUserData[(int)tutorialid.FIRST_POWERUP_SECONDCHANCE]=0;
						indexfinger.localPositionX=-80;
					}
					break;
				}
			}
			break;
			
			case tutorialstatus.WAITING_FOR_INPUT:
			{
				tutorialTimer+=Time.deltaTime;
				
				float xp=tutorialContainer.localPositionX;
				// Eases in by a fifteenth of the remaining distance per call, at least 2 units,
				// not scaled by deltaTime: from 600 the first step is 36, reaching 564; near the
				// end it moves 2 per call until clamped at 60.
				float step=(xp-60)/15;
				if(step<2) step=2;
				xp-=step;
				if(xp<60)
				{
					xp=60;
					containerMoving=false;
				}
				tutorialContainer.localPositionX=xp;
				
				
				switch(tutorialID)
				{
					case tutorialid.FIRST_POWERUP_POWERPILL:
					case tutorialid.FIRST_POWERUP_FIFTYFIFTY:
					case tutorialid.FIRST_POWERUP_SECONDCHANCE:
					{
						indexfinger.hidden=containerMoving;
						// Bobs the finger 15 units above and below y 370, one cycle about every
						// 1.05 seconds.
						float sin=Mathf.Sin (tutorialTimer*6);
						
						sin*=15;
						
						indexfinger.localPositionY=370+sin;
					}
					break;
				}
			}
			break;
		
			case tutorialstatus.DISMISS_POPUP:
			{
				restoreDisabledButtons();

				tutorialContainer.hiddenRecursive=true;
				doingTutorial=false;
				// Status returns to START; the next dequeue sets PRESTART anyway.
				tutorialStatus=tutorialstatus.START;
			}
			break;
		}
		
		
	}
	
	
		
	
	/// <summary>
	/// Writes num into the lesson's lessonTimer slot.
	/// </summary>
	public void SetALessonsTimer(tutorialid lesson, float num)
	{
		lessonTimer[(int)lesson]=num;
	}
	
	/// <summary>
	/// Queues a tutorial only during PLAYING_GAME, with no popup and no map transition.
	/// doThisTutorial is reset so each request is queued once.
	/// </summary>
	void LookToSeeIfATutorialShouldBeStarted()
	{
		if(PopupQQ.comp.doingPopup)
		{
			return;
		}
		
		if(QuizQuestCreate.comp.mapTransition!=QuizQuestCreate.MAP_TRANSITION.TRANSITION_NONE)
		{
		return;
		}
		
		
		scanForTutorialTimer+=Time.deltaTime;
		{
		switch (Example.gameStatus)
			{
				// Each match resets doThisTutorial to NONE, so the later checks fail and at most
				// one tutorial is queued per call.
				case Example.PLAYING_GAME:
				{
					{
						if(Example.comp.doThisTutorial==Example.tutorial.TUTORIAL_FIRST_POWERUP_POWERPILL)
						{
							QueueATutorial(tutorialid.FIRST_POWERUP_POWERPILL);
							// lessonUserData and lessonTimer are indexed by the tutorialid value.
							lessonUserData[(int)tutorialid.FIRST_POWERUP_POWERPILL]++;
							lessonTimer[(int)tutorialid.FIRST_POWERUP_POWERPILL]=0;
							Example.comp.doThisTutorial=Example.tutorial.TUTORIAL_NONE;
						}
						
						if(Example.comp.doThisTutorial==Example.tutorial.TUTORIAL_FIRST_POWERUP_FIFTYFIFTY)
						{
							QueueATutorial(tutorialid.FIRST_POWERUP_FIFTYFIFTY);
							lessonUserData[(int)tutorialid.FIRST_POWERUP_FIFTYFIFTY]++;
							lessonTimer[(int)tutorialid.FIRST_POWERUP_FIFTYFIFTY]=0;
							Example.comp.doThisTutorial=Example.tutorial.TUTORIAL_NONE;
						}
							
						if(Example.comp.doThisTutorial==Example.tutorial.TUTORIAL_FIRST_POWERUP_SECONDCHANCE)
						{
							QueueATutorial(tutorialid.FIRST_POWERUP_SECONDCHANCE);
							lessonUserData[(int)tutorialid.FIRST_POWERUP_SECONDCHANCE]++;
							lessonTimer[(int)tutorialid.FIRST_POWERUP_SECONDCHANCE]=0;
							Example.comp.doThisTutorial=Example.tutorial.TUTORIAL_NONE;
						}
					}
				}
				break;
			}
		}
	}
	/// <summary>
	/// Shows the X button and hides the text tree; callers then unhide the text with a new message.
	/// </summary>
	void TurnOffEverything()
	{
		xButton.hiddenRecursive = false;
		tutorialtext1.hiddenRecursive = true;
	}
	
	/// <summary>
	/// Undoes DisableLotsOfButtons control by control, so the two lists must change together; map
	/// buttons use disabled, the rest disabledRecursive.
	/// </summary>
	public void restoreDisabledButtons()
	{
		QuizQuestCreate.comp.mapSelectionTouch.disabledRecursive = false;
		for (int kk=0;kk<4;kk++)
		{
			QuizQuestCreate.comp.Answer[kk].button.disabledRecursive = false;
		}
		for (int kk=0;kk<QuizQuestCreate.NUMPOWERUPS;kk++)
		{
			QuizQuestCreate.comp.powerup[kk].button.disabledRecursive = false;
		}
		QuizQuestCreate.comp.pauseButton.disabledRecursive = false;
		QuizQuestCreate.comp.Lives.button.disabledRecursive = false;
		for (int kk=0;kk<QuizQuestCreate.NUM_MAP_BUTTONS;kk++)
		{
			QuizQuestCreate.comp.mapButtons[kk].button.disabled = false;
		}
	}
	
	/// <summary>
	/// Builds the panel under root and resets all lesson arrays; tutorialtext1, tutorialTitle and
	/// xButton are only assigned here, and TextHandler must be set up first since the title text is
	/// read now.
	/// </summary>
	public void CreateTutorial(NuiRoot root)
	{
		scanForTutorialTimer=0;
		for (int kk=0;kk<lessonStatus.Length;kk++)
		{
			lessonStatus[kk]=0;
			lessonUserData[kk]=0;
			lessonTimer[kk]=0;
		}
		// Colours are given as 0-255 values divided into Unity's 0-1 range.
		textCol.r = 110.0f / 255;
		textCol.g = 67.0f / 255;
		textCol.b = 24.0f / 255;
		textCol.a = 1.0f;
		headingCol.r = 98.0f / 255;
		headingCol.g = 105.0f / 255;
		headingCol.b = 74.0f / 255;
		headingCol.a = 1.0f;
		
		tutorialContainer = NuiContainer.Create("tutorialContainer", new Vector2(60, -110));
		tutorialContainer.parent = root;
		
		float scale = 0.475f;
		int layer = 3;

		tutorialtext1 = NuiFlowingText.Create("tutorialtext1", Example.comp.popupFontRenderer, new Vector2(0, 28), 460, string.Empty, scale, textCol, layer);
		tutorialtext1.parent = tutorialContainer;
		
		indexfinger = NuiPicture.Create("indexfinger", Example.comp.popupBlendRenderer, new Vector2(0, 300), "FingerIndex_An.png", layer);
		indexfinger.parent = tutorialContainer;
		indexfinger.scale=new Vector2(0.5f, 0.5f);

		tutorialbackground = NuiPicture.Create("tutorialfadebackground", 
		                                       Example.comp.popupBlendRenderer, 
		                                       new Vector2(0, 0), 
		                                       "TutorialBox.png", 
		                                       5);

		Color backgroundCol = Color.white;
		// The panel backdrop is drawn slightly see-through.
		backgroundCol.a = 0.95f;
		tutorialbackground.colour = backgroundCol;

		tutorialbackground.parent = tutorialContainer;
		
		tutorialTitle = NuiText.Create("tutorialTitle",Example.comp.popupFontRenderer, new Vector2(0, 148), TextHandler.GetString ("tutorialtext8Mess"), 0.6f, headingCol,4);
		tutorialTitle.parent = tutorialContainer;
		
		xButton = NuiButton.Create("tutorialxbutton", 
		                           Example.comp.popupBlendRenderer, 
		                           new Vector2(215, 140), 
		                           "Button_X.png", 
		                           "Button_X_Pr.png", 
		                           4);
		
	    xButton.parent = tutorialContainer;
		
		// Each X release advances the tutorial through processXButtonPress.
		xButton.onTouchEnded += delegate (NuiButton btn, CustomTouch touch)
		{
			processXButtonPress();
			Sfx.instance.Play ("xbutton");
		}; 

		// The panel stays hidden until a tutorial starts.
		tutorialContainer.hiddenRecursive  = true;
		tutorialStatus=tutorialstatus.START; 
	}
		
	/// <summary>
	/// The first press of a tutorial (count 0 to 1) swaps the text to tutorialtext2Mess; the second
	/// (1 to 2) sets DISMISS_POPUP, which processTutorial handles on its next call.
	/// </summary>
	public void processXButtonPress()
	{
		buttonPress=255;
		
		switch(tutorialID)
		{
			case tutorialid.FIRST_POWERUP_POWERPILL:
			case tutorialid.FIRST_POWERUP_FIFTYFIFTY:
			case tutorialid.FIRST_POWERUP_SECONDCHANCE:
			{
				lessonUserData[(int)tutorialID]++;
				if(lessonUserData[(int)tutorialID]==2)
				{
					tutorialStatus=tutorialstatus.DISMISS_POPUP;
				}
				else
				{
					 TurnOffEverything();
					 tutorialtext1.hidden=false;
					 tutorialtext1.text=TextHandler.GetString ("tutorialtext2Mess");
				}
			}
			break;
		}
		
	}

	
	/// <summary>
	/// Disables map selection, the four answers, all power-ups, pause, lives and the map buttons.
	/// </summary>
	public void DisableLotsOfButtons()
	{
		QuizQuestCreate.comp.mapSelectionTouch.disabledRecursive = true;
		for (int kk=0;kk<4;kk++)
		{
			QuizQuestCreate.comp.Answer[kk].button.disabledRecursive = true;
		}
		for (int kk=0;kk<QuizQuestCreate.NUMPOWERUPS;kk++)
		{
			QuizQuestCreate.comp.powerup[kk].button.disabledRecursive = true;
		}
		QuizQuestCreate.comp.pauseButton.disabledRecursive = true;
		QuizQuestCreate.comp.Lives.button.disabledRecursive = true;
		for (int kk=0;kk<QuizQuestCreate.NUM_MAP_BUTTONS;kk++)
		{
			QuizQuestCreate.comp.mapButtons[kk].button.disabled = true;
		}
	}
	
	/// <summary>
	/// Fills the first NONE slot; the same id can be queued twice, and with all ten slots taken the
	/// index reaches 10 and the array access throws.
	/// </summary>
	public void QueueATutorial(tutorialid type)
	{
		bool done=false;
		int slot=0;
		while(done==false)
		{
			if(tutorialQueue[slot]==tutorialid.NONE)
			{
				tutorialQueue[slot]=type;
				done=true;
			}
			slot++;
		}
	}
}
