/// <summary>
/// Normal or quick race; QuickStart is an alias with QuickRace's value.
/// </summary>
public enum RaceType
{
	Normal,
	QuickRace,
	QuickStart = QuickRace
}
