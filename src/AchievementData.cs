using UnityEngine;

public class AchievementData : MonoBehaviour {
	/// <summary>
	/// achievementCount is a const, so using it before its declaration is valid and the array has 8
	/// entries.
	/// </summary>
	public static AchievementStruct []achievementItems=new AchievementStruct[achievementCount];
	public const int achievementCount=8;
	private static string achievementData;
	private static TextAsset achievementOriginData;
	
	public static void getAchievementData ()
	{
		for (int i=0; i<achievementCount; i++)
		{
			// Line i + 1 holds entry i, with column 1 the count, 2 the thresholds, 3 the content
			// and 4 the rewards.
			string itemStr=achievementData.Split('\n')[i + 1];
			achievementItems[i].id=i+1;
			string tempStr=itemStr.Split(',')[1];
			achievementItems[i].num=int.Parse(tempStr);
            tempStr = itemStr.Split(',')[2];
			string rewardTemp=itemStr.Split(',')[4];
			// With a count above 1, the thresholds and rewards are dash-separated lists read
			// pairwise; for example "10-20-30" with "1-2-3" gives achieveValue {10,20,30} and
			// reward {1,2,3}, and a reward list shorter than the threshold list throws at the
			// index.
			if(achievementItems[i].num>1)
			{
                string[] content = tempStr.Split('-');
				string[] reward=rewardTemp.Split('-');
				
				achievementItems[i].reward=new int[reward.Length];
				achievementItems[i].achieveValue=new int[content.Length];
				for(int j=0; j<content.Length; j++)
				{
					achievementItems[i].achieveValue[j]=int.Parse(content[j]);
					achievementItems[i].reward[j]=int.Parse(reward[j]);
				}
			}
			else
            {
				// Otherwise each column holds a single number.
				achievementItems[i].achieveValue=new int[]{int.Parse(tempStr)};
				achievementItems[i].reward=new int[]{int.Parse(rewardTemp)};
			}
			achievementItems[i].content=itemStr.Split(',')[3];
			
		}
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	public static void init ()
	{
		achievementOriginData=Resources.Load ("gameData/achievementData") as TextAsset;
		achievementData=achievementOriginData.text;
		Resources.UnloadAsset (achievementOriginData);
		achievementOriginData=null;
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
		GameFuncShow.Instance.GameShowUpdate();
	}
}
