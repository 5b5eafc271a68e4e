/*
 * Reads the "WBWS_puzzle" text, or its B variant when GetAorB returns 1, into tables of trophies,
 * level rewards, ad flags and quest rewards, then answers queries against them. sortReward decodes
 * a numeric reward code into lives or one of three powerup types, grants it through PlayerProgress
 * and returns the message to show. The trophy and quest checks combine these tables with the level
 * index from QuizQuestQuestions and the player's progress. setupText must run before any query, or
 * the tables read as zero.
 */
using UnityEngine;
using System;
using Supersonic;
using System.Text;


public class TextDataCreator : MonoBehaviour {
	public struct trophyData{
		public int collectionnum;
		public string collectionname;
		public int trophynum;
		public int levelnum;
		public string trophyname;
	}
	/// <summary>
	/// rewardChanged records the reward code that was actually granted by the last sortReward call.
	/// </summary>
	public int powerupfortutorial;
	public int rewardChanged;
	private trophyData[] trophydata = new trophyData[15]; 
	private int[] levelRewards = new int[100];
	private int[] questRewards = new int[20];
	private int[] chartBoostAds = new int[100];

	private static TextDataCreator m_component = null;
	public static TextDataCreator comp {
		get {
			return m_component;
		}
	}
	
	void Awake()
	{
		m_component = this;
	}
	
	void Start()
	{
	}
	
	void Update()
	{
	}

