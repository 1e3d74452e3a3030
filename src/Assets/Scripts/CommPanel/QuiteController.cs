/*
 * Slides a quit-confirmation panel in and out with iTween and keeps GlobalContext.Current.QuitShow
 * in step. Start parks the panel at Screen.height and remembers that spot. ShowQuit(true)
 * activates the object and moves the panel to its local origin. ShowQuit(false) moves it back and
 * sets hide, so Update deactivates the object after 0.15 s.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class QuiteController : MonoBehaviour
{

    public Button BtnExit;
    public Button BtnTry;
    public Button BtnCancle;

    public GameObject AnimaObj;

    /// <summary>
    /// Off-screen position recorded in Start and used as the slide-out target.
    /// </summary>
    Vector3 hidePos = Vector3.zero;

    //控制隐藏
    private bool hide;
    /// <summary>
    /// Time accumulated since the slide-out began; it counts only while hide is set.
    /// </summary>
    private float waitTime;
  
    void Start()
    {
        RectTransform rect = AnimaObj.GetComponent<RectTransform>();
        rect.anchoredPosition = new Vector3(rect.anchoredPosition.x, Screen.height, 0);
        hidePos = rect.anchoredPosition;
    }

    public void ShowQuit(bool show)
    {   
        // Clearing hide first cancels a pending deactivation if the panel is reopened within the
        // delay.
        hide = false;
        
        if (show)
        {
            Debug.Log("#### Set QuitShow=true");
            AdHub.HideBanner();
            GlobalContext.Current.QuitShow = true;
            gameObject.SetActive(show);

            Hashtable hash = new Hashtable();
            // ignoretimescale lets the tween run while the game is paused.
            hash.Add("ignoretimescale",true);
            hash.Add("position", Vector3.zero);
            hash.Add("time", 0.3f);
            hash.Add("easetype", iTween.EaseType.easeInOutBounce);
            hash.Add("islocal", true);
            iTween.MoveTo(AnimaObj, hash);        
        }
        else
        {
            Debug.Log("#### Set QuitShow=false");
            AdHub.HideBanner();
            GlobalContext.Current.QuitShow = false;

            Hashtable hash = new Hashtable();
            hash.Add("ignoretimescale", true);
            hash.Add("position", hidePos);
            hash.Add("time", 0.3f);
            hash.Add("easetype", iTween.EaseType.easeInOutBounce);
            hash.Add("islocal", true);
            iTween.MoveTo(AnimaObj, hash);
            hide = true;
        }
    }

    public void OnClickYes()
    {
        // Application.Quit has no effect in the Unity Editor.
        Application.Quit();
    }

    public void OnClickTry()
    {

    }

    public void OnClickCancle()
    {
        ShowQuit(false);
    }

    void Update() {

        if (hide)
        {
            waitTime += Time.deltaTime;
            // At 0.15 s the object is deactivated before the 0.3 s slide-out tween completes.
            if (waitTime >= 0.15f)
            {
                waitTime = 0f;
                hide = false;
                gameObject.SetActive(false);
            }
        }
    }
}
