/*
 * Tints the Image, fades its alpha to zero over LiveTime seconds and destroys the object after the
 * same time.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 切开水果后的污渍,一段时间后消失
/// </summary>
public class WuZiControl : MonoBehaviour
{
    public float LiveTime = 2f;

    public void SetColor(Color color)
    {
        Image image = GetComponent<Image>();
        image.color = color;
        image.CrossFadeAlpha(0, LiveTime, false);
        Destroy(gameObject, LiveTime);
    }
}
