using UnityEngine;

///<summary>声音类型</summary>
public enum SoundType
{
    ///<summary>点击1</summary>
    click1,
    ///<summary>点击2</summary>
    click2,
    ///<summary>点击3</summary>
    click3,
    /// <summary>
    /// Entries carry no explicit numbers, so each value is its position: click1 is 0 and click4 is
    /// 3. Inserting, removing or reordering any entry shifts every later value. A sound stored as a
    /// number, such as a Unity inspector field or Json written by Newtonsoft.Json with default
    /// settings, would then name a different sound. Add new sounds at the end.
    /// </summary>
    click4,

    ///<summary>吃东西</summary>
    eatFood1,
    /// <summary>
    /// Kept directly after eatFood1, at 4 and 5, so the two eating sounds stay adjacent in value.
    /// </summary>
    eatFood2,


    ///<summary>删除CheckEat界面的道具后面的咀嚼声响--没有</summary>
    CEEat,

    ///<summary>衣服、裤子操作类</summary>
    ChangeClothes,

    ///<summary>改变天气</summary>
    changeWeather,

    ///<summary>开门-关门</summary>
    openDoor,
    ///<summary>药柜开门</summary>
    openBanshi,
    /// <summary>
    /// Closing counterpart of openBanshi, one higher in value at 10 and 11; keep the pair together
    /// when editing.
    /// </summary>
    closeBanshi,
    ///<summary>合成食物</summary>
    compoundFood,
    ///<summary>点击电器、台灯</summary>
    clickLight,
    ///<summary>猫</summary>
    mao,
    ///<summary>鹿</summary>
    lu,
    ///<summary>狮子</summary>
    shizi,
    ///<summary>兔子</summary>
    tuzi,
    ///<summary>猴子</summary>
    houzi,
    ///<summary>鸟</summary>
    niao,
    ///<summary>马</summary>
    hema,
    ///<summary>狗</summary>
    gou,
    ///<summary>猪</summary>
    zhu,
    ///<summary>羊</summary>
    yang,
    ///<summary>豹子</summary>
    baozi,
    ///<summary>斑马</summary>
    banma,
    ///<summary>牛</summary>
    niu,
    ///<summary>考拉</summary>
    kaola,
    ///<summary>熊猫</summary>
    xiongmao,
    ///<summary>蝙蝠</summary>
    bianfu,
    ///<summary>狼</summary>
    lang,
    ///<summary>松鼠</summary>
    songshu,
    ///<summary>企鹅</summary>
    qie,
    ///<summary>狐狸</summary>
    huli,
    /// <summary>
    /// none is not zero. It is 34, placed after the twenty animal entries, so an unassigned
    /// SoundType holds click1 and not none. A check against none only catches values that were set
    /// to it explicitly.
    /// </summary>
    none,

    ///<summary>打开药柜抽屉</summary>
    openChouTi,
    /// <summary>
    /// Closing counterpart of openChouTi, at 35 and 36; it has no summary of its own.
    /// </summary>
    closeChouTi,
    ///<summary>加咖啡</summary>
    addCoffee,
    ///<summary>化妆</summary>
    huaZhuang,
    ///<summary>水壶倒水</summary>
    dropWater,
    ///<summary>画笔滑动</summary>
    huasa,
    ///<summary>橡皮擦拭</summary>
    eraser,
    ///<summary>饮水池喝水</summary>
    waterPool,
    ///<summary>点击返回按钮</summary>
    BackBtn,
    ///<summary>放进垃圾桶</summary> 
    PutInTrash,
    ///<summary>获取夹子</summary> 
    collectLtool,
    ///<summary>打开箱子</summary>
    openLBanshi,
    /// <summary>
    /// Closing counterpart of openLBanshi, at 46 and 47.
    /// </summary>
    closeLBanshi,
    /// <summary>
    /// Value 48, directly after closeLBanshi; anything inserted above it renumbers it and every
    /// sound below.
    /// </summary>
    CollectToBanshi,
    ///<summary>返回医院界面的背景</summary>
    OutClinic_Bg,
    ///<summary>小游戏背景</summary>
    ClinicGame_Bg,
    ///<summary>气球飞到气球架上</summary>
    balloon1,
    ///<summary>充气</summary>
    balloon2,
    ///<summary>气球粘到气球架上</summary>
    balloon3,
    ///<summary>CT机器吼吼</summary>
    CT,
    ///<summary>病人试的尝试</summary>
    eat1,
    ///<summary>病人吃东西的尝试</summary>
    eat2,
    ///<summary>收集药瓶的时候，药瓶变大掉落的声音</summary>
    getCoin,
    ///<summary>拍手鼓掌</summary>
    handclap,
    ///<summary>游戏成功-金币进入钱袋子</summary>
    shengji,





