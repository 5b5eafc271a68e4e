/*
 * Loads quiz questions from the "QQ_Questions" text into a private array and serves question text,
 * answers and category by question number. setQuestionStatus prepares a round: it finds the
 * current level's row in QuizQuestLeveldata by chapter and level, sets the time and question count
 * on Example.comp.currentQuizStatus, and can fill and shuffle the list of question numbers. It
 * then resets the round counters and powerups and updates the HUD labels on QuizQuestCreate.comp.
 * Both setupQuestions and QuizQuestLeveldata.setupLevelData must have run first, because the
 * lookups read those arrays directly.
 */
using UnityEngine;
using System;
using Supersonic;


public class QuizQuestQuestions : MonoBehaviour {
	/// <summary>
	/// Questions are stored in file order, and a file with more QUESTION rows than this array holds
	/// would overrun it.
	/// </summary>
	private questionData[] Qdata = new questionData[5083]; //allocate room for extra questions

	private static QuizQuestQuestions m_component = null;
	public static QuizQuestQuestions comp {
		get {
			return m_component;
		}
	}

	public struct questionData {
		public string question;
		public string answer1;
		public string answer2;
		public string answer3;
		public string answer4;
		public int category;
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

	public void setupQuestions(){

		string[] lines;
		string[] words;
		TextUtils.LineFilter lf = new TextUtils.LineFilter();

		string Qtext = Data.instance.GetText("QQ_Questions");

		lf.m_StartsWith.m_Require = new string[1]{"QUESTION"};
		lines = Supersonic.TextUtils.Lines (Qtext, lf);
		int cnt = 0;
		foreach (var line in lines){
			words = line.Split(new char[]{'\t'}, StringSplitOptions.RemoveEmptyEntries);
			// Columns after the tag are: question, four answers, then the category number.
			this.Qdata[cnt].question = words[1];
			this.Qdata[cnt].answer1 = words[2];
			this.Qdata[cnt].answer2 = words[3];
			this.Qdata[cnt].answer3 = words[4];
			this.Qdata[cnt].answer4 = words[5];
			int.TryParse(words[6], out this.Qdata[cnt].category);
			cnt += 1;
		}
	}

	public string getQuestion(int qnum){
		return this.Qdata[qnum].question;
	}
	public int getCategory(int qnum){
		return this.Qdata[qnum].category;
	}
	/// <summary>
	/// anum 0–3 selects answer1–answer4; any other value returns null.
	/// </summary>
	public string getAnswer(int qnum, int anum){
		if (anum == 0){
			return this.Qdata[qnum].answer1;
		}
		if (anum == 1){
			return this.Qdata[qnum].answer2;
		}
		if (anum == 2){
			return this.Qdata[qnum].answer3;
		}
		if (anum == 3){
			return this.Qdata[qnum].answer4;
		}
		return null;
	}

	public void setQuestionNumberStringForInfo(){
		// The index is zero-based but shown one-based, so index 0 of a 10-question round reads
		// "1/10".
		int index = Example.comp.currentQuizStatus.index+1;
		QuizQuestCreate.comp.questionNum.text.text = "" + index + "/" + Example.comp.currentQuizStatus.numQuestions;
	}
	public int getLevelIndex(){
		// PlayerProgress chapter and level are zero-based, while levelData holds one-based values,
		// hence the +1.
		int chapNum = PlayerProgress.GetChapter () + 1;
		int levelNum = PlayerProgress.GetLevel() + 1;
		bool found = false;
		int levIndex=0;
		// The search stops only on a matching row, so it depends on the current chapter and level
		// being present in levelData.
		while (!found){
			if (QuizQuestLeveldata.comp.levelData[levIndex].chapter == chapNum && QuizQuestLeveldata.comp.levelData[levIndex].level == levelNum){
				found = true;
			}
			else{
				levIndex += 1;
			}

	}
		return levIndex;
	}
	
