/*
 * Tints every child SpriteRenderer with daoColor, then scales the object to 10 over 0.15 s,
 * ignoring the time scale, and destroys it when the tween completes. SetDaoGuang changes the tint
 * only if called before Start runs.
 */
using UnityEngine;
using System.Collections;

public class DaoGuangController : MonoBehaviour
{
    public GameObject A;
    public GameObject B;

    SpriteRenderer[] spriteRender;
    private Color daoColor = Color.white;
    // Use this for initialization
    void Start()
    {
        spriteRender = this.GetComponentsInChildren<SpriteRenderer>();
        for (int i = 0; i < spriteRender.Length; i++)
        {
            spriteRender[i].color = daoColor;
        }
        Hashtable ht = new Hashtable();
        ht.Add("ignoretimescale", true);
        ht.Add("scale", Vector3.one * 10);
        ht.Add("time", 0.15f);
        ht.Add("easetype", iTween.EaseType.easeInQuad);
        ht.Add("islocal", true);
        ht.Add("oncomplete", "EffctkOk");
        iTween.ScaleTo(gameObject, ht);
    }

    /// <summary>
    /// The stored color is read once in Start; later calls have no visible effect.
    /// </summary>
    public void SetDaoGuang(Color daoColor)
    {
        this.daoColor = daoColor;
    }

    void EffctkOk()
    {
        Destroy(gameObject);
    }
}
