/*
 * Top resource bar that shows the coin, ticket and prop counts from Config.Settings and opens the
 * shop or props screen from its buttons. Update drives three independent jobs: every 1–3 s it
 * shakes a randomly chosen button, it rebinds the counts once when GlobalContext reports a
 * purchase, and it floats a broadcast text upward until it goes out of view. The prop buttons
 * either select a prop directly when already on the props screen or load that screen and leave the
 * chosen prop index in GlobalContext.Current.ResourceBarFlag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Assets.Scripts.Helpers;
using System.Collections.Generic;

public class ResourcesBarController : MonoBehaviour
{
    public Text txt_Coins = null;

    public Text txt_Tickets = null;

    public Text txt_Fruits = null;

    public Text txt_Bombs = null;

    public Text txt_FeiBiao = null;

    public Text txt_Times = null;

    /// <summary>
    /// Pool for the random shake; RandomNext needs at least two entries, since it rerolls until the
    /// index differs from lastIndex.
    /// </summary>
    public Button[] ButtonArray = new Button[6];

    StoreController storeController = null;

    PropsClickEvent propEvent;


    bool isPropsSence;

    public Text effectText;

    /// <summary>
    /// Seconds since the last shake, compared against waitNextTime.
    /// </summary>
    float waitTimeDou;
    /// <summary>
    /// Starts at 0, so the first shaken button is never index 0.
    /// </summary>
    int lastIndex;

    RectTransform rtEffectText;


    bool effectGo;


    /// <summary>
    /// Start positions for the broadcast text, indexed by AddEffect's flag; Start fills six, so the
    /// flag must be 0–5.
    /// </summary>
    List<Vector2> posList = new List<Vector2>();
    float waitNextTime = 1;
    // Use this for initialization
    void Start()
    {
        propEvent = FindObjectOfType<PropsClickEvent>();

        RectTransform obj = this.gameObject.GetComponent<RectTransform>();
        // Stretches the bar to the full screen width at a fixed height of 56.
        obj.sizeDelta = new Vector2(Screen.width, 56);
        ReBindData();

        posList.Add(new Vector2(-240, -80));
        posList.Add(new Vector2(50, -80));
        posList.Add(new Vector2(120, -80));
        posList.Add(new Vector2(260, -80));
        posList.Add(new Vector2(-80, -80));
        posList.Add(new Vector2(340, -80));
        rtEffectText = effectText.GetComponent<RectTransform>();
    }

    public void ReBindData()
    {
        txt_Coins.text = Config.Settings.AllCoins.ToString();
        // Counts above 999 show as "999+", e.g. 1200 tickets display "999+"; coins are never
        // capped.
        txt_Tickets.text = Config.Settings.AllTickets > 999 ? "999+" : Config.Settings.AllTickets.ToString();
        txt_Fruits.text = Config.Settings.AllSuperFruits > 999 ? "999+" : Config.Settings.AllSuperFruits.ToString();
        txt_Bombs.text = Config.Settings.AllDefBombs > 999 ? "999+" : Config.Settings.AllDefBombs.ToString();
        txt_FeiBiao.text = Config.Settings.AllSuperDarts > 999 ? "999+" : Config.Settings.AllSuperDarts.ToString();
        txt_Times.text = Config.Settings.AllSuperTimes > 999 ? "999+" : Config.Settings.AllSuperTimes.ToString();
    }

    void Update()
    {
        waitTimeDou += Time.deltaTime;
        if ( waitTimeDou >= waitNextTime )
        {
            waitTimeDou = 0;

            RandomNext();
        }
        // A value of 0 marks a finished purchase; setting it to -1 afterwards makes the refresh
        // happen once per purchase.
        if ( GlobalContext.Current.BuySuccesedFlag == 0 )
        {
            ReBindData();
            GlobalContext.Current.BuySuccesedFlag = -1;
        }
        if ( effectGo )
        {
            // Rises 80 units per second (8 × 10 × deltaTime), so text starting at y -80 reaches
            // the cut-off of 40 in about 1.5 s.
            rtEffectText.anchoredPosition = new Vector2(rtEffectText.anchoredPosition.x, rtEffectText.anchoredPosition.y + 8 * Time.deltaTime * 10);
            if ( rtEffectText.anchoredPosition.y > 40 )
            {
                effectText.gameObject.SetActive(false);
                effectGo = false;
            }
        }
    }

    private void ShakePos(GameObject obj)
    {
        Hashtable ht = new Hashtable();
        ht.Add("ignoretimescale", true);
        ht.Add("time", 0.5f);
        ht.Add("amount", new Vector3(0, 1.2f, 0));
        ht.Add("islocal", true);
        iTween.ShakePosition(obj, ht);
    }

    private void RandomNext()
    {
        // A new wait of 1–3 s is drawn on every shake, so the intervals vary.
        int index = RandomHelper.GetInt(0, ButtonArray.Length);
        waitNextTime = RandomHelper.GetFloat(1.0f, 3.0f);
        while ( lastIndex == index )
        {
            index = RandomHelper.GetInt(0, ButtonArray.Length);
        }
        GameObject obj = ButtonArray[index].gameObject;
        if ( obj != null )
        {
            ShakePos(obj);
        }
        lastIndex = index;
    }

    public void OnCoins()
    {
        AudioManager.Current.PlaySound(AUDIO.UI_UPGRADE_BTN_CLICK);
        GlobalContext.NeedHuanYuan = false;

        // The shop canvas is instantiated on first use and cached; later clicks reuse the same
        // StoreController.
        if ( storeController == null )
        {
            GameObject go = Instantiate(Resources.Load<GameObject>("Prefabs/Comm/ShopCanvas"), Vector3.zero, Quaternion.identity) as GameObject;
            storeController = go.GetComponent<StoreController>();
            go.name = "ShopCanvas";
        }
        storeController.OnShow(true);
    }

    public void OnTickets()
    {
        AudioManager.Current.PlaySound(AUDIO.UI_UPGRADE_BTN_CLICK);
    }

    /// <summary>
    /// 添加广播信息
    /// </summary>
    /// <param name="flag">0:sth buy one;1:sth give;2:sth add number;</param>
    /// <param name="msg"></param>
    public void AddEffect(int flag, string msg)
    {
        effectGo = true;
        effectText.gameObject.SetActive(true);
        effectText.text = msg;
        rtEffectText.anchoredPosition = posList[flag];
    }

    public void OnFruit()
    {
        AudioManager.Current.PlaySound(AUDIO.UI_UPGRADE_BTN_CLICK);
        // Decided before GoProps_Knife, which only loads the props scene when this is false.
        isPropsSence = PlayerControl.Current.CurrentScreenName == SenceName.PropsBuyScreen;
        GoProps_Knife();
        if ( isPropsSence )
        {
            // Already on the props screen, so the prop at index 4 is selected directly; otherwise
            // the index is left in ResourceBarFlag for the props screen to read.
            propEvent.ButtonClick(Config.PropsList[4], false, true);
        }
        else
        {
            GlobalContext.Current.ResourceBarFlag = 4;
        }
    }



    public void OnBomb()
    {
        AudioManager.Current.PlaySound(AUDIO.UI_UPGRADE_BTN_CLICK);
        isPropsSence = PlayerControl.Current.CurrentScreenName == SenceName.PropsBuyScreen;
        GoProps_Knife();
        if ( isPropsSence )
        {
            propEvent.ButtonClick(Config.PropsList[1], false, true);
        }
        else
        {
            GlobalContext.Current.ResourceBarFlag = 1;
        }
    }

    public void OnFeiBiao()
    {
        AudioManager.Current.PlaySound(AUDIO.UI_UPGRADE_BTN_CLICK);
        isPropsSence = PlayerControl.Current.CurrentScreenName == SenceName.PropsBuyScreen;
        GoProps_Knife();
        if ( isPropsSence )
        {
            propEvent.ButtonClick(Config.PropsList[7], false, true);
        }
        else
        {
            GlobalContext.Current.ResourceBarFlag = 7;
        }
    }

    /// <summary>
    /// Records the current screen in LastSence before loading the props screen, the tenth entry of
    /// Config.AllScreenNameList.
    /// </summary>
    private void GoProps_Knife()
    {
        if ( !isPropsSence )
        {
            GlobalContext.Current.LastSence = PlayerControl.Current.CurrentScreenName;
            Application.LoadLevel(Config.AllScreenNameList[9].ToString());
        }

    }

    public void OnTime()
    {
        AudioManager.Current.PlaySound(AUDIO.UI_UPGRADE_BTN_CLICK);
        isPropsSence = PlayerControl.Current.CurrentScreenName == SenceName.PropsBuyScreen;
        GoProps_Knife();
        if ( isPropsSence )
        {
            // The time prop is the second-to-last entry of PropsList, e.g. index 8 when the list
            // holds 10.
            propEvent.ButtonClick(Config.PropsList[Config.PropsList.Count - 2], false, true);
        }
        else
        {
            GlobalContext.Current.ResourceBarFlag = Config.PropsList.Count - 2;
        }
    }

}
