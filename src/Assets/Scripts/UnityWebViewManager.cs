/*
 * Shows a promotional web page in a native web view above the game, sized to a 957 by 602 frame
 * beside an ad strip. Start creates the view hidden and computes its margins once. Show loads the
 * page and, where needed, injects script so the page can post messages back. ActionFromWeb handles
 * those messages, and Close hides and blanks the view, then runs CloseAction.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MiniJSON;

public class UnityWebViewManager : MonoBehaviour {
	/// <summary>
	/// Release
	/// </summary>
	public const string Url = "http://promo.example/android/index.html?color=ffffff";
    public static UnityWebViewManager Instance;
    public static Action CloseAction;
    public WebViewObject webViewObject;

	/// <summary>
	/// Read only in Start, so a later change has no effect on the margins of an already started
	/// view.
	/// </summary>
	public static bool AdIsBottom = true;
	public static float AdHeight = 80;

    // Use this for initialization
    protected void Start() {
        Instance = this;
        var go = new GameObject();
        go.name = "UnityWebView";
        webViewObject = go.AddComponent<WebViewObject>();
        webViewObject.Init((msg) =>
        {
            ActionFromWeb(msg);
        }, true);
        webViewObject.SetMargins(20, 50, 20, 50);

		// Compares the available height-to-width ratio with the image's 602/957, about 0.629, to
		// decide whether width or height limits the frame.
		float tempHeight = (Screen.height-AdHeight) / (float)Screen.width;
		float realWidth = 957;//原生图片宽度  
		float realHeight = 602;//原生图片高度  
		float scale = realHeight / realWidth;//计算长宽比  

		float resizeWidth = realWidth;
		float resizeHeight = realHeight;

		float left = 0.0f;
		float right = 0.0f;
		float top = 0.0f;
		float bottom = 0.0f;
		if (tempHeight > scale) {//横向满铺  
			resizeWidth = Screen.width*0.9f;
			resizeHeight = resizeWidth * scale;

			left = (Screen.width - resizeWidth)/2;
			right = (Screen.width - resizeWidth)/2;
			top = (Screen.height - AdHeight - resizeHeight)/2;
			bottom = (Screen.height - AdHeight - resizeHeight)/2;
			if(AdIsBottom){
				bottom+=AdHeight;
			}else{
				top+=AdHeight;
			}
		} else {//纵向满铺  
			// Example at 1280 by 720 with AdHeight 80: 640/1280 = 0.5 is below 0.629, so the
			// height of 576 is fixed and the width is about 915.7. Left and right are about 182,
			// top is 32 and bottom is 32 + 80 = 112.
			resizeHeight = (Screen.height-AdHeight)*0.9f;
			resizeWidth = resizeHeight*(1.0f/scale);

			left = (Screen.width - resizeWidth)/2;
			right = (Screen.width - resizeWidth)/2;
			top = (Screen.height - AdHeight - resizeHeight)/2;
			bottom = (Screen.height - AdHeight - resizeHeight)/2;
			if(AdIsBottom){
				bottom+=AdHeight;
			}else{
				top+=AdHeight;
			}
		}
		webViewObject.SetMargins(Convert.ToInt32(left), Convert.ToInt32(top), Convert.ToInt32(right), Convert.ToInt32(bottom));
        webViewObject.SetVisibility(false);
    }

    public void ActionFromWeb(string msg) {
        // Single quotes become double quotes before parsing; text that does not parse to an object
        // leaves Dic null, and ContainsKey then throws.
        Dictionary<string, object> Dic = Json.Deserialize(msg.Replace("'","\"")) as Dictionary<string, object>;
        if (Dic.ContainsKey("close")) {
            Close();
        } else if(Dic.ContainsKey("click")) {
            // Close runs first, so the view is hidden even if building the link fails; all eight
            // keys must be present, or the indexer throws KeyNotFoundException.
            Close();
            string c = Dic["click"].ToString();
            string p = Dic["packageId"].ToString();
            string s = Dic["utmSource"].ToString();
            string m = Dic["utmMedium"].ToString();
            string te = Dic["utmTerm"].ToString();
            string con = Dic["utmContent"].ToString();
            string ca = Dic["utmCampaign"].ToString();
            string anid = Dic["anid"].ToString();
            // The referrer is pre-encoded (%3D for = and %26 for &), so all utm fields travel as
            // one referrer parameter of the Google Play details page.
            string url = "https://play.google.com/store/apps/details?id="+p+"&referrer=utm_source%3D"+s+"%26utm_medium%3D"+m+"%26utm_term%3D"+te+"%26utm_content%3D"+con+"%26utm_campaign%3D"+ca+"%26anid%3D"+anid;
            if (!string.IsNullOrEmpty(url)) {
                Application.OpenURL(url);
            }
        }
    }
    public void Show() {
        webViewObject.SetVisibility(true);
        // On any platform not listed, the view becomes visible but no page is loaded.
        switch (Application.platform) {
        case RuntimePlatform.OSXEditor:
        case RuntimePlatform.OSXPlayer:
        case RuntimePlatform.IPhonePlayer:
        case RuntimePlatform.Android:
            webViewObject.LoadURL(Url);
            // Outside Android, the page gets a window.Unity.call helper that signals the native
            // side by briefly inserting an iframe whose src uses the unity: scheme.
            if (Application.platform != RuntimePlatform.Android) {
                webViewObject.EvaluateJS("window.addEventListener('load', function() {" +
                                         "\twindow.Unity = {" +
                                         "\t\tcall:function(msg) {" +
                                         "\t\t\tvar iframe = document.createElement('IFRAME');" +
                                         "\t\t\tiframe.setAttribute('src', 'unity:' + msg);" +
                                         "\t\t\tdocument.documentElement.appendChild(iframe);" +
                                         "\t\t\tiframe.parentNode.removeChild(iframe);" +
                                         "\t\t\tiframe = null;" +
                                         "\t\t}" +
                                         "\t}}, false);");
            }
            break;
        case RuntimePlatform.OSXWebPlayer:
        case RuntimePlatform.WindowsWebPlayer:
            // Web players encode spaces in the URL and route page calls through the parent page's
            // unityWebView.sendMessage.
            webViewObject.LoadURL(Url.Replace(" ", "%20"));
            webViewObject.EvaluateJS("parent.$(function() {" +
                                     "\twindow.Unity = {" +
                                     "\t\tcall:function(msg) {" +
                                     "\t\t\tparent.unityWebView.sendMessage('WebViewObject', msg)" +
                                     "\t\t}" +
                                     "\t};});");
            break;
        }
    }

    public void Close() {
        webViewObject.SetVisibility(false);
        // Loading about:blank unloads the page, so the next Show starts it afresh.
        webViewObject.LoadURL("about:blank");
        if (CloseAction != null) {
            CloseAction();
        }
    }
}
