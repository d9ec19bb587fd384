/*
 * Keeps the one MyDataInfo in memory and saves it as Json.NET text, with VectorConverter, under
 * the PlayerPrefs key "data". The DataInfo getter loads on first use; on first run ReadJson builds
 * defaults, takes the lock collections from ThisGlobal, writes them, then reads them back like any
 * later run. OnDisable writes the current data.
 */
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;

public class SaveReadInfo : MonoSingleton<SaveReadInfo>
{
	public MyDataInfo DataInfo
	{
		get
		{
			if (this.dataInfo == null)
			{
				this.ReadJson();
			}
			return this.dataInfo;
		}
		set
		{
			this.dataInfo = value;
		}
	}

	public void CreateJson(MyDataInfo info = null)
	{
		if (info != null)
		{
			this.DataInfo = info;
		}
		// Reading DataInfo here loads from PlayerPrefs first when nothing is held yet.
		string value = JsonConvert.SerializeObject(this.DataInfo, new VectorConverter());
		PlayerPrefs.SetString("data", value);
	}

	public void ReadJson()
	{
		if (!PlayerPrefs.HasKey("data"))
		{
			MyDataInfo myDataInfo = new MyDataInfo
			{
				storeVersion_ios = "0.0.1",
				isPayed = false,
				firstInGame = true,
				leftChance = MyConst.playChance,
				coin = 0,
				level = 1,
				unlockFloorID = new List<int>(),
				beginnerLead = true
			};
			MonoSingleton<ThisGlobal>.Instance.ReadLockFurniture_First(out myDataInfo.lock_ByCoin_Dic, out myDataInfo.lock_ByPay_List);
			this.CreateJson(myDataInfo);
		}
		string value = PlayerPrefs.GetString("data");
		// dataInfo is replaced by the deserialized copy even right after CreateJson set it.
		this.dataInfo = JsonConvert.DeserializeObject<MyDataInfo>(value);
	}

	private void OnDisable()
	{
		this.CreateJson(null);
	}

	private MyDataInfo dataInfo;
}
