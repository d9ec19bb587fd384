/*
 * Holds the saved player state that SaveReadInfo stores as JSON under the PlayerPrefs key "data";
 * on first run SaveReadInfo fills the defaults and both lock collections.
 */
using System;
using System.Collections.Generic;

public class MyDataInfo
{
	public int dataVersion;

	public Dictionary<SceneNameType, List<furnitureData>> furnitureDatas = new Dictionary<SceneNameType, List<furnitureData>>();

	/// <summary>
	/// Written by MyVersionChecker after a store lookup; a new save starts it at "0.0.1".
	/// </summary>
	public string storeVersion_ios;

	public bool firstInGame;

	public int leftChance;

	public DateTime nextChanceTime;

	public bool isPayed;

	public int OpenGameTimes;

	public int GetInRoom;

	public Dictionary<furnitureType, int> lock_ByCoin_Dic;

	public List<furnitureType> lock_ByPay_List;

	public int coin;

	public int level;

	public int exp;

	public RenSickType justUnlockSickType;

	public List<int> unlockFloorID;

	public bool beginnerLead;
}
