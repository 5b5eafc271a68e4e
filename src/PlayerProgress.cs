/*
 * Keeps the quiz game's player state in static fields and persists it to Unity PlayerPrefs.
 * Setters change a field and OR a save-group bit into NeedtoSave; SaveProgress later writes only
 * the flagged groups and clears the mask. LoadProgress resets every field through
 * InitialisePlayerProgress, then reads saved values back if a save exists. On a first run it
 * writes the defaults instead. Lives regenerate over time: a second-based deadline in TokenTime is
 * advanced by DecTokenTime, and local notifications are rescheduled whenever the life count
 * changes.
 */
using UnityEngine;

public class PlayerProgress{	
	// constants

	public const int MAXACHIEVEMENTS = 10;
	
	public const int MAXQUESTS = 100;
	
	public const int MAXTROPHIES =50;
	
	/// <summary>
	/// Each save flag is a single bit that gets combined with | into NeedtoSave, and SaveProgress
	/// tests each one with &amp;, so a new save group needs its own unused power of two.
	/// SAVEEVERYTHING sets the low sixteen bits, which covers every flag declared here.
	/// </summary>
	public const int NOSAVENEEDED = 0;	
	public const int SAVESETTINGS = 1;
	public const int SAVE_ACHIEVEMENTS = 2;
	public const int SAVE_QUESTS = 4;
	public const int SAVE_TROPHIES = 8;
	public const int SAVE_TIMES = 32;
	public const int SAVE_POWERUPS = 64;
	public const int SAVE_PAYWALL = 128;
	public const int SAVE_PANICPILLUSED=256;
	public const int SAVEEVERYTHING = 65535;

	// Variables
	
	public static int whichprofile=0;

	private static string paywallOpened_PrefKey = "paywallOpened";
	private static string timeStartOfPaywall_PrefKey = "timeStartOfPaywall";
			
	/// <summary>
	/// Status arrays are stored as one PlayerPrefs int per slot, keyed by the base key plus the
	/// index (for example "AchievementsWon3"). An index outside the MAX bounds throws
	/// IndexOutOfRangeException.
	/// </summary>
	private static int[] AchievementsWon = new int[MAXACHIEVEMENTS];
	
	private static int[] HasPlayerBeatenQuests = new int[MAXQUESTS];
	
	private static int[] DoesPlayerOwnTrophies = new int[MAXTROPHIES];
	/// <summary>
	/// Each of these holds the index recorded by the matching Set method the first time that slot
	/// changes. InitialisePlayerProgress sets LastTrophyFound to -1.
	/// </summary>
	public static int LastTrophyFound=0;
	public static int LastQuestBeaten=0;
	public static int LastAchievementWon=0;
	
	/// <summary>
	/// Index 0, 1 and 2 hold the counts seeded from the numPowerPillPowerups, numFiftyFiftyPowerups
	/// and numSecondChancePowerups config values; firstTimePowerUps uses the same indexes.
	/// </summary>
	private static int[] numPowerUps = new int[3];
	private static int[] firstTimePowerUps = new int[3];
	
	/// <summary>
	/// InitialisePlayerProgress starts every paywall status at -1 and every start time at 0. Start
	/// times come from GetTimeStamp.
	/// </summary>
	private static int[] paywallOpened = new int[3];
	private static int[] timeStartOfPaywall = new int[3];

	#region Prefs Keys

	private static string Chapter_PrefKey = "Chapter";
	
	private static string Level_PrefKey = "Level";

	private static string numLives_PrefKey = "numLives";
		
	private static string numPanicPillsUsed_PrefKey = "numPanicPillsUsed";

	private static string numPowerUps_PrefsKey = "numPowerUps";

	private static string firstTimePowerUps_PrefsKey = "firstTimePowerUps";

	private static string numQuestionsAsked_PrefKey = "numQuestionsAsked";

	private static string numQuestionsCorrect_PrefKey = "numQuestionsCorrect";

	private static string finishedGame_PrefKey = "finishedGame";

	private static string playername_PrefKey = "playername";
	
	private static string AorB_PrefsKey = "AorB";	
	
	private static string NoAdverts_PrefsKey = "NoAdverts";	
	
	private static string IncMaxRegen_PrefsKey = "IncMaxRegen";	
	
	private static string timestamp_PrefsKey = "timestamp";	
	
	private static string TodaysDayNum_PrefsKey = "TodaysDayNum";	
	
	private static string LastPlayDate_PrefsKey = "LastPlayDate";	
	
	private static string MusicVol_PrefsKey = "MusicVol";	
	
	private static string SFXVol_PrefsKey = "SFXVol";	
	
	private static string NoMoreRateThisApp_PrefsKey = "NoMoreRateThisApp";	
	
	private static string NumFreeTokensLeftForWatchingAds_PrefsKey = "NumFreeTokensLeftForWatchingAds";	
	
	private static string AdvertsWatchedCount_PrefsKey = "AdvertsWatchedCount";	
	
	private static string NumFacebookPosts_PrefsKey = "NumFacebookPosts";	
	
	private static string NumTwitterTweets_PrefsKey = "NumTwitterTweets";	
	
	private static string LastTapjoyAmount_PrefsKey = "LastTapjoyAmount";	
	
	private static string DateFirstPlayed_PrefsKey = "DateFirstPlayed";	
	
	private static string likedonfacebook_PrefsKey = "likedonfacebook";	
	
	private static string followedontwitter_PrefsKey = "followedontwitter";	
	
	private static string AchievementsWon_PrefsKey = "AchievementsWon";	
	
	private static string HasPlayerBeatenQuests_PrefsKey = "HasPlayerBeatenQuests";	
	
	private static string DoesPlayerOwnTrophies_PrefsKey = "DoesPlayerOwnTrophies";	
	
	private static string TokenTime_PrefsKey = "TokenTime";	
	
	#endregion
	
	private static string playername;	
	public static int ratethisapptimer = 0;
	public static int ABTestNumber=0;
	
	
	private static int AorB = 0;
		
	private static int NoAdverts=0;
	
	private static int IncMaxRegen=0;
	
	private static int timestamp;
		
	private static int TodaysDayNum=0;	
	
	private static int LastPlayDate=0;	
	
	private static int MusicVol=0;
	private static int SFXVol=0;
	
	private static int EverythingOpen = 0;
	
	private static int NoMoreRateThisApp=0;
	
