/*
 * Spawns the fruit, special fruit and bomb objects of a slicing game each frame and paces them in
 * waves. Start picks the per-scene fruit list and weights, preloads the prefabs into a name-keyed
 * pool, and subscribes to PlayerControl's manager-state event, which swaps the physics tuning.
 * Update then routes by PlayManagerState either to AddModel, which runs timed waves through
 * AddFruitForBoshu, or to AddModelForFire, which launches at a fixed interval along preset fire
 * lines. Every spawn goes through addPrefab, which places, scales and pushes the clone and records
 * it in GlobalContext.FruitBeCreateList. AddModel prunes that list and uses its size to decide
 * when the next wave may start.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Helpers;
using Assets.Scripts.Pause;

/// <summary>
/// 生成水果模型
/// </summary>
public class FruitManager : PauseObject
{
    public GameObject DeskOBJ;
    /// <summary>
    /// Counts every object addPrefab has spawned; it goes up by one per spawn.
    /// </summary>
    private int _number = 0;
    /// <summary>
    /// 重力
    /// </summary>
    public Vector3 fruitGravity = new Vector3(0, -200, 0);
    /// <summary>
    /// Wraps the same backing field that InitFruitNormalData overwrites on each Freeze, Normal or
    /// Fire event, so a value set here lasts only until the next such event.
    /// </summary>
    public Vector3 FruitGravity
    {
        get { return fruitGravity; }
        set { fruitGravity = value; }
    }
    /// <summary>
    /// 水果上飞力度
    /// </summary>
    public float min_Up_Force = 7000f;
    /// <summary>
    /// addPrefab draws each non-fire fruit's upward force between min_Up_Force and max_Up_Force;
    /// InitFruitNormalData replaces both from testGravity or testIceGravity.
    /// </summary>
    public float max_Up_Force = 8000f;
    /// <summary>
    /// 水果左右力度
    /// </summary>
    public float minLeftRightForce = 1140;
    /// <summary>
    /// The sideways force drawn from this range is always aimed toward x = 0, so a fruit spawned
    /// right of center is pushed left.
    /// </summary>
    public float maxLeftRightForce = 2000;
    /// <summary>
    /// 水果起始X位置
    /// </summary>
    public float minPosX = -50;
    /// <summary>
    /// Spawn x range for non-fire spawns; fire mode uses fireModeStarPos instead.
    /// </summary>
    public float maxPosX = 50;
    /// <summary>
    /// 水果初始化深度低于此值会越来越远
    /// </summary>
    private int ZIndex = cameraMin_Max[0];
    /// <summary>
    /// 创建水果几率
    /// </summary>
    private List<float> fruitGaiLv;
    /// <summary>
    /// 游戏中能创建的水果对象
    /// </summary>
    public List<FruitInfo> FruitList;
    /// <summary>
    /// 水果模型池
    /// </summary>
    private Dictionary<string, GameObject> AllFruitDic = new Dictionary<string, GameObject>();
    /// <summary>
    /// 波数
    /// </summary>
    private int chuxiancount = 1;
    /// <summary>
    /// 下一波水果消失时间间隔
    /// </summary>
    private float timeSine = 1;
    /// <summary>
    /// 每波水果的数
    /// </summary>
    private int chuxianfruitcount = 1;
    // 每波水果的数最大
    private int maxchuxianfruitcount = 1;
    /// <summary>
    /// 水果Z方向深度范围
    /// </summary>
    private static int[] cameraMin_Max = new int[] { -200, 50 };
    /// <summary>
    /// 游戏速度
    /// </summary>
    public float Speed = 1.0f;
    /// <summary>
    /// 是否等待下一波
    /// </summary>
    private bool time_for_count_next = false;
    /// <summary>
    /// 水果多长时间出特殊水果
    /// </summary>
    private float time_for_something_fruit_time_total = 10;
    /// <summary>
    /// 出现特殊水果计时器
    /// </summary>
    private float time_for_something_fruit_time =0;
    // 最大油桶数量
    private int maxCountForBomb=0;
    // 目前生成油桶数量
    private int count_for_bomb=0;
    // 目前生成FRUIT数量
    private int count_for_fire=0;
    // 冰冻或则RUSH模式时间计数器
    private float time_for_fire_or_freeze=0;
    // 点火计数器
    private float time;
    // 当前创建Fruit数目
    public static int FruitCCount = 0;
    // 几号线开火
    public int  index_for_fire = 1;
    // 当前开火线X初始力度
    public Vector3 fireModeVecity = Vector3.one;
    // 当前开火线X初始位置
    public Vector3 fireModeStarPos = Vector3.one;
    // 开火线123所在位置
    public float FireLineDesk123X = 120;
    // 开火线123所在位置上下浮动度
    public float FireLineDesk123YForce = 0.2f;
    // 是否是123线
    private bool isFireLine123= false;
    // 开火X1线XY
    public float[] Line1XY = new float[] { 1.8f, 3.2f };
    // 开火X2线XY
    public float[] Line2XY = new float[] { 3f, 3.2f };
    // 开火X3线XY
    public float[] Line3XY = new float[] { 5f, 2.5f };
    // 正常情况下测试重力
    public float[] testGravity = new float[] { 8000f, 9000f };
    // 冰冻情况下测试重力
    public float[] testIceGravity = new float[] { 4000f, 5000f };
    /// <summary>
    /// Restores the normal tuning: fire-line multipliers, gravity -150, up force from testGravity,
    /// side force 900 to 1800 and x range ±50. With bdcj true it then overrides gravity to -50 and
    /// the up force from testIceGravity for the freeze state. The final gravity is copied into
    /// GlobalContext so that code outside this class reads the same value.
    /// </summary>
    private void InitFruitNormalData(bool bdcj)
    {
        //1
        Line1XY = new float[] { 1.8f, 3.2f };
        //2
        Line2XY = new float[] { 3f, 3.2f };
        //3
        Line3XY = new float[] { 5f, 2.5f };
        //重力
        fruitGravity = new Vector3(0, -150, 0);
        //水果上飞力度
        min_Up_Force = testGravity[0];
        max_Up_Force = testGravity[1];
        //左右重力力度
        minLeftRightForce = 900;
        maxLeftRightForce = 1800;
        //正常情况下起始位置
        minPosX = -50;
        maxPosX = 50;

        if (bdcj)
        {
            //重力
            fruitGravity = new Vector3(0, -50, 0);
            //水果上飞力度
            min_Up_Force = testIceGravity[0];
            max_Up_Force = testIceGravity[1];
        }

        GlobalContext.Current.FruitGravity = fruitGravity;
    }
    void Start()
    {
        AllFruitDic.Clear();
        InitFruitNormalData(false);
        //根据业务场景确定创建几率
        fruitGaiLv = Config.timeRushFruitList.Select(item => item.NormalGaiLv).ToList();
        // Together with the weights above, this is the fallback that ActionScreen and any scene
        // the switch below does not list keep.
        FruitList = Config.timeRushFruitList;
        // Removed again in OnDisable. Each event re-runs InitFruitNormalData, which replaces any
        // tuning set in between.
        PlayerControl.Current.ChangeManagerStateEvent += playerControl_ChangeManagerStateEvent;
        //根据业务场景确定创建几率
        switch (GlobalContext.Current.CurrentSenceName)
        {
            case SenceName.ClassicScreen:
                // fruitGaiLv and FruitList are parallel: CreateFruit uses an index drawn from the
                // weights to read FruitList, so both are built from the same list. The entry
                // appended next has no weight, so CreateFruit never picks it, but appending it
                // puts its prefab into the pool loaded below.
                fruitGaiLv = Config.classicFruitList.Select(item => item.NormalGaiLv).ToList();
                FruitList = Config.classicFruitList;
                FruitList.Add(new FruitInfo(27, "TSHuoLongG"));
                break;
            case SenceName.TimeRushScreen:
                fruitGaiLv = Config.timeRushFruitList.Select(item => item.NormalGaiLv).ToList();
                FruitList = Config.timeRushFruitList;
                FruitList.Add(new FruitInfo(27, "TSHuoLongG"));
                break;
            case SenceName.DartsScreen:
                fruitGaiLv = Config.dartsFruitList.Select(item => item.NormalGaiLv).ToList();
                FruitList = Config.dartsFruitList;
                break;
            case SenceName.ZenScreen:
                fruitGaiLv = Config.zenFruitList.Select(item => item.NormalGaiLv).ToList();
                FruitList = Config.zenFruitList;
                break;
            case SenceName.ActionScreen:
                break;
        }

        // Loads each listed prefab from Resources/Prefabs/Fruit by its name; repeated names are
        // loaded once. A prefab that fails to load is stored as null, which addPrefab reports and
        // skips.
        for (int i = 0; i < FruitList.Count; i++)
        {
            FruitInfo ifi = FruitList[i];
            string resName = string.Format("Prefabs/Fruit/{0}", ifi.Name);
            if (!AllFruitDic.ContainsKey(ifi.Name))
            {
                AllFruitDic.Add(ifi.Name, Resources.Load<GameObject>(resName));
            }
        }
        // The fire-line indicator starts hidden; ShowDesk toggles it later.
        if (DeskOBJ != null)
        {
            DeskOBJ.SetActive(false);
        }
        // Update creates nothing until BeginGame has switched the game to Play.
        StartCoroutine("BeginGame");
    }

    /// <summary>
    /// Freeze gets the slow ice physics, Normal and Fire both get the normal set, and any other
    /// state leaves the current values.
    /// </summary>
    void playerControl_ChangeManagerStateEvent(object sender, PlayManagerStateArgs e)
    {
        switch (e.ManagerState)
        {
            case PlayManagerState.Freeze:
                InitFruitNormalData(true);
                break;
            case PlayManagerState.Normal:
                InitFruitNormalData(false);
                break;
            case PlayManagerState.Fire:
                InitFruitNormalData(false);
                break;
            default:
                break;
        }
    }

    IEnumerator BeginGame()
    {
        yield return new WaitForSeconds(0.2f);
        PlayerControl.Current.ChangeGameState(GameState.Play);//开始游戏
    }
    void OnDisable()
    {
        PlayerControl.Current.ChangeManagerStateEvent -= playerControl_ChangeManagerStateEvent;
    }
    /// <summary>
    /// 创建指定数目的水果
    /// </summary>
    public void CreateFruit(int createCount)
    {
        // Each pass draws an index from fruitGaiLv and spawns that FruitList entry from the pool.
        // A name missing from the pool yields null, which addPrefab skips, and a count of zero or
        // less spawns nothing.
        for (int i = 0; i < createCount; i++)
        {
            int index = RandomHelper.WhileCreate(fruitGaiLv);
            FruitInfo ifi = FruitList[index];
            GameObject PrefabofSeleted = GetFruitModeObj(ifi.Name);
            addPrefab(PrefabofSeleted);
        }
    }

    /// <summary>
    /// 根据各个场景的业务逻辑来判定游戏是否结束
    /// </summary>
    public void OverByType()
    {
        // Classic ends on a lost fruit or a bomb, and TimeRush on time out; both move to
        // WaitSaveMe. Zen instead waits two seconds in ZenOver and then calls
        // SaveMeCallBack(false).
        switch (GlobalContext.Current.CurrentSenceName)
        {
            case SenceName.ClassicScreen:
                if (PlayerControl.Current.IsLostOver || PlayerControl.Current.IsBombOver)
                {
                    PlayerControl.Current.ChangeGameState(GameState.WaitSaveMe);
                }
                break;
            case SenceName.TimeRushScreen:
                if (PlayerControl.Current.IsTimeOver)
                {
                    PlayerControl.Current.ChangeGameState(GameState.WaitSaveMe);
                }
                break;
            case SenceName.DartsScreen:
                if (!PlayerControl.Current.IsLostOver && PlayerControl.Current.IsPaOver)
                {
                }
                break;
            case SenceName.ZenScreen:
                if (PlayerControl.Current.IsTimeOver)
                {
                    StartCoroutine("ZenOver");
                }
                break;
            default:
                break;
        }
    }
    IEnumerator ZenOver()
    {
        yield return new WaitForSeconds(2);
        PlayerControl.Current.SaveMeCallBack(false);
    }
    /// <summary>
    /// 每帧按游戏模式创建水果
    /// </summary>
    void Update()
    {
        if (_isPause || PlayerControl.Current.GameCurrentState != GameState.Play || PlayerControl.Current.IsLostOver
            || PlayerControl.Current.IsPaOver
            || PlayerControl.Current.IsBombOver
            || PlayerControl.Current.IsTimeOver)
        {
            //游戏停止之后不再创建水果模型
            return;
        }
        // Freeze takes the same timed path as Normal with freez false; its slower motion comes
        // from the ice tuning set by the state event, not from this call.
        switch (PlayerControl.Current.PlayManagerState)
        {
            case PlayManagerState.Normal:
                AddModel(Time.deltaTime,false);
                break;
            case PlayManagerState.Fire:
                AddModelForFire(Time.deltaTime);
                break;
            case PlayManagerState.Freeze:
                AddModel(Time.deltaTime, false);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Spawns one clone of prefab and plays a spawn sound, 4 for bombs and 13 otherwise. It records
    /// the clone in FruitBeCreateList, which AddModel counts to decide when the next wave may
    /// start. isTeShu marks the special spawns from CreateTeShu.
    /// </summary>
    private void addPrefab(GameObject prefab,bool isTeShu=false,bool isBomb=false)
    {
        if (prefab == null)
        {
            print("-------------------没有可创建的水果模型-------------------------");
            return;
        }
        if (isBomb)
        {
            AudioManager.Current.PlaySound(4);
        }
        else
        {
          
            AudioManager.Current.PlaySound(13);
        }
        //初始化时的表现
        //Z方向的位置自动变化，保证会有变大变小的视图
        ZIndex = ZIndex + RandomHelper.GetInt(10, 20);
        // Each spawn steps z forward by 10 to 20 and wraps to -200 once it passes 50, so
        // successive fruit appear at varying depths. For example, 45 + 15 = 60 > 50 gives -200.
        // ZIndex starts at -200 because the static cameraMin_Max is set before any instance field.
        if (ZIndex > cameraMin_Max[1])
        {
            ZIndex = cameraMin_Max[0];
        }
        // The Fire state uses the preset position and velocity from ManagerFireFruit; every other
        // state spawns at a random x on Config.FruitStartY.
        if (PlayerControl.Current.PlayManagerState != PlayManagerState.Fire)
        {
            GameObject clone = Instantiate(prefab, new Vector3(RandomHelper.GetFloat(minPosX, maxPosX), Config.FruitStartY, 0),
                                            Quaternion.Euler(RandomHelper.GetInt(-100, 100), RandomHelper.GetInt(-100, 100), RandomHelper.GetInt(-50, 50))) as GameObject;
            // The spawn above uses z 0; the depth from ZIndex is applied afterwards.
            clone.transform.position = new Vector3(clone.transform.position.x, clone.transform.position.y, ZIndex);
            // Uniform scale of 4 times the shared FruitControl.FruitScale.
            clone.transform.localScale = new Vector3(4, 4, 4) * FruitControl.FruitScale;
            //速度
            FruitControl[] tFruitControls = clone.GetComponentsInChildren<FruitControl>();
            // Configures every FruitControl under the clone. A special spawn whose name contains
            // CHELIZI's name, compared case-insensitively, gets IsBDCLZ. Any prefab whose name
            // lacks that name gets a spin speed of 5 to 8.
            for (int i = 0; i < tFruitControls.Length; i++)
            {
                //position attrbute
                if (isTeShu && prefab.name.ToUpper().Contains(Config.CHELIZI.Name.ToUpper()))
                {
                    tFruitControls[i].IsBDCLZ = true;
                }
                if (!(prefab.name.ToUpper().Contains(Config.CHELIZI.Name.ToUpper())))
                {
                    tFruitControls[i].selfRoateSpeed = RandomHelper.GetFloat(5f, 8f);
                }
            }
            //添加鼓动力
            if (clone.rigidbody != null)
            {
                // The horizontal force points toward the center: x > 0 pushes left, and x at or
                // below 0 pushes right.
                if (clone.transform.position.x > 0)
                {
                    clone.rigidbody.AddForce(new Vector3(-RandomHelper.GetFloat(minLeftRightForce, maxLeftRightForce),
                                                            RandomHelper.GetFloat(min_Up_Force, max_Up_Force), 0));
                }
                else
                {
                    clone.rigidbody.AddForce(new Vector3(RandomHelper.GetFloat(minLeftRightForce, maxLeftRightForce),
                                                          RandomHelper.GetFloat(min_Up_Force, max_Up_Force), 0));

                }
            }
            GlobalContext.Current.FruitBeCreateList.Add(clone);
        }
        else
        {
            //火箭模式下水果出现的位置
            GameObject clone = Instantiate(prefab, new Vector3(fireModeStarPos.x, fireModeStarPos.y, ZIndex),
                                            Quaternion.Euler(RandomHelper.GetInt(-100, 100), RandomHelper.GetInt(-100, 100), RandomHelper.GetInt(-50, 50))) as GameObject;
            clone.transform.localScale = new Vector3(4, 4, 4) * FruitControl.FruitScale;
            clone.transform.position = new Vector3(clone.transform.position.x, clone.transform.position.y, ZIndex);
            // fireModeVecity is turned into a force, with x scaled by 1000 and y by 300, rather
            // than being set as a velocity.
            clone.rigidbody.AddForce(fireModeVecity.x * 1000, fireModeVecity.y * 300, 0);
            clone.GetComponentInChildren<FruitControl>().FireTan = isFireLine123;
            GlobalContext.Current.FruitBeCreateList.Add(clone);
        }
        _number++;
    }
    /// <summary>
    /// 按几率创建特殊水果
    /// </summary>
    private void CreateTeShu()
    {
        // Weights per index choose the special spawn: 0 is BDCHELIZI, 1 is HY_XIHONGSHI, 2 is
        // TSHUOLONGGUO and 3 is JIASHI, all spawned with isTeShu. Classic never gives index 3 any
        // weight and zeroes index 2 when AllSuperFruits <= 0. TimeRush also zeroes index 3 when
        // AllSuperTimes <= 0; for example, no super fruits but some super times gives 30, 30, 0,
        // 50. Only AddModel's Classic and TimeRush branch calls this.
        List<float> tF = new List<float>();
        switch (GlobalContext.Current.CurrentSenceName)
        {
            case SenceName.ClassicScreen:
                 tF = new List<float> { 30, 30, 50, 0, };
                 if (Config.Settings.AllSuperFruits <= 0)
                {
                    tF[2] = 0;
                }
                break;
            case SenceName.TimeRushScreen:
                tF = new List<float> { 30, 30, 50, 50 };
                 if (Config.Settings.AllSuperFruits <= 0)
                {
                    tF[2] = 0;
                }
                if (Config.Settings.AllSuperTimes <= 0)
                {
                    tF[3] = 0;
                }
                break;
        }
        int ln = RandomHelper.WhileCreate(tF);
        switch (ln)
        {
            case 0:
                addPrefab(GetFruitModeObj(Config.BDCHELIZI.Name),true);
                break;
            case 1:
                addPrefab(GetFruitModeObj(Config.HY_XIHONGSHI.Name),true);
                break;
            case 2:
                addPrefab(GetFruitModeObj(Config.TSHUOLONGGUO.Name),true);
                break;
            case 3:
                addPrefab(GetFruitModeObj(Config.JIASHI.Name),true);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// reset for new game
    /// </summary>
    public void ReSetData()
    {
        // Rewinds the wave state for a new game. With the wave counter at 0, the first
        // AddFruitForBoshu call takes the burst branch with one fruit and no bombs. Timers and
        // counters restart, and the fire-line board is hidden.
        chuxiancount = 0;
        chuxianfruitcount = 1;
        timeSine =maxchuxianfruitcount = 1;
        time_for_count_next = false;
        time_for_something_fruit_time =
        time_for_fire_or_freeze =
        count_for_fire =maxCountForBomb=0;
        ShowDesk(false);
    }
    /// <summary>
    /// 初始化出一个燃油或手枪
    /// </summary>
    private void CreateBomb()
    {
        // Classic and Darts use ZHADAN and TimeRush uses SJZHADAN; other scenes spawn nothing. For
        // ZHADAN it sets Is_DefBomb on the pooled prefab's FruitControl, true when AllDefBombs >
        // 0, and Instantiate copies that value into each clone.
        GameObject oilOrGunFruit = null;
        FruitControl tFc = null;
        switch (GlobalContext.Current.CurrentSenceName)
        {
            case SenceName.ClassicScreen:
                oilOrGunFruit = GetFruitModeObj(Config.ZHADAN.Name);
                tFc = oilOrGunFruit.GetComponent<FruitControl>();
                tFc.Is_DefBomb = false;
                if (Config.Settings.AllDefBombs > 0)
                {
                    tFc.Is_DefBomb = true;
                }
                break;
            case SenceName.TimeRushScreen:
                oilOrGunFruit = GetFruitModeObj(Config.SJZHADAN.Name);//水晶会爆
                break;
            case SenceName.DartsScreen:
                oilOrGunFruit = GetFruitModeObj(Config.ZHADAN.Name);
                 tFc = oilOrGunFruit.GetComponent<FruitControl>();
                tFc.Is_DefBomb = false;
                if (Config.Settings.AllDefBombs > 0)
                {
                    tFc.Is_DefBomb = true;
                }
                break;
            default:
                break;
        }
        if (oilOrGunFruit!=null)
        {
            addPrefab(oilOrGunFruit,false,true);
        }
    }
    /// <summary>
    /// Returns the pooled prefab for a name, or null when Start did not load it.
    /// </summary>
    private GameObject GetFruitModeObj(string fruitKey)
    {
        GameObject fruitOBJ = null;
        //获取水果模型对象
        if (AllFruitDic.ContainsKey(fruitKey))
        {
            fruitOBJ = AllFruitDic[fruitKey];
        }
        return fruitOBJ;
    }
    /// <summary>
    /// Runs one wave step each time AddModel's timer passes timeSine. Waves whose chuxiancount % 5
    /// is 1 to 4 release their objects one step at a time. Every fifth wave, with remainder 0,
    /// releases its whole count in a single step.
    /// </summary>
    private void AddFruitForBoshu()
    {
        switch (chuxiancount%5)
        {
            case 1:
            case 2:
            case 3:
            case 4:
                // chuxianfruitcount counts steps in the current wave, and reaching
                // maxchuxianfruitcount closes the wave. The next wave's size and bomb cap are then
                // drawn, a pause of about 1 to 2 s is set, and time_for_count_next makes AddModel
                // wait for the screen to clear. Passing true when the next wave is a multiple of 5
                // caps its size lower at high scores.
                chuxianfruitcount++;
                //发牌后需要等待
                if (chuxianfruitcount >= maxchuxianfruitcount)
                {
                    //出现数量达到初始值后
                    chuxianfruitcount = 0;
                    chuxiancount++;
                    maxchuxianfruitcount = MaxChuXianFruitCount(chuxiancount%5==0);//下一批次水果最大数量
                    //时间基数
                    timeSine = RandomHelper.GetInt(10, 20) * 0.1f;
                    time_for_count_next = true;
                    //下一批次炸弹最大数量
                    maxCountForBomb = MaxCountForBomb();
                    count_for_bomb = 0;
                }
                else
                {
                    // Within a wave, steps are spaced evenly. For example, wave 10 with size 4
                    // gets 5·10^-0.1 ≈ 3.97 s split over 5, about 0.79 s per step.
                    timeSine = TimeForChuXian() / (1 + maxchuxianfruitcount);
                    time_for_count_next = false;
                }
                // 出现有时候炸弹出现
                bool bombCreated = false;
                // While the wave is under its bomb cap, each step has roughly an even chance of
                // being a bomb instead of fruit.
                if (count_for_bomb < maxCountForBomb && (RandomHelper.GetInt(0, 10) < 5))
                {
                    CreateBomb();
                    bombCreated = true;
                    count_for_bomb++;
                }
                if (!bombCreated)
                {
                    // Classic and Darts release one fruit per step; TimeRush and Zen release a
                    // random count drawn between 1 and 5.
                    int ncreateCount = 1;
                    switch (GlobalContext.Current.CurrentSenceName)
                    {
                        case SenceName.ClassicScreen:
                            ncreateCount = 1;
                            break;
                        case SenceName.TimeRushScreen:
                            ncreateCount = RandomHelper.GetInt(1,5);
                            break;
                        case SenceName.DartsScreen:
                            ncreateCount = 1;
                            break;
                        case SenceName.ZenScreen:
                            ncreateCount=RandomHelper.GetInt(1,5);
                            break;
                        default:
                            break;
                    }
                    CreateFruit(ncreateCount);
                }
                // Whichever branch set timeSine, the next step waits between 0.1 and 3 s.
                timeSine = Mathf.Clamp(timeSine, 0.1f, 3);
                break;
            // Burst wave: all fruit and bombs appear in this one step, and the fruit count is the
            // wave size minus the bomb cap; for example, 10 and 3 give 7 fruit and 3 bombs. The
            // next wave is then prepared and AddModel waits for the screen to clear, while
            // timeSine keeps its previous value.
            case 0:
                //创建出普通水果
                CreateFruit(maxchuxianfruitcount- maxCountForBomb);
                //创建出障碍弹
                for (int i = 0; i < maxCountForBomb; i++)
                {
                    CreateBomb();
                }
                time_for_count_next = true;
                maxchuxianfruitcount = MaxChuXianFruitCount(false);//下一批次水果最大数量
                chuxiancount++;
                //下一批次炸弹最大数量
                maxCountForBomb = MaxCountForBomb();
                count_for_bomb = 0;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Waves 1, 2 and 4 have 1 object, waves 3 and 5 have 2, and wave 6 has 6. Wave 0 and waves
    /// after 6 draw from a score band, from 2 to 6 below 50 points up to 3 to 12 at 600 or more.
    /// xianzhi lowers the top to 10 in the two highest bands; for example, score 350 calls
    /// GetInt(3, 12), or GetInt(3, 11) with xianzhi.
    /// </summary>
    private int MaxChuXianFruitCount(bool xianzhi)
    {
        switch (chuxiancount)
        {
            case 4:
            case 1:
            case 2:
                return 1;
            case 3:
            case 5:
                return 2;
            case 6:
                return 6;
            default:
                int step1 = 3;
                int step2 = 3;
                int score = PlayerControl.Current.CurrentScore;
                if (score >= 600)
                {
                    step1 = 3;
                    step2 =12;
                    if (xianzhi) step2 = 10;
                }
                else if (score >=300 && score <600)
                {
                    step1 =3;
                    step2 = 11;
                    if (xianzhi) step2 = 10;
                }
                else if (score>=100 && score <300)
                {
                    step1 = 3;
                    step2 =10;
                }
                else if (score>=50 && score<100)
                {
                    step1 = 3;
                    step2 = 8;
                }
                else if (score<50)
                {
                    step1 = 2;
                    step2 = 6;
                }
                return RandomHelper.GetInt(step1,step2+1);
        }
    }
    /// <summary>
    /// Total time of a wave, 5·10^(-wave/100) seconds: 5 s at wave 0, about 1.58 s at wave 50 and
    /// 0.5 s at wave 100, so the gaps shrink as the waves advance.
    /// </summary>
    private float TimeForChuXian()
    {
        return 5f * (float)Math.Pow(10, (-(chuxiancount/100f)));//前快后慢
    }
    /// <summary>
    /// 每波最大出现油桶与炸弹数
    /// </summary>
    /// <returns></returns>
    private int MaxCountForBomb()
    {
        // Bomb cap for the wave just started: none in waves 1 to 3 and 6, and one in waves 4 and
        // 5. Later waves get a truncated random fraction up to about half the wave size; for
        // example, a draw of 2500 with size 8 gives 0.25·8 = 2. It reads maxchuxianfruitcount, so
        // callers set the new wave size first.
        switch(chuxiancount){
            case 4:
            case 5:
                return 1;
            case 1:
            case 2:
            case 3:
            case 6:
                return 0;
            default:
                return (int)(RandomHelper.GetInt(0, 5000) / 10000f * maxchuxianfruitcount);
        }
    }
    /// <summary>
    /// 创建模型
    /// </summary>
    /// <param name="elapsedTime"></param>
    /// <param name="freez">是否需要冰冻</param>
    public void AddModel(float elapsedTime, bool freez)
    {
        // Walks backwards so RemoveAt skips no entry. Destroyed objects compare equal to null
        // under Unity's overloaded ==, so removed fruit are pruned here, and every remaining one
        // gets ChangeGravity each frame.
        for (int i = GlobalContext.Current.FruitBeCreateList.Count-1; i >=0; i--)
        {
            if (GlobalContext.Current.FruitBeCreateList[i] == null)
            {
                GlobalContext.Current.FruitBeCreateList.RemoveAt(i);
                continue;
            }
            FruitControl tfc = GlobalContext.Current.FruitBeCreateList[i].GetComponent<FruitControl>();
            if (tfc != null)
            {
                //在改变游戏模式时接受到游戏状态改变的通知
                tfc.ChangeGravity();
            }
        }
        //指示板
        ShowDesk(false);
        //fire数量清零
        count_for_fire = 0;
        // Speed is a field, so the 1.2 set here also applies in later frames and in other states.
        if (GlobalContext.Current.CurrentSenceName == SenceName.TimeRushScreen
            && PlayerControl.Current.PlayManagerState == PlayManagerState.Normal)
        {
            Speed = 1.2f;
        }
        var tElapsedTime = elapsedTime * Speed;//减速
        if (GlobalContext.Current.CurrentSenceName == SenceName.TimeRushScreen || GlobalContext.Current.CurrentSenceName==SenceName.ClassicScreen)
        {
            if (!freez)
            {
                // In Classic and TimeRush a special fruit spawns once the scaled timer passes its
                // limit: the first after 10 s, then after a fresh 60 to 95 s each time.
                time_for_something_fruit_time += tElapsedTime;
                if (time_for_something_fruit_time > time_for_something_fruit_time_total)
                {
                    time_for_something_fruit_time_total = RandomHelper.GetFloat(60, 95);
                    time_for_something_fruit_time = 0;
                    CreateTeShu();
                }
            }
        }
        if (!freez)
        {
            if (GlobalContext.Current.CurrentSenceName == SenceName.ZenScreen)
            {
                //禅模式下等待下一波时水果少于5个才继续创建  如果没有延迟则创建正常数目水果
                if ((GlobalContext.Current.FruitBeCreateList.Count < 5 && time_for_count_next) || !time_for_count_next)
                {
                    time += tElapsedTime;
                    if (time > timeSine)
                    {
                        time = 0;
                        AddFruitForBoshu();
                    }
                }
            }
            else
            {
                //经典 限时
                if ((GlobalContext.Current.FruitBeCreateList.Count == 0 && time_for_count_next) || !time_for_count_next)
                {
                    // Outside Zen, a closed wave waits until no fruit is left on screen; within an
                    // open wave the timer always runs.
                    time += tElapsedTime;
                    if (time > timeSine)
                    {
                        time = 0;
                        AddFruitForBoshu();
                    }
                }
            }
        }
        else//冷却时间内 只创建简单普通水果
        {
            //创建积分水果
            if ((GlobalContext.Current.FruitBeCreateList.Count == 0 && time_for_count_next) || !time_for_count_next)
            {
                time += tElapsedTime;
                // In this branch steps come every 0.2 s, regardless of timeSine.
                if (time > 0.2f)
                {
                    time = 0;
                    AddFruitForBoshu();
                }
            }
        }
    }
    /// <summary>
    /// 火箭模式下的创建模型
    /// </summary>
    /// <param name="elapsedTime"></param>
    public void AddModelForFire(float elapsedTime)
    {
        // Fire mode ignores waves and Speed: time runs at 1.5×, so a fruit launches about every
        // 0.35 / 1.5 ≈ 0.23 s along line index_for_fire. The time field is shared with AddModel,
        // so a partly elapsed count carries over when the state switches.
        var tElapsedTime = elapsedTime * 1.5f;//加速
        time += tElapsedTime;
        float ftime = 0.35f;
        if (time > ftime)
        {
            time = 0;
            count_for_fire++;
            // The body runs once per tick.
            for (int i = 1; i>0 ; i--)
            {
                ManagerFireFruit(index_for_fire, count_for_fire);
            }
        }
    }
    /// <summary>
    /// 火箭模式下速度计算
    /// </summary>
    /// <param name="gravity">标准重力</param>
    /// <param name="flx">水平剩余倍数</param>
    /// <param name="fly">垂直剩余倍数</param>
    /// <returns></returns>
    public Vector2 VelocityXY(Vector3 gravity, float flx, float fly)
    {
        // y = √(fly · D3D_HEIGHT) and x = D3D_WIDTH · flx / y. For example, fly 3 gives y = √(3 ·
        // D3D_HEIGHT), and flx 0 gives x = 0.
        Double y = Math.Sqrt((fly * Config.D3D_HEIGHT) / 1);
        float x = ((Config.D3D_WIDTH) * flx) / (float)y / 1;
        return new Vector2(x, (float)y);
    }
    /// <summary>
    /// 火箭模式下管理Fruit
    /// </summary>
    private void ManagerFireFruit(int fireIndex, int countIndex)
    {
        // FruitCCount cycles 1, 2, 3, 4, 0, and its parity gives the side sign, so the signs run
        // +1, −1, +1, −1, −1. Being static, the cycle is shared by all instances.
        FruitCCount = FruitCCount + 1;
        FruitCCount = FruitCCount % 5;
        float fruitCCount = FruitCCount % 2 == 1 ? 1 : -1;
        isFireLine123 = false;
        switch (fireIndex)
        {
            case 0:
            default://左右交替出现的
                fireModeStarPos = new Vector3((FireLineDesk123X * (fruitCCount)), Config.D3D_HEIGHT * 0.5f, (-(FruitCCount) * 10 - 100));
                fireModeVecity = new Vector3(Config.D3D_WIDTH * 0.3f * (fireModeStarPos.x > 0 ? -1 : 1), 0, 0);
                break;
            case 1://X1
                Vector2 xyf1 =VelocityXY(fruitGravity, 0.4f, 3f);
                fireModeStarPos = new Vector3(0, Config.FruitStartY, (-(FruitCCount) * 10 - 100));
                fireModeVecity = new Vector3(xyf1.x * (fruitCCount), xyf1.y * Line1XY[1], 0);
                break;
            case 2://X2
                Vector2 xyf2 = VelocityXY(fruitGravity, 1, 3);
                fireModeStarPos = new Vector3(Config.D3D_WIDTH * (fruitCCount) * Line2XY[0], Config.FruitStartY, (-(FruitCCount) * 10 - 100));
                fireModeVecity = new Vector3(xyf2.x * (-fruitCCount), xyf2.y * Line2XY[1], 0);
                break;
            case 3://X3
                Vector2 xyf3 = VelocityXY(fruitGravity, 0, 3.5f);
                fireModeStarPos = new Vector3(((Config.D3D_WIDTH * ((countIndex % 14 + 1) / 15f) - Config.D3D_WIDTH / 2) * Line3XY[0]), Config.FruitStartY, 0);
                fireModeVecity = new Vector3(0, xyf3.y * Line3XY[1], 0);
                break;
            case 4://123
                isFireLine123 = true;
                fireModeStarPos = new Vector3((-FireLineDesk123X), RandomHelper.GetFloat(Config.D3D_HEIGHT * 0.3f, Config.D3D_HEIGHT * 0.8f), (-(FruitCCount) * 10 - 100));
                fireModeVecity = new Vector3(Config.D3D_WIDTH * 0.2f, (-Config.D3D_WIDTH * 0.2f) * FireLineDesk123YForce, 0);
                break;
            case 5://123
                isFireLine123 = true;
                fireModeStarPos = new Vector3((FireLineDesk123X), RandomHelper.GetFloat(Config.D3D_HEIGHT * 0.3f, Config.D3D_HEIGHT * 0.8f), (-(FruitCCount) * 10 - 100));
                fireModeVecity = new Vector3(-Config.D3D_WIDTH * 0.2f, (-Config.D3D_WIDTH * 0.2f) * FireLineDesk123YForce, 0);
                break;
            case 6://123
                isFireLine123 = true;
                fireModeStarPos = new Vector3((FireLineDesk123X), RandomHelper.GetFloat(0, Config.D3D_HEIGHT * 0.3f), (-(FruitCCount) * 10 - 100));
                fireModeVecity = new Vector3(-Config.D3D_WIDTH * 0.2f, (-Config.D3D_WIDTH * 0.2f) * FireLineDesk123YForce, 0);
                break;
        }
        // The board's visibility follows the line type on every launch.
        ShowDesk(isFireLine123);
        CreateFruit(1);
    }
    /// <summary>
    /// 判定是否应该显示
    /// </summary>
    /// <param name="show"></param>
    public void ShowDesk(bool show)
    {
        // Acts only when the visibility differs from the request, and does nothing without
        // DeskOBJ.
        if (show && DeskOBJ != null && !DeskOBJ.activeSelf)
        {
            DeskOBJ.SetActive(true);
        }
        else if (!show && DeskOBJ != null && DeskOBJ.activeSelf)
        {
            DeskOBJ.SetActive(false);
        }
    }
}
