/*
 * Floating message popup kept as a single shared instance in static fields. Each static Show
 * method creates the prefab from Resources if no live instance exists, then fills in the text; the
 * chosen setter starts a pop-in to 1.2 scale whose completion calls ToShow, which waits yanChi
 * seconds in YanChi, then ToHide shrinks it to zero and ToDestory destroys it. Because a destroyed
 * UnityEngine.Object compares equal to null, the static field reads as empty afterwards and the
 * next message builds a fresh popup.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using Assets.Scripts.Helpers;

public class LostWeightController : MonoBehaviour
{
    public Text WeightNumber = null;

    public Text KG_LB = null;

    /// <summary>
    /// Hold time in seconds between pop-in and shrink; SetTimeUp raises it to 2, and CreatePrefab
    /// puts it back to 0.8 before each message.
    /// </summary>
    private float yanChi = 0.80f;


    /// <summary>
    /// Shared by all callers, so a message sent while one is still showing rewrites the same popup
    /// instead of adding another.
    /// </summary>
    static GameObject _instance = null;
    static LostWeightController _controller = null;


    private void SetLostInfo(int lostNumber)
    {
        WeightNumber.text = lostNumber.ToString();
        KG_LB.text = Config.Settings.IsKG ? "KG" : "LB";
        // The unit label sits at a fixed offset right of the number.
        KG_LB.GetComponent<RectTransform>().localPosition = new Vector3(35, -14, 0);
        ScaleEffect(Vector3.one * 1.2f, "ToShow");
    }

    private void SetCutTimeInfo( string cutTime )
    {
        WeightNumber.text = cutTime;
        KG_LB.text = "s";
        if ( cutTime.Contains("+") )
        {
            // Channels are given on a 0–255 scale and divided by 255 to reach Color's 0–1 range; a
            // "+" in the text picks this color, anything else red.
            KG_LB.color = WeightNumber.color = new Color(72, 0, 255, 255) / 255;
        }
        else
        {
            KG_LB.color = WeightNumber.color = Color.red;
        }

        // Longer text pushes the "s" further right, e.g. "+10" (3 characters) puts it at x 70 and
        // "-5" at x 60.
        if ( cutTime.Length > 2 )
        {
            KG_LB.GetComponent<RectTransform>().localPosition = new Vector3(70, -14, 0);
        }
        else
        {
            KG_LB.GetComponent<RectTransform>().localPosition = new Vector3(60, -14, 0);
        }
        ScaleEffect(Vector3.one * 1.2f, "ToShow");
    }

    private void SetNormalMsg(string msg)
    {
        WeightNumber.color = new Color(72, 0, 255, 255) / 255;
        WeightNumber.text = msg;
        KG_LB.text = string.Empty;
        ScaleEffect(Vector3.one * 1.2f, "ToShow");
        // The number text is widened to fit a full message rather than a short number.
        WeightNumber.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 100);
    }

    private void SetTimeUp()
    {
        WeightNumber.text = "Time Up";
        KG_LB.text = string.Empty;
        KG_LB.color = WeightNumber.color = Color.red;
        WeightNumber.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 100);
        // Set before the tween so YanChi, which reads it when ToShow starts the coroutine, holds
        // "Time Up" for 2 s.
        yanChi = 2.0f;
        ScaleEffect(Vector3.one * 1.2f, "ToShow");

        // Shakes the shared static instance, which is this popup, by up to 2 units in x and y for
        // 0.5 s.
        ShakePos();
    }

    /// <summary>
    /// Named as the oncomplete target of the pop-in tween; it only begins the hold.
    /// </summary>
    void ToShow()
    {
        StartCoroutine("YanChi");
    }

    private void ShakePos()
    {
        Hashtable ht = new Hashtable();
        ht.Add("ignoretimescale", true);
        ht.Add("time", 0.5f);
        ht.Add("amount", new Vector3(2, 2, 0));
        ht.Add("islocal", true);
        iTween.ShakePosition(_instance, ht);
    }

    void ToHide()
    {
        ScaleEffect(Vector3.zero, "ToDestory");
    }

    void ToDestory()
    {
        Destroy(this.gameObject);
    }

    IEnumerator YanChi()
    {
        // The delay is read once here, so changes to yanChi after the coroutine starts do not
        // affect it.
        yield return new WaitForSeconds(yanChi);

        ToHide();
    }

    #region 消失的特效
    private void ScaleEffect(Vector3 scale, string effectOkMethod)
    {
        Hashtable ht = new Hashtable();
        ht.Add("ignoretimescale", true);
        ht.Add("scale", scale);
        ht.Add("time", 0.1f);
        ht.Add("easetype", iTween.EaseType.easeInOutBounce);
        ht.Add("islocal", true);
        ht.Add("oncomplete", effectOkMethod);
        iTween.ScaleTo(gameObject, ht);
    }
    #endregion


    #region 外部方法
    /// <summary>
    /// 显示减肥下降文字
    /// </summary>
    /// <param name="lostNumber"></param>
    /// <param name="pos"></param>
    public static void ShowLostWeightMsg(int lostNumber, Vector3 pos, Transform parentTransform)
    {
        // Builds its own instance instead of using CreatePrefab: it places the popup in world
        // space 100–180 units above pos before parenting, and it does not reset yanChi. When a
        // popup already exists, pos and parentTransform are ignored and only the number changes.
        if ( _instance == null )
        {
            _instance = Instantiate(Resources.Load<GameObject>("Prefabs/Effects/LostObj"),
                                    pos + new Vector3(0, RandomHelper.GetFloat(100, 180), 0), Quaternion.identity) as GameObject;
            _controller = _instance.GetComponent<LostWeightController>();
            if ( parentTransform != null )
            {
                _instance.transform.SetParent(parentTransform);
            }
        }
        _controller.SetLostInfo(lostNumber);
    }

    public static void ShowCutTimeMsg(string cutTime, Vector3 pos, Transform parentTransform)
    {
        // These three messages share CreatePrefab, so each one also resets the hold to 0.8 s
        // before its setter runs.
        CreatePrefab(pos, parentTransform);

        _controller.SetCutTimeInfo(cutTime);
    }

    public static void ShowNormalMsg(string score, Vector3 pos, Transform parentTransform)
    {
        CreatePrefab(pos, parentTransform);

        _controller.SetNormalMsg(score);
    }

    public static void ShowTimeUp(Vector3 pos, Transform parentTransform)
    {
        CreatePrefab(pos, parentTransform);

        _controller.SetTimeUp();
    }

    /// <summary>
    /// pos becomes localPosition after parenting, so it is relative to parentTransform when one is
    /// given; a null parent leaves the popup at the root.
    /// </summary>
    private static void CreatePrefab(Vector3 pos, Transform parentTransform)
    {
        if ( _instance == null )
        {
            _instance = Instantiate(Resources.Load<GameObject>("Prefabs/Effects/LostObj"));
            _controller = _instance.GetComponent<LostWeightController>();
            if ( parentTransform != null )
            {
                _instance.transform.SetParent(parentTransform);
            }
            RectTransform rect = _instance.GetComponent<RectTransform>();
            rect.localPosition = pos;
        }
        _controller.yanChi = 0.8f;
    }

    #endregion
}