	/// <summary>
	/// Pending save-group bits, accumulated by OR across setters until the next SaveProgress writes
	/// them and resets this to 0.
	/// </summary>
	private static int NeedtoSave=0;	
	
	private static int TokenTime=0;	
	
	private static int NumFreeTokensLeftForWatchingAds = 0;
	
	private static int AdvertsWatchedCount = 0;
	private static int AdvertsNeededToGetAToken = 0;
	
	private static int NumFacebookPosts = 0;
	
	private static int NumTwitterTweets = 0;
	
	private static int LastTapjoyAmount = 0;
	
	private static int DateFirstPlayed = 0;
	
	private static int likedonfacebook = 0;
	
	private static int followedontwitter = 0;
	
	
	private static int costpertrophy=0;
	
	private static int CostPerQuest=0;
	
	private static int MaxRegenTokens=0;
	
	private static int TimeToNewToken1=0;

	private static int Premium=0;
	
	private static int TapjoyOn=0;
	private static int VungleRewardedAdsPriority=0;
	private static int FlurryRewardedAdsPriority=0;
	private static int ChartBoostOnBootup=0;
	
	private static int VungleGender = 0;
	private static int VungleAge = 0;
	
	
	private static int Chapter=0;
	
	private static int Level=0;
	
	private static int numLives = 0;	
	
	private static int numPanicPillsUsed = 0;
	private static int numQuestionsAsked=0;
	private static int numQuestionsCorrect=0;

	private static int finishedGame=0;
	
	// public functions
	public static void InitialisePlayerProgress()
	{
		whichprofile=0;
		playername="NAME";
		ratethisapptimer = Supersonic.ConfigHandler.GetInt("timeTillFirstRateThisAppPopUp");
		EverythingOpen=0;				
		NoMoreRateThisApp=0;
		NoAdverts=0;
		IncMaxRegen=0;
		LastPlayDate=0;
		TodaysDayNum=0;
		MusicVol=500;
		SFXVol=500;
		// Volumes are kept as integer thousandths, so the default 500 becomes 0.5 on the audio
		// component.
		Example.comp.musicVolume = MusicVol/1000f;
		Example.comp.sfxVolume = SFXVol/1000f;
		
		for (int i=0; i<PlayerProgress.MAXACHIEVEMENTS; i++)
		{
			AchievementsWon[i]=0;
		}
	
		for (int i=0; i<PlayerProgress.MAXQUESTS; i++)
		{
			HasPlayerBeatenQuests[i] =0;
		}
	
		for (int i=0; i<PlayerProgress.MAXTROPHIES; i++)
		{
			DoesPlayerOwnTrophies[i] =0;
		}
		LastTrophyFound = -1;
		// This is only a placeholder deadline. A saved TokenTime or CalcNewTokenTime replaces it
		// with a real second-based deadline.
		TokenTime=Supersonic.ConfigHandler.GetInt("TimeToNewToken1");
		costpertrophy=Supersonic.ConfigHandler.GetInt("CostPerTrophy");
		CostPerQuest=Supersonic.ConfigHandler.GetInt("CostPerQuest");
		MaxRegenTokens=Supersonic.ConfigHandler.GetInt("MaxRegenTokens");
		TapjoyOn =Supersonic.ConfigHandler.GetInt("TapjoyOn");
		VungleRewardedAdsPriority = Supersonic.ConfigHandler.GetInt("VungleRewardedAdsPriority");
		FlurryRewardedAdsPriority = Supersonic.ConfigHandler.GetInt("FlurryRewardedAdsPriority");
		ChartBoostOnBootup = Supersonic.ConfigHandler.GetInt("ChartBoostOnBootup");
		
		VungleGender = Supersonic.ConfigHandler.GetInt("VungleGender");
		VungleAge = Supersonic.ConfigHandler.GetInt("VungleAge");
		
		TimeToNewToken1=Supersonic.ConfigHandler.GetInt("TimeToNewToken1");
		
		ABTestNumber = Supersonic.ConfigHandler.GetInt("ABTestNumber");
		
		NumFreeTokensLeftForWatchingAds = Supersonic.ConfigHandler.GetInt("MaxWatchableAdvertsForFreeTokenPerDay");
		AdvertsNeededToGetAToken = Supersonic.ConfigHandler.GetInt("AdvertsNeededToGetATokenAndroid");
		
		AdvertsWatchedCount = 0;
		
		NumFacebookPosts = 0;
		
		NumTwitterTweets = 0;
		
		LastTapjoyAmount = 0;
		
		System.DateTime dt = System.DateTime.Now;
		
		// This is a day count of 365 times the year plus the day of the year. It is a different
		// scale from GetTimeStamp's seconds.
		int today = (365*dt.Year)+(dt.DayOfYear);
		DateFirstPlayed = today; 
		
		Premium=0;
		
		Premium=Supersonic.ConfigHandler.GetInt("Premium");
		
		// A Premium config value of 1 forces adverts off before any save is read. A loaded save
		// then overwrites NoAdverts.
		if (Premium==1)
		{
			NoAdverts=1;
		}
		
		likedonfacebook=0;
		followedontwitter=0;
		
		Chapter=0;
		
		Level=0;
		
		// Lives start at the regeneration cap, so a new player begins with full lives and no regen
		// timer running.
		numLives = Supersonic.ConfigHandler.GetInt("MaxRegenTokens");

		numPanicPillsUsed = 0;
		for (int i=0;i<3;i++)
		{
			numPowerUps[i] = 0;	
			firstTimePowerUps[i] = 0;	
		}
		numPowerUps[0] = Supersonic.ConfigHandler.GetInt("numPowerPillPowerups");
		numPowerUps[1] = Supersonic.ConfigHandler.GetInt("numFiftyFiftyPowerups");
		numPowerUps[2] = Supersonic.ConfigHandler.GetInt("numSecondChancePowerups");
		
		numQuestionsCorrect = 0;
		
		numQuestionsAsked = 0;
		
		finishedGame = 0;
		
		for (int i=0;i<3;i++)
		{
			paywallOpened[i]=-1;
			timeStartOfPaywall[i]=0;
		}
	}

	/// <summary>
	/// Flags every save group, so the next SaveProgress rewrites the whole state.
	/// </summary>
	public static void SetToSaveEverything()
	{
		NeedtoSave = PlayerProgress.SAVEEVERYTHING;
	}
	
