/*
 * Loads a target scene asynchronously while filling a progress image from 0 to 100 percent in
 * steps of random length. The new scene is only allowed to activate once the bar is full.
 */
using UnityEngine;
using System.Collections;
using Assets.Scripts.Helpers;
using UnityEngine.UI;
using System;

public class LoadingSence : MonoBehaviour
{

    public bool IsLoading = false;
    public Image Progress;

    private string SenceName = String.Empty;
    private int displayProgress;
    private int toProgress;

    // Use this for initialization  
    void Start()
    {
        // IsLoading selects the first configured screen name; otherwise the scene requested in
        // GlobalContext is used.
        if (IsLoading)
            SenceName = Config.AllScreenNameList[0].ToString();
        else
            SenceName = GlobalContext.Current.GoSence.ToString();

        print("即将进入" + SenceName + "场景");
        displayProgress = 0;
        toProgress = 100;

        StartCoroutine("StartLoading");
    }

    IEnumerator StartLoading()
    {
        AsyncOperation op = Application.LoadLevelAsync(SenceName);
        // Holds back the scene switch so the bar can finish first.
        op.allowSceneActivation = false;

        // There are 100 steps of 0.01 to 0.06 seconds each, so the bar takes about 1 to 6 seconds
        // whatever the real load speed.
        while (displayProgress < toProgress)
        {
            ++displayProgress;
            Progress.fillAmount = displayProgress / 100.0f;
            var time = RandomHelper.GetFloat(0.01f, 0.06f);
            yield return new WaitForSeconds(time);
        }

        op.allowSceneActivation = true;
    }
}
