// The scripts call these two methods at the end of most of their methods and read nothing back: they do nothing.
public class GameFuncShow
{
	private static GameFuncShow instance = new GameFuncShow();
	
	public static GameFuncShow Instance
	{
		get
		{
			return instance;
		}
	}
	
	public void GameShowUpdate()
	{
	}
	
	public void FuncShowLogic()
	{
	}
}