	private static bool forceprefssave = false;
	/// <summary>
	/// Marks the settings group and asks the next SaveProgress to call PlayerPrefs.Save, which
	/// flushes the preferences to disk instead of waiting for Unity's own flush.
	/// </summary>
	public static void ForcePrefsSave()
	{
		forceprefssave = true;
		NeedtoSave |= SAVESETTINGS;
	}
	
	/// <summary>
	/// Writes each group whose bit is set in NeedtoSave and then clears the mask. With nothing
	/// flagged it returns at once, so calling it every frame costs little.
	/// </summary>
	public static void SaveProgress()
	{
		if (NeedtoSave==0)
		{
			return;
		}
		
		// Keys get an empty prefix, so the stored key names are the same whatever whichprofile
		// holds.
		string profileString = string.Empty;
		
		if ((NeedtoSave&SAVESETTINGS)>0)
		{
			PlayerPrefs.SetString(profileString + playername_PrefKey, playername);
			PlayerPrefs.SetInt(profileString + AorB_PrefsKey, AorB);
			PlayerPrefs.SetInt(profileString + NoAdverts_PrefsKey, NoAdverts);
			PlayerPrefs.SetInt(profileString + IncMaxRegen_PrefsKey, IncMaxRegen);
			PlayerPrefs.SetInt(profileString + TodaysDayNum_PrefsKey, TodaysDayNum);
			PlayerPrefs.SetInt(profileString + LastPlayDate_PrefsKey, LastPlayDate);
			// The stored volumes are taken from the live audio component at save time, not from
			// the fields, so SetMusicAndSfxVolume only needs to flag the save.
			MusicVol = (int)(Example.comp.musicVolume*1000);
			SFXVol= (int)(Example.comp.sfxVolume*1000);
			PlayerPrefs.SetInt(profileString + MusicVol_PrefsKey, MusicVol);
			PlayerPrefs.SetInt(profileString + SFXVol_PrefsKey, SFXVol);
			// Every settings save refreshes the stored timestamp with the current GetTimeStamp
			// value.
			timestamp=GetTimeStamp();
			PlayerPrefs.SetInt(profileString + timestamp_PrefsKey, timestamp);
			PlayerPrefs.SetInt(profileString + NoMoreRateThisApp_PrefsKey,NoMoreRateThisApp);
			PlayerPrefs.SetInt(profileString + NumFreeTokensLeftForWatchingAds_PrefsKey,NumFreeTokensLeftForWatchingAds);
			PlayerPrefs.SetInt(profileString + AdvertsWatchedCount_PrefsKey,AdvertsWatchedCount);
			PlayerPrefs.SetInt(profileString + NumFacebookPosts_PrefsKey,NumFacebookPosts);
			PlayerPrefs.SetInt(profileString + NumTwitterTweets_PrefsKey,NumTwitterTweets);
			PlayerPrefs.SetInt(profileString + LastTapjoyAmount_PrefsKey,LastTapjoyAmount);
			PlayerPrefs.SetInt(profileString + DateFirstPlayed_PrefsKey,DateFirstPlayed);
			PlayerPrefs.SetInt(profileString + likedonfacebook_PrefsKey,likedonfacebook);
			PlayerPrefs.SetInt(profileString + followedontwitter_PrefsKey,followedontwitter);
			
			PlayerPrefs.SetInt(profileString + numLives_PrefKey,numLives);
			
			PlayerPrefs.SetInt(profileString + Chapter_PrefKey,Chapter);
			
			PlayerPrefs.SetInt(profileString + Level_PrefKey,Level);
			
			PlayerPrefs.SetInt(profileString + numQuestionsCorrect_PrefKey, numQuestionsCorrect);
			
			PlayerPrefs.SetInt(profileString + numQuestionsAsked_PrefKey, numQuestionsAsked);
				
			PlayerPrefs.SetInt(profileString + finishedGame_PrefKey, finishedGame);
		}
		
		if ((NeedtoSave&PlayerProgress.SAVE_PANICPILLUSED)>0)
		{
			PlayerPrefs.SetInt(profileString + numPanicPillsUsed_PrefKey, numPanicPillsUsed);
		}
		
		if ((NeedtoSave&PlayerProgress.SAVE_ACHIEVEMENTS)>0)
		{
			for (int i=0;i<PlayerProgress.MAXACHIEVEMENTS;i++)
			{
				string prefsKey = AchievementsWon_PrefsKey + i;
				PlayerPrefs.SetInt(profileString + prefsKey, AchievementsWon[i]);	
			}
		}
		
		if ((NeedtoSave&PlayerProgress.SAVE_QUESTS)>0)
		{
			for (int i=0; i<PlayerProgress.MAXQUESTS; i++)
			{
				string prefsKey = HasPlayerBeatenQuests_PrefsKey + i;
				PlayerPrefs.SetInt(profileString + prefsKey, HasPlayerBeatenQuests[i]);	
			}
		}
		
		if ((NeedtoSave&PlayerProgress.SAVE_TROPHIES)>0)
		{
			for (int i=0; i<PlayerProgress.MAXTROPHIES; i++)
			{
				string prefsKey = DoesPlayerOwnTrophies_PrefsKey + i;
				PlayerPrefs.SetInt(profileString + prefsKey, DoesPlayerOwnTrophies[i]);	
			}
		}
		
		if ((NeedtoSave&PlayerProgress.SAVE_TIMES)>0)
		{
			PlayerPrefs.SetInt(profileString + TokenTime_PrefsKey, TokenTime);
		}
		if ((NeedtoSave&PlayerProgress.SAVE_POWERUPS)>0)
		{
			for (int i=0; i<3; i++)
			{
				string prefsKey = numPowerUps_PrefsKey + i;
				PlayerPrefs.SetInt(profileString + prefsKey, numPowerUps[i]);
				
				prefsKey = firstTimePowerUps_PrefsKey + i;
				PlayerPrefs.SetInt(profileString + prefsKey, firstTimePowerUps[i]);
			}
		}
		if ((NeedtoSave&PlayerProgress.SAVE_PAYWALL)>0)
		{
			for (int i=0; i<3; i++)
			{
				string prefsKey = paywallOpened_PrefKey + i;
				PlayerPrefs.SetInt(profileString + prefsKey, paywallOpened[i]);
				
				prefsKey = timeStartOfPaywall_PrefKey + i;
				PlayerPrefs.SetInt(profileString + prefsKey, timeStartOfPaywall[i]);
			}
		}
		
		// The flush happens only on request. The flag is cleared either way, so one ForcePrefsSave
		// affects only one save.
		if (forceprefssave)
		{
			PlayerPrefs.Save();
		}
		
		forceprefssave = false;
		
		NeedtoSave=0;
	
	}
	
