/*
 * Serves per-level motorbike stats from one text table that init loads into a static string. Every
 * lookup re-splits that string into lines and commas; each moto owns six consecutive lines, and
 * level n of motoID is line motoID*6+n. Cells for valueID 0 and 1 sit in columns 2 and 3, the
 * brake value in column 4, and upgrade price and time in columns 5 and 6. Torque and brake torque
 * are not stored but mapped linearly from columns 3 and 4. Bad input returns -1, and a blank cell
 * falls back to a lower level.
 */
using UnityEngine;
using System;
using System.Globalization;

public class MotoData : MonoBehaviour
{
	
	/// <summary>
	/// Ten entries, matching the motoID range 0 to 9 that every lookup accepts.
	/// </summary>
	public static MotoInfo[] allMoto = { new MotoInfo("moto1"), new MotoInfo("moto2"), new MotoInfo("moto3"), new MotoInfo("moto4"), new MotoInfo("moto5"), new MotoInfo("moto6"), new MotoInfo("moto7"), new MotoInfo("moto8"), new MotoInfo("moto9"), new MotoInfo("moto10") };
	
	private static TextAsset playerMotoAttribute = null;
	
	/// <summary>
	/// Filled by init; every lookup calls Split on it, so a lookup made before init throws a
	/// NullReferenceException.
	/// </summary>
	private static string playerMotoOriginData = null;
	
	/// <summary>
	/// Each pair of endpoints maps onto the pair below it: speed time 6 gives torque 165 and time 3
	/// gives 320, while brake distance 65 gives brake torque 250 and distance 10 gives 800.
	/// </summary>
	private const float motoMinSpeedTime = 6.0f;
	private const float motoMaxSpeedTime = 3.0f;
	
	private const float motoMinTorque = 165.0f;
	private const float motoMaxTorque = 320.0f;
	
	private const float motoMinBrakeTorque = 250.0f;
	private const float motoMaxBrakeTorque = 800.0f;
	
	private const float motoMinBrakeDis = 65.0f;
	private const float motoMaxBrakeDis = 10.0f;
	
	
	/// <summary>
	/// Reads only the level-1 row. An out-of-range id, a row with fewer than seven cells or an
	/// empty cell returns -1. valueID 5 and 6 pass the range check but have no case, so they also
	/// end at -1.
	/// </summary>
	public static float getBaseValue(int motoID, int valueID)
	{
		if(motoID < 0 || motoID >= 10)
			return -1;
		if(valueID < 0 || valueID >= 7)
			return -1;
		string[] tempString = playerMotoOriginData.Split ('\n')[motoID * 6 + 1].Split (',');
		if(tempString.Length < 7)
			return -1;
		// The case adjustments make valueID 1 and 2 both read column 3, and valueID 3 and 4 both
		// read column 4.
		int id = valueID + 2;
		switch(valueID)
		{
		case 0:
			if(tempString[id] == null || tempString[id].CompareTo(string.Empty) == 0)
				break;
			return System.Single.Parse(tempString[id], CultureInfo.InvariantCulture);
		case 1:
			if(tempString[id] == null || tempString[id].CompareTo(string.Empty) == 0)
				break;
			return System.Single.Parse(tempString[id], CultureInfo.InvariantCulture);
		case 2:
			id -= 1;
			if(tempString[id] == null || tempString[id].CompareTo(string.Empty) == 0)
				break;
			// Works out to 475 - 51.67*t, so t = 6 gives 165, t = 3 gives 320 and t = 4.5 gives
			// about 242.5.
			return System.Single.Parse(tempString[id], CultureInfo.InvariantCulture) * (motoMaxTorque - motoMinTorque) / (motoMaxSpeedTime - motoMinSpeedTime) + (motoMinTorque - motoMinSpeedTime * (motoMaxTorque - motoMinTorque) / (motoMaxSpeedTime - motoMinSpeedTime));
		case 3:
			id -= 1;
			if(tempString[id] == null || tempString[id].CompareTo(string.Empty) == 0)
				break;
			return System.Single.Parse(tempString[id], CultureInfo.InvariantCulture);
		case 4:
			id -= 2;
			if(tempString[id] == null || tempString[id].CompareTo(string.Empty) == 0)
				break;
			// Works out to 900 - 10*d, so 65 gives 250, 10 gives 800 and 30 gives 600.
			return System.Single.Parse(tempString[id], CultureInfo.InvariantCulture) * (motoMaxBrakeTorque - motoMinBrakeTorque) / (motoMaxBrakeDis - motoMinBrakeDis) + (motoMinBrakeTorque - motoMinBrakeDis * (motoMaxBrakeTorque - motoMinBrakeTorque) / (motoMaxBrakeDis - motoMinBrakeDis));
		default:
			GameFuncShow.Instance.FuncShowLogic();
			break;
		}
		return -1;
	}
	
