/*
 * Shows one shared popup telling the player that coins, golden apples or tickets are short by a
 * given amount. ShowNotEnough creates the popup from a prefab on first use and keeps it in static
 * fields. Each call resets the popup's position and scale, stores the caller's callback, sets the
 * message and slides the popup in with iTween. OnClose and OnGetMore slide it back out and report
 * 0 or 1 through that callback.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class NotEnoughController : MonoBehaviour
{
    public Text NotEnoughMSG;

    /// <summary>
    /// Static, so every ShowNotEnough call reuses this one popup; the parent is applied only when
    /// the popup is first created.
    /// </summary>
    private static GameObject _instance;
    private static NotEnoughController _controller;
    private NeedType needType;
    /// <summary>
    /// The caller's result handler receives 0 for close and 1 for get more; it is replaced on each
    /// ShowNotEnough call.
    /// </summary>
    private System.Action<int> _callBack;
    private void SetInfo(int need, NeedType needType)
    {
        this.needType = needType;
        switch (needType)
        {
            case NeedType.NeedCoins:
                NotEnoughMSG.text = string.Format("Your coins not enough Need {0} more", need);
                break;
            case NeedType.NeedGoldenApp:
                NotEnoughMSG.text = string.Format("Your golden apple not enough Need {0} more", need);
                break;
            case NeedType.NeedTickets:
                NotEnoughMSG.text = string.Format("Your tickets not enough Need {0} more", need);
                break;
            // For any other NeedType the text from the previous call stays on screen.
            default:
                break;
        }
        // ignoretimescale lets the slide run even while Time.timeScale is 0, such as during a
        // pause.
        iTween.MoveTo(_instance, new Hashtable() { 
                { "ignoretimescale", true } ,
                { "position", new Vector3(0, 0, 0) }, //新位置
		        { "time", 0.8f }, //执行的时间
                { "islocal",true},//是否是本地坐标;
                { "easetype", iTween.EaseType.easeOutBack }//缓动类型
            });
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClose()
    {
        Hide();
        if (_callBack != null)
        {
            this._callBack(0);
        }
    }
    private void Hide()
    {
        // The popup slides 240 units above its start point, so on a 1080-wide screen it moves from
        // y 540 to y 780.
        iTween.MoveTo(_instance, new Hashtable() { 
                { "ignoretimescale", true } ,
                { "position", new Vector3(0, Screen.width / 2 + 240, 0) }, //新位置
		        { "time", 0.8f }, //执行的时间
                { "islocal",true},//是否是本地坐标;
                { "easetype", iTween.EaseType.easeOutBack }//缓动类型
            });
    }

    /// <summary>
    /// Without a callback this does nothing, and the popup stays open.
    /// </summary>
    public void OnGetMore()
    {
        if (_callBack != null)
        {
            Hide();
            this._callBack(1);
        }
    }

    public static void ShowNotEnough(int need, NeedType needType, Transform parent, System.Action<int> callBack)
    {
        if (_instance == null)
        {
            _instance = Instantiate(Resources.Load<GameObject>("Prefabs/Effects/OBJEnough"));
            _controller = _instance.GetComponent<NotEnoughController>();
            if (parent != null)
            {
                _instance.transform.SetParent(parent);
            }
        }
        // The popup starts half a screen width above its parent's centre and then slides down to
        // the origin in SetInfo.
        _instance.GetComponent<RectTransform>().localPosition = new Vector3(0, Screen.width / 2, 0);
        _instance.GetComponent<RectTransform>().localScale = Vector3.one;
        _controller._callBack = callBack;
        _controller.SetInfo(need, needType);
    }
}