	/// <summary>
	/// Picks the test group from the parity of the current second. For example, a time with 27
	/// seconds is odd and gives AorB 1, while 28 seconds gives 0.
	/// </summary>
	public static void ChooseAorB()
	{
		System.DateTime t = System.DateTime.Now;
		int sec = t.TimeOfDay.Seconds;
		
		if ((sec&0x1)==0)
		{
			AorB=0;
		}
		else
		{
			AorB=1;
		}
	}

	/// <summary>
	/// A fresh random choice is made first, then replaced by the saved group if one exists, so a
	/// returning player keeps their group.
	/// </summary>
	public static void DecideAorBConsideringSaveState()
	{
		PlayerProgress.ChooseAorB();
		
		if (PlayerPrefs.HasKey(AorB_PrefsKey))
		{
			AorB = PlayerPrefs.GetInt(AorB_PrefsKey,0);
		}
	}
	
	/// <summary>
	/// Rebuilds state from PlayerPrefs. The AorB key marks that a save exists, because every
	/// settings save writes it.
	/// </summary>
	public static void LoadProgress()
	{
		PlayerProgress.InitialisePlayerProgress();
		
		string profileString = string.Empty;
		
		// Reads that pass no default return 0 when their key is absent. In that case they
		// overwrite the value InitialisePlayerProgress set.
		if (PlayerPrefs.HasKey(AorB_PrefsKey))
		{
	
			playername = PlayerPrefs.GetString(profileString + playername_PrefKey, "NAME");
			AorB = PlayerPrefs.GetInt(profileString + AorB_PrefsKey, 0);
			NoAdverts= PlayerPrefs.GetInt(profileString + NoAdverts_PrefsKey);
			IncMaxRegen= PlayerPrefs.GetInt(profileString + IncMaxRegen_PrefsKey);
			TodaysDayNum= PlayerPrefs.GetInt(profileString + TodaysDayNum_PrefsKey);
			LastPlayDate= PlayerPrefs.GetInt(profileString + LastPlayDate_PrefsKey);
			// Missing volume keys fall back to 500, matching the fresh-start default of 0.5.
			MusicVol = PlayerPrefs.GetInt(profileString + MusicVol_PrefsKey, 500);
			SFXVol= PlayerPrefs.GetInt(profileString + SFXVol_PrefsKey, 500);
			Example.comp.musicVolume = MusicVol/1000f;
			Example.comp.sfxVolume = SFXVol/1000f;
			// If this key is missing from an existing save, the rate-this-app prompt is treated as
			// already dismissed.
			NoMoreRateThisApp= PlayerPrefs.GetInt(profileString + NoMoreRateThisApp_PrefsKey, 1);
			NumFreeTokensLeftForWatchingAds=PlayerPrefs.GetInt(profileString + NumFreeTokensLeftForWatchingAds_PrefsKey);
			AdvertsWatchedCount=PlayerPrefs.GetInt(profileString + AdvertsWatchedCount_PrefsKey);
			NumFacebookPosts= PlayerPrefs.GetInt(profileString + NumFacebookPosts_PrefsKey,0);
			NumTwitterTweets= PlayerPrefs.GetInt(profileString + NumTwitterTweets_PrefsKey,0);
			LastTapjoyAmount= PlayerPrefs.GetInt(profileString + LastTapjoyAmount_PrefsKey, 0);
			DateFirstPlayed= PlayerPrefs.GetInt(profileString + DateFirstPlayed_PrefsKey,0);
			likedonfacebook= PlayerPrefs.GetInt(profileString + likedonfacebook_PrefsKey,0);
			followedontwitter= PlayerPrefs.GetInt(profileString + followedontwitter_PrefsKey,0);
			
			numLives = PlayerPrefs.GetInt(profileString + numLives_PrefKey, PlayerProgress.MAXACHIEVEMENTS);
			
			numPanicPillsUsed = PlayerPrefs.GetInt(profileString + numPanicPillsUsed_PrefKey, 0);
			
			Chapter = PlayerPrefs.GetInt(profileString + Chapter_PrefKey, 0);
			
			Level = PlayerPrefs.GetInt(profileString + Level_PrefKey, 0);
			
			numQuestionsCorrect = PlayerPrefs.GetInt(profileString + numQuestionsCorrect_PrefKey, 0);
			
			numQuestionsAsked = PlayerPrefs.GetInt(profileString + numQuestionsAsked_PrefKey, 0);
			
			finishedGame = PlayerPrefs.GetInt(profileString + finishedGame_PrefKey, 0);
			
			for (int i=0; i<PlayerProgress.MAXACHIEVEMENTS; i++)
			{
				string prefsKey = AchievementsWon_PrefsKey + i;
				AchievementsWon[i] = PlayerPrefs.GetInt(profileString + prefsKey);
			}
			
			for (int i=0; i<3; i++)
			{
				string prefsKey = numPowerUps_PrefsKey + i;
				numPowerUps[i] = PlayerPrefs.GetInt(profileString + prefsKey);
				
				prefsKey = firstTimePowerUps_PrefsKey + i;
				firstTimePowerUps[i] = PlayerPrefs.GetInt(profileString + prefsKey);
			}
			
			for (int i=0; i<3; i++)
			{
				string prefsKey = paywallOpened_PrefKey + i;
				paywallOpened[i] = PlayerPrefs.GetInt(profileString + prefsKey);
				
				prefsKey = timeStartOfPaywall_PrefKey + i;
				timeStartOfPaywall[i] = PlayerPrefs.GetInt(profileString + prefsKey);
			}
			
			for (int i=0; i<PlayerProgress.MAXQUESTS; i++)
			{
				string prefsKey = HasPlayerBeatenQuests_PrefsKey + i;
				HasPlayerBeatenQuests[i] = PlayerPrefs.GetInt(profileString + prefsKey);
			}
			
			for (int i=0; i<PlayerProgress.MAXTROPHIES; i++)
			{
				string prefsKey = DoesPlayerOwnTrophies_PrefsKey + i;
				DoesPlayerOwnTrophies[i] = PlayerPrefs.GetInt(profileString + prefsKey);
			}
			TokenTime=PlayerPrefs.GetInt(profileString + TokenTime_PrefsKey);
		}
		else
		{
			// First run: the defaults from InitialisePlayerProgress are written in full, which
			// creates the AorB key so later loads take the branch above.
			whichprofile=0;
			NeedtoSave =PlayerProgress.SAVEEVERYTHING;
			SaveProgress();
			whichprofile=1;
			NeedtoSave =PlayerProgress.SAVEEVERYTHING;
			SaveProgress();
			whichprofile=2;
			NeedtoSave =PlayerProgress.SAVEEVERYTHING;
			SaveProgress();
			whichprofile=0;
		}
		
		// Amazon builds always have the Tapjoy, Vungle and Flurry ad settings zeroed, whatever
		// config or save says.
		if (AndroidUtils.isAmazonBuild)
		{
			TapjoyOn=0;
			VungleRewardedAdsPriority=0;
			FlurryRewardedAdsPriority=0;
		}
		
		// This must run after the saved IncMaxRegen is read, because MaxRegenTokens itself is not
		// saved and restarts from config each load.
		if (IncMaxRegen==1)
		{
			MaxRegenTokens += Supersonic.ConfigHandler.GetInt("IncRegenTokens");
		}
	}
	
