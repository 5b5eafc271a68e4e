using UnityEngine;

/// <summary>
/// The ten achievements, in the order of the achievement ids that Example and PopupQQ2 report:
/// levelbeginning, newchapter, questmaster, trophymaster, powerupmaster, halfwaythere,
/// questionmaster, specialroundmaster, questexpert, questionexpert. The first five are shown on
/// achievements page 1 and the rest on page 2. Whether one is won is kept in PlayerProgress.
/// </summary>
public class Achievements : MonoBehaviour
{
	/// <summary>
	/// title, task1 and task2 are text keys: task1 says what to do (achievements pages) and task2
	/// says what was done (the popup when it is won).
	/// </summary>
	public struct Achievement
	{
		public string title;
		public string task1;
		public string task2;
	}

	/// <summary>
	/// The count that wins each achievement: levels, chapters, quests, trophies, power-up types,
	/// levels, right answers, special levels, quests, right answers.
	/// </summary>
	static readonly int[] targets = { 1, 1, 3, 3, 3, 50, 250, 5, 30, 1000 };

	/// <summary>
	/// Slot 4 (use every power-up) keeps one bit per power-up type used, set by
	/// ButtonProcesses.powerupUsedSave, and -1 once won.
	/// </summary>
	public const int POWERUPMASTER = 4;

	public Achievement[] achievements = new Achievement[PlayerProgress.MAXACHIEVEMENTS];

	/// <summary>
	/// Per cent done for each achievement, 0 to 100. Only getAchievementPerCent fills it, so it
	/// must run before the array is read.
	/// </summary>
	public static int[] achievementPerCent = new int[PlayerProgress.MAXACHIEVEMENTS];

	private static Achievements m_component = null;
	public static Achievements comp
	{
		get
		{
			return m_component;
		}
	}

	void Awake()
	{
		m_component = this;
	}

	/// <summary>
	/// Fills in the text keys. Keys are "achievementtitle1Mess", "achievementtask1Mess"
	/// and "achievementwon1Mess" for the first achievement, and so on to 10.
	/// </summary>
	public void setupAchievements()
	{
		for (int i=0; i < PlayerProgress.MAXACHIEVEMENTS; i++)
		{
			achievements[i].title = "achievementtitle" + (i+1) + "Mess";
			achievements[i].task1 = "achievementtask" + (i+1) + "Mess";
			achievements[i].task2 = "achievementwon" + (i+1) + "Mess";
		}
	}

	/// <summary>
	/// Won achievements read 100 and the rest their progress towards the target, rounded down.
	/// </summary>
	public void getAchievementPerCent()
	{
		for (int i=0; i < PlayerProgress.MAXACHIEVEMENTS; i++)
		{
			if (isWon(i))
			{
				achievementPerCent[i] = 100;
			}
			else
			{
				int percent = getProgress(i) * 100 / targets[i];
				if (percent > 100)
					percent = 100;
				achievementPerCent[i] = percent;
			}
		}
	}

	/// <summary>
	/// Wins at most one achievement per call, the lowest one that has reached its target and is
	/// not won yet, and queues its popup. Returns false when there is none.
	/// </summary>
	public bool seeIfAchievement()
	{
		for (int i=0; i < PlayerProgress.MAXACHIEVEMENTS; i++)
		{
			if (isWon(i) == false && getProgress(i) >= targets[i])
			{
				if (i == POWERUPMASTER)
				{
					PlayerProgress.SetAchievementSpecialWon(i, -1);
					PlayerProgress.LastAchievementWon = i;
				}
				else
				{
					PlayerProgress.SetAchievementWon(i);
				}

				PopupQQ.comp.QueueAPopup(PopupQQ.popupid.ACHIEVEMENT_COMPLETEXLEVELS, i);
				return true;
			}
		}
		return false;
	}

	bool isWon(int i)
	{
		if (i == POWERUPMASTER)
		{
			return PlayerProgress.GetAchievementWon(i) == -1;
		}
		return PlayerProgress.GetAchievementWon(i) == 1;
	}

	/// <summary>
	/// The count that achievement i is measured by.
	/// </summary>
	int getProgress(int i)
	{
		// Levels beaten. The index stays at the last level once the game is finished, so that one
		// is added.
		int levels = QuizQuestQuestions.comp.getLevelIndex();
		if (PlayerProgress.haveWeFinishedGame())
			levels++;

		switch (i)
		{
		case 0:
		case 5:
			return levels;
		case 1:
			// Chapters are counted the same way as levels.
			if (PlayerProgress.haveWeFinishedGame())
				return PlayerProgress.GetChapter() + 1;
			return PlayerProgress.GetChapter();
		case 2:
		case 8:
			return PlayerProgress.GetNumberOfQuestsBeaten();
		case 3:
			return PlayerProgress.GetNumberOfTrophiesOwned();
		case POWERUPMASTER:
			int bits = PlayerProgress.GetAchievementWon(i);
			return (bits & 1) + ((bits >> 1) & 1) + ((bits >> 2) & 1);
		case 6:
		case 9:
			return PlayerProgress.getNumberOfCorrectAnswers();
		case 7:
			int specials = 0;
			for (int loop=0; loop < levels && loop < QuizQuestLeveldata.comp.levelData.Length; loop++)
			{
				if (QuizQuestLeveldata.comp.levelData[loop].specialLevel == 1)
					specials++;
			}
			return specials;
		}
		return 0;
	}
}
