/*
 * Keeps the saved game in static fields and PlayerPrefs together. loadData fills every field from
 * its key or a first-launch default; each setter writes its field and its key in the same call,
 * and saveAllData rewrites every key from the fields. saveData and saveAllData call
 * PlayerPrefs.Save to flush the staged values. Level setters take 1-based ids and subtract one for
 * both array and key, while moto, colour, achievement and tutorial setters take 0-based indexes.
 */
using UnityEngine;

// The saved game, in PlayerPrefs. A key is the value's name, followed by the 0-based index for per-moto,
// per-colour, per-level, per-achievement and per-tutorial values (levelRank0 is level 1).
// loadData reads every value (a value never saved reads as its first-launch value) and must run before anything reads them.
public class GameData
{
	/// <summary>
	/// The arrays below are sized by these counts, and keys exist for indexes 0 to count − 1.
	/// </summary>
	private const int motoCount = 10;
	private const int colorCount = 5;
	private const int levelCount = 40;
	private const int tutorialCount = 8;
	/// <summary>
	/// Three comma fields, the same shape as a filled record, so readers can split either kind
	/// alike.
	/// </summary>
	private const string emptyTop = "N/A,N/A,N/A";
	
	public static int currentMoney;
	public static int currentGold;
	
	public static bool isSoundOn;
	public static bool isMusicOn;
	public static bool isNotificationOn;
	public static bool isGravityControl;
	
	public static bool[] isMotoBuy = new bool[motoCount];
	public static int[] motoLevel = new int[motoCount];
	public static bool[] isMotoUpgrade = new bool[motoCount];
	/// <summary>
	/// Kept as a string in PlayerPrefs, which has no long type; loadData parses it back.
	/// </summary>
	public static long[] startUpgradeTime = new long[motoCount];
	public static int[] motoColorIndex = new int[motoCount];
	/// <summary>
	/// Indexed by colour, not by moto, so a bought colour counts for every moto.
	/// </summary>
	public static bool[] isMotoColorBuy = new bool[colorCount];
	public static int currentPlayerMoto;
	public static int currentTrackID;
	
	public static bool[] isLevelUnlock = new bool[levelCount];
	/// <summary>
	/// The first-launch value 7 is above 6, which means no rank yet.
	/// </summary>
	public static int[] levelRank = new int[levelCount];
	public static string[,] levelTop3ScoreAndName = new string[levelCount, 3];
	
	/// <summary>
	/// Both sized by AchievementData.achievementCount, as their load and save loops are.
	/// </summary>
	public static int[] canGetAchievementIndex = new int[AchievementData.achievementCount];
	public static int[] nextAchievementGetIndex = new int[AchievementData.achievementCount];
	public static bool[] hasPassTutorial = new bool[tutorialCount];
	
	public static int bestSpeed;
	public static int gameLength;
	public static int completeRaceNum;
	public static int raceGetMoney;
	public static int hasMotoNum;
	public static int buyColorNum;
	public static int upgradeNum;
	public static int goldCupNum;
	public static int silverCupNum;
	public static int bronzeCupNum;
	public static int rewardVideoCount;
	
	public static bool hasRate;
	public static bool hasBuySale;
	public static bool hasShowMoreGame;
	public static bool hasGetDailyBonus;
	public static bool hasCreateName;
	