	// accessors
	
	public static int GetPremium()
	{
		return Premium;
	}
	
	
	public static int GetTodaysDayNum()
	{
		return TodaysDayNum;
	}
	
	public static int GetLastPlayDate()
	{
		return LastPlayDate;
	}
	
	public static int GetEverythingOpen()
	{
		return EverythingOpen;
	}
	
	/// <summary>
	/// Callers pass one or more save flags. They are ORed into the pending mask, so earlier
	/// requests are kept.
	/// </summary>
	public static void SetNeedToSave(int flag)
	{
		NeedtoSave|=(flag);
	}
	
	public static int GetAorB()
	{
		return AorB;
	}
	
	
	public static int GetNoAdverts()
	{
		return NoAdverts;
	}
	
	
	public static int GetIncMaxRegen()
	{
		return IncMaxRegen;
	}
	
	
	
	/// <summary>
	/// The index getters do no range checks; the index must be within the matching MAX constant or
	/// the array length of 3.
	/// </summary>
	public static int GetAchievementWon(int whichachievement)
	{
		return AchievementsWon[whichachievement];
	}

	public static int GetHasPlayerBeatenQuests(int questnum)
	{
		return HasPlayerBeatenQuests[questnum];
	}

	public static int GetDoesPlayerOwnTrophy(int trophynum)
	{
		return DoesPlayerOwnTrophies[trophynum];
	}
	
	public static int getTokenTime()
	{
		return TokenTime;
	}
	
	public static int getcostpertrophy()
	{
		return costpertrophy;
	}
	public static int getCostPerQuest()
	{
		return CostPerQuest;
	}

	public static int getMaxRegenTokens()
	{
		return MaxRegenTokens;
	}
	
	public static int GetNumFreeTokensFromWatchingAd()
	{
		return NumFreeTokensLeftForWatchingAds;
	}
	
	public static int GetAdvertsWatchedCount()
	{
		return AdvertsWatchedCount;
	}
	
	public static int GetAdvertsNeededToGetAToken()
	{
		return AdvertsNeededToGetAToken;
	}
	
	public static int GetNumFaceBookPosts()
	{
		return NumFacebookPosts;
	}
	
	public static int GetNumTwitterTweets()
	{
		return NumTwitterTweets;
	}
	
	public static int GetLastTapjoyAmount()
	{
		return LastTapjoyAmount;
	}
	
	public static int GetDateFirstPlayed()
	{
		return DateFirstPlayed;
	}
	
	
	/// <summary>
	/// Only a stored value of exactly 1 counts as true; any other value, including 2 or -1, reads
	/// as false.
	/// </summary>
	public static bool Getlikedonfacebook()
	{
		if (likedonfacebook==1)
			return true;
		else
			return false;
	}
	
	
	public static bool Getfollowedontwitter()
	{
		if (followedontwitter==1)
			return true;
		else
			return false;
	}
	
	
	public static bool GetTapjoyOn()
	{
		
		if (TapjoyOn==1)
			return true;
		else
			return false;
	}
	
	public static int GetVungleRewardedAdsPriority()
	{
		return VungleRewardedAdsPriority;
	}
	
	public static int GetFlurryRewardedAdsPriority()
	{
		return FlurryRewardedAdsPriority;
	}
	
	public static int GetChartBoostOnBootup()
	{
		return ChartBoostOnBootup;
	}
	
	public static int GetVungleGender()
	{
		return VungleGender;
	}

	public static int GetVungleAge()
	{
		return VungleAge;
	}
	
	public static int GetNumLives()
	{
		return numLives;
	}
	
	public static int GetChapter()
	{
		return Chapter;
	}
	
	public static int GetLevel()
	{
		return Level;
	}
	
	public static int GetNumPowerups(int num)
	{
		return numPowerUps[num];
	}
	
	/// <summary>
	/// Returns true while the power-up's flag is 0, that is, until SetFirstPowerups has been called
	/// for that index.
	/// </summary>
	public static bool firstTimePowerup(int num)
	{		
		if (firstTimePowerUps[num]==0)
		{
			return true;
		}
		return false;
	}
	
	public static void SetFirstPowerups(int powerupnum)
	{
		firstTimePowerUps[powerupnum]=1;
		NeedtoSave|=PlayerProgress.SAVE_POWERUPS;
	}
	
	
	/// <summary>
	/// A quest counts as beaten only when its status equals the SAVEEVERYTHING value (65535). Other
	/// nonzero statuses are not counted.
	/// </summary>
	public static int GetNumberOfQuestsBeaten()
	{
		int num = 0;
		
		for (int i=0; i<PlayerProgress.MAXQUESTS; i++)
		{
			if (HasPlayerBeatenQuests[i] == PlayerProgress.SAVEEVERYTHING)
			{
				num++;
			}
		}
		
		return num;
	}

	/// <summary>
	/// Unlike quests, any nonzero trophy entry counts as owned.
	/// </summary>
	public static int GetNumberOfTrophiesOwned()
	{
		int num = 0;
		
		for (int i=0; i<PlayerProgress.MAXTROPHIES; i++)
		{
			if (DoesPlayerOwnTrophies[i] !=0)
			{
				num++;
			}
		}
		return num;
	}
	
