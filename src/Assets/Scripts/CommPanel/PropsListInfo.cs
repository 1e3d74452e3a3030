/*
 * Builds the scrolling list of shop entries when the scene starts. The knife and background shop
 * gets one button per Config.GoodsKnifeList item and then per Config.GoodsBGList item; the props
 * shop gets one per Config.PropsList item, each list ending in one ComingSoon entry. Every item is
 * appended to Config.ScrollList in the same order its button is parented. PropsClickEvent relies
 * on that order to match highlights and lock overlays by index. Clicks forward the item to the
 * PropsClickEvent found on the EventSystem object, and one entry is preselected at the end.
 */
using UnityEngine;
using Assets.Scripts.Entity;
using System;
using Soomla.Store;
using UnityEngine.UI;

public class PropsListInfo : MonoBehaviour {
    /// <summary>
    /// true builds the consumable props list; false builds knives followed by backgrounds.
    /// </summary>
    public bool IsProps;
    /// <summary>
    /// Title sprites are indexed directly by P_ID, so an id outside the array throws
    /// IndexOutOfRangeException.
    /// </summary>
    public Sprite[] KifeTitleImage = new Sprite[22];
    public Sprite[] BGTitleImage = new Sprite[10];
    public Sprite[] PropsTitleImage = new Sprite[12];
    public GameObject ButtonPanel;
    public GameObject CreatePrefabs;
    public GameObject ComingSoon;
    private PropsClickEvent propsEvent;

    //滚动条滚动的时候使用的参数
    private float ItemHeight = 140f;
        
