/// <summary>
/// One achievement's data: id, a count, value and reward arrays, text.
/// </summary>
public struct AchievementStruct
{
	public int id;
	public int num;
	public int[] achieveValue;
	public int[] reward;
	public string content;
}