	/// <summary>
	/// Walks the rows from levelID down to level 1 and returns the first non-empty cell. A blank
	/// cell therefore inherits the nearest lower level: if level 4 is blank and level 3 holds 5.2,
	/// level 4 yields 5.2. Out-of-range input gives -1, but valueID 5 to 8, or a column that is
	/// blank at every level, gives 0.
	/// </summary>
	public static float getCurrentMotoValue(int motoID, int valueID, int levelID)
	{
		if(motoID < 0 || motoID >= 10)
			return -1;
		if(valueID < 0 || valueID >= 9)
			return -1;
		if(levelID < 1 || levelID > 6)
			return -1;
		float tempValue = 0;
		int id = valueID;
		switch(valueID)
		{
		case 0:
			for(int index = levelID; index >= 1; index --)
			{
				string[] tempString = playerMotoOriginData.Split ('\n')[motoID * 6 + index].Split (',');
				id = valueID + 2;
				if(tempString[id] == null || tempString[id].CompareTo(string.Empty) == 0)
					continue;
				return System.Single.Parse(tempString[id], CultureInfo.InvariantCulture);
			}
			break;
		case 1:
			for(int index = levelID; index >= 1; index --)
			{
				string[] tempString = playerMotoOriginData.Split ('\n')[motoID * 6 + index].Split (',');
				id = valueID + 2;
				if(tempString[id] == null || tempString[id].CompareTo(string.Empty) == 0)
					continue;
				return System.Single.Parse(tempString[id], CultureInfo.InvariantCulture);
			}
			break;
		case 2:
			// Reuses valueID 1 at the same level. If that returns 0, the mapping yields 475.
			return getCurrentMotoValue(motoID, 1, levelID) * (motoMaxTorque - motoMinTorque) / (motoMaxSpeedTime - motoMinSpeedTime) + (motoMinTorque - motoMinSpeedTime * (motoMaxTorque - motoMinTorque) / (motoMaxSpeedTime - motoMinSpeedTime));
		case 3:
			for(int index = levelID; index >= 1; index --)
			{
				string[] tempString = playerMotoOriginData.Split ('\n')[motoID * 6 + index].Split (',');
				id = valueID + 1;
				if(tempString[id] == null || tempString[id].CompareTo(string.Empty) == 0)
					continue;
				return System.Single.Parse(tempString[id], CultureInfo.InvariantCulture);
			}
			break;
		case 4:
			return getCurrentMotoValue(motoID, 3, levelID) * (motoMaxBrakeTorque - motoMinBrakeTorque) / (motoMaxBrakeDis - motoMinBrakeDis) + (motoMinBrakeTorque - motoMinBrakeDis * (motoMaxBrakeTorque - motoMinBrakeTorque) / (motoMaxBrakeDis - motoMinBrakeDis));
		default:
			GameFuncShow.Instance.GameShowUpdate();
			break;
		}
		return tempValue;
	}
	
