/*
 * Shows a pop-up that explains what a locked mode needs, and pauses the game while the pop-up is
 * up. ShowUnlockMessage fills the text, picks a button layout, and slides the panel to the screen
 * centre. closeMessage resumes the game and slides the panel above the screen. The unlock button
 * buys the mode's store item by goodsID. Update closes the pop-up when BuySuccesedFlag becomes −2,
 * the value UnlockMode writes after a purchase.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Assets.Scripts.Pause;
using Assets.Scripts.Helpers;

public class UnlockMessage : MonoBehaviour
{

    public GameObject objUnlock;
    /// <summary>
    /// Found in Start among objUnlock's children, so ShowUnlockMessage needs Start to have run
    /// first.
    /// </summary>
    private Text unlockMsg;
    public Button btnTry;
    public Button btnUnlock;

    /// <summary>
    /// Store item for the shown mode. It stays empty for modes with no purchase, and
    /// OnUnlockBtnClick then does nothing.
    /// </summary>
    private string goodsID = string.Empty;

    /// <summary>
    /// The unlock button's scene layout position, saved in Start and restored whenever the try
    /// button is shown.
    /// </summary>
    private Vector2 unlockPosition;

    private iTween.EaseType runType = iTween.EaseType.easeOutBack;

    void Start()
    {
        unlockMsg = objUnlock.GetComponentInChildren<Text>();
        unlockPosition = btnUnlock.GetComponent<RectTransform>().anchoredPosition;
    }

    public void ShowUnlockMessage(SenceName senceName, int needTimes)
    {
        // State left over from the previous showing is reset before the branches fill it in.
        PauseController.Pause();
        btnTry.gameObject.SetActive(false);
        goodsID = string.Empty;

        if (senceName == SenceName.DartsScreen)
        {
            btnTry.gameObject.SetActive(true);
            // Only the darts mode shows the try button. Each branch passes the first four entries
            // of that mode's config array plus needTimes as format arguments. Any other mode keeps
            // the previous text.
            unlockMsg.text = string.Format(Config.UnlockSence, Config.UnlockDarts[0], Config.UnlockDarts[1], Config.UnlockDarts[2], Config.UnlockDarts[3], needTimes);
        }
        else if (senceName == SenceName.ActionScreen)
        {
            unlockMsg.text = string.Format(Config.UnlockSence, Config.UnlockAction[0], Config.UnlockAction[1], Config.UnlockAction[2], Config.UnlockAction[3], needTimes);
        }
        else if (senceName == SenceName.TimeRushScreen)
        {
            goodsID = "TimeRush";
            unlockMsg.text = string.Format(Config.UnlockSence, Config.UnlockTimeRush[0], Config.UnlockTimeRush[1], Config.UnlockTimeRush[2], Config.UnlockTimeRush[3], needTimes);
        }
        else if (senceName == SenceName.ZenScreen)
        {
            goodsID = "Zen";
            unlockMsg.text = string.Format(Config.UnlockSence, Config.UnlockZen[0], Config.UnlockZen[1], Config.UnlockZen[2], Config.UnlockZen[3], needTimes);
        }
        Hashtable args = new Hashtable();
        args.Add("ignoretimescale", true);
        // Screen centre in pixels; for example, a 1280×720 screen gives (640, 360).
        args.Add("position", new Vector3(Screen.width, Screen.height, 0) / 2);//运动后的位置
        args.Add("time", 0.8f);//运动的时间
        args.Add("easetype", this.runType);//运动动画形式
        iTween.MoveTo(objUnlock, args);

        // Without the try button, the unlock button moves to the fixed position (7, −71);
        // otherwise it returns to its layout position.
        if (!btnTry.gameObject.activeSelf)
        {
            RectTransform rect = btnUnlock.GetComponent<RectTransform>();
            rect.anchoredPosition = new Vector2(7f, -71f);
        }
        else
        {
            btnUnlock.GetComponent<RectTransform>().anchoredPosition = unlockPosition;
        }
    }

    // Update is called once per frame
    void Update()
    {

        // Setting the flag back to −1 right away makes the pop-up close only once per purchase.
        if (GlobalContext.Current.BuySuccesedFlag == -2)
        {
            closeMessage();
            GlobalContext.Current.BuySuccesedFlag = -1;
        }

    }

    public void OnBackGroundClick()
    {

    }

    /// <summary>
    /// 关闭信息窗口
    /// </summary>
    void closeMessage()
    {
        PauseController.Resume();
        Hashtable args = new Hashtable();
        args.Add("ignoretimescale", true);
        // The panel is parked horizontally centred, 440 pixels above the top edge, ready for the
        // next slide in.
        args.Add("position", new Vector3(Screen.width / 2, Screen.height + 440, 0));//运动后的位置
        args.Add("time", 0.8f);//运动的时间
        args.Add("easetype", this.runType);//运动动画形式
        iTween.MoveTo(objUnlock, args);
    }

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public void OnCloseBtnClick()
    {
        closeMessage();
    }

    /// <summary>
    /// 解锁按钮
    /// </summary>
    public void OnUnlockBtnClick()
    {
        if (!string.IsNullOrEmpty(goodsID))
        {
            Soomla.Store.StoreInventory.BuyItem(goodsID);
        }
    }

    /// <summary>
    /// 试玩一下
    /// </summary>
    public void OnTryBtnClick()
    {

    }


}
