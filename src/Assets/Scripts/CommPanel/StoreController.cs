/*
 * Shows the shop with either the coins page or the golden-apple page selected, and reports back
 * when it closes. OnShow resets both tab buttons and pages, then marks one. OnClose hides the shop
 * and passes 1 to the stored callback if a buy button was pressed since opening, or 0 otherwise.
 * It then drops the callback and runs HuanYuan, which clears GlobalContext.StoreActive and may
 * spawn the AppJin prefab. OnButtonClick buys through Soomla's StoreInventory, using the clicked
 * button's label as the item id.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using Assets.Scripts.Helpers;
using UnityEngine.EventSystems;
using System;

public class StoreController : MonoBehaviour {
    public Button btnCoins;
    public Button btnAppp;
    public Sprite noneImg;
    public Sprite selectedImg;

    private System.Action<int> _callBack;
    public GameObject CoinsObj;
    public GameObject AppObj;

    /// <summary>
    /// Reset by each OnShow and set by any buy press, whether or not the purchase succeeds.
    /// </summary>
    private bool clickBuy = false;

    public void HuanYuan()
    {
        GlobalContext.StoreActive = false;
        // Spawns only when NeedHuanYuan is set, then clears it, so one request gives one spawn. A
        // FruitModeLayer object must exist.
        if (GlobalContext.NeedHuanYuan)
        {
            Transform trans = GameObject.Find("FruitModeLayer").transform;
            GameObject gameobj=Instantiate(Resources.Load<GameObject>("Prefabs/HuanFruit/AppJin"));
            gameobj.transform.SetParent(trans);
        }
        GlobalContext.NeedHuanYuan = false;
    }
    
    /// <summary>
    /// Stores the callback. The one-argument overload keeps whatever callback is stored, which is
    /// none after a close.
    /// </summary>
    public void OnShow(bool isCoins, System.Action<int> _callBack)
    {
        this._callBack = _callBack;
        OnShow(isCoins);
    }
    public void OnShow(bool isCoins)
    {
        clickBuy = false;
        gameObject.SetActive(true);
        GlobalContext.StoreActive = true;
        btnCoins.GetComponent<Image>().sprite = noneImg;
        btnAppp.GetComponent<Image>().sprite = noneImg;
        CoinsObj.SetActive(false);
        AppObj.SetActive(false);
        if (isCoins)
        {
            CoinsObj.SetActive(true);
            btnCoins.GetComponent<Image>().sprite = selectedImg;
        }
        else
        {
            btnAppp.GetComponent<Image>().sprite = selectedImg;
            AppObj.SetActive(true);
        }
    }

    //关闭
    public void OnClose()
    {
        gameObject.SetActive(false);
        if (_callBack != null)
        {
            _callBack(clickBuy ? 1 : 0);
        }
        // Cleared so each stored callback fires at most once.
        _callBack = null;
        HuanYuan();
    }

    //点击购买的事件
    public void OnButtonClick()
    {
        GameObject current = EventSystem.current.currentSelectedGameObject;
        // Reads the label from child 1 of the selected button and passes that text to BuyItem as
        // the item id.
        Text nameTxt = current.transform.GetChild(1).GetComponent<Text>();
        string strTxt = nameTxt.text;
        clickBuy = true;
        StoreInventory.BuyItem(strTxt);      
    }
  

    
}
