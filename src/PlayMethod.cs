/// <summary>
/// How a race is run; values 1-3 match LevelInfo.raceType.
/// </summary>
public enum PlayMethod
{
	Normal = 1,
	KnockOut = 2,
	TimeTrail = 3
}
