/// <summary>
/// Values are pinned explicitly, so a new kind must take a fresh number and never reuse one.
/// </summary>
public enum _MyTitleEnum
{
    ground = 0, //只能放地上
    groundVessel = 1,//桌上
    rock = 2,//桌上
    chair = 3,
    shelf = 4,
    trash = 5,
    justCharacter = 6,//只能给人
    food = 7,
    cup = 8,
    neverIn = 9,//谁也无法放进去 比如盆
    door = 10,//门，不兼容人护士等
    yijia = 11,//衣架人物之外的衣服
    Glasses = 12,//眼镜
    characters_hand = 13,//角色的手
    characters_Tou = 14,//角色的头
    characters_body = 15,//角色的身体
    character_Mouth = 16,//角色的嘴
    animal = 17,//动物类
    hatShelf =18,//眼镜挂架
    InGround=19,//地面图层盒子
    frontWall = 20,
    Ceiling = 21,
    CoffeeKettle = 22,//嘴巴类的水杯
    trueGround = 23,//房间的地面
    furnitureVessel = 24,//放家具的地面
    onGround = 25,//玩具落下的地面
    sedan = -1,//食物和杯子：从它起（含）的容器碰到即优先
    AbovePro = -2,//衣服：从它起（含）的容器碰到即优先
}
