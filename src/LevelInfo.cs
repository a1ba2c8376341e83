// One career level: raceType is a PlayMethod value (1 Normal, 2 KnockOut, 3 TimeTrail).
public struct LevelInfo
{
	public int levelID;
	public int trackID;
	public int raceType;
	public int rewardMoney;
	
	public LevelInfo(int tempLevelID, int tempTrackID, int tempRaceType, int tempRewardMoney)
	{
		levelID = tempLevelID;
		trackID = tempTrackID;
		raceType = tempRaceType;
		rewardMoney = tempRewardMoney;
	}
}
