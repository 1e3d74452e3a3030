/*
 * Holds the game's fixed configuration as static members of one class: resource path prefixes,
 * default screen and world sizes, one shared FruitInfo per fruit type, per-mode fruit tables,
 * unlock rules, scene groupings, shop catalogs and per-scene limits. The runtime runs the static
 * constructor before the first use of any static member, and it builds everything except the
 * constants and field initializers. Callers therefore never initialize Config themselves. The
 * shared fruit objects feed both the name lookup and the action-mode table. The classic, time
 * rush, zen and darts lists hold their own separate FruitInfo objects. Every collection is a
 * mutable static shared by all readers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every member is static or const, so an instance would carry no state; all data lives at type
/// level and is shared process-wide.
/// </summary>
public class Config
{
    /// <summary>
    /// Entries without a trailing slash, such as this one and MusicHurryPath, name one asset
    /// directly. Entries ending in '/', such as AudiosPath, are prefixes that a name is appended
    /// to: AudiosPath + "x" gives "Audios/x".
    /// </summary>
    public const string BGMusicPath = "Audios/Background";
    public const string AudiosPath = "Audios/";
    public const string MusicHurryPath = "Audios/hurryup";
    public const string PrefbEffectsPath = "Prefabs/Effects/";

    /// <summary>
    /// PrefbPath is the common root and the other prefab entries are folders under it. DaoFengPath
    /// alone ends in a name rather than a slash, so it points at a single asset.
    /// </summary>
    public const string PrefbPath = "Prefabs/";
    public const string WuZiPath = "Prefabs/FoulWater/";
    public const string DaoFengPath = "Prefabs/Lizi/DaoFeng";
    public const string PrefbCommPath = "Prefabs/Comm/";
    public const string PrefbHuanFruit = "Prefabs/HuanFruit/";
    public const float STEP_MILE = 1f;
    /// <summary>
    /// Four fixed counts: a general value of 8 and three desk-numbered variants of 4, 5 and 6.
    /// Because they are const, the compiler substitutes them into each use, so they cannot be
    /// changed at run time, unlike the screen size fields below.
    /// </summary>
    public const int Fire_Way_Count = 8;
    public const int Fire_Way_Count_desk_1 = 4;
    public const int Fire_Way_Count_desk_2 = 5;
    public const int Fire_Way_Count_desk_3 = 6;
    /// <summary>
    /// These are writable statics, not const, so code can overwrite the 800x480 default at run
    /// time, and every reader sees whichever value was stored last.
    /// </summary>
    public static int SCREEN_WIDTH = 800;
    public static int SCREEN_HEIGHT = 480;
    /// <summary>
    /// The 30 by 25 defaults are also writable statics. Nothing in this class derives them from
    /// SCREEN_WIDTH or SCREEN_HEIGHT, so changing one pair leaves the other unchanged.
    /// </summary>
    public static float D3D_WIDTH = 30f;
    public static float D3D_HEIGHT = 25f;
    /// <summary>
    /// Defaults to -80 and is a plain writable static like the sizes above.
    /// </summary>
    public static float FruitStartY = -80f;
    /// <summary>
    /// Starts as null and is never assigned in this class, so any read before other code stores a
    /// FruitSetting gets null.
    /// </summary>
    public static Assets.Scripts.Entity.FruitSetting Settings = null;
    /// <summary>
    /// One shared FruitInfo per fruit type, all created in the static constructor with IDs 1 to 34
    /// in the same order as these declarations. allFruitDic and actionFruitDic reuse these same
    /// instances, so a change to a property of APPLE is visible through both.
    /// </summary>
    public static FruitInfo APPLE;
    public static FruitInfo APP_JIN;
    public static FruitInfo BANANA;
    public static FruitInfo BDCHELIZI;
    public static FruitInfo BOLUO;
    public static FruitInfo CHELIZI;
    public static FruitInfo DaoJuGouMai;
    public static FruitInfo FEIBIAO;
    public static FruitInfo FEIBIAO_XZ;
    public static FruitInfo HONGJIAO;
    public static FruitInfo HUANGJIAO;
    public static FruitInfo HUOLONGGUO;
    public static FruitInfo HY_XIHONGSHI;
    public static FruitInfo JIASHI;
    public static FruitInfo JIN_BI;
    public static FruitInfo TIMERRUSH;
    public static FruitInfo JUZI;
    public static FruitInfo LI;
    public static FruitInfo MANGGUO;
    public static FruitInfo MIHOUTAO;
    public static FruitInfo MUGUA;
    public static FruitInfo QIEZI;
    public static FruitInfo QINGJIAO;
    public static FruitInfo SHANZHU;
    public static FruitInfo SJZHADAN;
    public static FruitInfo SHUIMITAO;
    public static FruitInfo TSHUOLONGGUO;
    public static FruitInfo XIGUA;
    public static FruitInfo XIHONGSHI;
    public static FruitInfo YangCong;
    public static FruitInfo YANGTAO;
    public static FruitInfo YEZI;
    public static FruitInfo ZHADAN;
    public static FruitInfo CHONGZI;

    /// <summary>
    /// Maps each shared fruit's Name to its object. It holds all 34 shared instances and none of
    /// the separate per-mode objects.
    /// </summary>
    public static Dictionary<string, FruitInfo> allFruitDic;

    /// <summary>
    /// Per-mode fruit tables for classic, time rush, zen and darts. Each entry is a FruitInfo built
    /// on its own, so these objects are distinct from APPLE and the rest even when the ID and name
    /// match. Changing one side does not affect the other.
    /// </summary>
    public static List<FruitInfo> classicFruitList;
    public static List<FruitInfo> timeRushFruitList;
    public static List<FruitInfo> zenFruitList;
    public static List<FruitInfo> dartsFruitList;
    /// <summary>
    /// Action-mode fruit sets keyed by the integers 1 to 10. Unlike the lists above, these hold the
    /// shared fruit instances.
    /// </summary>
    public static Dictionary<int, List<FruitInfo>> actionFruitDic;

    /// <summary>
    /// UnlockID holds four identifier strings. Each of the four Unlock* arrays after it supplies,
    /// in order, the values for the first four placeholders of UnlockSence: points, times, source
    /// mode and target mode.
    /// </summary>
    public static string[] UnlockID;
    public static string[] UnlockTimeRush;
    public static string[] UnlockDarts;
    public static string[] UnlockZen;
    public static string[] UnlockAction;
    /// <summary>
    /// A format string with five numbered placeholders. Only {0} to {3} have values in the Unlock*
    /// arrays, so a caller must pass a fifth argument for {4}; with too few arguments string.Format
    /// throws FormatException.
    /// </summary>
    public static string UnlockSence;
    /// <summary>
    /// These string fields are set in the static constructor, not by initializers. That constructor
    /// runs before any static member is touched from outside, so outside readers never see their
    /// null default.
    /// </summary>
    public static string FruitFlag;
    public static string PlayerFlag;
    public static string SettingKey;
    /// <summary>
    /// A single TempData instance shared by every reader of Config.tempData. Assigning a new one to
    /// this field replaces it for all callers at once.
    /// </summary>
    public static Assets.Scripts.Entity.TempData tempData;

    /// <summary>
    /// Scene groupings used as membership sets. AllScreenNameList holds 12 scenes, and each of the
    /// other scene lists contains only scenes from it.
    /// </summary>
    public static List<SenceName> AllScreenNameList;

    /// <summary>
    /// Holds only the menu and splash screens; every other scene in AllScreenNameList is outside
    /// this list.
    /// </summary>
    public static List<SenceName> NoneKnifeScreenList;

    public static List<SenceName> PlayScreenNameList;

    public static List<SenceName> NoneBGMusicList;

    /// <summary>
    /// CountWeightScreenList and CountTimeScreenList divide four of the five play screens between
    /// them. The two weight screens are the ones whose SenceData sets MaxLost, and the two time
    /// screens are the ones that set MaxTime. ActionScreen belongs to neither list.
    /// </summary>
    public static List<SenceName> CountWeightScreenList;

    public static List<SenceName> CountTimeScreenList;

    /// <summary>
    /// In each catalog entry the price is the string P_Sprice, so any arithmetic or comparison on
    /// it has to parse it first.
    /// </summary>
    public static List<Assets.Scripts.Entity.PropsInfo> PropsList;

    public static List<Assets.Scripts.Entity.PropsInfo> ScrollList;

    public static List<Assets.Scripts.Entity.PropsInfo> GoodsKnifeList;

    public static List<Assets.Scripts.Entity.PropsInfo> GoodsBGList;

    /// <summary>
    /// Holds limits for the five play screens only. Using the indexer with any other SenceName,
    /// such as MenuSreen, throws KeyNotFoundException, while TryGetValue returns false.
    /// </summary>
    public static Dictionary<SenceName, SenceData> SenceDataDic;

    /// <summary>
    /// Runs once, before the first access to any static member, executing its steps from top to
    /// bottom. The shared fruit fields must be assigned before allFruitDic and actionFruitDic read
    /// them. If any step throws, the type stays uninitialized and every later access to Config
    /// throws TypeInitializationException.
    /// </summary>
    static Config()
    {
        // Each shared fruit sets WuZiColor with components in Unity's 0-to-1 range, and most
        // sliceable fruit also set SelfWeight, NormalGaiLv and Fire_GaiLv. Any property left unset
        // keeps whatever default FruitInfo gives it.
        APPLE = new FruitInfo(1, "App")
        {
            WuZiColor = new Color(0.294117659f, 0.596078455f, 0.0313725509f),
            SelfWeight = 3,
            NormalGaiLv = 11,
            Fire_GaiLv = 10
        };

        // Has the only fractional rates in the table: 0.5, against 10 for most fruit. This shows
        // the rate properties accept non-integer values; the integer literals used elsewhere
        // convert to them implicitly.
        APP_JIN = new FruitInfo(2, "AppJin")
        {
            WuZiColor = new Color(0.9137255f, 0.9137255f, 0f),
            NormalGaiLv = 0.5f,
            Fire_GaiLv = 0.5f
        };

        BANANA = new FruitInfo(3, "Banana")
        {
            WuZiColor = Color.black,
            SelfWeight = 3,
            NormalGaiLv = 10,
            Fire_GaiLv = 10
        };

        // Sets only a color, like DaoJuGouMai, FEIBIAO and the other special entries, so its
        // weight and rates stay at FruitInfo's defaults.
        BDCHELIZI = new FruitInfo(4, "BinDCheLiZi")
        {
            WuZiColor = new Color(0.7607843f, 0.20784314f, 0f)
        };

        BOLUO = new FruitInfo(5, "BoLuo")
        {
            WuZiColor = new Color(0.88235295f, 0.73333335f, 0.003921569f),
            SelfWeight = 4,
            NormalGaiLv = 10,
            Fire_GaiLv = 10
        };

        CHELIZI = new FruitInfo(6, "CheLiZi")
        {
            WuZiColor = new Color(0.7607843f, 0.20784314f, 0f),
            SelfWeight = 2,
            NormalGaiLv = 5,
            Fire_GaiLv = 5
        };

        DaoJuGouMai = new FruitInfo(7, "DaoJu")
        {
            WuZiColor = Color.black
        };

        FEIBIAO = new FruitInfo(8, "FeiBiao")
        {
            WuZiColor = Color.black
        };

        FEIBIAO_XZ = new FruitInfo(9, "FeiBiaoXZ")
        {
            WuZiColor = Color.black
        };

        HONGJIAO = new FruitInfo(10, "HongJiao")
        {
            WuZiColor = new Color(1f, 0.32156864f, 0.2627451f),
            SelfWeight = 2,
            NormalGaiLv = 10,
            Fire_GaiLv = 10
        };

        HUANGJIAO = new FruitInfo(11, "HuangJiao")
        {
            WuZiColor = new Color(0.9843137f, 0.8862745f, 0.023529412f),
            SelfWeight = 2,
            NormalGaiLv = 10,
            Fire_GaiLv = 10
        };

        // The two rates can differ for the same fruit: here they are 8 and 10, and XIGUA uses 9
        // and 10.
        HUOLONGGUO = new FruitInfo(12, "HuoLongG")
        {
            WuZiColor = Color.white,
            SelfWeight = 4,
            NormalGaiLv = 8,
            Fire_GaiLv = 10
        };

        HY_XIHONGSHI = new FruitInfo(13, "HYXiHongShi")
        {
            WuZiColor = Color.white
        };

        JIASHI = new FruitInfo(14, "JiaShi")
        {
            WuZiColor = Color.black
        };

        // Sets NormalGaiLv but neither Fire_GaiLv nor SelfWeight, as SJZHADAN below also does.
        JIN_BI = new FruitInfo(15, "JinBi")
        {
            WuZiColor = Color.black,
            NormalGaiLv = 5
        };

        TIMERRUSH = new FruitInfo(16, "JiShi")
        {
            WuZiColor = Color.black
        };

        JUZI = new FruitInfo(17, "JuZi")
        {
            WuZiColor = new Color(0.9137255f, 0.5294118f, 0.0627451f),
            SelfWeight = 3,
            NormalGaiLv = 10,
            Fire_GaiLv = 10
        };

        LI = new FruitInfo(18, "Li")
        {
            WuZiColor = Color.white,
            SelfWeight = 3,
            NormalGaiLv = 10,
            Fire_GaiLv = 10
        };

        MANGGUO = new FruitInfo(19, "MangGuo")
        {
            WuZiColor = new Color(0.9411765f, 0.8235294f, 0.16078432f),
            SelfWeight = 3,
            NormalGaiLv = 10,
            Fire_GaiLv = 10
        };

        MIHOUTAO = new FruitInfo(20, "MiHouTao")
        {
            WuZiColor = new Color(0.427450985f, 0.545098066f, 0.0549019612f),
            SelfWeight = 3,
            NormalGaiLv = 10,
            Fire_GaiLv = 10
        };

        MUGUA = new FruitInfo(21, "MuGua")
        {
            WuZiColor = new Color(0.95686275f, 0.6313726f, 0.09803922f),
            SelfWeight = 4,
            NormalGaiLv = 8,
            Fire_GaiLv = 8
        };

        QIEZI = new FruitInfo(22, "QieZi")
        {
            WuZiColor = Color.black,
            SelfWeight = 3,
            NormalGaiLv = 10,
            Fire_GaiLv = 10
        };

        QINGJIAO = new FruitInfo(23, "QingJiao")
        {
            WuZiColor = new Color(0.14117648f, 0.43137255f, 0.05490196f),
            SelfWeight = 2,
            NormalGaiLv = 10,
            Fire_GaiLv = 10
        };

        SHANZHU = new FruitInfo(24, "ShanZu")
        {
            WuZiColor = Color.white,
            SelfWeight = 2,
            NormalGaiLv = 11,
            Fire_GaiLv = 11
        };

        SJZHADAN = new FruitInfo(25, "ShiJianZD")
        {
            WuZiColor = Color.black,
            NormalGaiLv = 4
        };

        SHUIMITAO = new FruitInfo(26, "ShuiMiTao")
        {
            WuZiColor = new Color(0.49019608f, 0.13333334f, 0.1254902f),
            SelfWeight = 3,
            NormalGaiLv = 10,
            Fire_GaiLv = 10
        };

        TSHUOLONGGUO = new FruitInfo(27, "TSHuoLongG")
        {
            WuZiColor = Color.white
        };

        XIGUA = new FruitInfo(28, "XiGua")
        {
            WuZiColor = new Color(0.56078434f, 0.09019608f, 0.11764706f),
            SelfWeight = 5,
            NormalGaiLv = 9,
            Fire_GaiLv = 10
        };

        XIHONGSHI = new FruitInfo(29, "XiHongShi")
        {
            WuZiColor = new Color(0.76862746f, 0.32941177f, 0.1764706f),
            SelfWeight = 3,
            NormalGaiLv = 10,
            Fire_GaiLv = 10
        };

        // Sets NormalGaiLv 5 but no Fire_GaiLv. The classic list gives its own YangCong object a
        // Fire_GaiLv of 10, and the two objects are independent.
        YangCong = new FruitInfo(30, "YangCong")
        {
            WuZiColor = new Color(0.59607846f, 0.4f, 0.5176471f),
            SelfWeight = 2,
            NormalGaiLv = 5,
        };

        YANGTAO = new FruitInfo(31, "YangTao")
        {
            WuZiColor = new Color(0.43529412f, 0.6039216f, 0.06666667f),
            SelfWeight = 3,
            NormalGaiLv = 10,
            Fire_GaiLv = 10
        };

        YEZI = new FruitInfo(32, "YeZi")
        {
            WuZiColor = Color.white,
            SelfWeight = 4,
            NormalGaiLv = 10,
            Fire_GaiLv = 10
        };

        ZHADAN = new FruitInfo(33, "ZhaDan")
        {
            WuZiColor = Color.black
        };

        CHONGZI = new FruitInfo(34, "ChongZi")
        {
            WuZiColor = new Color(0f, 0.5647059f, 0f)
        };

        // Built with a collection initializer, which calls Add once per pair, so a repeated Name
        // would throw ArgumentException and abort type initialization. The keys come from the
        // shared objects' Name property, so renaming a fruit changes its lookup key.
        allFruitDic = new Dictionary<string, FruitInfo>()
        {
            {APPLE.Name,APPLE},
            {APP_JIN.Name,APP_JIN},
            {BANANA.Name,BANANA},
            {BDCHELIZI.Name,BDCHELIZI},
            {BOLUO.Name,BOLUO},
            {CHELIZI.Name,CHELIZI},
            {DaoJuGouMai.Name,DaoJuGouMai},
            {FEIBIAO.Name,FEIBIAO},
            {FEIBIAO_XZ.Name,FEIBIAO_XZ},
            {HONGJIAO.Name,HONGJIAO},
            {HUANGJIAO.Name,HUANGJIAO},
            {HUOLONGGUO.Name,HUOLONGGUO},
            {HY_XIHONGSHI.Name,HY_XIHONGSHI},
            {JIASHI.Name,JIASHI},
            {JIN_BI.Name,JIN_BI},
            {TIMERRUSH.Name,TIMERRUSH},
            {JUZI.Name,JUZI},
            {LI.Name,LI},
            {MANGGUO.Name,MANGGUO},
            {MIHOUTAO.Name,MIHOUTAO},
            {MUGUA.Name,MUGUA},
            {QIEZI.Name,QIEZI},
            {QINGJIAO.Name,QINGJIAO},
            {SHANZHU.Name,SHANZHU},
            {SJZHADAN.Name,SJZHADAN},
            {SHUIMITAO.Name,SHUIMITAO},
            {TSHUOLONGGUO.Name,TSHUOLONGGUO},
            {XIGUA.Name,XIGUA},
            {XIHONGSHI.Name,XIHONGSHI},
            {YangCong.Name,YangCong},
            {YANGTAO.Name,YANGTAO},
            {YEZI.Name,YEZI},
            {ZHADAN.Name,ZHADAN},
            {CHONGZI.Name,CHONGZI}
        };

        // Classic table of 26 new FruitInfo objects that carry SelfWeight and both rates but set
        // no color. It includes ZhaDan and leaves out JiaShi and ShiJianZD. IDs 7 to 9 are missing
        // here and in the other three mode lists, so a list position never equals ID minus one.
        classicFruitList = new List<FruitInfo>()
        {
            new FruitInfo(1,"App"){ SelfWeight=3,NormalGaiLv=11,Fire_GaiLv=10 },
            new FruitInfo(2,"AppJin"){ NormalGaiLv=0.5f,Fire_GaiLv=0.5f },
            new FruitInfo(3,"Banana"){ SelfWeight=3,NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(4,"BinDCheLiZi"){  },
            new FruitInfo(5,"BoLuo"){ SelfWeight=4,NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(6,"CheLiZi"){ SelfWeight=2,NormalGaiLv=5,Fire_GaiLv=5 },
            new FruitInfo(10,"HongJiao"){ SelfWeight=2,NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(11,"HuangJiao"){ SelfWeight=2,NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(12,"HuoLongG"){ SelfWeight=4,NormalGaiLv=8,Fire_GaiLv=10 },
            new FruitInfo(13,"HYXiHongShi"){  },
            new FruitInfo(15,"JinBi"){ NormalGaiLv=5  },
            new FruitInfo(17,"JuZi"){ SelfWeight=3,NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(18,"Li"){ SelfWeight=3,NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(19,"MangGuo"){ SelfWeight=3,NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(20,"MiHouTao"){ SelfWeight=3,NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(21,"MuGua"){ SelfWeight=4,NormalGaiLv=8,Fire_GaiLv=8 },
            new FruitInfo(22,"QieZi"){ SelfWeight=3,NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(23,"QingJiao"){ SelfWeight=2,NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(24,"ShanZu"){ SelfWeight=2,NormalGaiLv=11,Fire_GaiLv=11 },
            new FruitInfo(26,"ShuiMiTao"){ SelfWeight=3,NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(28,"XiGua"){ SelfWeight=5,NormalGaiLv=9,Fire_GaiLv=10 },
            new FruitInfo(29,"XiHongShi"){ SelfWeight=3,NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(30,"YangCong"){ SelfWeight=2,NormalGaiLv=5,Fire_GaiLv=10 },
            new FruitInfo(31,"YangTao"){ SelfWeight=3,NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(32,"YeZi"){ SelfWeight=4,NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(33,"ZhaDan"){  },
        };

        // Time rush table of 27 entries that set no SelfWeight. It starts with JiaShi, includes
        // ShiJianZD and leaves out ZhaDan.
        timeRushFruitList = new List<FruitInfo>()
        {
            new FruitInfo(14,"JiaShi"){  },
            new FruitInfo(1,"App"){NormalGaiLv=11,Fire_GaiLv=10 },
            new FruitInfo(2,"AppJin"){NormalGaiLv=0.5f,Fire_GaiLv=0.5f },
            new FruitInfo(3,"Banana"){ NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(4,"BinDCheLiZi"){  },
            new FruitInfo(5,"BoLuo"){ NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(6,"CheLiZi"){ NormalGaiLv=5,Fire_GaiLv=5 },
            new FruitInfo(10,"HongJiao"){ NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(11,"HuangJiao"){ NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(12,"HuoLongG"){ NormalGaiLv=8,Fire_GaiLv=10 },
            new FruitInfo(13,"HYXiHongShi"){  },
            new FruitInfo(15,"JinBi"){ NormalGaiLv=5  },
            new FruitInfo(17,"JuZi"){ NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(18,"Li"){ NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(19,"MangGuo"){ NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(20,"MiHouTao"){ NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(21,"MuGua"){ NormalGaiLv=8,Fire_GaiLv=8 },
            new FruitInfo(22,"QieZi"){ NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(23,"QingJiao"){ NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(24,"ShanZu"){ NormalGaiLv=11,Fire_GaiLv=11 },
            new FruitInfo(25,"ShiJianZD"){ NormalGaiLv=4  },
            new FruitInfo(26,"ShuiMiTao"){ NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(28,"XiGua"){ NormalGaiLv=9,Fire_GaiLv=10 },
            new FruitInfo(29,"XiHongShi"){ NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(30,"YangCong"){ NormalGaiLv=5 },
            new FruitInfo(31,"YangTao"){ NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(32,"YeZi"){ NormalGaiLv=10,Fire_GaiLv=10 },
        };

        // Zen table of 23 entries with no SelfWeight. It leaves out ZhaDan, ShiJianZD, JiaShi,
        // BinDCheLiZi and HYXiHongShi.
        zenFruitList = new List<FruitInfo>()
        {
            new FruitInfo(1,"App"){NormalGaiLv=11,Fire_GaiLv=10 },
            new FruitInfo(2,"AppJin"){NormalGaiLv=0.5f,Fire_GaiLv=0.5f },
            new FruitInfo(3,"Banana"){ NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(5,"BoLuo"){ NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(6,"CheLiZi"){ NormalGaiLv=5,Fire_GaiLv=5 },
            new FruitInfo(10,"HongJiao"){ NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(11,"HuangJiao"){ NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(12,"HuoLongG"){ NormalGaiLv=8,Fire_GaiLv=10 },
            new FruitInfo(15,"JinBi"){ NormalGaiLv=5  },
            new FruitInfo(17,"JuZi"){ NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(18,"Li"){ NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(19,"MangGuo"){ NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(20,"MiHouTao"){ NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(21,"MuGua"){ NormalGaiLv=8,Fire_GaiLv=8 },
            new FruitInfo(22,"QieZi"){ NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(23,"QingJiao"){ NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(24,"ShanZu"){ NormalGaiLv=11,Fire_GaiLv=11 },
            new FruitInfo(26,"ShuiMiTao"){ NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(28,"XiGua"){ NormalGaiLv=9,Fire_GaiLv=10 },
            new FruitInfo(29,"XiHongShi"){ NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(30,"YangCong"){ NormalGaiLv=5 },
            new FruitInfo(31,"YangTao"){ NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(32,"YeZi"){ NormalGaiLv=10,Fire_GaiLv=10 },
        };

        // Darts table of 24 entries: the zen members plus ZhaDan. It carries the same SelfWeight
        // values as the classic table, except that YangCong has no Fire_GaiLv here.
        dartsFruitList = new List<FruitInfo>()
        {
            new FruitInfo(1,"App"){ SelfWeight=3,NormalGaiLv=11,Fire_GaiLv=10 },
            new FruitInfo(2,"AppJin"){ NormalGaiLv=0.5f,Fire_GaiLv=0.5f },
            new FruitInfo(3,"Banana"){ SelfWeight=3,NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(5,"BoLuo"){ SelfWeight=4,NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(6,"CheLiZi"){ SelfWeight=2,NormalGaiLv=5,Fire_GaiLv=5 },
            new FruitInfo(10,"HongJiao"){ SelfWeight=2,NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(11,"HuangJiao"){ SelfWeight=2,NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(12,"HuoLongG"){ SelfWeight=4,NormalGaiLv=8,Fire_GaiLv=10 },
            new FruitInfo(15,"JinBi"){ NormalGaiLv=5  },
            new FruitInfo(17,"JuZi"){ SelfWeight=3,NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(18,"Li"){ SelfWeight=3,NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(19,"MangGuo"){ SelfWeight=3,NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(20,"MiHouTao"){ SelfWeight=3,NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(21,"MuGua"){ SelfWeight=4,NormalGaiLv=8,Fire_GaiLv=8 },
            new FruitInfo(22,"QieZi"){ SelfWeight=3,NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(23,"QingJiao"){ SelfWeight=2,NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(24,"ShanZu"){ SelfWeight=2,NormalGaiLv=11,Fire_GaiLv=11 },
            new FruitInfo(26,"ShuiMiTao"){ SelfWeight=3,NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(28,"XiGua"){ SelfWeight=5,NormalGaiLv=9,Fire_GaiLv=10 },
            new FruitInfo(29,"XiHongShi"){ SelfWeight=3,NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(30,"YangCong"){ SelfWeight=2,NormalGaiLv=5 },
            new FruitInfo(31,"YangTao"){ SelfWeight=3,NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(32,"YeZi"){ SelfWeight=4,NormalGaiLv=10,Fire_GaiLv=10 },
            new FruitInfo(33,"ZhaDan"){  },
        };

        // Each key from 1 to 10 gets its own List object, even where the contents repeat (keys 3
        // and 4, and keys 5 through 8), so changing one list leaves the others alone. The fruit
        // inside are the shared fields, so changing a fruit's property shows up in every list that
        // holds it. Every list contains ZHADAN, and only key 9 adds FEIBIAO.
        actionFruitDic = new Dictionary<int, List<FruitInfo>>()
        {
            {
                1,
                new List<FruitInfo>()
                {
                    APPLE,
                    BANANA,
                    BOLUO,
                    CHELIZI,
                    HONGJIAO,
                    HUANGJIAO,
                    HUOLONGGUO,
                    JUZI,
                    LI,
                    MANGGUO,
                    MIHOUTAO,
                    MUGUA,
                    QIEZI,
                    QINGJIAO,
                    SHANZHU,
                    SHUIMITAO,
                    XIGUA,
                    XIHONGSHI,
                    YANGTAO,
                    YEZI,
                    ZHADAN
                }
            },
            {
                2,
                new List<FruitInfo>()
                {
                    YANGTAO,
                    LI,
                    MIHOUTAO,
                    MANGGUO,
                    ZHADAN
                }
            },
            {
                3,
                new List<FruitInfo>()
                {
                    APPLE,
                    ZHADAN
                }
            },
            {
                4,
                new List<FruitInfo>() { APPLE, ZHADAN }
            },
            {
                5,
                new List<FruitInfo>() {APPLE,BOLUO,YangCong,YANGTAO,ZHADAN}
            },
            {
                6,
                new List<FruitInfo>() {APPLE,BOLUO,YangCong,YANGTAO,ZHADAN}
            },
            {
                7,
                new List<FruitInfo>() {APPLE,BOLUO,YangCong,YANGTAO,ZHADAN}
            },
            {
                8,
                new List<FruitInfo>() {APPLE,BOLUO,YangCong,YANGTAO,ZHADAN}
            },
            {
                9,
                new List<FruitInfo>() {FEIBIAO,APPLE,BOLUO,YangCong,YANGTAO,ZHADAN}
            },
            {
                10,
                new List<FruitInfo>() {CHELIZI,ZHADAN}
            }
        };


        // Four identifier strings: two mode entries followed by two blade entries.
        UnlockID = new string[] { "com.melrarel.fruit.mode.1", "com.melrarel.fruit.mode.2", "com.melrarel.fruit.blade.1", "com.melrarel.fruit.blade.2" };
        // Example: string.Format(UnlockSence, "350", "10", "Classic", "Time Rush", 3) gives "
        // Reach 350 points 10 times in Classic mode to unlock Time Rush mode,left 3 times",
        // keeping the leading space from the format.
        UnlockTimeRush = new string[] { "350", "10", "Classic", "Time Rush" };
        UnlockDarts = new string[] { "500", "20", "Time Rush", "Darks" };
        UnlockZen = new string[] { "500", "20", "Time Rush", "Zen" };
        UnlockAction = new string[] { "350", "30", "Classic", "Action" };
        UnlockSence = " Reach {0} points {1} times in {2} mode to unlock {3} mode,left {4} times";
        FruitFlag = "Fruit";
        PlayerFlag = "Player";
        SettingKey = "SettingKey";
        // Created here rather than by a field initializer, so it already exists the first time any
        // static member of Config is used.
        tempData = new Assets.Scripts.Entity.TempData();

        // These are Lists rather than sets, so Contains scans them item by item, which is cheap at
        // these sizes of 12 or fewer.
        AllScreenNameList = new List<SenceName>()
        {
            SenceName.MenuSreen,
            SenceName.ModeSelectScreen,
            SenceName.StoreScreen,
            SenceName.PlaySplashScreen,
            SenceName.ClassicScreen,
            SenceName.TimeRushScreen,
            SenceName.DartsScreen,
            SenceName.ZenScreen,
            SenceName.ActionScreen,
            SenceName.PropsBuyScreen,
            SenceName.KnifeBuyScreen,
            SenceName.GameOverScreen
        };

        NoneKnifeScreenList = new List<SenceName>()
        {
            SenceName.MenuSreen,
            SenceName.PlaySplashScreen
        };

        PlayScreenNameList = new List<SenceName>()
        {
            SenceName.ClassicScreen,
            SenceName.TimeRushScreen,
            SenceName.DartsScreen,
            SenceName.ZenScreen,
            SenceName.ActionScreen
        };

        // Contains the five play screens plus GameOverScreen and PlaySplashScreen. The menu, mode
        // select, store and buy screens are not in it.
        NoneBGMusicList = new List<SenceName>()
        {
            SenceName.ClassicScreen,
            SenceName.TimeRushScreen,
            SenceName.DartsScreen,
            SenceName.ZenScreen,
            SenceName.ActionScreen,
            SenceName.GameOverScreen,
            SenceName.PlaySplashScreen
        };

        CountWeightScreenList = new List<SenceName>()
        {
            SenceName.ClassicScreen,
            SenceName.DartsScreen
        };

        CountTimeScreenList = new List<SenceName>()
        {
            SenceName.TimeRushScreen,
            SenceName.ZenScreen
        };
        // Three groups of three packs whose price per use falls as the count rises. Bomb deflects
        // cost 500/2 = 250 per use, then 1200/5 = 240 and 2400/10 = 240. The other two groups each
        // run 300/2 = 150, then 600/5 = 120 and 1200/10 = 120.
        PropsList = new List<Assets.Scripts.Entity.PropsInfo>()
        {
            new Assets.Scripts.Entity.PropsInfo()
            {
                // This first entry sets no P_ID or P_Type, so both keep PropsInfo's defaults. The
                // other entries in this list use IDs 1 to 5 and 9 to 11.
                P_Count=2,P_Title="Bomb Deflects x2",P_Dis="The bombs will be deflected when you touch them. 2 chances total",P_Sprice="500"},
            new Assets.Scripts.Entity.PropsInfo()
            {P_ID=1,P_Count=5,P_Title="Bomb Deflects x5",P_Dis="The bombs will be deflected when you touch them. 5 chances total",P_Sprice="1200"},
            new Assets.Scripts.Entity.PropsInfo()
            {P_ID=2,P_Count=10,P_Title="Bomb Deflects x10",P_Dis="The bombs will be deflected when you touch them. 10 chances total",P_Sprice="2400"},
            new Assets.Scripts.Entity.PropsInfo()
            {P_ID=3,P_Type= Assets.Scripts.Entity.PropsType.SuperFruit,P_Count=2,P_Title="Pitaya Blast x2",P_Dis="All the pitaya will explode when you slice them and worth 6 points in the next 2 games",P_Sprice="300"},
            new Assets.Scripts.Entity.PropsInfo()
            {P_ID=4,P_Type= Assets.Scripts.Entity.PropsType.SuperFruit,P_Count=5,P_Title="Pitaya Blast x5",P_Dis="All the pitaya will explode when you slice them and worth 6 points in the next 5 games",P_Sprice="600"},
            new Assets.Scripts.Entity.PropsInfo()
            {P_ID=5,P_Type= Assets.Scripts.Entity.PropsType.SuperFruit,P_Count=10,P_Title="Pitaya Blast x10",P_Dis="All the pitaya will explode when you slice them and worth 6 points in the next 10 games",P_Sprice="1200"},
            new Assets.Scripts.Entity.PropsInfo()
            {P_ID=9,P_Type= Assets.Scripts.Entity.PropsType.SuperTimes,P_Count=2,P_Title="Super Times x2",P_Dis="Improve the rewards time to 10s when you slice them in the next 2 time rush games",P_Sprice="300"},
            new Assets.Scripts.Entity.PropsInfo()
            {P_ID=10,P_Type= Assets.Scripts.Entity.PropsType.SuperTimes,P_Count=5,P_Title="Super Times x5",P_Dis="Improve the rewards time to 10s when you slice them in the next 5 time rush games",P_Sprice="600"},
            new Assets.Scripts.Entity.PropsInfo()
            {P_ID=11,P_Type= Assets.Scripts.Entity.PropsType.SuperTimes,P_Count=10,P_Title="Super Times x10",P_Dis="Improve the rewards time to 10s when you slice them in the next 10 time rush games",P_Sprice="1200"},
        };

        // Created empty so the field is not null; it holds entries only if they are added at run
        // time.
        ScrollList = new List<Assets.Scripts.Entity.PropsInfo>()
        {
        };

        // Knife catalog. The first entry sets no P_ID and keeps the default, and the others use 1,
        // 2, 3 and 7. Prices run from 500 to 50000 and are not in sorted order.
        GoodsKnifeList = new List<Assets.Scripts.Entity.PropsInfo>()
        {
            new Assets.Scripts.Entity.PropsInfo(){P_Type=Assets.Scripts.Entity.PropsType.Knife
                ,P_Title="Silver Blade",P_Dis="Original classic blade.",P_Sprice="500"},
            new Assets.Scripts.Entity.PropsInfo(){P_Type=Assets.Scripts.Entity.PropsType.Knife
                ,P_ID=1,P_Title="Green Blade",P_Dis="Original grassaromatic blade",P_Sprice="1200"},
            new Assets.Scripts.Entity.PropsInfo(){P_Type=Assets.Scripts.Entity.PropsType.Knife
                ,P_ID=2,P_Title="Golden Blade",P_Dis="Original goldenlighting blade",P_Sprice="2400"},
            new Assets.Scripts.Entity.PropsInfo(){P_Type=Assets.Scripts.Entity.PropsType.Knife
                ,P_ID=3,P_Title="Love Blade",P_Dis="Forever love, the most powerful blade.",P_Sprice="50000"},
            new Assets.Scripts.Entity.PropsInfo(){P_Type=Assets.Scripts.Entity.PropsType.Knife
                ,P_ID=7,P_Title="Freedom Blade",P_Dis="Cut fruits with thepower of Germanycivilization.",P_Sprice="3000"}
        };

        // Background catalog. The first entry keeps the default ID and costs "0", and the rest use
        // IDs 1 to 7. Prices rise with ID except that ID 5, at 50000, costs more than IDs 6 and 7
        // at 20000 and 30000.
        GoodsBGList = new List<Assets.Scripts.Entity.PropsInfo>()
        {
            new Assets.Scripts.Entity.PropsInfo(){P_Type=Assets.Scripts.Entity.PropsType.BG
                ,P_Title="Classic kitchen",P_Dis="Classic kitchen background",P_Sprice="0"},
            new Assets.Scripts.Entity.PropsInfo(){P_Type=Assets.Scripts.Entity.PropsType.BG
                ,P_ID=1,P_Title="Classic Wood",P_Dis="Classic wood backgroundl",P_Sprice="2000"},
            new Assets.Scripts.Entity.PropsInfo(){P_Type=Assets.Scripts.Entity.PropsType.BG
                ,P_ID=2,P_Title="African Indigenous",P_Dis="Cardboard background with indigenous African pattern.",P_Sprice="5000"},
            new Assets.Scripts.Entity.PropsInfo(){P_Type=Assets.Scripts.Entity.PropsType.BG
                ,P_ID=3,P_Title="Japanese Ukiyo-e",P_Dis="Snowy cabin background fresh and elegant",P_Sprice="8000"},
            new Assets.Scripts.Entity.PropsInfo(){P_Type=Assets.Scripts.Entity.PropsType.BG
                ,P_ID=4,P_Title="Chinese Bliss",P_Dis="High quality Chinese Fu wood background",P_Sprice="10000"},
            new Assets.Scripts.Entity.PropsInfo(){P_Type=Assets.Scripts.Entity.PropsType.BG
                ,P_ID=5,P_Title="Cartoon house",P_Dis="Cartoon wall background in Rounnie's house.",P_Sprice="50000"},
            new Assets.Scripts.Entity.PropsInfo(){P_Type=Assets.Scripts.Entity.PropsType.BG
                ,P_ID=6,P_Title="Stone Age",P_Dis="Green stone background with totem pattern.",P_Sprice="20000"},
            new Assets.Scripts.Entity.PropsInfo(){P_Type=Assets.Scripts.Entity.PropsType.BG
                ,P_ID=7,P_Title="Ink style",P_Dis="Oriental paper background with ink painting.",P_Sprice="30000"}
        };

        // Classic and Darts both set MaxLost 10, and Darts also sets MaxChong 3. TimeRush and Zen
        // set MaxTime 59 and 89. ActionScreen gets a SenceData with every property at its default.
        SenceDataDic = new Dictionary<SenceName, SenceData>()
        {
            {
                SenceName.ClassicScreen,new SenceData(){
                        MaxLost=10
                    }
            },
            {
                SenceName.TimeRushScreen,new SenceData(){
                        MaxTime=59
                    }
            },
            {
                SenceName.DartsScreen,new SenceData(){
                        MaxLost=10,MaxChong=3
                    }
            },
            {
                SenceName.ZenScreen,new SenceData(){
                        MaxTime=89
                    }
            },
            {
                SenceName.ActionScreen,new SenceData()
            }

        };
    }
}