	public static void loadData()
	{
		// A first launch starts with 2000 money and 10 gold.
		currentMoney = PlayerPrefs.GetInt("currentMoney", 2000);
		currentGold = PlayerPrefs.GetInt("currentGold", 10);
		
		isSoundOn = getBool("isSoundOn", true);
		isMusicOn = getBool("isMusicOn", true);
		isNotificationOn = getBool("isNotificationOn", true);
		isGravityControl = getBool("isGravityControl", false);
		
		for(int i = 0; i < motoCount; i++)
		{
			// Only moto 0 is owned at first, matching hasMotoNum's first value of 1.
			isMotoBuy[i] = getBool("isMotoBuy" + i, i == 0);
			motoLevel[i] = PlayerPrefs.GetInt("motoLevel" + i, 1);
			isMotoUpgrade[i] = getBool("isMotoUpgrade" + i, false);
			// A stored value that isn't a whole number makes long.Parse throw and stops the load.
			startUpgradeTime[i] = long.Parse(PlayerPrefs.GetString("startUpgradeTime" + i, "0"));
			motoColorIndex[i] = PlayerPrefs.GetInt("motoColorIndex" + i, 0);
		}
		for(int i = 0; i < colorCount; i++)
		{
			// Colour 0 is owned from the start.
			isMotoColorBuy[i] = getBool("isMotoColorBuy" + i, i == 0);
		}
		currentPlayerMoto = PlayerPrefs.GetInt("currentPlayerMoto", 0);
		currentTrackID = PlayerPrefs.GetInt("currentTrackID", 0);
		
		for(int i = 0; i < levelCount; i++)
		{
			// Only level 0 is open at first.
			isLevelUnlock[i] = getBool("isLevelUnlock" + i, i == 0);
			levelRank[i] = PlayerPrefs.GetInt("levelRank" + i, 7);
			for(int j = 0; j < 3; j++)
			{
				levelTop3ScoreAndName[i, j] = PlayerPrefs.GetString("levelTop3ScoreAndName" + i + "_" + j, emptyTop);
			}
		}
		
		for(int i = 0; i < AchievementData.achievementCount; i++)
		{
			// −1 means no tier reached yet.
			canGetAchievementIndex[i] = PlayerPrefs.GetInt("canGetAchievementIndex" + i, -1);
			nextAchievementGetIndex[i] = PlayerPrefs.GetInt("nextAchievementGetIndex" + i, 0);
		}
		for(int i = 0; i < tutorialCount; i++)
		{
			hasPassTutorial[i] = getBool("hasPassTutorial" + i, false);
		}
		
		bestSpeed = PlayerPrefs.GetInt("bestSpeed", 0);
		gameLength = PlayerPrefs.GetInt("gameLength", 0);
		completeRaceNum = PlayerPrefs.GetInt("completeRaceNum", 0);
		raceGetMoney = PlayerPrefs.GetInt("raceGetMoney", 0);
		hasMotoNum = PlayerPrefs.GetInt("hasMotoNum", 1);
		buyColorNum = PlayerPrefs.GetInt("buyColorNum", 0);
		upgradeNum = PlayerPrefs.GetInt("upgradeNum", 0);
		goldCupNum = PlayerPrefs.GetInt("goldCupNum", 0);
		silverCupNum = PlayerPrefs.GetInt("silverCupNum", 0);
		bronzeCupNum = PlayerPrefs.GetInt("bronzeCupNum", 0);
		rewardVideoCount = PlayerPrefs.GetInt("rewardVideoCount", 0);
		
		hasRate = getBool("hasRate", false);
		hasBuySale = getBool("hasBuySale", false);
		hasShowMoreGame = getBool("hasShowMoreGame", false);
		hasGetDailyBonus = getBool("hasGetDailyBonus", false);
		hasCreateName = getBool("hasCreateName", false);
		
		// Race code reads the copy in GlobalData, so this copy is taken after the value is loaded.
		GlobalData.isGravityControl = isGravityControl;
	}
	
	public static void saveData()
	{
		// Flushes whatever the setters staged; it writes no field itself.
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Re-stores every field through its setter, then flushes; a change made straight to a field is
	/// kept only after this runs.
	/// </summary>
	public static void saveAllData()
	{
		setMoney(currentMoney);
		setGold(currentGold);
		
		setIsSoundOn(isSoundOn);
		setIsMusicOn(isMusicOn);
		setIsNotificationOn(isNotificationOn);
		setGravity(isGravityControl);
		
		for(int i = 0; i < motoCount; i++)
		{
			setIsMotoBuy(i, isMotoBuy[i]);
			setMotoLevel(i, motoLevel[i]);
			setIsMotoUpgrade(i, isMotoUpgrade[i]);
			setStartUpgradeTime(i, startUpgradeTime[i]);
			setMotoColorIndex(i, motoColorIndex[i]);
		}
		for(int i = 0; i < colorCount; i++)
		{
			setIsMotoColorBuy(i, isMotoColorBuy[i]);
		}
		setCurrentPlayerMotoID(currentPlayerMoto);
		setCurrentTrackID(currentTrackID);
		
		for(int i = 0; i < levelCount; i++)
		{
			// The level setters are 1-based, hence i + 1; the other loops pass i unchanged.
			setIsLevelUnlock(i + 1, isLevelUnlock[i]);
			setLevelRank(i + 1, levelRank[i]);
			for(int j = 0; j < 3; j++)
			{
				setLevelTopNameAndScore(i + 1, j + 1, levelTop3ScoreAndName[i, j]);
			}
		}
		
		for(int i = 0; i < AchievementData.achievementCount; i++)
		{
			setCanGetAchievementIndex(i, canGetAchievementIndex[i]);
			setNextAchievementGetIndex(i, nextAchievementGetIndex[i]);
		}
		for(int i = 0; i < tutorialCount; i++)
		{
			setHasPassTutorial(i, hasPassTutorial[i]);
		}
		
		setBestSpeed(bestSpeed);
		setGameLength(gameLength);
		setCompleteRaceNum(completeRaceNum);
		setRaceGetMoney(raceGetMoney);
		setHasMotoNum(hasMotoNum);
		setBuyColorNum(buyColorNum);
		setUpgradeNum(upgradeNum);
		setGoldCupNum(goldCupNum);
		setSilverCupNum(silverCupNum);
		setBronzeCupNum(bronzeCupNum);
		setRewardVideoCount(rewardVideoCount);
		
		setHasRate(hasRate);
		setHasBuySale(hasBuySale);
		setHasShowMoreGame(hasShowMoreGame);
		setHasGetDailyBonus(hasGetDailyBonus);
		setHasCreateName(hasCreateName);
		
		saveData();
	}
	
	// The 0-based index of the last unlocked level.
	public static int getUnlockLevel()
	{
		// The highest unlocked index, even with gaps below it; e.g. levels 0, 1 and 4 unlocked
		// give 4. None unlocked gives 0, as does level 0 alone.
		int index = 0;
		for(int i = 0; i < levelCount; i++)
		{
			if(isLevelUnlock[i])
			{
				index = i;
			}
		}
		return index;
	}
	
	private static bool getBool(string key, bool defaultValue)
	{
		// Any nonzero stored int reads as true.
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
	}
	
	private static void setBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}
	