	/// <summary>
	/// Sets lives and caps them at MaxRegenTokens. Below the cap the regen deadline is optionally
	/// restarted and the time group is flagged for saving.
	/// </summary>
	public static void SetLives(int num, bool changeRegenTime)
	{
		numLives = num;	
		
		// Notifications are decided on the uncapped value, which only matters for zero versus
		// nonzero.
		seeIfLocalNotificationRequired();
		
		if (numLives<MaxRegenTokens)
		{
			if (changeRegenTime)
				CalcNewTokenTime();
			SetMainTimeSave();
		}
		else
		{
			numLives=MaxRegenTokens;
		}
	
		NeedtoSave |= PlayerProgress.SAVESETTINGS;	
	}
	
	/// <summary>
	/// Unlike the two-argument overload, this one neither caps the value nor touches the regen
	/// timer.
	/// </summary>
	public static void SetLives(int num)
	{
		numLives = num;	
		
		seeIfLocalNotificationRequired();
		
		NeedtoSave |= PlayerProgress.SAVESETTINGS;	
	}
	
	/// <summary>
	/// Always cancels every pending notification and re-adds the standard reminders. When lives are
	/// 0 it first schedules a nag about lives regenerating.
	/// </summary>
	public static void seeIfLocalNotificationRequired()
	{
		if (numLives==0)
		{			
			LocalNotifications.instance.CancelAll();
			// The base delay is 30 minutes, written as hours, minutes and seconds.
			int secs = 0*60*60+30*60;
			System.DateTime dt = System.DateTime.Now;
			int hour = dt.Hour;
			// Between 20:00 and 06:59 the nag is pushed to the next morning. At 22:xx, extra is
			// 32-22=10, so the delay is 10.5 hours and the nag fires at 08:30+xx. At 03:xx, the
			// hour becomes 27, extra is 5, and the nag again lands at 08:30+xx.
			if (hour>=20 || hour<7 )
			{
				if (hour<7)
				{
					hour+=24;
				}
				int extra = (32-hour);
				secs += extra*60*60;
			}
			
			LocalNotifications.instance.CreateNew(secs,Supersonic.TextHandler.GetString("localnotificationnagtokensMess"));
			SetupStandardLocalNotifications();
		}
		else
		{
			LocalNotifications.instance.CancelAll();
			SetupStandardLocalNotifications();
		}
	}
	
	public static int GetLives()
	{
		return numLives;
	}
	
	/// <summary>
	/// Formats seconds as [days text]HH:MM:SS. For example, 90061 gives 25 hours, 1 minute and 1
	/// second, which becomes 1 day and 1 hour, so the result is "1 " + dayMess + "01:01:01".
	/// </summary>
	public static string makeatimestring(int totalTime)
	{
		int days =0;
		int hours = totalTime / 3600;
        int minutes = (totalTime % 3600) / 60;
        int seconds = (totalTime % 3600) % 60;

		if (hours>=24)
		{
			days = hours/24;	
			hours = hours%24;
		}
		
        string hourStr = "";
		if (hours<10)
			hourStr= "0"+hours.ToString();
		else
			hourStr= hours.ToString();
			
        string minuteStr = "";
		if (minutes<10)
			minuteStr= "0"+minutes.ToString();
		else
			minuteStr= minutes.ToString();
			
        string secondsStr = "";
		if (seconds<10)
			secondsStr= "0"+seconds.ToString();
		else
			secondsStr= seconds.ToString();
		
		// The day text is joined straight onto the hours with no separator, and the day part is
		// left out entirely when days is 0.
		string daystring = string.Empty;
		if (days==1){
			daystring+= days + " "+Supersonic.TextHandler.GetString("dayMess");
		}
		if (days>1){
			daystring+= days + " "+Supersonic.TextHandler.GetString("daysMess");
		}
		
		daystring+= hourStr + ":"+ minuteStr+":"+secondsStr;
		
		return daystring;
	}
	
	/// <summary>
	/// Shows only minutes and seconds within the hour, dropping the hours. For example, 3725
	/// becomes 125 seconds past the hour, giving "02:05".
	/// </summary>
	public static string makeasmalltimestring(int totalTime)
	{
		int minutes = (totalTime % 3600) / 60;
        int seconds = (totalTime % 3600) % 60;

		string minuteStr = "";
		if (minutes<10)
			minuteStr= "0"+minutes.ToString();
		else
			minuteStr= minutes.ToString();
			
        string secondsStr = "";
		if (seconds<10)
			secondsStr= "0"+seconds.ToString();
		else
			secondsStr= seconds.ToString();
		
		return minuteStr+":"+secondsStr;
			
	}
	
	public static void Setlikedonfacebook(int onoff)
	{
		likedonfacebook=onoff;
		NeedtoSave |= PlayerProgress.SAVESETTINGS;	
	}
	
	public static void Setfollowedontwitter(int onoff)
	{
		followedontwitter=onoff;
		NeedtoSave |= PlayerProgress.SAVESETTINGS;	
	}
	
	public static int GetPaywallStatus(int whichpaywall)
	{
		return paywallOpened[whichpaywall];
	}
	
	public static void SetPaywallStatus(int whichpaywall, int val)
	{
		paywallOpened[whichpaywall]=val;
		NeedtoSave |= PlayerProgress.SAVE_PAYWALL;	
	}
	
	public static int GetPaywallStartTime(int whichpaywall)
	{
		return (timeStartOfPaywall[whichpaywall]);
	}
	
	/// <summary>
	/// Stamps the paywall with the current GetTimeStamp value. Unlike SetPaywallStatus, this does
	/// not flag a save by itself.
	/// </summary>
	public static void SetPaywallStartTime(int whichpaywall)
	{
		timeStartOfPaywall[whichpaywall]= PlayerProgress.GetTimeStamp();
	}
	
	public static void SetNumFreeTokensLeftForWatchingAdverts(int num)
	{
		NumFreeTokensLeftForWatchingAds=num;
		NeedtoSave |= PlayerProgress.SAVESETTINGS;	
	}
	
	public static void SetAdvertsWatchedCount(int num)
	{
		AdvertsWatchedCount=num;
		NeedtoSave |= PlayerProgress.SAVESETTINGS;	
	}
	public static void SetNumFacebookPosts(int num)
	{
		NumFacebookPosts=num;
		NeedtoSave |= PlayerProgress.SAVESETTINGS;	
	}
	