	/// <summary>
	/// Same column rules as getCurrentMotoValue, but always starts at level 6.
	/// </summary>
	public static float getMaxValue(int motoID, int valueID)
	{
		if(motoID < 0 || motoID >= 10)
			return -1;
		if(valueID < 0 || valueID >= 9)
			return -1;
		float tempValue = 0;
		int id = valueID;
		switch(valueID)
		{
		case 0:
			for(int index = 6; index >= 1; index --)
			{
				string[] tempString = playerMotoOriginData.Split ('\n')[motoID * 6 + index].Split (',');
				id = valueID + 2;
				if(tempString[id] == null || tempString[id].CompareTo(string.Empty) == 0)
					continue;
				return System.Single.Parse(tempString[id], CultureInfo.InvariantCulture);
			}
			break;
		case 1:
			for(int index = 6; index >= 1; index --)
			{
				string[] tempString = playerMotoOriginData.Split ('\n')[motoID * 6 + index].Split (',');
				id = valueID + 2;
				if(tempString[id] == null || tempString[id].CompareTo(string.Empty) == 0)
					continue;
				return System.Single.Parse(tempString[id], CultureInfo.InvariantCulture);
			}
			break;
		case 2:
			return getMaxValue(motoID, 1) * (motoMaxTorque - motoMinTorque) / (motoMaxSpeedTime - motoMinSpeedTime) + (motoMinTorque - motoMinSpeedTime * (motoMaxTorque - motoMinTorque) / (motoMaxSpeedTime - motoMinSpeedTime));
		case 3:
			for(int index = 6; index >= 1; index --)
			{
				string[] tempString = playerMotoOriginData.Split ('\n')[motoID * 6 + index].Split (',');
				id = valueID + 1;
				if(tempString[id] == null || tempString[id].CompareTo(string.Empty) == 0)
					continue;
				return System.Single.Parse(tempString[id], CultureInfo.InvariantCulture);
			}
			break;
		case 4:
			return getMaxValue(motoID, 3) * (motoMaxBrakeTorque - motoMinBrakeTorque) / (motoMaxBrakeDis - motoMinBrakeDis) + (motoMinBrakeTorque - motoMinBrakeDis * (motoMaxBrakeTorque - motoMinBrakeTorque) / (motoMaxBrakeDis - motoMinBrakeDis));
		default:
			GameFuncShow.Instance.GameShowUpdate();
			break;
		}
		return tempValue;
	}
	
	/// <summary>
	/// toLevel must be 2 to 6. The cell is parsed as a float and truncated, so 1500.7 becomes 1500.
	/// A bad toLevel returns -1 at once, while a bad motoID, a short row or an empty cell passes
	/// through GameShowUpdate first.
	/// </summary>
	public static int getUpGradePrice(int motoID, int toLevel)
	{
		if(motoID >= 0 && motoID < 10)
		{
			if(toLevel <= 1 || toLevel > 6)
				return -1;
			string[] tempString = playerMotoOriginData.Split ('\n')[motoID * 6 + toLevel].Split (',');
			if(tempString.Length >= 7 && tempString[5] != null && tempString[5].CompareTo(string.Empty) != 0)
			{
				return (int) System.Single.Parse(tempString[5], CultureInfo.InvariantCulture);
			}
		}
		GameFuncShow.Instance.GameShowUpdate();
		return -1;
	}
	
	/// <summary>
	/// Same rules as getUpGradePrice, reading column 6.
	/// </summary>
	public static int getUpGradeTime(int motoID, int toLevel)
	{
		if(motoID >= 0 && motoID < 10)
		{
			if(toLevel <= 1 || toLevel > 6)
				return -1;
			string[] tempString = playerMotoOriginData.Split ('\n')[motoID * 6 + toLevel].Split (',');
			if(tempString.Length >= 7 && tempString[6] != null && tempString[6].CompareTo(string.Empty) != 0)
			{
				return (int) System.Single.Parse(tempString[6], CultureInfo.InvariantCulture);
			}
		}
		GameFuncShow.Instance.GameShowUpdate();
		return -1;
	}
	
	/// <summary>
	/// The text is copied into the static string before the asset is unloaded, so later lookups
	/// depend only on that string.
	/// </summary>
	public static void init()
	{
		playerMotoAttribute = Resources.Load("gameData/motoData") as TextAsset;
		playerMotoOriginData = playerMotoAttribute.text;
		Resources.UnloadAsset(playerMotoAttribute);
		playerMotoAttribute = null;
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		
		GameFuncShow.Instance.GameShowUpdate();
	}
}

public struct MotoInfo{
	public string name;
	public MotoInfo(string tempName){
		name = tempName;
	}
}
