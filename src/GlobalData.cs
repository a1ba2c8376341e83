/// <summary>
/// Static race and menu choices shared between scenes: track, race type, play method, laps, level
/// and moto. rankString and rewardRatioWithRank are indexed by finishing place from 0, so second
/// place reads "2nd" and 0.8.
/// </summary>
public class GlobalData
{
	public static GameState gameState = GameState.Play;
	
	public static int currentTrackID = 0;
	public static RaceType currentRaceType = RaceType.Normal;
	public static PlayMethod currentPlayMethod = PlayMethod.Normal;
	public static int laps = 2;
	public static LevelInfo currentLevel = LevelData.levels[0];
	
	public static int currentPlayerMotoID = 0;
	public static int currentColorIndex = 0;
	
	public static bool isGoodDevice = false;
	public static bool isGravityControl = false;
	public static bool unlockNextLevelSuccess = false;
	
	public static string[] rankString = new string[]{"1st", "2nd", "3rd", "4th", "5th", "6th"};
	public static float[] rewardRatioWithRank = new float[]{1.0f, 0.8f, 0.6f, 0.4f, 0.2f, 0.1f};
}