	public static void SetNumTwitterTweets(int num)
	{
		NumTwitterTweets=num;
		NeedtoSave |= PlayerProgress.SAVESETTINGS;	
	}
	
	public static void SetLastTapjoyAmount(int num)
	{
		LastTapjoyAmount=num;
		NeedtoSave |= PlayerProgress.SAVESETTINGS;	
	}
	
	
	public static void SetNoAdverts()
	{
		NoAdverts=1;
		NeedtoSave |= PlayerProgress.SAVESETTINGS;	
	}
	
	
	/// <summary>
	/// Raises the lives cap. If lives were full, the regen timer is started first, because the
	/// player is about to be below the new cap.
	/// </summary>
	public static void SetIncMaxRegen()
	{
		IncMaxRegen=1;
		
		if (numLives==MaxRegenTokens)
		{
			CalcNewTokenTime();
			SetMainTimeSave();
		}
		
		// The cap is rebuilt from config rather than incremented, so calling this twice does not
		// add the bonus twice.
		MaxRegenTokens = Supersonic.ConfigHandler.GetInt("MaxRegenTokens") + Supersonic.ConfigHandler.GetInt("IncRegenTokens");
		
		NeedtoSave |= PlayerProgress.SAVESETTINGS;	
	}
	
	public static void SetLastPlayDate(int num)
	{
		NeedtoSave |= PlayerProgress.SAVESETTINGS;	
		LastPlayDate=num;
	}
	
	/// <summary>
	/// Clamps the stored value to the range 0 to 5; for example, 7 is stored as 5 and -2 as 0.
	/// </summary>
	public static void SetTodaysDayNum(int num)
	{
		NeedtoSave |= PlayerProgress.SAVESETTINGS;	
	
		if (num>5) num=5;
		if (num<0) num=0;
		TodaysDayNum=num;
	}
	
	public static void SetMusicAndSfxVolume()
	{
		NeedtoSave |= PlayerProgress.SAVESETTINGS;	
	}

	/// <summary>
	/// Takes effect only the first time an achievement is won. A repeat call changes nothing and
	/// does not move LastAchievementWon.
	/// </summary>
	public static void SetAchievementWon(int whichachievement)
	{
		
		if (AchievementsWon[whichachievement]==0)
		{
			NeedtoSave |= PlayerProgress.SAVE_ACHIEVEMENTS;	
			AchievementsWon[whichachievement]=1;
			LastAchievementWon = whichachievement;
		}
		
	}
	
	/// <summary>
	/// Writes any value, even over an already won achievement. getNumberOfAchievements counts only
	/// the values 1 and -1.
	/// </summary>
	public static void SetAchievementSpecialWon(int whichachievement, int val)
	{	
			NeedtoSave |= PlayerProgress.SAVE_ACHIEVEMENTS;	
			AchievementsWon[whichachievement]=val;
		
		
	}


	public static void SetDifficulty(int diff)
	{	
		NeedtoSave |= PlayerProgress.SAVESETTINGS;
	} 
	
	
	public static void SetNumPowerups(int puNum, int num)
	{		
		numPowerUps[puNum]=num;
		NeedtoSave |= PlayerProgress.SAVE_POWERUPS;
	}
	
	

	

	
	/// <summary>
	/// Once a quest's status is the 65535 sentinel it is locked; later calls do not change it or
	/// LastQuestBeaten.
	/// </summary>
	public static void SetHasBeatenQuest(int qnum, int status)
	{
		if (HasPlayerBeatenQuests[qnum] != PlayerProgress.SAVEEVERYTHING)
		{
			NeedtoSave |= PlayerProgress.SAVE_QUESTS;	
			HasPlayerBeatenQuests[qnum]=status;
			LastQuestBeaten = qnum;
		}
	}
	
	/// <summary>
	/// Only the first ownership of a trophy is recorded; LastTrophyFound then holds its index.
	/// </summary>
	public static void SetPlayerOwnsTrophy(int tnum)
	{
		if (DoesPlayerOwnTrophies[tnum] == 0)
		{
			NeedtoSave |= PlayerProgress.SAVE_TROPHIES;	
			DoesPlayerOwnTrophies[tnum]=1;
			LastTrophyFound = tnum;
		}
	}

	protected virtual void Start()
	{
		
	}
	
	protected virtual void OnDestroy()
	{	
	}
	
	/// <summary>
	/// Returns the seconds elapsed in the current year by the day-of-year count, with no year
	/// component. For example, day 2 at 01:00:00 gives 2*86400+3600=176400.
	/// </summary>
	public static int GetTimeStamp()
	{	
		System.DateTime dt = System.DateTime.Now;
		int smallDate = (dt.DayOfYear*24*60*60)+(dt.TimeOfDay.Hours*60*60)+(dt.TimeOfDay.Minutes*60)+(dt.TimeOfDay.Seconds);
		return smallDate;
	}
	
	
	public static bool GetNoMoreRateThisApp()
	{	
		if (NoMoreRateThisApp==1)
			return true;
		
		return false;
	}
	
	public static void SetNoMoreRateThisApp()
	{	
		NoMoreRateThisApp=1;
		NeedtoSave |= PlayerProgress.SAVESETTINGS;
	}
	
	/// <summary>
	/// Grants a life for each regen deadline that has passed, advancing TokenTime by one period per
	/// life, and refreshes the life and timer texts.
	/// </summary>
	public static void DecTokenTime()
	{
		bool done=false;
		bool madeChange = false;
		int TokenPeriod = TimeToNewToken1;
		int TimeToAddToToken = TimeToNewToken1;
		
		// At or above the cap no deadline is consumed; only the countdown text is refreshed.
		if (numLives>=MaxRegenTokens)
		{
			QuizQuestQuestions.comp.UpDateTimeToNextLifeText();
			return;
		}
		
		while (!done)
		{
			done=true;
			if (numLives<MaxRegenTokens)
			{			
				System.DateTime dt = System.DateTime.Now;
				int smallDate = (dt.Second)+(dt.Minute*60)+(dt.Hour*60*60)+(dt.DayOfYear*24*60*60);
		
 				// A life is granted when the deadline has passed, or when it sits more than a
 				// period ahead, which fills lives to the cap. For example, with a period of 600, a
 				// TokenTime of 1000 and a current time of 2300, three lives are added, TokenTime
 				// ends at 2800, and the loop stops because 500 is not more than 600.
 				if (smallDate>=TokenTime || (TokenTime-smallDate)>TokenPeriod)
				{
					numLives+=1;
					TokenTime+=TimeToAddToToken;
					madeChange=true;
					done = false;
				}
			}
		}
		if (madeChange)
		{
			SetMainTimeSave();
			
			NeedtoSave |= PlayerProgress.SAVESETTINGS;
			QuizQuestQuestions.comp.UpDateNumLivesText();
		}
		
		QuizQuestQuestions.comp.UpDateTimeToNextLifeText();
	}
	
