/*
 * Loads and saves the clothes position data. The DataInfo getter loads it lazily from the
 * Resources TextAsset ClothesPosData on first access. CreateJson serializes the current data, with
 * VectorConverter handling the vectors, and writes ClothesPosData.json under MyPath._MyPath.
 * ReadJson reads only from Resources.
 */
using Newtonsoft.Json;
using System.IO;
using UnityEngine;

public class ClothesSavePos : MonoSingleton<ClothesSavePos> {
    private SerClothesPos dataInfo;
    public SerClothesPos DataInfo {
        get {
            // If the resource is missing, ReadJson logs an error and dataInfo stays null, so the
            // getter returns null and retries on each access.
            if(dataInfo == null) {
                ReadJson();
            }
            return dataInfo;
        }
        set {
            dataInfo = value;
        }
    }

    public void CreateJson(SerClothesPos info) {
        // Passing null re-saves the data already held without replacing it.
        if(info != null) {
            DataInfo = info;
        }

        string json = JsonConvert.SerializeObject(DataInfo, new VectorConverter());
        StreamWriter sw = new StreamWriter(MyPath._MyPath + "ClothesPosData.json");
        sw.Write(json);
        //释放对象以便其他程序使用
        sw.Close();
        sw.Dispose();
    }

    public void ReadJson() {
        TextAsset ta = Resources.Load("ClothesPosData") as TextAsset;
        if(ta == null) {
            Debug.LogError("Resources里没有ClothesPosData衣服位置数据，序列化一个，放到Resources里");
            return;
        }
        string str = ta.text;
        dataInfo = JsonConvert.DeserializeObject<SerClothesPos>(str);
    }   
}
