/*
 * Drives the item detail area of a shop list and the buy action for it. When an entry is clicked,
 * ButtonClick stores the item in currentInfo and fills in its description, price and currency
 * icon. It also works out whether a knife or background is owned and equipped, highlights the
 * matching list entry and sets the preview sprite. OnToBuyProps then acts on that stored item: it
 * equips owned items, spends coins or tickets from Config.Settings, adds stock for consumables, or
 * hands money purchases to the resource bar, and shows the not-enough dialog on a shortfall.
 * ButtonClick must run first; until then a buy returns false.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Assets.Scripts.Entity;
using System.Collections;

public class PropsClickEvent : MonoBehaviour
{
    /// <summary>
    /// Currency icons chosen by PropBuyType in ButtonClick: index 0 for coins, 1 for tickets and 2
    /// for money. The selection backgrounds are also assigned from this array.
    /// </summary>
    public Sprite[] IconArray = new Sprite[3];
    /// <summary>
    /// Preview sprites: index 0 when the item is usable (not owned, or owned and equipped), index 1
    /// when it is owned but not the equipped one.
    /// </summary>
    public Sprite[] HuanArray = new Sprite[2];
    /// <summary>
    /// Converts the target's anchored position into a world point where the preview object is
    /// spawned.
    /// </summary>
    public Camera cameraSelf;
    public GameObject targetObj;
    /// <summary>
    /// Item from the latest ButtonClick. OnToBuyProps reads it and returns false while it is still
    /// null.
    /// </summary>
    private PropsInfo currentInfo;
    public Transform parentTrans;
    /// <summary>
    /// Price panel. It is hidden when the clicked knife or background is already owned.
    /// </summary>
    public GameObject JiaGeObj;
    public Text DisplayMsg;
    public Text Price;
    public Image IconImage;

    /// <summary>
    /// Looked up again from the preview's children each time HuanYuanFruit runs. It is null-checked
    /// before use because it is unset until that first run.
    /// </summary>
    private SpriteRenderer HuanImage;
    public GameObject ButtonPanel;
    public GameObject canHide;
    public GameObject SelectedObj;
    /// <summary>
    /// Created lazily on the first HuanYuanFruit call, then only activated or deactivated.
    /// </summary>
    private GameObject huanYuanObj;
    /// <summary>
    /// Rebuilt on every click from the ButtonPanel images tagged ChooseBG. ButtonClick indexes it
    /// with the same i as Config.ScrollList, so both must list the entries in the same order.
    /// </summary>
    private List<Image> ChooseBGList = new List<Image>();
    /// <summary>
    /// LockedTitle images, indexed in step with Config.ScrollList so the lock overlay of a newly
    /// unlocked item can be hidden.
    /// </summary>
    private List<Image> LockBGList = new List<Image>();
    private ResourcesBarController resourceBar;
    /// <summary>
    /// Currency that was short on the last failed purchase. GetMoreCallBack uses it to decide
    /// whether to open the coin bar.
    /// </summary>
    private NeedType needType;

    /// <summary>
    /// Shows the preview at once. It then finds the resource bar by object name, so the scene needs
    /// a GameObject named ResourcesBar carrying a ResourcesBarController.
    /// </summary>
    void Start()
    {
        HuanYuanFruit();
        resourceBar = GameObject.Find("ResourcesBar").GetComponent<ResourcesBarController>();
    }
    void Update()
    {
    }

    //复原
    private void HuanYuanFruit()
    {
        // Only the first call instantiates the prefab; later calls reactivate the same instance.
        if (huanYuanObj == null)
        {
            // The UI anchored position is treated as a screen point and converted through
            // cameraSelf to get the spawn point.
            Vector3 pos = targetObj.GetComponent<RectTransform>().anchoredPosition;
            pos = cameraSelf.ScreenToWorldPoint(pos);
            huanYuanObj = (GameObject)Instantiate(Resources.Load<GameObject>("Prefabs/HuanFruit/ShuiMiTao"), pos, new Quaternion());
        }
        huanYuanObj.SetActive(true);
        HuanImage = huanYuanObj.GetComponentInChildren<SpriteRenderer>();
    }

    /// <summary>
    /// Both lists are cleared before the scan so repeated clicks do not duplicate entries.
    /// GetComponentsInChildren skips inactive images by default, so inactive entries would not get
    /// a slot.
    /// </summary>
    private void ReSetSelectBG()
    {
        ChooseBGList.Clear();
        LockBGList.Clear();
        Image[] itemList = ButtonPanel.GetComponentsInChildren<Image>();
        for (int i = 0; i < itemList.Length; i++)
        {
            if (itemList[i].tag.Equals("ChooseBG"))
            {
                ChooseBGList.Add(itemList[i]);
            }
            else if (itemList[i].tag.Equals("LockedTitle"))
            {
                LockBGList.Add(itemList[i]);
            }
        }
    }

    /// <summary>
    /// isLockClick marks the item as owned and hides its lock overlay. isResourceBar moves
    /// ButtonPanel to a fixed offset for the four consumable types. canUse ends false only for an
    /// owned knife or background that is not the equipped one.
    /// </summary>
    public void ButtonClick(PropsInfo info, bool isLockClick=false, bool isResourceBar=false)
    {
        currentInfo = info;

        AudioManager.Current.PlaySound(AUDIO.UI_UPGRADE_BTN_CLICK);
        ReSetSelectBG();
        if (JiaGeObj != null)
        {
            JiaGeObj.SetActive(true);
        }
        DisplayMsg.text = info.P_Dis;
        Price.text = info.P_Sprice;
        // A buy type outside these three leaves the previous icon in place.
        switch (info.P_BuyType)
        {
            case PropBuyType.Coins:
                IconImage.sprite = IconArray[0];
                break;
            case PropBuyType.Tickets:
                IconImage.sprite = IconArray[1];
                break;
            case PropBuyType.Money:
                IconImage.sprite = IconArray[2];
                break;
        }

        // Example: knife 5 is owned and DaoFengCurrentIndex is 3, so the price is hidden, the
        // preview is shown and it gets HuanArray[1]. If knife 5 is not owned, the price stays and
        // HuanArray[0] is used. If knife 5 is equipped, the selected marker replaces the preview.
        bool canUse = true;
        switch (currentInfo.P_Type)
        {
            case PropsType.BG:
                if (Config.Settings.BGList.Contains(currentInfo.P_ID))
                {
                    JiaGeObj.SetActive(false);
                    if (currentInfo.P_ID == Config.Settings.BackGroundCurrentIndex)
                    {
                        Show_HideSelected(true);
                    }
                    else
                    {
                        Show_HideSelected(false);
                        canUse = false;
                    }
                }
                else
                {
                    Show_HideSelected(false);
                    canUse = true;
                }
                break;
            case PropsType.Knife:
                if (Config.Settings.KnifeList.Contains(currentInfo.P_ID))
                {
                    JiaGeObj.SetActive(false);
                    if (currentInfo.P_ID == Config.Settings.DaoFengCurrentIndex)
                    {
                        Show_HideSelected(true);
                    }
                    else
                    {
                        Show_HideSelected(false);
                        canUse = false;
                    }
                }
                else
                {
                    Show_HideSelected(false);
                    canUse = true;
                }
                break;
        }

        // Every highlight is made transparent first, so after the next loop only the clicked entry
        // is opaque.
        for (int i = 0; i < ChooseBGList.Count; i++)
        {
            ChooseBGList[i].sprite = IconArray[2];
            ChooseBGList[i].color = new Color(ChooseBGList[i].color.r, ChooseBGList[i].color.g, ChooseBGList[i].color.b, 0f);
        }

        // Finds the clicked item's position in ScrollList with Equals and makes the ChooseBG image
        // at that index opaque. If the item is not in ScrollList, all highlights stay hidden.
        for (int i = 0; i < Config.ScrollList.Count; i++)
        {
            if (Config.ScrollList[i].Equals(info))
            {
                ChooseBGList[i].sprite = IconArray[3];
                ChooseBGList[i].color = new Color(ChooseBGList[i].color.r, ChooseBGList[i].color.g, ChooseBGList[i].color.b, 1f);
                break;
            }
        }

        // The id is added only if it is absent, so repeated unlocks do not duplicate it. Every
        // non-background type is treated as a knife here and triggers ChangeDaoFeng.
        if (isLockClick)
        {
            if (info.P_Type == PropsType.BG)
            {
                if (!Config.Settings.BGList.Contains(currentInfo.P_ID))
                {
                    Config.Settings.BGList.Add(currentInfo.P_ID);
                }
            }
            else
            {
                if (!Config.Settings.KnifeList.Contains(currentInfo.P_ID))
                {
                    Config.Settings.KnifeList.Add(currentInfo.P_ID);
                }
                PlayerControl.Current.ChangeDaoFeng();
            }
            for (int i = 0; i < Config.ScrollList.Count; i++)
            {
                if (Config.ScrollList[i].Equals(info))
                {
                    // Scaling to zero hides the overlay but keeps it active. It therefore stays in
                    // GetComponentsInChildren, and the LockBGList indices stay aligned with
                    // ScrollList.
                    LockBGList[i].transform.localScale = Vector3.zero;
                    break;
                }
            }
        }

        // Only the x position is kept. Types other than these four leave the panel where it is.
        if (isResourceBar)
        {
            RectTransform rect = ButtonPanel.GetComponent<RectTransform>();
            float x = rect.anchoredPosition.x;
            if (info.P_Type == PropsType.DefBomb)
            {
                rect.anchoredPosition = new Vector3(x, -850f, 0);
            }
            else if (info.P_Type == PropsType.SuperFruit)
            {
                rect.anchoredPosition = new Vector3(x, -286f, 0);
            }
            else if (info.P_Type == PropsType.SuperDarts)
            {
                rect.anchoredPosition = new Vector3(x, -108f, 0);
            }
            else if (info.P_Type == PropsType.SuperTimes)
            {
                rect.anchoredPosition = new Vector3(x, 296f, 0);
            }
        }

        if (HuanImage != null)
        {
            if (!canUse)
            {
                HuanImage.sprite = HuanArray[1];
            }
            else
            {
                HuanImage.sprite = HuanArray[0];
            }
        }
    }

    /// <summary>
    /// true hides the preview and canHide and shows the selected marker. false brings the preview
    /// back through HuanYuanFruit, shows canHide and hides the marker.
    /// </summary>
    private void Show_HideSelected(bool isShow)
    {
        if (isShow)
        {
            if (huanYuanObj != null && huanYuanObj.activeSelf == true)
            {
                huanYuanObj.SetActive(!isShow);
            }
            canHide.SetActive(!isShow);
            SelectedObj.SetActive(isShow);
        }
        //显示复原
        else
        {
            HuanYuanFruit();
            canHide.SetActive(!isShow);
            SelectedObj.SetActive(isShow);
        }
    }


    /// <summary>
    /// 点击购买 || 锁定了
    /// </summary>
    /// <returns></returns>
    public bool OnToBuyProps() 
    {
        // Returns true when an owned item was equipped, an item was paid for, or a money purchase
        // was passed to the resource bar. Returns false otherwise.
        if (currentInfo == null)
        {
            return false;
        }
        // Defaults to coins, so consumable shortfalls and unknown buy types are reported as coins.
        needType = NeedType.NeedCoins;
        int needCount = 0;
        bool flag = false;
        bool flagCoin = false;
        // An owned knife or background is equipped without any charge.
        if (currentInfo.P_Type == PropsType.Knife || currentInfo.P_Type == PropsType.BG)
        {
            //刀峰和场景
            if (currentInfo.P_Type == PropsType.Knife && Config.Settings.KnifeList.Contains(currentInfo.P_ID))
            {
                Config.Settings.DaoFengCurrentIndex = currentInfo.P_ID;
                flag = true;
            }
            else if (currentInfo.P_Type == PropsType.BG && Config.Settings.BGList.Contains(currentInfo.P_ID))
            {
                Config.Settings.BackGroundCurrentIndex = currentInfo.P_ID;
                flag = true;
            }
            else
            {
                switch (currentInfo.P_BuyType)
                {
                    case PropBuyType.Coins:
                        // P_Sprice is parsed with int.Parse on every use, so a non-numeric price
                        // throws FormatException. Example: AllCoins 120 and price 150 fail the
                        // check, giving needCount 30 with needType coins.
                        if ((Config.Settings.AllCoins - int.Parse(currentInfo.P_Sprice)) >= 0)
                        {
                            Config.Settings.AllCoins -= int.Parse(currentInfo.P_Sprice);
                            flag = true;
                            AudioManager.Current.PlaySound(23);
                            
                        }
                        else
                        {
                            needCount = int.Parse(currentInfo.P_Sprice) - Config.Settings.AllCoins;
                            needType = NeedType.NeedCoins;
                        }
                        break;
                    case PropBuyType.Money:
                        // No balance is checked for money items. flagCoin skips the equip step
                        // below, so the item is not marked owned here.
                        flag = true;
                        flagCoin = true;
                        resourceBar.OnCoins();
                        break;
                    case PropBuyType.Tickets:
                        if ((Config.Settings.AllTickets - int.Parse(currentInfo.P_Sprice)) >= 0)
                        {
                            Config.Settings.AllTickets -= int.Parse(currentInfo.P_Sprice);
                            flag = true;
                            AudioManager.Current.PlaySound(23);
                        }
                        else
                        {
                            needCount = int.Parse(currentInfo.P_Sprice) - Config.Settings.AllTickets;
                            needType = NeedType.NeedTickets;
                        }
                        break;
                }
            }
        }
        else
        {
            // Consumables are always charged in coins, whatever their P_BuyType. P_Count is added
            // to the matching stock.
            if ((Config.Settings.AllCoins - int.Parse(currentInfo.P_Sprice)) >= 0)
            {
                Config.Settings.AllCoins -= int.Parse(currentInfo.P_Sprice);
                switch (currentInfo.P_Type)
                {
                    case PropsType.DefBomb:
                        Config.Settings.AllDefBombs += currentInfo.P_Count;
                        break;
                    case PropsType.SuperFruit:
                        Config.Settings.AllSuperFruits += currentInfo.P_Count;
                        break;
                    case PropsType.SuperDarts:
                        Config.Settings.AllSuperDarts += currentInfo.P_Count;
                        break;
                    case PropsType.SuperTimes:
                        Config.Settings.AllSuperTimes += currentInfo.P_Count;
                        break;
                }
                flag = true;
            }
            else
            {
                needCount = int.Parse(currentInfo.P_Sprice) - Config.Settings.AllCoins;
                needType = NeedType.NeedCoins;
            }
        }

        if (flag)
        {
            // Consumables restore the preview after a delay. Knives and backgrounds are set as
            // current, then re-run through ButtonClick with isLockClick to record ownership,
            // refresh the entry and show the selected state.
            if (!flagCoin)
            {
                if (currentInfo.P_Type != PropsType.Knife && currentInfo.P_Type != PropsType.BG)
                {
                    // Started by name, so the string must match the HuanYuan method exactly.
                    StartCoroutine("HuanYuan");
                }
                else
                {
                    if (currentInfo.P_Type == PropsType.Knife)
                    {
                        Config.Settings.DaoFengCurrentIndex = currentInfo.P_ID;
                    }
                    else
                    {
                        Config.Settings.BackGroundCurrentIndex = currentInfo.P_ID;
                    }
                    ButtonClick(currentInfo, true);
                    Show_HideSelected(true);
                }
            }
        }
        else
        {
            // Passes the shortfall to the dialog, which reports the player's choice through
            // GetMoreCallBack.
            NotEnoughController.ShowNotEnough(needCount, needType, parentTrans, GetMoreCallBack);
        }
        // Refreshes the bar on every path, whether the purchase succeeded or not.
        resourceBar.ReBindData();
        return flag;
    }
    /// <summary>
    /// Only a choice of 1 after a coin shortfall opens the coin bar. A ticket shortfall just closes
    /// the dialog.
    /// </summary>
    void GetMoreCallBack(int flag)
    {
        if (flag == 1 && needType == NeedType.NeedCoins)
        {
            resourceBar.OnCoins();
        }
    }

    /// <summary>
    /// 延时恢复
    /// </summary>
    /// <returns></returns>
    IEnumerator HuanYuan()
    {
        // WaitForSeconds runs on scaled time, so a time scale of 0 holds the restore back.
        yield return new WaitForSeconds(0.8f);
        
        canHide.SetActive(true);
        HuanYuanFruit();
    }
}