	/// <summary>
	/// Sets the regen deadline to now plus one period, measured on the same seconds-in-year scale
	/// as GetTimeStamp.
	/// </summary>
	public static void CalcNewTokenTime()
	{
		int period = TimeToNewToken1;
		System.DateTime dt = System.DateTime.Now;
		int smallDate = (dt.Second)+(dt.Minute*60)+(dt.Hour*60*60)+(dt.DayOfYear*24*60*60);
		smallDate+= period;
		TokenTime = smallDate;
	}
	
	/// <summary>
	/// When lives are full, the deadline is started before the decrement, so regeneration counts
	/// from the first life lost.
	/// </summary>
	public static void DecNumLives()
	{
		if (numLives==MaxRegenTokens)
		{
			
			CalcNewTokenTime();
			NeedtoSave |= PlayerProgress.SAVE_TIMES;
		}
		
		// This is not clamped at zero.
		numLives--;
		
		seeIfLocalNotificationRequired();
	
		NeedtoSave |= PlayerProgress.SAVESETTINGS;
	}
	
	/// <summary>
	/// Moves to the level after the questions component's current index and sets Chapter and Level
	/// from that entry's 1-based data, storing them 0-based.
	/// </summary>
	public static void incLevel()
	{
		int prevChapter = Chapter;
		int levelIndex = QuizQuestQuestions.comp.getLevelIndex();
		
		levelIndex++;
		finishedGame=0;
		// Past the last entry (index 100) the index stays at 99 and finishedGame becomes 1.
		if (levelIndex==MAXQUESTS)
		{
			levelIndex=99;
			finishedGame=1;
		}
		
		Chapter = QuizQuestLeveldata.comp.levelData[levelIndex].chapter -1;
		Level = QuizQuestLeveldata.comp.levelData[levelIndex].level-1;
		
		NeedtoSave |= PlayerProgress.SAVESETTINGS;
		 
		Example.comp.levelUpFlag=true;
		
		// The chapter-up flag is raised on a new chapter and also when the game is finished.
		if (Chapter>prevChapter)
		{
			Example.comp.chapterUpFlag=true;
		}
		
		if (PlayerProgress.haveWeFinishedGame())
		{
			Example.comp.chapterUpFlag=true;	
		}
	}
	
	/// <summary>
	/// finishedGame is 0 while in progress, 1 when the last level is passed, and 2 after
	/// setFinishedGameCutScene. Both 1 and 2 count as finished here.
	/// </summary>
	public static bool haveWeFinishedGame()
	{
		if (finishedGame>0)
		{
			return true;
		}
		else
		{
			return false;	
		}
	}
	
	public static int getFinishedGameVal()
	{
		return finishedGame;
	}
	
	public static void setFinishedGameCutScene()
	{
		finishedGame=2;
		NeedtoSave |= PlayerProgress.SAVESETTINGS;
	}
	
	public static void SetMainTimeSave()
	{
		NeedtoSave |= PlayerProgress.SAVE_TIMES;	
	}
	
	public static int GetLastTrophyFound()
	{
		return LastTrophyFound;
	}
	
	/// <summary>
	/// Counts entries holding 1 (set by SetAchievementWon) or -1 (settable via
	/// SetAchievementSpecialWon); other values are ignored.
	/// </summary>
	public static int getNumberOfAchievements()
	{
		int num = 0;
			
		for (int i=0; i<PlayerProgress.MAXACHIEVEMENTS; i++)
		{
			if (AchievementsWon[i] == 1 || AchievementsWon[i] == -1)
			{
				num ++;
			}
		}
		return num;
	}

	
	/// <summary>
	/// Schedules reminders at 1, 2 and 7 days from now. Callers cancel existing notifications
	/// before calling this.
	/// </summary>
	public static void SetupStandardLocalNotifications()
	{
		LocalNotifications.instance.CreateNew(1*24*60*60,Supersonic.TextHandler.GetString("localnotificationnagMess"));	
		LocalNotifications.instance.CreateNew(2*24*60*60,Supersonic.TextHandler.GetString("localnotificationnaglongtimeMess"));	
		LocalNotifications.instance.CreateNew(7*24*60*60,Supersonic.TextHandler.GetString("localnotificationnaglongtimeMess"));	
	}
	
	public static int getNumberOfQuestionsAsked()
	{
		return numQuestionsAsked;
	}
	
	public static int getNumberOfCorrectAnswers()
	{
		return numQuestionsCorrect;
	}
	
	/// <summary>
	/// This and setNumberOfCorrectAnswers add num to the running total rather than replacing it.
	/// </summary>
	public static void setNumberOfQuestionsAsked(int num)
	{
		numQuestionsAsked+=num;
		NeedtoSave |= PlayerProgress.SAVESETTINGS;
	}
	
	public static void setNumberOfCorrectAnswers(int num)
	{	
		numQuestionsCorrect+=num;
		NeedtoSave |= PlayerProgress.SAVESETTINGS;
	}
	
	/// <summary>
	/// The super offer is never allowed before level index 6. After that, it needs at least the
	/// configured number of panic pills used.
	/// </summary>
	public static bool allowPanicPillSuper()
	{
		if (QuizQuestQuestions.comp.getLevelIndex ()<6)
		{
			return false;	
		}
		if (numPanicPillsUsed >=Supersonic.ConfigHandler.GetInt("UseThisNumberOfPanicPillsBeforeSuperSaleAllowed"))
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Panic pill use has its own save bit, so recording one does not rewrite the whole settings
	/// group.
	/// </summary>
	public static void SetPanicPillUsed()
	{
		numPanicPillsUsed++;
		NeedtoSave |= PlayerProgress.SAVE_PANICPILLUSED;
	}
}
