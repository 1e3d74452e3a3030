/*
 * Plays a two-stage scale burst and then removes the object. Start grows it from zero to 10 over
 * 0.35 s; once that tween completes, Update starts a second tween to 18 over 0.1 s, and half a
 * second after that one finishes the object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class TSHLGBXController : MonoBehaviour
{
    SpriteRenderer spriteRender;
    RectTransform rect;
    private bool CanStart = false;
    private float maxScal = 20;
    private float Opacity = 1;
    float offset = 5;

    /// <summary>
    /// State flag: 0 idle, 1 first tween done, 2 second tween running, 3 second tween done; the
    /// tween callbacks set 1 and 3, Update sets 2 and 0.
    /// </summary>
    private int EffectOk = 0;
    private float DestoryTime = 0;
    private float time;
    private float time2;
    private float Scale;
    private bool Visible;
    // Use this for initialization
    void Start()
    {
        rect = this.GetComponent<RectTransform>();
        rect.localScale = Vector3.zero;
        CanStart = true;

        spriteRender = this.GetComponent<SpriteRenderer>();

        StartEffect(new Vector3(10, 10, 10), "EffectOk1", 0.35f);
    }

    void StartEffect(Vector3 scale, string completeMethod, float time)
    {
        Hashtable ht = new Hashtable();
        ht.Add("ignoretimescale", true);
        ht.Add("scale", scale);
        ht.Add("time", time);
        ht.Add("easetype", iTween.EaseType.easeOutBounce);
        ht.Add("islocal", true);
        ht.Add("oncomplete", completeMethod);
        iTween.ScaleTo(gameObject, ht);
    }

    void EffectOk1()
    {
        EffectOk = 1;
    }

    void EffectOk2()
    {
        EffectOk = 3;
    }

    void Update()
    {
        if ( EffectOk == 1 )
        {
            DestoryTime += Time.deltaTime;
            // A 0.01 s threshold, so the second stage starts on the next frame or two.
            if ( DestoryTime > 0.01f )
            {
                DestoryTime = 0;
                StartEffect(new Vector3(18, 18, 18), "EffectOk2", 0.1f);
                // Moving to state 2 stops Update from starting the second tween again on later
                // frames.
                EffectOk = 2;
            }
        }
        else if ( EffectOk == 3 )
        {
            DestoryTime += Time.deltaTime;
            // Holds the object at full size for 0.5 s of scaled time before removing it.
            if ( DestoryTime > 0.5f )
            {
                EffectOk = 0;
                DestoryTime = 0;
                DestroyObject(this.gameObject);
            }
        }
    }
}
