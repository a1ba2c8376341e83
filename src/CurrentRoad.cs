/// <summary>
/// Three positions across the road: left, middle and right.
/// </summary>
public enum CurrentRoad
{
	Left,
	Mid,
	Right
}