	public void setupText(){
		string textFile = "WBWS_puzzle";
		if(PlayerProgress.GetAorB() == 1)
			textFile = "WBWS_puzzle_B";
		string st = Data.instance.GetText(textFile);
		
		string[] lines;
		string[] words;
		TextUtils.LineFilter lf = new TextUtils.LineFilter();

		int cnt =0;
		//TROPHY DATA
		lf.m_StartsWith.m_Require = new string[1]{"TROPHYDATA"};
		lines = Supersonic.TextUtils.Lines(st, lf);
		foreach (var line in lines){
			words = line.Split(new char[]{'\t'}, StringSplitOptions.RemoveEmptyEntries);

			// Columns after the tag are: collection number, collection name key, level threshold,
			// and trophy name key. trophynum is the row position.
			int.TryParse(words[1], out this.trophydata[cnt].collectionnum);
			this.trophydata[cnt].collectionname = words[2];
			this.trophydata[cnt].trophynum = cnt;
			int.TryParse(words[3], out this.trophydata[cnt].levelnum);
			this.trophydata[cnt].trophyname = words[4];
			cnt += 1;
		}
		//LEVEL COINS DATA
		cnt = 0;
		lf.m_StartsWith.m_Require = new string[1]{"LEVELREWARDS"};
		lines = Supersonic.TextUtils.Lines(st, lf);
		foreach (var line in lines){
			words = line.Split(new char[]{'\t'}, StringSplitOptions.RemoveEmptyEntries);
			// Each row supplies ten values, so row r fills entries r*10 to r*10+9; for example,
			// the second row fills 10–19.
			for (int loop=0; loop < 10; loop++){
				int.TryParse(words[1+loop], out this.levelRewards[cnt]);
				cnt += 1;
			}
		}	
		//CHART BOOST ADS DATA
		cnt = 0;
		lf.m_StartsWith.m_Require = new string[1]{"CHARTBOOSTADS"};
		lines = Supersonic.TextUtils.Lines(st, lf);
		foreach (var line in lines){
			words = line.Split(new char[]{'\t'}, StringSplitOptions.RemoveEmptyEntries);
			for (int loop=0; loop < 10; loop++){
				int.TryParse(words[1+loop], out this.chartBoostAds[cnt]);
				cnt += 1;
			}
		}	
		//QUEST COINS DATA
		cnt = 0;
		lf.m_StartsWith.m_Require = new string[1]{"QUESTREWARDS"};
		lines = Supersonic.TextUtils.Lines(st, lf);
		foreach (var line in lines){
			words = line.Split(new char[]{'\t'}, StringSplitOptions.RemoveEmptyEntries);
			for (int loop=0; loop < 20; loop++){
				// The index is the column rather than a running count, so every QUESTREWARDS row
				// writes the same 20 slots and the last row wins.
				int.TryParse(words[1+loop], out this.questRewards[loop]);
			}
		}		
	}
	public string getTrophyName(int tnum){
		// Stored names are text keys, resolved to display strings through TextHandler.
		return Supersonic.TextHandler.GetString (this.trophydata [tnum].trophyname);
	}
	/// <summary>
	/// Awards the first unowned trophy whose level threshold the current level index has reached,
	/// queues the popup, and returns the trophy number. At most one trophy is awarded per call, and
	/// -1 means none.
	/// </summary>
	public int seeIfTrophyWon(){
		int levIndex = QuizQuestQuestions.comp.getLevelIndex();
		
		for (int loop=0; loop < 15; loop++){
			if ( levIndex >= trophydata[loop].levelnum && PlayerProgress.GetDoesPlayerOwnTrophy(loop) == 0){
				PlayerProgress.SetPlayerOwnsTrophy(loop);				
				
				PopupQQ.comp.QueueAPopup (PopupQQ.popupid.TROPHY_FOUND);
				return loop;		
			}			
		}
		return -1;

	}
	public string GetTrophyCollectionName(int tNum){
		return Supersonic.TextHandler.GetString (this.trophydata [tNum].collectionname);
	}
	public bool seeIfChartBoostAd(int level){
		// Indexed by level; any positive value marks that level for an ad.
		if (this.chartBoostAds[level] > 0){
			return true;
		}
		else{
			return false;
		}
	}
	public bool seeIfReward(int level){
		if (this.levelRewards[level] > 0){
			return true;
		}
		else{
			return false;
		}
	}
	public int getLevelReward(int level){
		return this.levelRewards[level];
	}
	/// <summary>
	/// Reward codes: below 10 are lives, 11–19 pulse pills (type 0), 21–29 fifty-fifty (type 1),
	/// 31–39 second chance (type 2), with the units digit as the count. For example, 23 gives 3
	/// fifty-fifty. Codes 10, 20, 30 and 40 or more match no branch, grant nothing, and return an
	/// empty string.
	/// </summary>
	public string sortReward(int amount){
		bool foundsomething = false;
		string retmess = "";
		int rewardtype = 0;
		int rewardamt = 0;
		rewardChanged=amount;
		//LIVES
		if (amount < 10){
			//give powerups if max lives
			if ( PlayerProgress.GetNumLives() >= PlayerProgress.getMaxRegenTokens()){
				rewardamt = amount;
				// The key switches between the plural and singular powerup words according to the
				// count.
				if (rewardamt > 1){retmess = "" + rewardamt + " x " + Supersonic.TextHandler.GetString("fiftyfiftyMess") + " " + Supersonic.TextHandler.GetString("powerupsMess"); }
				else{retmess = "" + rewardamt + " x " + Supersonic.TextHandler.GetString("fiftyfiftyMess") + " " + Supersonic.TextHandler.GetString("powerupMess"); }
				rewardtype = 1;
				foundsomething = true;
				rewardChanged = 20 + amount;
			}
			else{
				if (amount >1){ retmess = "" + amount + " " + Supersonic.TextHandler.GetString("lives2Mess");}
				else {retmess = "" + amount + " " + Supersonic.TextHandler.GetString("lifeMess");}
				int tlif = PlayerProgress.GetLives();
				tlif += amount;
				// The lives branch leaves foundsomething false, so it skips the powerup grant
				// below, and only the lives labels are refreshed.
				PlayerProgress.SetLives(tlif, false);
				QuizQuestQuestions.comp.UpDateNumLivesText ();
				QuizQuestQuestions.comp.UpDateTimeToNextLifeText ();
			}
		}
		//POWERUPS
		//PULSE PILLS
		if (amount > 10 && amount < 20){
			rewardamt = amount - 10;
			if (rewardamt >1){retmess = "" + rewardamt + " x " + Supersonic.TextHandler.GetString("powerpillMess") + " " + Supersonic.TextHandler.GetString("powerupsMess");}
			else{retmess = "" + rewardamt + " x " + Supersonic.TextHandler.GetString("powerpillMess") + " " + Supersonic.TextHandler.GetString("powerupMess");}
			rewardtype = 0;
			foundsomething = true;
		}
		//FIFTYFIFTY
		if (amount > 20 && amount < 30){
			rewardamt = amount - 20;
			if (rewardamt >1){retmess = "" + rewardamt + " x " + Supersonic.TextHandler.GetString("fiftyfiftyMess") + " " + Supersonic.TextHandler.GetString("powerupsMess");}
			else{retmess = "" + rewardamt + " x " + Supersonic.TextHandler.GetString("fiftyfiftyMess") + " " + Supersonic.TextHandler.GetString("powerupMess");}
			rewardtype = 1;
			foundsomething = true;
		}
		//SECONDCHANCE
		if (amount > 30 && amount < 40){
			rewardamt = amount - 30;
			if (rewardamt > 1){retmess = "" + rewardamt + " x " + Supersonic.TextHandler.GetString("secondchanceMess") + " " + Supersonic.TextHandler.GetString("powerupsMess");}
			else{retmess = "" + rewardamt + " x " + Supersonic.TextHandler.GetString("secondchanceMess") + " " + Supersonic.TextHandler.GetString("powerupMess");}
			rewardtype = 2;
			foundsomething = true;
		}
		//grant powerups
		if (foundsomething){
			// Adds to the existing count instead of replacing it, and saves prefs straight away so
			// the grant is kept.
			int tnum = PlayerProgress.GetNumPowerups(rewardtype) + rewardamt;
			PlayerProgress.SetNumPowerups(rewardtype, tnum);
			PlayerProgress.ForcePrefsSave();
			QuizQuestQuestions.comp.UpDatePowerupText(rewardtype);

		}
		return retmess;
	}
	public int getQuestReward(int questGroup){
		// Premium players get 1 whatever the table holds.
		if (PlayerProgress.GetPremium() == 1){
			return 1;
		}
		return this.questRewards[questGroup];
	}
	/// <summary>
	/// Returns false only when the required amount can no longer be reached from what remains. Any
	/// quest type without a check is always valid.
	/// </summary>
	public bool checkValidQuest(Quests.questType qt, int required, string subtype){
		switch (qt){
		case Quests.questType.COMPLETEXLEVELS:
			break;
		case Quests.questType.FINDXTROPHIES:
			// Trophies remaining are counted against a total of 30; FINDATROPHYSET below needs at
			// least 3 remaining.
			int numleft = 30-PlayerProgress.GetNumberOfTrophiesOwned();
				if ( numleft < required){
				return false;
			}
			break;
		case Quests.questType.FINDATROPHYSET:
			numleft = 30-PlayerProgress.GetNumberOfTrophiesOwned();
			if ( numleft < 3){
				return false;
			}
			break;
		case Quests.questType.COMPLETEXSPECIALS:
				int specialsleft = 0;
			int levNum = QuizQuestQuestions.comp.getLevelIndex();
				// Counts special levels from the current level index to the end of the 100-entry
				// table.
				for (int loop = levNum; loop < 100; loop++){
				if (QuizQuestLeveldata.comp.levelData[loop].specialLevel == 1){
					specialsleft+=1;
				}
				}
				if (specialsleft < required){
					return false;
				}
			break;
		case Quests.questType.COMPLETEXACHIEVEMENTS:
			int achievementsleft = PlayerProgress.MAXACHIEVEMENTS-PlayerProgress.getNumberOfAchievements();
			if (required > achievementsleft){
				return false;
			}
			break;
		case Quests.questType.COMPLETEXCHAPTERS:
			int totlevelind = QuizQuestQuestions.comp.getLevelIndex();
			// Whole chapters of ten levels left; for example, index 37 gives (100-37)/10 = 6.
			int numchap = (100-totlevelind)/10 ;
			if (required > numchap){
				return false;
			}
			break;
		case Quests.questType.USEXPOWERUPSTYPEY:
			break;
		case Quests.questType.PLAYXMOREMINUTES:
			break;
		case Quests.questType.ANSWERXQUESTIONS:
			break;
		case Quests.questType.ANSWERXQUESTIONSTYPEY:
			break;
		case Quests.questType.COMPLETEROUNDINXTIME:
			break;
		default:
			break;
		}

		return true;
		
	}
	
}
