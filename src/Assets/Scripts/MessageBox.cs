/*
 * Shows a short on-screen message. Show loads the prefab once, keeps it in a static field, then
 * instantiates and styles a copy. A zero-time iTween FadeTo serves only as a timer: after duration
 * − 0.5 s it calls OnFadeoutStart. That method fades the text and background over 0.5 s, then
 * after another 0.6 s calls OnDispose, which destroys the copy.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MessageBox : MonoBehaviour
{
    /// <summary>
    /// Loaded on the first Show and shared by every later call.
    /// </summary>
    private static GameObject _prefab;
    public Image Background;
    public Text Message;

    public static void Show(string message, int fontSize, FontStyle fontStyle, Color textColor, Color backgroundColor,  float duration = 3.0f)
    {
        if (_prefab == null)
        {
            _prefab = Resources.Load<GameObject>("Prefabs/Comm/MessageBox");
        }        

        var cloneObj = Instantiate(_prefab);        
        var messageBox = cloneObj.GetComponent<MessageBox>();
        messageBox.Background.color = backgroundColor;
        messageBox.Message.text = message;
        messageBox.Message.color = textColor;
        messageBox.Message.fontSize = fontSize;
        messageBox.Message.fontStyle = fontStyle;
        Hashtable fadeArgs = new Hashtable
        {
            { "alpha", 0f },
            { "time", 0f },
            { "delay", duration - 0.5f },
            { "easetype", iTween.EaseType.linear },
            { "oncomplete", "OnFadeoutStart" }
        };
        iTween.FadeTo(cloneObj, fadeArgs);
    }


    private void OnDispose()
    {
        Destroy(this.gameObject);
    }

    private void OnFadeoutStart()
    {
        // The third argument ignores time scale, so the fade also runs while Time.timeScale is
        // zero.
        Background.CrossFadeAlpha(0, 0.5f, true);
        Message.CrossFadeAlpha(0, 0.5f, true);
        Hashtable fadeArgs = new Hashtable
        {
            { "alpha", 0f },
            { "time", 0f },
            { "delay", 0.6f },
            { "easetype", iTween.EaseType.linear },
            { "oncomplete", "OnDispose" }
        };
        iTween.FadeTo(this.gameObject, fadeArgs);
    }
}
