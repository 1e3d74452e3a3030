/*
 * Splash screen script that finds the lb_version text at start. When Message receives a JSON
 * string shaped like VersionInfo, it shows that string's versionName there.
 */
using Assets.Scripts.Helpers;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 闪屏界面
/// </summary>
public class splashscene : MonoBehaviour {
	float delayChange = 0f;
	Text lb_version;
	void Start(){
		lb_version = GameObject.Find ("lb_version").GetComponent<Text> ();
	}
	void Update(){
	}
	void Message(string message){
		VersionInfo tempInfo = JsonHelper.Deserialize<VersionInfo> (message);
		lb_version.text = tempInfo.versionName;
	}
}

public class VersionInfo{
	public int versionCode{ get; set; }
	public string versionName{ get; set; }
}
