/*
 * Registers the furniture in one room and saves and restores it. Furnitures_InScene groups placed
 * items by site type. Start restores this scene's saved items into it and saves them whenever the
 * panel's close event fires; on non-desktop devices, Escape, Home or Menu also trigger a save. A
 * running count of created furniture switches the furniture panel to a room-full panel once it
 * reaches FurnitureGlobal.maxFurnitureCountEachScene, and back again below it.
 */
using System.Collections.Generic;
using UnityEngine;

public class FurnitureSceneGlobal : MonoBehaviour
{
    private Dictionary<FurnitureSiteType, List<Furniture>> _furnitures_InScene=new Dictionary<FurnitureSiteType, List<Furniture>>();
    public Dictionary<FurnitureSiteType, List<Furniture>> Furnitures_InScene
    {
        get
        {
            // On first access, one empty list is created for each FurnitureSiteType value, so
            // indexing by any site type finds a list. The setter discards any value.
            if(_furnitures_InScene.Count<=0)
            {
                foreach(FurnitureSiteType item in System.Enum.GetValues(typeof(FurnitureSiteType)))
                {
                    _furnitures_InScene.Add(item,new List<Furniture>());
                }
            }
            return _furnitures_InScene;
        }
        set
        {
            
        }
    }

    //在场景中方的家具数量（注意待售属性的家具数量没有包含）
    private int createdFurnitureCount;
    public Transform canOnGround_Tf;
    public Transform ceiling_Par;
    public List<Collider2D> frontWall_Coll2Ds = new List<Collider2D>();
    public List<Furniture> dragedFurnitures = new List<Furniture>();
    private bool isCreateFurniture = false;

    private SceneNameType nowSceneType;
    #region 房间调转改配装
    private void Awake()
    {
        canOnGround_Tf = FindHelper.FindChild(transform, "DropPoint");
        ceiling_Par = FindHelper.FindChild(transform, "Ceiling");
    }

    private void Start()
    {
        // The scene is captured at Start so that close-event saves go to this room's scene even if
        // ActiveScene_Enum changes later.
        nowSceneType=MonoSingleton<MyGlobal>.Instance.ActiveScene_Enum;
        FurnitureGlobal.Instance.onCloseFurnitureBanshiClick.AddListener(() =>
         {
             SaveAllFurnitureData(nowSceneType);
         });
        InitFurniture(MonoSingleton<MyGlobal>.Instance.ActiveScene_Enum);


        MonoSingleton<MyEvent>.Instance.LoadSceneDone+=(SceneNameType sceneType)=>
        {
            if(sceneType==nowSceneType)
            {
                // Reapplies the limit state whenever this scene is loaded again.
                if(createdFurnitureCount>=FurnitureGlobal.maxFurnitureCountEachScene)SetFurnitureBanCanUse(false);
                else SetFurnitureBanCanUse(true);
            }
        };

        MonoSingleton<MyEvent>.Instance.GetMyData+=()=>
        {
            if(MonoSingleton<DontDestory>.Instance.lastSceneName==nowSceneType)
            {
                SetFurnitureBanCanUse(true);
            }
        };
    }

    private void Update()
    {
        if(!FurnitureGlobal.Instance.ispc)
        {
            //一些手机退出游戏的办法
            if (Input.GetKey(KeyCode.Escape)||
            Input.GetKey(KeyCode.Home)||
            Input.GetKey(KeyCode.Menu))
            SaveAllFurnitureData(MonoSingleton<MyGlobal>.Instance.ActiveScene_Enum);
        }
        
    }
    
    #endregion
    #region 可编辑的家具数量改变
    
    public void AddStuffCount(int addedCount)
    {
        // At 99, adding 1 gives 100, which reaches the limit and disables the panel; adding -1
        // returns to 99 and re-enables it.
        createdFurnitureCount+=addedCount;
        if(createdFurnitureCount>=FurnitureGlobal.maxFurnitureCountEachScene)
        {
            SetFurnitureBanCanUse(false);
        }
        else
        {
            SetFurnitureBanCanUse(true);
        }
    }
    private void SetFurnitureBanCanUse(bool canUse)
    {
        // The room-full panel and the scroll list are always shown opposite each other, and every
        // title button's interactable state follows canUse.
        MonoSingleton<Banshi_Furniture>.Instance.roomFullPanel.SetActive(!canUse);
        MonoSingleton<Banshi_Furniture>.Instance.banScrollRect.gameObject.SetActive(canUse);

        List<UnityEngine.UI.Button> buttons= MonoSingleton<Banshi_Furniture>.Instance.furnitureTitlePanel_RectTf.GetComponent<BanshiTitle_Furniture>().titleButtons;
        for (int i = 0; i < buttons.Count; i++)
        {
            buttons[i].interactable=canUse;
        }
    }

    #endregion
    #region 科学存储
    /// <summary>
    /// 游戏存储
    /// </summary>
    /// <param name="sceneType"></param>

    public void SaveAllFurnitureData(SceneNameType sceneType)
    {
        print("SaveData-------------");
        List<furnitureData> datas = new List<furnitureData>();
        // Every site list is flattened into one list that replaces this scene's whole saved entry
        // before CreateJson is called.
        foreach (List<Furniture> item in Furnitures_InScene.Values)
        {
            for (int i = 0; i < item.Count; i++)
            {
                datas.Add(item[i].GetFurnitureData());
            }
        }
        MonoSingleton<SaveReadInfo>.Instance.DataInfo.furnitureDatas[sceneType]=datas;
        MonoSingleton<SaveReadInfo>.Instance.CreateJson();
    }



    /// <summary>
    /// 游戏初始化
    /// </summary>
    /// <param name="sceneType"></param>
    public void InitFurniture(SceneNameType sceneType)
    {
        print("InitData-------------");

        // Making sure the key exists lets a first visit restore nothing and gives
        // SaveAllFurnitureData an entry to overwrite.
        if(!MonoSingleton<SaveReadInfo>.Instance.DataInfo.furnitureDatas.ContainsKey(sceneType))
        {
            MonoSingleton<SaveReadInfo>.Instance.DataInfo.furnitureDatas.Add(sceneType,new List<furnitureData>());
        }

        foreach (var item in MonoSingleton<SaveReadInfo>.Instance.DataInfo.furnitureDatas[sceneType])
        {
            // The path takes the folder from the type name's text before its first underscore,
            // then the full name; a type named Sofa_Red would load "Sofa/Sofa_Red".
            GameObject prefab = Resources.Load<GameObject>("" + item.furnitureType.ToString().Split('_')[0] + "/" + item.furnitureType);
            //把家具生成到指定位置
            Furniture furniture = MonoSingleton<GameObjectPool>.Instance.CreateObject(prefab, new Vector3(-500, 0, 0)).GetComponent<Furniture>();
            furniture.siteType=item.siteType;
            furniture.furnitureType=item.furnitureType;
            furniture.SetFurnitureData(item);
            
            //在对应的场景添加进字典
            Furnitures_InScene[item.siteType].Add(furniture);
            // Each restored item counts toward the limit, so a full saved room reopens with the
            // panel locked.
            AddStuffCount(1);
        }
        
    }
    #endregion
}
