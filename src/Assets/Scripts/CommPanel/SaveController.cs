/*
 * Runs a timed save-me offer paid in golden apples. ShowSave creates the shared panel from a
 * prefab once, increments SaveMeTimes, sets the price to 2^(SaveMeTimes−1), stores the caller's
 * callback and scales the panel in. When the tween ends, EffectOk starts the countdown. Paying
 * calls back with true; Escape or an empty bar calls back with false. A shortfall opens the
 * not-enough dialog and maybe the store, with goBuyGoldApp pausing the countdown, and
 * StoreCallBack retries the payment when the store closes.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using Assets.Scripts.Helpers;

public class SaveController : MonoBehaviour {
    /// <summary>
    /// Component on the shared panel. The static methods write its fields.
    /// </summary>
    private static SaveController _controller = null;
    /// <summary>
    /// 公共的UI对象
    /// </summary>
    private static GameObject _instance;
    
    public Image timeBar;
    public Text Txt_Total;
    public Text Txt_Need;
    
    
    /// <summary>
    /// Price for the current offer, set by ShowSave.
    /// </summary>
    int needGoldApp;
    bool _canStart;
    private System.Action<bool> _callAction;
    [HideInInspector]
    public static bool IsActive = false;
    /// <summary>
    /// true while the buying flow is open; it freezes the countdown in Update.
    /// </summary>
    private bool goBuyGoldApp = false;
    private StoreController storeController;
    

    void Start()
    {
        timeBar.fillAmount = 1f;
    }

    /// <summary>
    /// 点击响应事件
    /// </summary>
    public void OnSaveMe()
    {
        // Example: 3 apples against a price of 4 gives res −1, so the dialog asks for 1 more.
        int res = Config.Settings.AllGoldApp - needGoldApp;
        if (res >= 0)
        {
            IsActive = false;
            Config.Settings.AllGoldApp -= needGoldApp;
            _callAction(true);
            _instance.transform.parent.gameObject.SetActive(false);
            GameHelper.Current.SaveSettings();
        }
        else
        {
            goBuyGoldApp = true;
            // Hides only the panel and keeps its parent active, so the dialog placed under that
            // parent stays visible.
            _instance.SetActive(false);
            NotEnoughController.ShowNotEnough(System.Math.Abs(res), NeedType.NeedGoldenApp, _instance.transform.parent, GetMoreCallBack);
        }
    }

    /// <summary>
    /// Choice 1 opens the store on the apple page (isCoins false), creating and naming it from a
    /// prefab only once, and hides the overlay. Any other choice shows the panel again and lets the
    /// countdown resume.
    /// </summary>
    void GetMoreCallBack(int flag)
    {
        if (flag == 1)
        {
            if (storeController == null)
            {
                GameObject perf = (GameObject)Instantiate(Resources.Load<GameObject>("Prefabs/Comm/ShopCanvas"), Vector3.zero, Quaternion.identity);
                storeController = perf.GetComponent<StoreController>();
                perf.name = "ShopCanvas";
            }
            storeController.OnShow(false, StoreCallBack);
            _instance.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            goBuyGoldApp = false;
            _instance.SetActive(true);
        }
    }

    /// <summary>
    /// Runs when the store closes, whatever flag it passes, and checks the balance again. If it is
    /// still short, the overlay returns and the countdown continues from its elapsed time, because
    /// waitTime is not reset.
    /// </summary>
    void StoreCallBack(int flag)
    {
        
        int res = Config.Settings.AllGoldApp - needGoldApp;
        if (res >= 0)
        {
            IsActive = false;
            Config.Settings.AllGoldApp -= needGoldApp;
            _callAction(true);
            _instance.transform.parent.gameObject.SetActive(false);
            GameHelper.Current.SaveSettings();
        }
        else
        {
            goBuyGoldApp = false;
            _instance.transform.parent.gameObject.SetActive(true);
            _instance.SetActive(true);
        }
    }

    /// <summary>
    /// 对外提供调用接口
    /// </summary>
    /// <param name="_callBackOk"></param>
    public static void ShowSave(System.Action<bool> _callBackOk, Transform parent)
    {
        // The prefab is instantiated on the first call only; later calls reuse it and only
        // reparent it that first time.
        if (_instance == null)
        {
            GameObject obj = Instantiate(Resources.Load<GameObject>("Prefabs/Effects/SaveObj"));
            _instance = obj.transform.GetChild(0).gameObject;
            _controller = _instance.GetComponent<SaveController>();
            obj.transform.SetParent(parent);
            RectTransform rt = obj.GetComponent<RectTransform>();
             rt.sizeDelta = Vector2.zero;
            rt.anchoredPosition = Vector3.zero;

        }
        _controller.gameObject.SetActive(true);
        _instance.transform.parent.gameObject.SetActive(true);
        IsActive = true;
        // Incremented before the price is computed: the first offer costs 2^0 = 1, the second 2
        // and the third 4.
        Config.Settings.SaveMeTimes++;
        _controller.Txt_Total.text = Config.Settings.AllGoldApp.ToString();
        _controller.needGoldApp = (int)Mathf.Pow(2f, Config.Settings.SaveMeTimes-1);
        _controller.Txt_Need.text = _controller.needGoldApp.ToString();
        _controller._callAction = _callBackOk;
        Init();
    }

    private static void Init()
    {
        _controller.timeBar.fillAmount = 1f;
        // Each offer gets a 5 s countdown. It stays stopped until the scale tween's EffectOk sets
        // _canStart.
        _controller.timeLeft = 5f;
        _controller._canStart = false;
        Hashtable hash = new Hashtable();
        hash.Add("ignoretimescale",true);
        hash.Add("scale", Vector3.one);
        hash.Add("time", 0.3f);
        hash.Add("easetype", iTween.EaseType.easeInOutBounce);
        hash.Add("islocal", true);
        // iTween sends EffectOk as a message to _instance, which carries this component.
        hash.Add("oncomplete", "EffectOk");
        iTween.ScaleTo(_instance, hash);
    }

    void EffectOk()
    {
        waitTime = 0f;
        _canStart = true;
        goBuyGoldApp = false;
    }

    /// <summary>
    /// Hides the overlay without calling the callback.
    /// </summary>
    public static void GoBack()
    {
        if (IsActive && _instance != null)
        {
            IsActive = false;
            _instance.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fires only while active and with a callback set, so a second cancel does nothing.
    /// </summary>
    void CancleSaveMe()
    {
        if (IsActive && _callAction != null)
        {
            IsActive = false;
            _instance.transform.parent.gameObject.SetActive(false);
            _callAction(false);
        }
    }

    private float waitTime;
    private float timeLeft = 3f;

    void Update() {

        // Escape cancels even during the buying flow, because IsActive stays true there.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            CancleSaveMe();
        }

        if (!goBuyGoldApp)
        {
            if (_canStart)
            {
                waitTime += Time.deltaTime;
                // Fill is (5 − elapsed) / 5; for example, 2 s elapsed gives 0.6, and the bar
                // reaches 0 at 5 s, which cancels the offer.
                timeBar.fillAmount = (timeLeft - waitTime) / timeLeft;
                if (timeBar.fillAmount <= 0)
                {
                    CancleSaveMe();
                }
            }
        }
    }
}
