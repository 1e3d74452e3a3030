/*
 * Shows a number popup that scales in, stays 0.9 s and then scales out and deactivates itself. The
 * first call, while inactive, activates and reparents it, caches the ScoreSprite and zeroes its
 * position and scale; later calls only refresh the number and restart the timer.
 */
using UnityEngine;
using System.Collections;

public class DefBombController : MonoBehaviour
{
    public GameObject NumberObj = null;

    private ScoreSprite numberSprite = null;

    public void SetLeftNumber(int number, Transform parent)
    {
        if ( !gameObject.activeSelf )
        {
            gameObject.SetActive(true);
            gameObject.transform.SetParent( parent );

            numberSprite = NumberObj.GetComponent<ScoreSprite>();

            RectTransform rect_t = gameObject.GetComponent<RectTransform>();
            rect_t.anchoredPosition = Vector3.zero;
            rect_t.localScale = Vector3.zero;
        }

        // Repeated calls rerun the scale-in tween to full size, with no completion callback.
        ScaleEffect(Vector3.one, string.Empty);

        RectTransform numRect_t = NumberObj.GetComponent<RectTransform>();
        // Numbers of two or more digits start 25 units further left, e.g. 12 at x -135 and 7 at x
        // -110.
        if ( number >= 10 )
        {
            numRect_t.anchoredPosition = new Vector3(-135, -30, 0);
        }
        else
        {
            numRect_t.anchoredPosition = new Vector3(-110, -30, 0);
        }
        numberSprite.SetOneNumber(number, 55);

        // Stopping first means each call restarts the full 0.9 s hold instead of stacking timers.
        StopCoroutine("YanChi");
        StartCoroutine("YanChi");
    }

    IEnumerator YanChi()
    {
        yield return new WaitForSeconds(0.9f);

        ScaleEffect(Vector3.zero, "ToHide");
    }

    /// <summary>
    /// Deactivated rather than destroyed, so the next SetLeftNumber call takes the activation
    /// branch again.
    /// </summary>
    void ToHide()
    {
        gameObject.SetActive(false);
    }

    #region 特效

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
}
