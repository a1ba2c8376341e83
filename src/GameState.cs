/// <summary>
/// Which screen the game is on; the menu opens HomePage for Play, Pause or UnitTest.
/// </summary>
public enum GameState
{
	HomePage,
	CareerUI,
	QuickStart,
	SelectMoto,
	Play,
	Pause,
	UnitTest
}
