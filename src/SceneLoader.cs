using UnityEngine;

public class SceneLoader : MonoBehaviour
{
	public static SceneLoader instance;
	public static Biker[] aiInfo = new Biker[6];

	void Awake()
	{
		instance = this;
		load();
	}

	void OnDestroy()
	{
		instance = null;
	}

	/// <summary>
	/// The track's three lanes, then six motos on the grid between its first two waypoints (front row 0-2, back
	/// row 3-5, one a lane): the player's chosen moto named "playerMoto", five AI riders on the same moto, a level
	/// below, the same or above. Then the HUD finds the player and the riders are presented.
	/// </summary>
	public void load()
	{
		string track = "track" + GlobalData.currentTrackID;
		Vector3[] mWayPoints = AIWayPointReader.getWayPoints(track + "_m");
		Vector3[] lWayPoints = AIWayPointReader.getWayPoints(track + "_l");
		Vector3[] rWayPoints = AIWayPointReader.getWayPoints(track + "_r");
		AIWayPointReader.releaseOriginData();

		// a bend: the road turns at the waypoint
		int count = mWayPoints.Length;
		bool[] isBendRoad = new bool[count];
		for(int i = 0; i < count; i++)
		{
			isBendRoad[i] = Vector3.Angle(mWayPoints[i] - mWayPoints[(i + count - 1) % count], mWayPoints[(i + 1) % count] - mWayPoints[i]) > 5;
		}

		int playerLoadID = GameController.instance.playerLoadID;
		int motoID = GameData.currentPlayerMoto;
		Object prefab = Resources.Load("motos/" + MotoData.allMoto[motoID].name);
		int firstName = Random.Range(0, BikerData.aiNameList.Length);
		for(int i = 0; i < 6; i++)
		{
			Vector3[] lane = i % 3 == 0 ? lWayPoints : (i % 3 == 1 ? mWayPoints : rWayPoints);
			GameObject moto = (GameObject)Instantiate(prefab, Vector3.Lerp(lane[0], lane[1], i < 3 ? 0.6f : 0.2f), Quaternion.LookRotation(lane[1] - lane[0]));
			MotorController motoCtrl = moto.GetComponent<MotorController>();
			motoCtrl.isAI = i != playerLoadID;
			motoCtrl.currentLoadID = i;
			motoCtrl.motoID = motoID;
			motoCtrl.motoLevel = motoCtrl.isAI ? Mathf.Clamp(GameData.motoLevel[motoID] - 1 + i % 3, 1, 6) : GameData.motoLevel[motoID];
			motoCtrl.mWayPoints = mWayPoints;
			motoCtrl.lWayPoints = lWayPoints;
			motoCtrl.rWayPoints = rWayPoints;
			motoCtrl.wayPointsCount = count;
			motoCtrl.isBendRoad = isBendRoad;
			if(motoCtrl.isAI)
			{
				moto.GetComponent<AIControl>().currentRoad = (CurrentRoad)(i % 3);
				aiInfo[i] = new Biker(BikerData.aiNameList[(firstName + i) % BikerData.aiNameList.Length], Random.Range(0, BikerData.countryName.Length), "", "", "");
			}
			else
			{
				moto.name = "playerMoto";
				aiInfo[i] = BikerData.playerBiker[0];
			}
			MotoManager motoManager = moto.GetComponent<MotoManager>();
			motoManager.motoAiIdx = motoID + 1;
			motoManager.init();
			GameController.instance.motoCtrl[i] = motoCtrl;
		}
		GameController.instance.playerMoto = GameController.instance.motoCtrl[playerLoadID];
		UIPlay.instance.init();
		UIBikerShow.instance.init();
	}
}
