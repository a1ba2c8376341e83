using UnityEngine;
using System.Globalization;

public class AIWayPointReader : MonoBehaviour {
    //setting
	private static Vector3[] wayPoints;
    private static string originData=null;


public static Vector3[] getWayPoints (string fileName)
    {
		// Reading the count also fills originData, which the split below depends on.
		int count=getWayPointsCount(fileName);
		wayPoints=new Vector3[count];
		string[] pointStr=originData.Split('\n');
		for (int i=0; i<count; i++)
		        {
			string tempX=pointStr[i + 1].Split (',')[0];
			string tempY=pointStr[i + 1].Split (',')[1];
			string tempZ=pointStr[i + 1].Split (',')[2];
			wayPoints[i]=new Vector3(float.Parse(tempX, CultureInfo.InvariantCulture), float.Parse(tempY, CultureInfo.InvariantCulture), float.Parse(tempZ, CultureInfo.InvariantCulture));
				        }
		
		GameFuncShow.Instance.GameShowUpdate();
		return wayPoints;
    }

    public static float getRoadLength (string fileName)
    {
        wayPoints = getWayPoints(fileName);

        float tempRoadLength = 0.0f;
        // The last point wraps to index 0, so the segment that closes the loop is included; for
        // example (0,0,0), (3,0,0), (3,4,0) give 3 + 4 + 5 = 12.
        for (int i = 0; i < wayPoints.Length; i++)
        {
            int nextIndex = i + 1;
            if (nextIndex >= wayPoints.Length)
                nextIndex = 0;
            tempRoadLength += Vector3.Distance(wayPoints[i], wayPoints[nextIndex]);
        }
        

        GameFuncShow.Instance.FuncShowLogic();
        return tempRoadLength;
    }

    public static float[] getMaxSpeed(string fileName)
    {
        int count = getWayPointsCount(fileName);
        float[] maxSpeed = new float[count];
        string[] pointStr = originData.Split('\n');
        for (int i = 0; i < count; i++)
        {
            string[] temp = pointStr[i + 1].Split(',');
            // A line without a fourth field keeps the array default of 0 for that point.
            if (temp.Length >= 4)
                maxSpeed[i] = float.Parse(temp[3], CultureInfo.InvariantCulture);
        }

        GameFuncShow.Instance.FuncShowLogic();
        return maxSpeed;
    }

    private static void getOriginData (string fileName)
    {
        TextAsset tex = Resources.Load("AIWayPoints/" + fileName) as TextAsset;
        // If no resource exists at that path, tex is null and reading its text throws; the string
        // is copied out before the asset is unloaded.
        originData = tex.text;
        Resources.UnloadAsset(tex);
    }

    public static int getWayPointsCount (string fileName)
    {
        getOriginData(fileName);
        return int.Parse(originData.Split('\n')[0]);
    }
    
    public static void releaseOriginData ()
    {
        originData=null;
    }
}
