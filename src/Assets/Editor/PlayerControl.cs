/*
 * Runs the player's swipe input and the state of each round in a fruit-cutting game. Every frame,
 * Update copies the global scene name into CurrentScreenName, whose setter binds the score, timer
 * and weight widgets when a play scene is entered. Update then ticks the round countdown and turns
 * a single touch or a held mouse button into a ray cast by HuaCut. On release it checks the stroke
 * for a combo and times out the Freeze and Fire modes. HuaCut either starts a delayed scene change
 * through LoadLevelWait or cuts the hit object, which plays a sound and awards score, coins,
 * apples or time, or sets off bombs whose camera shake ends in ShakeOver. The end-of-round flags
 * drive FruitManager.OverByType and later SaveMeCallBack, which either resumes through SaveMeGoOn
 * or records OverType and loads the result scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts;
using Assets.Scripts.Entity;
using Assets.Scripts.Game;
using Assets.Scripts.Helpers;
using Assets.Scripts.Pause;
using UnityEngine;

/// <summary>
/// Pausing comes from PauseObject: Update still handles Escape while _isPause is set, then returns
/// before any timer or input work.
/// </summary>
public class PlayerControl : PauseObject
{
    internal static PlayerControl Current;

    public bool AddCoins;
    /// <summary>
    /// Created on the first store visit in LoadLevelWait, then reused on later visits.
    /// </summary>
    private StoreController storeController;
    /// <summary>
    /// Raised by ChangeBackGround on every call, even when the new state equals the old one.
    /// </summary>
    public event EventHandler<PlayManagerStateArgs> ChangeManagerStateEvent;

    /// <summary>
    /// Golden apple count for the shown scene. It is loaded from Config.Settings.AllGoldApp when a
    /// play scene is bound, and written back there on each increment.
    /// </summary>
    private int appJin;

    [HideInInspector]
    public GameObject DaoFeng;
    /// <summary>
    /// Indexed by Config.Settings.DaoFengCurrentIndex in ChangeDaoFeng, so the saved index must
    /// stay below the array length of 23.
    /// </summary>
    public GameObject[] DaoFengArray = new GameObject[23];

    public float PS_MinEmission = 1f;
    public float PS_MaxEmission = 1.5f;
    public float PS_MinLiveTime = 1.2f;
    public float PS_MaxLiveTime = 2f;

    /// <summary>
    /// Force scale for a cut bomb that has Is_DefBomb set: it is multiplied by the normalised swipe
    /// direction, so the push always has this magnitude.
    /// </summary>
    public float GiveDef_Bomb = 23000;

    /// <summary>
    /// World position of the current touch or mouse. Update writes it before each HuaCut, and it is
    /// reused as the spawn point for effects and floating messages.
    /// </summary>
    private Vector3 _pos;
    /// <summary>
    /// Rays start at z = -300 and reach rayLen forward, to z = 500, so only colliders within that
    /// depth band can be cut.
    /// </summary>
    private float rayInitZ = -300f;

    private float rayLen = 800f;

    /// <summary>
    /// Changed only through ChangeBackGround, which also hands any Fire-mode hits over to the
    /// score.
    /// </summary>
    private PlayManagerState playManagerState = PlayManagerState.Normal;
    public PlayManagerState PlayManagerState
    {
        get
        {
            return playManagerState;
        }
    }
    public Transform CanvasTansfrom;

    private GameState gameCurrentState;
    public GameState GameCurrentState
    {
        get
        {
            return gameCurrentState;
        }
    }

    public float timeScale = 1f;
    private int BestScore;

    /// <summary>
    /// Seven cut-effect prefabs loaded in Start. HuaCut and TSHLGCut pick one at random for each
    /// BeCut.
    /// </summary>
    List<GameObject> wuZiList;

    [HideInInspector]
    public GameObject BaoZha;
    [HideInInspector]
    public GameObject TSHLG;
    /// <summary>
    /// Half-width of the vertical band cleared by TSHLGCut. Only x is compared, so a cut at x = 100
    /// clears fruit with 40 &lt; x &lt; 160 at any height.
    /// </summary>
    public float TSHLGBaoZhaRadius = 60f;

    private Transform _effectCanvas;

    public GameObject DaoGuang;

    public int daoFengIndexTest;

    SenceName currentScreenName;
    SenceName LastPlaySence;
    /// <summary>
    /// Update assigns this every frame, so the setter works as a scene-change detector: its body
    /// runs only when the value differs from the stored one.
    /// </summary>
    public SenceName CurrentScreenName
    {
        get { return currentScreenName; }
        set
        {
            if (value != currentScreenName)
            {
                currentScreenName = value;
                if (Config.PlayScreenNameList.Contains(value))
                {
                    // Remembered so that the result scene can send the player back to the last
                    // played mode.
                    LastPlaySence = currentScreenName;
                    ClassicUI _currentGameSence = FindObjectOfType<ClassicUI>();
                    _effectCanvas = GameObject.Find("EffectCanvas").transform;
                    if (_currentGameSence != null)
                    {
                        fireComboController = _currentGameSence.FireCombosController;
                        defBombController = _currentGameSence.DefCombController;
                        // Reads the saved per-scene record. The scene must be a key of
                        // SenceDataDic, or the lookup throws KeyNotFoundException.
                        BestScore = Config.Settings.SenceDataDic[currentScreenName].BestScore;
                        ScoreText = _currentGameSence.scoreSprite;
                        // Lets the animated score count started in ChangeBackGround also check for
                        // a new best when it finishes.
                        ScoreText.RunEndAction = IfBest;
                        appJinText = _currentGameSence.jinAppSprite;
                        bestScoreText = _currentGameSence.bestScoreSprite;
                        appJin = Config.Settings.AllGoldApp;
                        bestScoreText.SetOneNumber(BestScore, 28);
                        appJinText.SetOneNumber(appJin, 28);
                        // Adds a fresh ShakeObj to the UI's first child each time a play scene is
                        // bound. Its finish callback, ShakeOver, resolves every bomb.
                        cameraShake = _currentGameSence.transform.GetChild(0).gameObject.AddComponent<ShakeObj>();
                        cameraShake.ShakeOkAction = ShakeOver;
                        ScoreText.ReSet();
                    }
                    if (changeBackGround == null)
                    {
                        changeBackGround = FindObjectOfType<ChangeBackGround>();
                    }
                    // Unity's overloaded null check treats a destroyed Transform as null, so this
                    // also runs again after a scene load has destroyed the old canvas.
                    if (CanvasTansfrom == null)
                    {
                        CanvasTansfrom = GameObject.Find("Canvas2DUI").transform;
                        // Both widgets are found by child position (4 and 6) under Canvas2DUI, so
                        // reordering that hierarchy breaks them.
                        chenControl = CanvasTansfrom.transform.GetChild(4).GetComponent<ChengControl>();
                        daoJS = CanvasTansfrom.transform.GetChild(6).GetComponent<TimeDJS>();
                        // ReSetData uses ScoreText, chenControl and daoJS, so it must run after
                        // they are assigned above.
                        ReSetData();
                    }
                }
            }
        }
    }

    private ShakeObj cameraShake;
    private FireComboController fireComboController;
    private DefBombController defBombController;

    private bool firstBest = true;

    private FruitManager fruitManager;
    [HideInInspector]
    public int CurrentScore = 0;
    private ScoreSprite ScoreText;
    private ScoreSprite appJinText;
    private ScoreSprite bestScoreText;
    private ChangeBackGround changeBackGround;
    private ChengControl chenControl;

    private TimeDJS daoJS;

    #region 刀峰控制
    List<VectorTime> rayList = new List<VectorTime>();
    List<Vector3> huaPosList = new List<Vector3>();
    #endregion

    void Start()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        wuZiList = new List<GameObject>();
        changeBackGround = FindObjectOfType<ChangeBackGround>();
        BaoZha = Resources.Load<GameObject>("Prefabs/Effects/BaoZhaOBJ");
        TSHLG = Resources.Load<GameObject>("Prefabs/Effects/TSHLG");
        // Loads prefabs at Config.WuZiPath with the suffixes 1 to 7. For example, the first is
        // WuZiPath followed by "1".
        for (int i = 0; i < 7; i++)
        {
            string path = Config.WuZiPath + (i + 1);
            wuZiList.Add(Resources.Load<GameObject>(path));
        }
        // Runs after the loads so that DaoFeng matches the saved index before the first stroke.
        ChangeDaoFeng();
    }

    public void ChangeDaoFeng()
    {
        // HuaCut spawns whatever DaoFeng holds, so call this again after DaoFengCurrentIndex
        // changes.
        DaoFeng = DaoFengArray[Config.Settings.DaoFengCurrentIndex];
    }

    //Lost满层
    [HideInInspector]
    public bool IsLostOver
    {
        get
        {
            return isLostOver;
        }
        set
        {
            isLostOver = value;
            // Uses the cached field rather than the lazy FruitManager property, so the round is
            // ended only if that property has already been read at least once.
            if (isLostOver && fruitManager != null)
            {
                fruitManager.OverByType();
            }
        }
    }
    bool isLostOver = false;
    [HideInInspector]
    public bool IsTimeOver = false;
    [HideInInspector]
    public bool IsBombOver = false;
    [HideInInspector]
    public bool IsPaOver = false;

    //冰冻和火焰计时器
    float freeze_FireTime;

    /// <summary>
    /// Collects frame time for the one-second countdown tick. It is reset to zero rather than
    /// reduced by one, so a tick at 1.03 s drops the extra 0.03 s.
    /// </summary>
    float djsTemp = 0;
    //运行时间
    private int gameRunTime;
    private int gameMaxLost;

    /// <summary>
    /// Time since the last trail spawn. The threshold dfJianTime starts at 0.02 s and is re-rolled
    /// between 0.01 and 0.05 s after each spawn.
    /// </summary>
    private float dfTime;

    private float dfJianTime = 0.02f;

    /// <summary>
    /// Set by CutZhaDan when the time-bomb variant is cut. ShakeOver reads it to take away time
    /// instead of ending the round.
    /// </summary>
    private bool SJZhaDan;

    /// <summary>
    /// Explosion point reported through DefBombAction, used by ShakeOver instead of _pos.
    /// </summary>
    private Vector3 bombVector;
    /// <summary>
    /// 增加或者减少时间的位置
    /// </summary>
    private Vector3 addTime_cutTime;

    #region 判断何种情况游戏结束  这里将情况分开只是为了统计数据
    /// <summary>
    /// Filled in by SaveMeCallBack with priority lost, then bomb, then time, then the IsPaOver
    /// case.
    /// </summary>
    [HideInInspector]
    public int OverType = 0;/*0=切到满层, 1=炸弹, 2=时间到, 3=Pac死亡*/
    #endregion
    /// <summary>
    /// 减少时间
    /// </summary>
    private void TimeCut(int offset, bool isJian = true)
    {
        // When isJian is true, offset is subtracted. Otherwise it is added and capped at the
        // scene's MaxTime: with MaxTime 60 and 55 left, +10 gives 60. Any time reaching zero
        // clamps to 0, sets IsTimeOver and ends the round. The timer display is refreshed on every
        // call.
        if (isJian)
        {
            gameRunTime -= offset;
        }
        else
        {
            gameRunTime += offset;
            if (gameRunTime > Config.SenceDataDic[CurrentScreenName].MaxTime)
            {
                gameRunTime = Config.SenceDataDic[CurrentScreenName].MaxTime;
            }
            // Each added time consumes one stored AllSuperTimes, clamped so that the count never
            // goes below zero.
            Config.Settings.AllSuperTimes--;
            if (Config.Settings.AllSuperTimes <= 0)
            {
                Config.Settings.AllSuperTimes = 0;
            }
        }
        if (gameRunTime <= 0)
        {
            gameRunTime = 0;
            IsTimeOver = true;
            if (currentScreenName == SenceName.ZenScreen)
            {
                LostWeightController.ShowTimeUp(addTime_cutTime, _effectCanvas.GetChild(0).transform);
            }
            FruitManager.OverByType();
        }
        daoJS.SetSecond(gameRunTime);
    }

    void Update()
    {
        CurrentScreenName = GlobalContext.Current.CurrentSenceName;

        // Back navigation runs before the pause check, and it is blocked while the store overlay
        // is open.
        if (Input.GetKeyDown(KeyCode.Escape) && !GlobalContext.StoreActive)
        {
            if (currentScreenName == SenceName.PropsBuyScreen)
                Application.LoadLevel(GlobalContext.Current.LastSence.ToString());
            else if (currentScreenName == SenceName.KnifeBuyScreen)
                Application.LoadLevel(SenceName.StoreScreen.ToString());
            else if (currentScreenName == SenceName.StoreScreen)
                Application.LoadLevel(SenceName.MenuSreen.ToString());
        }

        if (_isPause)
        {
            return;
        }

        #region 倒计时
        // Counts down only in timed scenes and not during Freeze, so Freeze holds the clock.
        if (gameRunTime > 0 && Config.CountTimeScreenList.Contains(CurrentScreenName) && playManagerState != PlayManagerState.Freeze)
        {
            djsTemp += Time.deltaTime;
            if (djsTemp >= 1f)
            {
                djsTemp = 0;
                TimeCut(1);
            }
        }
        #endregion

        if ((Application.platform == RuntimePlatform.WP8Player || Application.platform == RuntimePlatform.Android))
        {
            // Exactly one touch counts as swiping. Zero touches, or two or more, end the stroke
            // and evaluate it.
            if (Input.touchCount == 1)
            {
                // The z of this conversion is not used, because HuaCut replaces it with rayInitZ.
                _pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0));
                HuaCut();
            }
            else
            {
                CountDoubleHits();
            }
        }
        else
        {
            if (Input.GetMouseButton(0))
            {
                _pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
                HuaCut();
            }
            else
            {
                CountDoubleHits();
            }
        }
        // One shared timer: Freeze ends after 10 s and Fire after 8 s of unpaused time, each
        // returning to Normal through ChangeBackGround.
        switch (playManagerState)
        {
            case PlayManagerState.Normal:
                break;
            case PlayManagerState.Freeze:
                freeze_FireTime += Time.deltaTime;
                if (freeze_FireTime > 10f)
                {
                    freeze_FireTime = 0;
                    ChangeBackGround(PlayManagerState.Normal);
                }
                break;
            case PlayManagerState.Fire:
                freeze_FireTime += Time.deltaTime;
                if (freeze_FireTime > 8f)
                {
                    freeze_FireTime = 0;
                    ChangeBackGround(PlayManagerState.Normal);
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 双击成功处理方法
    /// </summary>
    private void CountDoubleHits()
    {
        // rayList holds one entry for each fruit cut during the current stroke. At least three
        // cuts, 0.2 s or less apart from first to last, outside Fire mode, show a combo. For
        // example, five cuts in 0.15 s show combo 5.
        if (rayList.Count >= 3)
        {
            VectorTime from = rayList[0];
            VectorTime end = rayList[rayList.Count - 1];
            Vector3 from2 = from.Pos;
            Vector3 end2 = end.Pos;
            // Removes the vertical component of both points before they are compared.
            from2 = from2 - Vector3.Project(from2, Vector3.up);
            end2 = end2 - Vector3.Project(end2, Vector3.up);
            float angle = Vector3.Angle(from2, from2);
            TimeSpan ts = end.Time - from.Time;
            if (angle < 0.02f && ts.TotalSeconds < 0.2f && _effectCanvas != null && playManagerState != PlayManagerState.Fire)
            {
                // Caps the shown count at 9. Because isNormal is true, none of the special flags
                // in CreateComboEffect are set, even for 9.
                CreateComboEffect(rayList.Count > 9 ? 9 : rayList.Count, true);
                AudioManager.Current.PlaySound(8);
            }
        }
        // Cleared whether or not a combo was shown, so each stroke is scored once.
        rayList.Clear();
    }
    /// <summary>
    /// 生成连击特效
    /// </summary>
    private void CreateComboEffect(int flag, bool isNormal = false)
    {
        // With isNormal false, flags 7 to 10 select the freeze, fire, special and new-record
        // variants. Otherwise flag is just the combo count. The prefab is loaded from Resources on
        // every call.
        CombosController combosController = Instantiate(Resources.Load<CombosController>("Prefabs/Effects/CombosEffect"));
        combosController.transform.SetParent(_effectCanvas.GetChild(0).transform);
        if (!isNormal)
        {
            if (flag == 7)
            {
                combosController.isFreeze = true;
            }
            else if (flag == 8)
            {
                combosController.isFire = true;
            }
            else if (flag == 9)
            {
                combosController.isSpecial = true;
            }
            else if (flag == 10)
            {
                combosController.isNewRecord = true;
            }
        }
        combosController.SetCombos(flag);
        RectTransform rectTransform = combosController.GetComponent<RectTransform>();
        // Parented under the effect canvas's first child and centred there.
        rectTransform.anchoredPosition = Vector3.zero;
    }

    public void OnLost(int value, Vector3 lostPos)
    {
        // Ignored once the round is lost, or before chenControl is bound. A zero value is still
        // passed on, but without a message or sound.
        if (chenControl != null && !isLostOver)
        {
            chenControl.LostWeight(value);
            if (value > 0)
            {
                LostWeightController.ShowLostWeightMsg(value, lostPos, _effectCanvas.GetChild(0).transform);
                AudioManager.Current.PlaySound(7);
            }
        }
    }

    //增加分数  为了火焰模式多加了一个倍数
    private void AddScore(int add)
    {
        // In Fire mode each cut adds one hit to the fire counter, whatever add is.
        // ChangeBackGround moves that total into the score when Fire ends.
        if (Config.PlayScreenNameList.Contains(currentScreenName) && ScoreText != null)
        {
            if (playManagerState == PlayManagerState.Fire)
            {
                fireComboController.SetHitsNumber(1, _effectCanvas);
            }
            else {
                if (ScoreText != null)
                {
                    ScoreText.SetNumber(add, 28);
                    IfBest();
                }
            }
        }
    }
    /// <summary>
    /// 最佳分数
    /// </summary>
    void IfBest()
    {
        // Saves the settings on every new best. firstBest limits the new-record effect to once per
        // round, and it is skipped while PlayGameTimes is 0, which SaveMeCallBack increments, so a
        // first-ever game records its best silently.
        BeSaveSenceData saveData = Config.Settings.SenceDataDic[currentScreenName];
        if (ScoreText.CurrentNumber > saveData.BestScore)
        {
            saveData.BestScore = ScoreText.CurrentNumber;
            bestScoreText.SetOneNumber(ScoreText.CurrentNumber, 28);
            GameHelper.Current.SaveSettings();
            if (firstBest && saveData.PlayGameTimes > 0)
            {
                firstBest = false;
                CreateComboEffect(10);
                AudioManager.Current.PlaySound(17);
            }
        }
    }

    /// <summary>
    /// 增加游戏中要吃的金币数
    /// </summary>
    void AddGameGoldenApp()
    {
        // Keeps appJin and the stored AllGoldApp in step, so SaveMeGoOn can redraw the count from
        // the settings.
        if (Config.PlayScreenNameList.Contains(currentScreenName) && appJinText != null)
        {
            appJin++;
            if (appJinText != null)
            {
                appJinText.SetOneNumber(appJin, 28);
            }
            Config.Settings.AllGoldApp = appJin;
            LostWeightController.ShowNormalMsg("+1 Golden Apples", _pos, _effectCanvas.GetChild(0).transform);
        }

    }
    /// <summary>
    /// 增加金币数
    /// </summary>
    void AddGameCoins()
    {
        if (Config.PlayScreenNameList.Contains(currentScreenName))
        {
            // Each coin cut in a play scene adds 10 to the stored total.
            Config.Settings.AllCoins += 10;
            LostWeightController.ShowNormalMsg("+10 Coins", _pos, _effectCanvas.GetChild(0).transform);
        }
    }

    void TSHLGCut(Vector3 cutPos)
    {
        // Clears every visible, not-yet-cut fruit inside the x band, adding one point for each.
        // Destroy is deferred to the end of the frame, and the null check skips entries already
        // destroyed.
        for (int i = 0; i < GlobalContext.Current.FruitBeCreateList.Count; i++)
        {
            if (GlobalContext.Current.FruitBeCreateList[i] != null)
            {
                FruitControl fc = GlobalContext.Current.FruitBeCreateList[i].GetComponent<FruitControl>();
                if (fc != null)
                {
                    Vector3 point = fc.transform.position;
                    if (cutPos.x + TSHLGBaoZhaRadius > point.x && cutPos.x - TSHLGBaoZhaRadius < point.x && fc.IsInScreen && fc.FirstBeCut)
                    {
                        GameObject cut = wuZiList[RandomHelper.GetInt(0, wuZiList.Count)];
                        fc.BeCut(cut, Vector3.zero, null);
                        AddScore(1);
                        Destroy(fc.gameObject);
                    }
                }
            }
        }
    }

    void HuaCut()
    {
        Vector3 point = new Vector3(_pos.x, _pos.y, rayInitZ);
        // Moving this object to the touch point makes trail prefabs spawn where the finger is.
        transform.position = point;

        Ray ray = new Ray(point, Vector3.forward);
        RaycastHit hitResult;
        Vector3 end = new Vector3(point.x, point.y, point.z + rayLen);
        // Starts true. Menu branches may set it false for a locked mode, which blocks both the cut
        // and the trail spawn for this frame.
        bool isCut = true;

        // Every pressed frame is sampled here, giving the swipe direction used for cut effects and
        // bomb pushes.
        huaPosList.Add(_pos);

        if (!GlobalContext.StoreActive && Physics.Raycast(ray, out hitResult, rayLen))
        {
            // Wall-clock time of this cut, used by CountDoubleHits for its 0.2 s window.
            VectorTime cutPoint = new VectorTime()
            {
                Pos = point,
                Time = DateTime.Now
            };
            GameObject go = hitResult.collider.gameObject;
            modeName = GameHelper.Current.GetModeName(go);
            FruitControl fruitControl = go.GetComponent<FruitControl>();
            // Only objects not yet cut react, so holding over a fruit cuts it once.
            if (fruitControl.FirstBeCut)
            {
                // On this menu scene the cut fruit's mode picks the next scene, gated by the
                // matching unlock flag.
                if (currentScreenName.Equals(Config.AllScreenNameList[1]))
                {
                    if (modeName.Equals(Config.SHUIMITAO.Name))
                    {
                        WaitGoScreenName = Config.AllScreenNameList[4];
                        isCut = true;
                    }
                    else if (modeName.Equals(Config.TIMERRUSH.Name))
                    {
                        WaitGoScreenName = Config.AllScreenNameList[5];
                        isCut = Config.Settings.UnLockTimeRush;
                    }
                    else if (modeName.Equals(Config.FEIBIAO_XZ.Name))
                    {
                        WaitGoScreenName = Config.AllScreenNameList[6];
                        isCut = Config.Settings.UnLockDarts;
                    }
                    else if (modeName.Equals(Config.BOLUO.Name))
                    {
                        WaitGoScreenName = Config.AllScreenNameList[7];
                        isCut = Config.Settings.UnLockZen;
                    }
                    else if (modeName.Equals(Config.YANGTAO.Name))
                    {
                        WaitGoScreenName = Config.AllScreenNameList[8];
                        isCut = Config.Settings.UnlockAction;
                    }
                    if (isCut)
                    {
                        // The IsOnlyCut latch lets only the first qualifying cut start
                        // LoadLevelWait until something resets it.
                        if (IsOnlyCut)
                        {
                            IsOnlyCut = false;
                            StartCoroutine("LoadLevelWait");
                        }
                    }
                    else
                    {
                        // For a locked mode, HaiCha's result for the target is handed to the
                        // unlock message instead of navigating.
                        int haicha = GameHelper.Current.HaiCha(WaitGoScreenName);
                        FindObjectOfType<UnlockMessage>().ShowUnlockMessage(WaitGoScreenName, haicha);
                    }
                }
                else if (currentScreenName.Equals(Config.AllScreenNameList[2]))
                {
                    // Stored so that Escape on the props screen returns here.
                    GlobalContext.Current.LastSence = currentScreenName;
                    if (modeName.Equals(Config.DaoJuGouMai.Name))
                    {
                        WaitGoScreenName = Config.AllScreenNameList[9];
                    }
                    else if (modeName.Equals(Config.SHANZHU.Name))
                    {
                        WaitGoScreenName = Config.AllScreenNameList[10];
                    }
                    else if (modeName.Equals(Config.APP_JIN.Name))
                    {
                        // None tells LoadLevelWait to open the store overlay instead of loading a
                        // scene.
                        WaitGoScreenName = SenceName.None;
                    }
                    if (IsOnlyCut)
                    {
                        IsOnlyCut = false;
                        StartCoroutine("LoadLevelWait");
                    }
                }
                else if (currentScreenName.Equals(Config.AllScreenNameList[9]))
                {
                    if (modeName.Equals(Config.SHUIMITAO.Name))
                    {
                        // On the buy screens the fruit is cut only if OnToBuyProps returns true.
                        isCut = FindObjectOfType<PropsClickEvent>().OnToBuyProps();
                    }
                }
                else if (currentScreenName.Equals(Config.AllScreenNameList[10]))
                {
                    if (modeName.Equals(Config.SHUIMITAO.Name))
                    {
                        isCut = FindObjectOfType<PropsClickEvent>().OnToBuyProps();
                    }
                } else if (currentScreenName.Equals(Config.AllScreenNameList[11])) {
                    if (modeName.Equals(Config.DaoJuGouMai.Name))
                    {
                        WaitGoScreenName = Config.AllScreenNameList[9];
                    }
                    else if (modeName.Equals(Config.SHANZHU.Name))
                    {
                        WaitGoScreenName = Config.AllScreenNameList[10];
                    }
                    else if (modeName.Equals(Config.YANGTAO.Name))
                    {//回来了
                        // Restarts the mode that was last played.
                        WaitGoScreenName = LastPlaySence;
                        print("跳转--重新开始");
                    }
                    if (IsOnlyCut) {
                        IsOnlyCut = false;
                        StartCoroutine("LoadLevelWait");
                    }
                }
                Vector3 tsDirVtc = Vector3.zero;
                // The scene-navigation checks above run for any hit object. The actual cut needs
                // isCut and the fruit tag.
                if (isCut && go.tag.Equals(Config.FruitFlag))
                {
                    GameObject cut = wuZiList[RandomHelper.GetInt(0, wuZiList.Count)];
                    // Score for this cut: 1 normally, 6 for the TSHUOLONGGUO fruit.
                    int by = 1;
                    fruitControl.FirstBeCut = false;
                    rayList.Add(cutPoint);
                    fruitControl.FirstBeCut = false;
                    if (huaPosList.Count > 2)
                    {
                        // Direction of the last two samples. For example, previous (4,-3) and last
                        // (10,5) give (6,8), normalised to (0.6,0.8). Clearing the list makes the
                        // next cut use fresh samples.
                        tsDirVtc = huaPosList[huaPosList.Count - 1] - huaPosList[huaPosList.Count - 2];
                        tsDirVtc.z = 0;
                        tsDirVtc.Normalize();
                        huaPosList.Clear();
                    }

                    fruitControl.BeCut(cut, tsDirVtc, DaoGuang);

                    if (fruitControl.ModeName.Equals(Config.XIGUA.Name))
                    {
                        AudioManager.Current.PlaySound(24);
                    }
                    else if (fruitControl.ModeName.Equals(Config.QIEZI.Name) || fruitControl.ModeName.Equals(Config.BANANA.Name))
                    {
                        AudioManager.Current.PlaySound(2);
                    }
                    else if (fruitControl.ModeName.Equals(Config.APP_JIN.Name) || fruitControl.ModeName.Equals(Config.JIN_BI.Name))
                    {
                        AudioManager.Current.PlaySound(20);
                    }
                    else if (fruitControl.ModeName.Equals(Config.HY_XIHONGSHI.Name))
                    {
                        AudioManager.Current.PlaySound(11);
                    }
                    else
                    {
                        AudioManager.Current.PlaySound(1);
                    }

                    if (fruitControl.ModeName.Equals(Config.ZHADAN.Name))
                    {
                        // A defusable bomb is pushed along the swipe and reports its explosion
                        // point through DefBombAction. It is not destroyed here.
                        if (fruitControl.Is_DefBomb)
                        {
                            if (!tsDirVtc.Equals(Vector3.zero))
                            {
                                tsDirVtc.Normalize();
                                fruitControl.gameObject.rigidbody.AddForce(tsDirVtc * GiveDef_Bomb);
                            }
                            fruitControl.DefBombAction = DefBombBaoZhaPos;
                        }
                        CutZhaDan(Config.ZHADAN.Name, fruitControl.Is_DefBomb);
                    }
                    else if (fruitControl.ModeName.Equals(Config.SJZHADAN.Name))
                    {
                        CutZhaDan(Config.SJZHADAN.Name);
                        // Saved so that the "-10" message appears where this bomb was cut, once
                        // the shake ends.
                        addTime_cutTime = _pos;
                    }
                    else if (fruitControl.IsBDCLZ)
                    {
                        // The state changes after a one-second delay, letting the combo effect
                        // show first. No change is started if already in that state.
                        if (PlayManagerState != PlayManagerState.Freeze)
                        {
                            CreateComboEffect(7);
                            StartCoroutine("YanChiChangeState", PlayManagerState.Freeze);
                        }
                    }
                    else if (fruitControl.ModeName.Equals(Config.HY_XIHONGSHI.Name))
                    {
                        if (PlayManagerState != PlayManagerState.Fire)
                        {
                            CreateComboEffect(8);
                            StartCoroutine("YanChiChangeState", PlayManagerState.Fire);
                        }
                    }
                    else if (fruitControl.ModeName.Equals(Config.APP_JIN.Name) && Config.PlayScreenNameList.Contains(currentScreenName))
                    {
                        AddGameGoldenApp();
                    }
                    else if (fruitControl.ModeName.Equals(Config.JIN_BI.Name))
                    {
                        AddGameCoins();
                    }
                    else if (fruitControl.ModeName.Equals(Config.JIASHI.Name))
                    {//增加时间
                        LostWeightController.ShowCutTimeMsg("+10", _pos, _effectCanvas.GetChild(0).transform);
                        TimeCut(10, false);
                    }
                    else if (fruitControl.ModeName.Equals(Config.TSHUOLONGGUO.Name))
                    {
                        by = 6;
                        CutTSHLGEffect();
                        LostWeightController.ShowNormalMsg("+6", _pos, _effectCanvas.GetChild(0).transform);
                    }
                    // Bombs, coins, golden apples and time pickups give no score.
                    if (!fruitControl.ModeName.Equals(Config.SJZHADAN.Name) && !fruitControl.ModeName.Equals(Config.ZHADAN.Name) && !fruitControl.ModeName.Equals(Config.JIN_BI.Name) && !fruitControl.ModeName.Equals(Config.APP_JIN.Name) && !fruitControl.ModeName.Equals(Config.JIASHI.Name))
                    {
                        AddScore(by);
                    }
                    // Everything except defusable bombs is removed at once. Those stay alive until
                    // they explode.
                    if (!fruitControl.Is_DefBomb)
                    {
                        DestroyImmediate(go);
                    }
                }
            }
        }
        dfTime += Time.deltaTime;
        // A trail piece spawns at the random interval while cutting is allowed and the scene shows
        // a knife. dfTime keeps growing while nothing spawns.
        if (dfTime > dfJianTime && isCut && DaoFeng != null && !Config.NoneKnifeScreenList.Contains(currentScreenName))
        {
            dfTime = 0;
            dfJianTime = RandomHelper.GetFloat(0.01f, 0.05f);
            Instantiate(DaoFeng, transform.position, new Quaternion());
        }
    }

    private IEnumerator YanChiChangeState(PlayManagerState state)
    {
        // The one-second delay matches the combo effect started just before.
        yield return new WaitForSeconds(1f);
        ChangeBackGround(state);
    }
    void CutZhaDan(string strName, bool isDef = false)
    {
        // Clearing rayList keeps a stroke that hit a bomb from counting as a combo. For defusable
        // bombs no shake starts here: DefBombBaoZhaPos starts it when the bomb explodes.
        SJZhaDan = false;
        rayList.Clear();
        if (!isDef)
        {
            if (strName.Equals(Config.ZHADAN.Name))
            {
                IsBombOver = true;
                cameraShake.Shake(false);
            }
            else
            {
                SJZhaDan = true;
                cameraShake.Shake(false);
            }
        }
    }

    void DefBombBaoZhaPos(Vector3 vtc)
    {
        // Stores the explosion point for ShakeOver, then uses up one stored defusable bomb,
        // clamped at zero, and updates its counter.
        bombVector = vtc;
        cameraShake.Shake(true);
        Config.Settings.AllDefBombs--;
        if (Config.Settings.AllDefBombs <= 0)
        {
            Config.Settings.AllDefBombs = 0;
        }
        if (Config.Settings.AllDefBombs >= 0 && defBombController != null)
        {
            defBombController.SetLeftNumber(Config.Settings.AllDefBombs, _effectCanvas);
        }
    }

    void CutTSHLGEffect()
    {
        // Spawns the effect, clears the band around the cut, then uses up one stored super fruit,
        // clamped at zero.
        Instantiate(TSHLG, _pos, new Quaternion());
        TSHLGCut(_pos);
        Config.Settings.AllSuperFruits--;
        if (Config.Settings.AllSuperFruits <= 0)
        {
            Config.Settings.AllSuperFruits = 0;
        }
    }
    /// <summary>
    /// 震动结束回调
    /// </summary>
    void ShakeOver(bool isDefBomb)
    {
        // Three outcomes: a defusable bomb only explodes at bombVector, a time bomb takes 10
        // seconds, and a regular bomb ends the round. SJZhaDan stays set until the next CutZhaDan.
        AudioManager.Current.PlaySound(3);
        Instantiate(BaoZha, isDefBomb ? bombVector : _pos, new Quaternion());
        if (!isDefBomb && !SJZhaDan)
        {
            IsBombOver = true;
            FruitManager.OverByType();
        }
        else
        {
            if (SJZhaDan)
            {//减少时间特效
                LostWeightController.ShowCutTimeMsg("-10", addTime_cutTime, _effectCanvas.GetChild(0).transform);
                TimeCut(10, true);
            }
        }
    }
    #region 跳转

    /// <summary>
    /// Target read by LoadLevelWait. None means open the store overlay.
    /// </summary>
    private SenceName WaitGoScreenName = Config.AllScreenNameList[0];
    string modeName = string.Empty;

    /// <summary>
    /// True means a scene change may start. It is cleared when LoadLevelWait is started. It is set
    /// again when loading a scene outside the play list or opening the store, and in ReSetData once
    /// a play scene is bound.
    /// </summary>
    [HideInInspector]
    public bool IsOnlyCut = true;

    private IEnumerator LoadLevelWait()
    {
        // The half-second delay lets the cut play out before the scene changes.
        yield return new WaitForSeconds(0.5f);
        SenceName toTo = WaitGoScreenName;
        print("等一会到----" + toTo + "  切到了" + modeName);
        if (toTo != SenceName.None)
        {
            // Play scenes are not loaded directly: GoSence is set and the scene at
            // AllScreenNameList[3] is loaded.
            if (Config.PlayScreenNameList.Contains(toTo))
            {
                GlobalContext.Current.GoSence = toTo;
                Application.LoadLevel(Config.AllScreenNameList[3].ToString());
            }
            else
            {
                IsOnlyCut = true;
                Application.LoadLevel(toTo.ToString());
            }
        }
        else
        {
            IsOnlyCut = true;
            // StoreActive stops raycasts in HuaCut and Escape handling while the shop is open.
            GlobalContext.StoreActive = true;
            GlobalContext.NeedHuanYuan = true;
            if (storeController == null)
            {
                GameObject go = Instantiate(Resources.Load<GameObject>("Prefabs/Comm/ShopCanvas"), Vector3.zero, Quaternion.identity) as GameObject;
                storeController = go.GetComponent<StoreController>();
                go.name = "ShopCanvas";
            }
            storeController.OnShow(false);
        }
    }

    #endregion

    [HideInInspector]
    public FruitManager FruitManager
    {
        get
        {
            if (fruitManager == null)
            {
                // Looked up once and cached. It stays null only if no FruitManager exists.
                fruitManager = FindObjectOfType<FruitManager>();
            }
            return fruitManager;
        }
    }

    public void ReSetData()
    {
        // Clears the end flags and timers before ChangeGameState and ChangeBackGround run. It
        // needs ScoreText and daoJS, and chenControl in weight scenes, so calling it before a play
        // scene is bound throws NullReferenceException.
        AddCoins = false;
        IsOnlyCut = firstBest = true;
        Config.Settings.SaveMeTimes = 0;
        OverType = 0;
        IsBombOver = IsPaOver = isLostOver = IsTimeOver = false;
        freeze_FireTime = djsTemp = 0;
        ScoreText.ReSet();
        if (Config.CountWeightScreenList.Contains(CurrentScreenName))
        {
            chenControl.ReSetChen();
        }
        if (Config.PlayScreenNameList.Contains(CurrentScreenName))
        {
            gameRunTime = Config.SenceDataDic[CurrentScreenName].MaxTime;
            gameMaxLost = Config.SenceDataDic[CurrentScreenName].MaxLost;
            daoJS.SetSecond(gameRunTime);
        }
        ChangeGameState(GameState.Play);
        ChangeBackGround(PlayManagerState.Normal);
        ScoreText.ReSet();
        FruitManager.ReSetData();
        // Destroys every spawned fruit, then empties the list so that no destroyed references
        // remain in it.
        foreach (GameObject obj in GlobalContext.Current.FruitBeCreateList)
        {
            DestroyImmediate(obj);
        }
        GlobalContext.Current.FruitBeCreateList.Clear();
    }

    public void ChangeGameState(GameState state)
    {
        gameCurrentState = state;
        // Entering WaitSaveMe shows the save dialog unless it is already showing. Fruit references
        // are dropped from the list, but the objects are not destroyed.
        if (!SaveController.IsActive && state == GameState.WaitSaveMe)
        {
            GlobalContext.Current.FruitBeCreateList.Clear();
            SaveController.ShowSave(SaveMeCallBack, _effectCanvas);
        }
    }

    void SaveMeGoOn()
    {
        appJinText.SetOneNumber(Config.Settings.AllGoldApp, 28);
        if (Config.CountWeightScreenList.Contains(CurrentScreenName))
        {
            chenControl.ReSetChen();
        }
        if (Config.PlayScreenNameList.Contains(CurrentScreenName))
        {
            // Resuming gives half the scene's MaxTime by integer division: 60 gives 30, and 61
            // also gives 30. The score is kept.
            gameRunTime = Config.SenceDataDic[CurrentScreenName].MaxTime / 2;
            gameMaxLost = Config.SenceDataDic[CurrentScreenName].MaxLost;
            daoJS.SetSecond(gameRunTime);
        }
        OverType = 0;
        IsBombOver = IsPaOver = isLostOver = IsTimeOver = false;
        ChangeGameState(GameState.Play);
        ChangeBackGround(PlayManagerState.Normal);
        GlobalContext.Current.FruitBeCreateList.Clear();
    }

    public void SaveMeCallBack(bool isSuccess)
    {
        // PlayGameTimes counts every callback, success or failure.
        Config.Settings.SenceDataDic[currentScreenName].PlayGameTimes++;
        if (isSuccess)
        {
            SaveMeGoOn();
        }
        else {
            CurrentScore = ScoreText.CurrentNumber;
            if (isLostOver)
            {
                OverType = 0;
            }
            else if (IsBombOver)
            {
                OverType = 1;
            }
            else if (IsTimeOver)
            {
                OverType = 2;
            }
            else if (IsPaOver)
            {
                OverType = 3;
            }
            switch (currentScreenName)
            {
                case SenceName.ClassicScreen://经典
                    // Thresholds are the first entries of the unlock arrays parsed as integers.
                    // Reaching either one counts a qualifying play for that mode.
                    if (ScoreText.CurrentNumber >= int.Parse(Config.UnlockTimeRush[0]) || ScoreText.CurrentNumber >= int.Parse(Config.UnlockAction[0]))
                    {
                        Config.Settings.PlayClassicTimes++;
                    }
                    break;
                case SenceName.TimeRushScreen:
                    if (ScoreText.CurrentNumber >= int.Parse(Config.UnlockDarts[0]) || ScoreText.CurrentNumber >= int.Parse(Config.UnlockZen[0]))
                    {
                        Config.Settings.PlayTimeRushTimes++;
                    }
                    break;
            }
            // A failed save always ends on the result scene.
            Application.LoadLevel(Config.AllScreenNameList[11].ToString());
        }
    }

    public void ChangeBackGround(PlayManagerState state)
    {
        // Leaving Fire with hits banked animates them into the score, which then runs IfBest, and
        // hides the fire counter.
        if (playManagerState == PlayManagerState.Fire && fireComboController.TotalCount > 0)
        {
            playManagerState = state;
            ScoreText.SetRunNumber(fireComboController.TotalCount, 28);
            fireComboController.Hide();
        }
        playManagerState = state;
        if (ChangeManagerStateEvent != null)
        {
            ChangeManagerStateEvent(this, new PlayManagerStateArgs() { ManagerState = state });
        }
        if (FruitManager != null && state == PlayManagerState.Normal)
        {
            // Returning to Normal hides the desk, and the background is switched last.
            FruitManager.ShowDesk(false);
        }
        changeBackGround.Change(state);
    }
}

/// <summary>
/// Position and wall-clock time of one cut. DateTime.Now ignores Time.timeScale and pauses.
/// </summary>
public class VectorTime
{
    public Vector3 Pos;
    public DateTime Time;
}

/// <summary>
/// Payload of ChangeManagerStateEvent, carrying the newly set state.
/// </summary>
public class PlayManagerStateArgs : EventArgs
{
    public PlayManagerState ManagerState;
}