	public void setQuestionStatus(bool newQuestions){
		int chapNum = PlayerProgress.GetChapter () + 1;
		int levelNum = PlayerProgress.GetLevel() + 1;
		bool found = false;
		int levIndex=0;
		// This repeats the search in getLevelIndex, and the oldLevelSelectedFlag check below can
		// replace its result.
		while (!found){
			if (QuizQuestLeveldata.comp.levelData[levIndex].chapter == chapNum && QuizQuestLeveldata.comp.levelData[levIndex].level == levelNum){
				found = true;
			}
			else{
				levIndex += 1;
			}
		}
			QuizQuestCreate.comp.setClockStartScale();
		if (Example.comp.oldLevelSelectedFlag){
				// When an earlier level was picked on the map, that button's index is used as the
				// levelData index in place of the player's current level.
				levIndex = ButtonProcesses.comp.mapButtonSelected;
			}
		// A time of 0 selects the per-question timer, so time 0 with timePerQuestion 15 gives a
		// clock of 15; otherwise the level time is used.
		if (QuizQuestLeveldata.comp.levelData[levIndex].time == 0){
			Example.comp.currentQuizStatus.time = QuizQuestLeveldata.comp.levelData[levIndex].timePerQuestion;
			}
		else{
			Example.comp.currentQuizStatus.time = QuizQuestLeveldata.comp.levelData[levIndex].time;

		}
		UpDateTimeText();
		UpDateNumLivesText();
		Example.comp.currentQuizStatus.numQuestions = QuizQuestLeveldata.comp.levelData[levIndex].numQuestions;
		// With newQuestions false, numberList keeps its previous contents and order, and only the
		// counters below are reset.
		if (newQuestions){
			for (int loop=0; loop < QuizQuestLeveldata.comp.levelData[levIndex].numQuestionsAvailable; loop++){
			// Fills consecutive question numbers, so startQuestion 200 with 30 available gives
			// 200…229 before shuffling.
			Example.comp.currentQuizStatus.numberList[loop] = loop + QuizQuestLeveldata.comp.levelData[levIndex].startQuestion;
		}
		//randomise the list
		for (int loop=0; loop < QuizQuestLeveldata.comp.levelData[levIndex].numQuestionsAvailable; loop++){
			// Each slot swaps with one drawn from itself to the last (Int Range excludes its upper
			// bound), so every order is equally likely.
			int randnum = UnityEngine.Random.Range (loop, QuizQuestLeveldata.comp.levelData[levIndex].numQuestionsAvailable);
			int tempnum = Example.comp.currentQuizStatus.numberList[randnum];
			Example.comp.currentQuizStatus.numberList[randnum] = Example.comp.currentQuizStatus.numberList[loop];
			Example.comp.currentQuizStatus.numberList[loop] = tempnum;
		}
		}
		Example.comp.currentQuizStatus.index = 0;
		// The round begins with the first entry of the shuffled list.
		Example.comp.currentQuizStatus.questionNumber = Example.comp.currentQuizStatus.numberList[Example.comp.currentQuizStatus.index];
		Example.comp.currentQuizStatus.numCorrect = 0;
		// -1 marks that no answer has been picked yet.
		Example.comp.currentQuizStatus.answerChosen = -1;
		QuizQuestCreate.comp.setQuestionAndAnswers(Example.comp.currentQuizStatus.questionNumber);
		// Every powerup is deactivated at round start and its count label is refreshed.
		for (int loop = 0; loop < QuizQuestCreate.NUMPOWERUPS; loop++){
			QuizQuestCreate.comp.powerup[loop].active = false;
			UpDatePowerupText(loop);
		}


	}
	public void UpDateTimeText(){
		QuizQuestCreate.comp.Clock.text.text = "" + Example.comp.currentQuizStatus.time;
		
	}
	public void UpDateNumLivesText(){
		int lifnum = PlayerProgress.GetNumLives();
		// At or above the regeneration cap the lives label and icons sit 18 units lower than below
		// the cap (30/0/26 against 48/18/44).
		if (PlayerProgress.getMaxRegenTokens () <= lifnum) {
			QuizQuestCreate.comp.Lives.text.localPositionY = 30;
			QuizQuestCreate.comp.livesIcon.localPositionY = 0;
			QuizQuestCreate.comp.livesIconX.localPositionY = 26;

				} else {
						QuizQuestCreate.comp.Lives.text.localPositionY = 48;
			QuizQuestCreate.comp.livesIcon.localPositionY = 18;
			QuizQuestCreate.comp.livesIconX.localPositionY = 44;

				}
		QuizQuestCreate.comp.Lives.text.text = "" + lifnum;
		
	}
	public void UpDateTimeToNextLifeText(){
		// The start menu leaves the label as it is. Only the map selection shows the countdown.
		if (Example.gameStatus == Example.START_MENU) { return;}
		
		// At full lives there is no next token to wait for, so the countdown is hidden.
		if (PlayerProgress.getMaxRegenTokens () <= PlayerProgress.GetNumLives ()) {
						QuizQuestCreate.comp.livesTimeToNextToken.hidden = true;
				} else {
					if (Example.gameStatus == Example.MAP_SELECTION){
						QuizQuestCreate.comp.livesTimeToNextToken.hidden = false;
					}
					else{
						QuizQuestCreate.comp.livesTimeToNextToken.hidden = true;
						return;
					}
						DateTime dt = DateTime.Now;
						// Builds a seconds count from day of year, hour, minute and second; for
						// example day 2 at 01:00:05 gives 2*86400 + 3600 + 5 = 176405.
						// getTokenTime is compared on the same scale.
						int timenow = dt.Second;
						timenow += dt.Minute*60;
						timenow += (dt.Hour*60*60);
						timenow += (dt.DayOfYear * 24 * 60 * 60);

						int timetonext = PlayerProgress.getTokenTime() - timenow;
						QuizQuestCreate.comp.livesTimeToNextToken.text = "(" + PlayerProgress.makeasmalltimestring (timetonext) + ")";
						
				}

	}

	public void UpDatePowerupText(int num){
		QuizQuestCreate.comp.powerup[num].info.text = "x" + PlayerProgress.GetNumPowerups (num);	
		// The static powerupPic label is given the same text, so both displays show the same
		// count.
		QuizQuestCreate.powerupPic[num].info.text = QuizQuestCreate.comp.powerup[num].info.text;

	}
}
