/*
 * Loads the menu scene, runs one second and expects no logged exception.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void TheStartRunsTheMenuSceneWithoutException()
	{
		using (Game game = new Game())
		{
			game.Do("wait 1");
			Assert.Empty(game.Exceptions());
		}
	}
}
