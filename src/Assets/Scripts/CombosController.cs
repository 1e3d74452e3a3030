/*
 * Pops a combo badge in and out of view. Start zeroes its scale, shows the sprite chosen by
 * spriteIndex, and tweens it to 1.3 scale; ScaleOk then arms Update, which waits 0.7 s before
 * tweening to zero and destroying the object through CanDestory. SetCombos(int) must run before
 * Start, since Start reads spriteIndex once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CombosController : MonoBehaviour
{
    /// <summary>
    /// Eleven slots: indices 0–6 for combo counts 3–9 and 7–10 for the special flags.
    /// </summary>
    public Sprite[] Sprite_Array = new Sprite[11];

    public bool isFreeze = false;
    public bool isFire = false;
    public bool isSpecial = false;

    public bool isNewRecord = false;

    private int spriteIndex;
    private Image currentImage;

    private bool scaleOk;

    private float waitTime;
    // Use this for initialization
    void Start()
    {
        currentImage = this.GetComponent<Image>();
        RectTransform rect_t = this.GetComponent<RectTransform>();
        // Starts at zero so the first tween grows the badge from nothing.
        rect_t.localScale = Vector3.zero;

        SetCombos();
    }

    private void SetCombos()
    {
        currentImage.sprite = Sprite_Array[spriteIndex];
        currentImage.SetNativeSize();

        EffectShow(Vector3.one * 1.3f, "ScaleOk");
    }

    private void EffectShow(Vector3 scaleVet, string completeMethod)
    {
        Hashtable ht = new Hashtable();
        ht.Add("ignoretimescale", true);
        ht.Add("scale", scaleVet);
        ht.Add("time", 0.1f);
        ht.Add("easetype", iTween.EaseType.easeInOutBounce);
        ht.Add("islocal", true);
        ht.Add("oncomplete", completeMethod);
        iTween.ScaleTo(gameObject, ht);
    }

    void ScaleOk()
    {
        // Both tweens ignore the time scale, but the 0.7 s hold in Update counts scaled
        // Time.deltaTime.
        waitTime = 0;
        scaleOk = true;
    }

    void CanDestory()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Maps a combo count to a sprite slot by subtracting 3, so count 5 gives slot 2; any set flag
    /// overrides this, checked in the order freeze, fire, special, new record.
    /// </summary>
    public void SetCombos(int index)
    {
        this.spriteIndex = index - 3;
        if (isFreeze == true)
        {
            spriteIndex = 7;
        }
        else if (isFire == true)
        {
            spriteIndex = 8;
        }
        else if (isSpecial == true)
        {
            spriteIndex = 9;
        }
        else if (isNewRecord == true)
        {
            spriteIndex = 10;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (scaleOk)
        {
            waitTime += Time.deltaTime;
            if (waitTime > 0.7f)
            {
                waitTime = 0;
                scaleOk = false;
                EffectShow(Vector3.zero, "CanDestory");
            }
        }

    }
}