    void Start()
    {
        propsEvent = GameObject.Find("EventSystem").GetComponent<PropsClickEvent>();
        // Cleared first so entries from an earlier build do not shift the indices.
        Config.ScrollList.Clear();

        if (!IsProps)
        {
            for (int index = 0; index < Config.GoodsKnifeList.Count; index++)
            {
                PropsInfo pInfo = Config.GoodsKnifeList[index];
                GameObject itemObj = Instantiate(CreatePrefabs);
                // The prefab's child order is assumed: child 1 is the title image and child 2 is
                // the lock overlay. GetComponentInChildren<Text> takes the first Text it finds.
                itemObj.transform.GetChild(1).GetComponent<Image>().sprite = KifeTitleImage[pInfo.P_ID];
                itemObj.GetComponentInChildren<Text>().text = pInfo.P_Title;
                // Knives the player already owns get their lock overlay scaled to zero.
                if (Config.Settings.KnifeList.Contains(pInfo.P_ID))
                {
                    itemObj.transform.GetChild(2).GetComponent<Image>().transform.localScale = Vector3.zero;
                }

                //设置父物体
                itemObj.transform.SetParent(ButtonPanel.transform);
                // Scale is reset after SetParent because reparenting keeps world scale by default.
                itemObj.transform.localScale = new Vector3(1, 1, 1);

                //找到RectTransfrom,设置本地位置
                RectTransform rtrans = itemObj.GetComponent<RectTransform>();
                rtrans.localPosition = new Vector3(rtrans.localPosition.x, rtrans.localPosition.y+10f, 0);

                //找到Button,并且对名称进行赋值,然后设置监听事件
                Button nb = itemObj.GetComponent<Button>();
                // Names the button with its index within its own list, so knife and background
                // buttons can share names.
                nb.name = index.ToString();
                // pInfo is declared inside the loop, so each lambda captures its own item.
                nb.onClick.AddListener(() => { propsEvent.ButtonClick(pInfo); });
                Config.ScrollList.Add(pInfo);
            }

            for (int i = 0; i < Config.GoodsBGList.Count; i++)
            {
                GameObject itemObj = Instantiate(CreatePrefabs);
                PropsInfo pInfo = Config.GoodsBGList[i];
                itemObj.transform.GetChild(1).GetComponent<Image>().sprite = BGTitleImage[pInfo.P_ID];
                if (Config.Settings.BGList.Contains(pInfo.P_ID))
                {
                    itemObj.transform.GetChild(2).GetComponent<Image>().transform.localScale = Vector3.zero;
                }
                itemObj.GetComponentInChildren<Text>().text = pInfo.P_Title;
                itemObj.transform.SetParent(ButtonPanel.transform);
                itemObj.transform.localScale = new Vector3(1, 1, 1);

                RectTransform rtrans = itemObj.GetComponent<RectTransform>();
                rtrans.localPosition = new Vector3(rtrans.localPosition.x, rtrans.localPosition.y+10f, 0);

                Button nb = itemObj.GetComponent<Button>();
                nb.name = i.ToString();
                nb.onClick.AddListener(() => { propsEvent.ButtonClick(pInfo); });
                Config.ScrollList.Add(pInfo);
            }
            // Parented after all items so it sits at the end. It is not added to ScrollList, which
            // keeps the indices aligned.
            GameObject comingObj = Instantiate(ComingSoon);
            comingObj.transform.SetParent(ButtonPanel.transform);
            comingObj.transform.localScale = new Vector3(1, 1, 1);
            RectTransform comingRect = comingObj.GetComponent<RectTransform>();
            comingRect.localPosition = new Vector3(comingRect.localPosition.x, comingRect.localPosition.y, 0);

            RectTransform rectTran = ButtonPanel.GetComponent<RectTransform>();
            // Height is 140 times the item count; for example, 10 knives plus 5 backgrounds gives
            // 2100. The ComingSoon row is not counted.
            rectTran.sizeDelta = new Vector2(260, ItemHeight * (Config.GoodsKnifeList.Count + Config.GoodsBGList.Count));
            rectTran.localPosition = new Vector3(-20, -2040, 0);
            // Preselects the equipped knife. If no knife matches, nothing is selected.
            for (int i = 0; i < Config.GoodsKnifeList.Count; i++)
            {
                if (Config.GoodsKnifeList[i].P_ID == Config.Settings.DaoFengCurrentIndex)
                {
                    propsEvent.ButtonClick(Config.GoodsKnifeList[i]);
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < Config.PropsList.Count; i++)
            {
                GameObject itemObj = Instantiate(CreatePrefabs);
                PropsInfo pInfo = Config.PropsList[i];
                // Props are never locked, so their overlay is always hidden.
                itemObj.transform.GetChild(2).GetComponent<Image>().transform.localScale = Vector3.zero;
                itemObj.transform.GetChild(1).GetComponent<Image>().sprite = PropsTitleImage[pInfo.P_ID];
                itemObj.GetComponentInChildren<Text>().text = pInfo.P_Title;
                itemObj.transform.SetParent(ButtonPanel.transform);
                itemObj.transform.localScale = new Vector3(1, 1, 1);

                RectTransform rtrans = itemObj.GetComponent<RectTransform>();
                rtrans.localPosition = new Vector3(rtrans.localPosition.x, rtrans.localPosition.y, 0);

                Button nb = itemObj.GetComponent<Button>();
                nb.name = i.ToString();
                nb.onClick.AddListener(() => { propsEvent.ButtonClick(pInfo); });
                Config.ScrollList.Add(pInfo);               
            }
            GameObject comingObj = Instantiate(ComingSoon);
            comingObj.transform.SetParent(ButtonPanel.transform);
            comingObj.transform.localScale = new Vector3(1, 1, 1);
            RectTransform comingRect = comingObj.GetComponent<RectTransform>();
            comingRect.localPosition = new Vector3(comingRect.localPosition.x, comingRect.localPosition.y, 0);

            RectTransform rectTran = ButtonPanel.GetComponent<RectTransform>();
            rectTran.sizeDelta = new Vector2(550, ItemHeight * Config.PropsList.Count);
            // A nonzero ResourceBarFlag is used as an index into PropsList for the preselection.
            // It is then reset to 0 so the next opening falls back to index 1. Both calls pass
            // isResourceBar so the panel moves to that item.
            if (GlobalContext.Current.ResourceBarFlag != 0)
            {
                propsEvent.ButtonClick(Config.PropsList[GlobalContext.Current.ResourceBarFlag], false,true);
                GlobalContext.Current.ResourceBarFlag = 0;
            }
            else
            {
                propsEvent.ButtonClick(Config.PropsList[1],false,true);
            }
        }
    }
}
