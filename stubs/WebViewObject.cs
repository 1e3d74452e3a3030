// Stand-in for the web view plug-in (a browser inside the app): it keeps its callback, margins, visibility and
// URL, and reports what it loads; the host hands a page's message to the callback with Call.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    private Action<string> callback;
    public bool visibility;
    public string url;
    public int left, top, right, bottom;

    public void Init(Action<string> cb, bool transparent) { callback = cb; }
    public void SetMargins(int left, int top, int right, int bottom) { this.left = left; this.top = top; this.right = right; this.bottom = bottom; }
    public void SetVisibility(bool v) { visibility = v; Debug.Log("web view " + (v ? "shown" : "hidden")); }
    public void LoadURL(string url) { this.url = url; Debug.Log("web view loads " + url); }
    public void EvaluateJS(string js) { }
    /// <summary>A message from the page, as the page's script would send it.</summary>
    public void Call(string message) { callback(message); }
}