	//======================================================
	
	public static void setMoney(int value)
	{
		currentMoney = value;
		// This key must match the one loadData reads, or the value is lost on the next launch.
		PlayerPrefs.SetInt("currentMoney", value);
	}
	
	public static void setGold(int value)
	{
		currentGold = value;
		PlayerPrefs.SetInt("currentGold", value);
	}
	
	public static void setIsSoundOn(bool value)
	{
		isSoundOn = value;
		setBool("isSoundOn", value);
	}
	
	public static void setIsMusicOn(bool value)
	{
		isMusicOn = value;
		setBool("isMusicOn", value);
	}
	
	private static void setIsNotificationOn(bool value)
	{
		isNotificationOn = value;
		setBool("isNotificationOn", value);
	}
	
	public static void setGravity(bool value)
	{
		isGravityControl = value;
		setBool("isGravityControl", value);
	}
	
	// motoID: 0-based
	public static void setIsMotoBuy(int motoID, bool value)
	{
		isMotoBuy[motoID] = value;
		setBool("isMotoBuy" + motoID, value);
	}
	
	public static void setMotoLevel(int motoID, int level)
	{
		motoLevel[motoID] = level;
		PlayerPrefs.SetInt("motoLevel" + motoID, level);
	}
	
	public static void setIsMotoUpgrade(int motoID, bool value)
	{
		isMotoUpgrade[motoID] = value;
		setBool("isMotoUpgrade" + motoID, value);
	}
	
	public static void setStartUpgradeTime(int motoID, long time)
	{
		startUpgradeTime[motoID] = time;
		// Stored as the number's decimal text, which loadData parses back with long.Parse.
		PlayerPrefs.SetString("startUpgradeTime" + motoID, time.ToString());
	}
	
	public static void setMotoColorIndex(int motoID, int colorIndex)
	{
		motoColorIndex[motoID] = colorIndex;
		PlayerPrefs.SetInt("motoColorIndex" + motoID, colorIndex);
	}
	
	// colorIndex: 0-based
	public static void setIsMotoColorBuy(int colorIndex, bool value)
	{
		isMotoColorBuy[colorIndex] = value;
		setBool("isMotoColorBuy" + colorIndex, value);
	}
	
	public static void setCurrentPlayerMotoID(int motoID)
	{
		currentPlayerMoto = motoID;
		PlayerPrefs.SetInt("currentPlayerMoto", motoID);
	}
	
	public static void setCurrentTrackID(int trackID)
	{
		currentTrackID = trackID;
		PlayerPrefs.SetInt("currentTrackID", trackID);
	}
	
	// levelID: 1-based
	public static void setIsLevelUnlock(int levelID, bool value)
	{
		// levelID 1 writes index 0; levelID 0 or above 40 falls outside the array and throws.
		isLevelUnlock[levelID - 1] = value;
		setBool("isLevelUnlock" + (levelID - 1), value);
	}
	
