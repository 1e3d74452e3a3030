/*
 * Boots the game. Awake loads the saved settings, locks landscape orientation, creates the
 * persistent player from its prefab, registers it as PlayerControl.Current and initializes ads.
 * Start then initializes the Grow services and the Soomla store, keeping the store event handler
 * in a static field.
 */
using UnityEngine;
using Soomla.Store;

public class InitGameData : MonoBehaviour {
    private static StoreEventHandler _storeEventHandler;

	/// <summary>
	/// 初始化数据
	/// </summary>
	void Awake ()
    {
        Assets.Scripts.Helpers.GameHelper.Current.GetSettings();
        print("数据初始化完毕");
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        // Looking the player up by name stops a second one being created when this scene loads
        // again, because the first one survives scene loads.
        if (GameObject.Find(Config.PlayerFlag) == null)
        {
            GameObject player = Instantiate(Resources.Load<GameObject>("Prefabs/" + Config.PlayerFlag), Vector3.zero, Quaternion.identity) as GameObject;
            player.name = Config.PlayerFlag;
            PlayerControl.Current = player.GetComponent<PlayerControl>();
            DontDestroyOnLoad(player);
        }
        AdHub.Initialize();
    }

    // Use this for initialization
    void Start ()
    {
        Grow.Highway.GrowHighway.Initialize();
        Grow.Insights.GrowInsights.Initialize();
        _storeEventHandler = new StoreEventHandler();
        SoomlaStore.Initialize(new StoreData());
    }
}
