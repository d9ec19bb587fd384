/*
 * Parses the LockedFurn text resource into furniture locked behind coins, mapped to a price, and
 * furniture locked behind payment.
 */
using System.Collections.Generic;
using UnityEngine;

public class ThisGlobal : MonoSingleton<ThisGlobal>
{
    /// <summary>
    /// 读取一楼锁定的家具表格
    /// </summary>
    public void ReadLockFurniture_First(out Dictionary<furnitureType, int> lock_ByCoin_Dic, out List<furnitureType> lock_ByPay_List)
    {
        TextAsset ta = Resources.Load<TextAsset>("LockedFurn");
        lock_ByCoin_Dic = new Dictionary<furnitureType, int>();
        lock_ByPay_List = new List<furnitureType>();
        // The text splits at '*' into a coin section and a pay section. In each, the first line is
        // skipped as a header, and blank lines or lines whose first field is empty or just "\r"
        // are ignored.
        string[] splitCharacter = ta.text.Split('*');

        string[] bayCoin = splitCharacter[0].Split('\n');
        for (int i = 1; i < bayCoin.Length; i++)
        {
            if (string.IsNullOrEmpty(bayCoin[i]) == false)
            {
                // A coin line holds a furnitureType name and a price, so a name followed by 200
                // maps that type to 200. A repeated type makes Add throw, and an unknown name
                // makes Enum.Parse throw.
                string[] value = bayCoin[i].Split(',');
                if (string.IsNullOrEmpty(value[0]) == false && value[0] != "\r")
                {
                    lock_ByCoin_Dic.Add((furnitureType)System.Enum.Parse(typeof(furnitureType), value[0]), int.Parse(value[1]));
                }
            }
        }

        string[] pay = splitCharacter[1].Split('\n');
        for (int i = 1; i < pay.Length; i++)
        {
            if (string.IsNullOrEmpty(pay[i]) == false)
            {
                string[] value = pay[i].Split(',');
                if (string.IsNullOrEmpty(value[0]) == false && value[0] != "\r")
                {
                    // Pay lines use only their first field.
                    lock_ByPay_List.Add((furnitureType)System.Enum.Parse(typeof(furnitureType), value[0]));
                }
            }
        }
    }
}