    ///<summary>欢迎挂号 - 护士 - 中文</summary>
    welcome_z,
    ///<summary>恭喜您已经登记完成了</summary>
    shengji_z,
    ///<summary>病历表-熊猫-发病</summary>
    xiongmaoSick_z1,
    ///<summary>病历表-熊猫-没发病</summary>
    xiongmaoSick_z2,
    ///<summary>挂号-熊猫-中文-谢谢医生</summary>
    xiongmaoThanks_z,
    ///<summary>病历表-狮子-发病</summary>
    shiziSick_z1,
    ///<summary>病历表-狮子-没发病</summary>
    shiziSick_z2,
    ///<summary>挂号-狮子-中文-谢谢医生</summary>
    shiziThanks_z,
    ///<summary>病历表-猪-发病</summary>
    zhuSick_z1,
    ///<summary>病历表-猪-没发病</summary>
    zhuSick_z2,
    ///<summary>挂号-猪-中文-谢谢医生</summary>
    zhuThanks_z,
    ///<summary>病历表-猫-发病</summary>
    maoSick_z1,
    ///<summary>病历表-猫-没发病</summary>
    maoSick_z2,
    ///<summary>挂号-猫-中文-谢谢医生</summary>
    maoThanks_z,
    ///<summary>病历表-猴子-发病</summary>
    houziSick_z1,
    ///<summary>病历表-猴子-没发病</summary>
    houziSick_z2,
    ///<summary>挂号-猴子-中文-谢谢医生</summary>
    houziThanks_z,
    ///<summary>病历表-长颈鹿-发病</summary>
    changjingluSick_z1,
    ///<summary>病历表-长颈鹿-没发病</summary>
    changjingluSick_z2,
    ///<summary>挂号-长颈鹿-中文-谢谢医生</summary>
    changjingluThanks_z,
    ///<summary>病历表-狐狸-发病</summary>
    huliSick_z1,
    ///<summary>病历表-狐狸-没发病</summary>
    huliSick_z2,
    ///<summary>挂号-狐狸-中文-谢谢医生</summary>
    huliThanks_z,
    ///<summary>病历表-考拉-发病</summary>
    kaolaSick_z1,
    ///<summary>病历表-考拉-没发病</summary>
    kaolaSick_z2,
    ///<summary>挂号-考拉-中文-谢谢医生</summary>
    kaolaThanks_z,
    ///<summary>病历表-鹿-发病</summary>
    luSick_z1,
    ///<summary>病历表-鹿-没发病</summary>
    luSick_z2,
    ///<summary>挂号-鹿-中文-谢谢医生</summary>
    luThanks_z,
    ///<summary>病历表-豹子-发病</summary>
    baoziSick_z1,
    ///<summary>病历表-豹子-没发病</summary>
    baoziSick_z2,
    ///<summary>挂号-豹子-中文-谢谢医生</summary>
    baoziThanks_z,
    ///<summary>病历表-羊-发病</summary>
    yangSick_z1,
    ///<summary>病历表-羊-没发病</summary>
    yangSick_z2,
    ///<summary>挂号-羊-中文-谢谢医生</summary>
    yangThanks_z,
    ///<summary>病历表-帮助病患</summary>
    helpPatient_z,





    ///<summary>欢迎挂号 - 护士 - 英文</summary>
    welcome_e,
    ///<summary>恭喜您已经登记完成了</summary>
    shengji_e,
    ///<summary>挂号-熊猫-英文-谢谢医生</summary>
    xiongmaoThanks_e,
    ///<summary>挂号-狮子-英文-谢谢医生</summary>
    shiziThanks_e,
    ///<summary>挂号-猪-英文-谢谢医生</summary>
    zhuThanks_e,
    ///<summary>挂号-猫-英文-谢谢医生</summary>
    maoThanks_e,
    ///<summary>挂号-猴子-英文-谢谢医生</summary>
    houziThanks_e,
    ///<summary>挂号-长颈鹿-英文-谢谢医生</summary>
    changjingluThanks_e,
    ///<summary>挂号-狐狸-英文-谢谢医生</summary>
    huliThanks_e,
    ///<summary>挂号-考拉-英文-谢谢医生</summary>
    kaolaThanks_e,
    ///<summary>挂号-鹿-英文-谢谢医生</summary>
    luThanks_e,
    ///<summary>挂号-豹子-英文-谢谢医生</summary>
    baoziThanks_e,
    ///<summary>挂号-羊-英文-谢谢医生</summary>
    yangThanks_e,
    ///<summary>病历表-帮助病患</summary>
    helpPatient_e,





