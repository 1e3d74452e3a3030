/*
 * Holds cross-scene state in one persistent object, created on the first access to Current. It
 * keeps the list of spawned fruit, which the fruit manager prunes and counts, the shared fruit
 * gravity, and scene bookkeeping. Reading CurrentSenceName also starts or stops the background
 * music.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class GlobalContext : MonoBehaviour
{
    public bool QuitShow = false;
    public int BuySuccesedFlag=-1;
    public int ResourceBarFlag = 0;
    //注入准备好的创建对象
    public List<GameObject> FruitBeCreateList = new List<GameObject>();
    private static GlobalContext _current;
    private static volatile bool _initialized = false;
    public static bool StoreActive = false;
    public static bool NeedHuanYuan = false;
    public Vector3 FruitGravity = new Vector3(0, -150, 0);
    internal SenceName LastSence;
    internal SenceName GoSence;
    public SenceName CurrentSenceName
    {
        get
        {
            // Parses the loaded level name into SenceName case-insensitively; a name that is not a
            // member makes Enum.Parse throw. Every read calls PlayMusic or StopMusic, so each
            // frequent reader triggers one of these calls each time.
            SenceName csn = ParseStrToEnum<SenceName>(Application.loadedLevelName);
            if (Config.NoneBGMusicList.Contains(csn))//不播放背景音乐的场景
            {
                AudioManager.Current.StopMusic(Config.BGMusicPath);
            }
            else
            {
                AudioManager.Current.PlayMusic(Config.BGMusicPath,true);
            }
            return csn;
        }
    }
    internal static GlobalContext Current
    {
        get
        {
           
            // The first access builds the host object and keeps it across scene loads with
            // DontDestroyOnLoad; later accesses return the same component.
            if (!_initialized)
            {
                GameObject globalGO = new GameObject("GlobalContext");
                _current = globalGO.AddComponent<GlobalContext>();
                DontDestroyOnLoad(globalGO);
                _initialized = true;
            }
            return _current;
        }
    }
    internal T ParseStrToEnum<T>(string beParseStr)
    {
        return (T)Enum.Parse(typeof(T), beParseStr, true);
    }
}
