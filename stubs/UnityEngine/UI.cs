// Stand-in for UnityEngine.UI, UnityEngine.Events and UnityEngine.EventSystems: plain holders of what the UI
// shows (text, sprite, colour, fill), buttons whose onClick listeners run, and the selected object.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (var call in listeners.ToList()) call(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Component
    {
        public static EventSystem current { get { return Engine.Find<EventSystem>(false).FirstOrDefault(); } }
        public GameObject currentSelectedGameObject;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color = Color.white;
        /// <summary>
        /// This sets the colour's alpha at once and ignores the duration. Unity fades the
        /// renderer's alpha over the duration and leaves color unchanged.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color.a = alpha; }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        public void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public int fontSize = 14;
        public FontStyle fontStyle;
    }

    public class InputField : Component
    {
        public string text = string.Empty;
    }

    public class Button : Component
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public Image image { get { return GetComponent<Image>(); } }
    }
}