    ///<summary>诊断中①：中文-_1</summary>
    upsetStomach_z1,
    ///<summary>诊断中②：中文-_0</summary>
    upsetStomach_z2,
    ///<summary>诊断中①：中文-_1</summary>
    redEye_z1,
    ///<summary>诊断中②：中文-_0</summary>
    redEye_z2,
    ///<summary>诊断中①：中文-_1</summary>
    handCi_z1,
    ///<summary>诊断中②：中文-_0</summary>
    handCi_z2,
    ///<summary>诊断中①：中文-_1</summary>
    wound_z1,
    ///<summary>诊断中②：中文-_0</summary>
    wound_z2,
    ///<summary>诊断中①：中文-_1</summary>
    acne_z1,
    ///<summary>诊断中②：中文-_0</summary>
    acne_z2,
    ///<summary>诊断中①：中文-_1</summary>
    louse_z1,
    ///<summary>诊断中②：中文-_0</summary>
    louse_z2,
    ///<summary>诊断中①：中文-_1</summary>
    ear_z1,
    ///<summary>诊断中②：中文-_0</summary>
    ear_z2,
    ///<summary>诊断中①：中文-_1</summary>
    cold_z1,
    ///<summary>诊断中②：中文-_0</summary>
    cold_z2,
    ///<summary>诊断中①：中文-_1</summary>
    sprain_z1,
    ///<summary>诊断中②：中文-_0</summary>
    sprain_z2,
    ///<summary>诊断中①：中文-_1</summary>
    teeth_z1,
    ///<summary>诊断中②：中文-_0</summary>
    teeth_z2,

    ///<summary>诊断中①：英文-_1</summary>
    upsetStomach_e,
    ///<summary>诊断中①：英文-_1</summary>
    redEye_e,
    ///<summary>诊断中①：英文-_1</summary>
    handCi_e,
    ///<summary>诊断中①：英文-_1</summary>
    wound_e,
    ///<summary>诊断中①：英文-_1</summary>
    acne_e,
    ///<summary>诊断中①：英文-_1</summary>
    louse_e,
    ///<summary>诊断中①：英文-_1</summary>
    ear_e,
    ///<summary>诊断中①：英文-_1</summary>
    cold_e,
    ///<summary>诊断中①：英文-_1</summary>
    sprain_e,
    ///<summary>诊断中①：英文-_1</summary>
    teeth_e,


    ///<summary>杀虫剂的声音</summary>
    killBug1,
    ///<summary>杀虫剂的声音</summary>
    killBug2,
    ///<summary>喷雾</summary>
    penwu,
    ///<summary>星星出现-选到正确道具-挤药膏</summary>
    starEffect,
    ///<summary>滴眼液</summary>
    oneEyeDrops,



    ///<summary>正确</summary>
    rightNum,
    ///<summary>错误</summary>
    wrongNum,
    ///<summary>扎针</summary>
    baci,
    ///<summary>创口贴</summary>
    chuangketie,
    ///<summary>毛巾</summary>
    towel,

    ///<summary>激光笔</summary>
    laserPen,
    ///<summary>听诊器</summary>
    shuye,
    ///<summary>闹钟</summary>
    clock,
    ///<summary>豆豆</summary>
    doudou,
    ///<summary>面膜</summary>
    mianmo,
    ///<summary>药膏</summary>
    yaogao,
    ///<summary>香水</summary>
    perfume,
    ///<summary>牙缝水</summary>
    InhaleWater,
    ///<summary>棉棒</summary>
    mianbang,
    ///<summary>磨牙棒1</summary>
    mogu1,
    ///<summary>磨牙棒2</summary>
    mogu2,
    ///<summary>磨牙棒3</summary>
    mogu3,
    ///<summary>剪刀</summary>
    scissor,
    /// <summary>
    /// biti has no summary; at 163 it is the last value before icebag.
    /// </summary>
    biti,


    ///<summary>冰袋</summary>
    icebag,



    ///<summary>大宝的3个按钮</summary>
    openConfirm,
    /// <summary>
    /// Shares the summary above with openConfirm and confirm; the three values run 165, 166 and
    /// 167.
    /// </summary>
    closeConfirm,
    ///<summary>确认</summary>
    confirm,
    ///<summary>解锁家具</summary>
    unlockFurniture,
    ///<summary>摆放家具</summary>
    putFurniture,
    ///<summary>按钮-亮闪</summary>
    eyeLiang,

    ///<summary>呼唤小精灵</summary>
    huanhu,
    ///<summary>小精灵下落</summary>
    qiqiuUp,

    ///<summary>挂号后放下渴望帮忙的角色</summary>
    showhand,


    ///<summary>治疗工具打开下落 </summary>
    cureToolDropDown,

    ///<summary>点击掉落金币</summary>
    clickCoin1,
    clickCoin2,

    ///<summary>打开箱子（OpenCloseBox 随机一个）</summary>
    openBox1,
    openBox2,
    openBox3,
}