	// levelID and rank: 1-based; a rank above 6 is none
	public static void setLevelRank(int levelID, int rank)
	{
		levelRank[levelID - 1] = rank;
		// A rank of 7 or more stores "no rank".
		PlayerPrefs.SetInt("levelRank" + (levelID - 1), rank);
	}
	
	// levelID and rank: 1-based; record: "d|t,name,score", or "N/A,N/A,N/A" when empty
	public static void setLevelTopNameAndScore(int levelID, int rank, string record)
	{
		levelTop3ScoreAndName[levelID - 1, rank - 1] = record;
		// E.g. levelID 3, rank 1 writes index [2, 0] and key "levelTop3ScoreAndName2_0".
		PlayerPrefs.SetString("levelTop3ScoreAndName" + (levelID - 1) + "_" + (rank - 1), record);
	}
	
	// index: 0-based achievement; value: the highest tier reached, -1 for none
	public static void setCanGetAchievementIndex(int index, int value)
	{
		canGetAchievementIndex[index] = value;
		// saveAllData and loadData use the same key, so −1 round-trips as none.
		PlayerPrefs.SetInt("canGetAchievementIndex" + index, value);
	}
	
	// index: 0-based achievement; value: the next tier to claim
	public static void setNextAchievementGetIndex(int index, int value)
	{
		nextAchievementGetIndex[index] = value;
		// A claimed tier moves this forward; loadData starts it at 0.
		PlayerPrefs.SetInt("nextAchievementGetIndex" + index, value);
	}
	
	// index: 0-based tutorial step
	public static void setHasPassTutorial(int index, bool value)
	{
		hasPassTutorial[index] = value;
		// Tutorial steps are 0 to 7, as tutorialCount sets.
		setBool("hasPassTutorial" + index, value);
	}
	
	private static void setBestSpeed(int value)
	{
		// Private; within this class only saveAllData calls it.
		bestSpeed = value;
		PlayerPrefs.SetInt("bestSpeed", value);
	}
	
	public static void setGameLength(int value)
	{
		gameLength = value;
		PlayerPrefs.SetInt("gameLength", value);
	}
	
	public static void setCompleteRaceNum(int value)
	{
		completeRaceNum = value;
		PlayerPrefs.SetInt("completeRaceNum", value);
	}
	
	public static void setRaceGetMoney(int value)
	{
		raceGetMoney = value;
		PlayerPrefs.SetInt("raceGetMoney", value);
	}
	
	public static void setHasMotoNum(int value)
	{
		// Counts owned motos apart from isMotoBuy; nothing here keeps the two in step.
		hasMotoNum = value;
		PlayerPrefs.SetInt("hasMotoNum", value);
	}
	
	public static void setBuyColorNum(int value)
	{
		buyColorNum = value;
		PlayerPrefs.SetInt("buyColorNum", value);
	}
	
	public static void setUpgradeNum(int value)
	{
		upgradeNum = value;
		PlayerPrefs.SetInt("upgradeNum", value);
	}
	
	public static void setGoldCupNum(int value)
	{
		goldCupNum = value;
		PlayerPrefs.SetInt("goldCupNum", value);
	}
	
	public static void setSilverCupNum(int value)
	{
		silverCupNum = value;
		PlayerPrefs.SetInt("silverCupNum", value);
	}
	
	public static void setBronzeCupNum(int value)
	{
		bronzeCupNum = value;
		PlayerPrefs.SetInt("bronzeCupNum", value);
	}
	
	public static void setRewardVideoCount(int value)
	{
		rewardVideoCount = value;
		PlayerPrefs.SetInt("rewardVideoCount", value);
	}
	
	public static void setHasRate(bool value)
	{
		// raceOver reads this to decide whether to offer the rate prompt.
		hasRate = value;
		setBool("hasRate", value);
	}
	
	public static void setHasBuySale(bool value)
	{
		hasBuySale = value;
		setBool("hasBuySale", value);
	}
	
	public static void setHasShowMoreGame(bool value)
	{
		hasShowMoreGame = value;
		setBool("hasShowMoreGame", value);
	}
	
	public static void setHasGetDailyBonus(bool value)
	{
		hasGetDailyBonus = value;
		setBool("hasGetDailyBonus", value);
	}
	
	private static void setHasCreateName(bool value)
	{
		// Private; within this class only saveAllData calls it.
		hasCreateName = value;
		setBool("hasCreateName", value);
	}
}
