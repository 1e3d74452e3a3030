/*
 * Runs the main menu. On Start it slides each menu button to the world position of its matching
 * target object with a bounce ease that ignores time scale, then sets the sound, music, KG and LB
 * toggle sprites from Config.Settings and saves the settings. Click handlers play a click sound,
 * then open the settings panel, the rating dialog or the free game web view, or load a scene. The
 * target positions cached in Start are reused when the settings panel opens. A rating reward is
 * granted only when OnGoRate runs before OnCloseRate, which the gorate flag links.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using Assets.Scripts.Helpers;

public class MenuButtonClickEvent : MonoBehaviour
{
    #region  public GameObject
    /// <summary>
    /// Only the world positions of these target objects are used, read once in Start; each is where
    /// the matching button or group slides to.
    /// </summary>
    public GameObject AETarget;
    public GameObject SetTarget;
    public GameObject StoreTarget;
    public GameObject RateTarget;
    public GameObject HightTarget;
    public GameObject KGLBTarget;
    public GameObject SoundMusicTarget;

    public GameObject btn_Set;
    public GameObject btn_Hight;
    public GameObject btn_Store;
    public GameObject btn_AE;
    public GameObject btn_Rate;
    /// <summary>
    /// Marker that StoreDao shows and bobs after the store button's slide ends.
    /// </summary>
    public GameObject image_NewHit;

    /// <summary>
    /// Panel that OnSettingBtnClick shows and OnCloseSreen hides.
    /// </summary>
    public GameObject settingLayer;

    public GameObject btn_Sound_Music;
    public GameObject btn_KG_LB;
    #endregion

    #region params

    #region Animate params

    /// <summary>
    /// Ease shared by every slide in this class. It is assigned in Start, so OnSettingBtnClick
    /// relies on Start having run first.
    /// </summary>
    private iTween.EaseType runType;

    /// <summary>
    /// Duration in seconds of each slide, both on Start and when the settings panel opens.
    /// </summary>
    private float runTime = 0.8f;

    #endregion
    #endregion

    #region Setting Sprite

    public Sprite KG_ON;
    public Sprite KG_OFF;
    public Sprite LB_ON;
    public Sprite LB_OFF;
    public Sprite music_ON;
    public Sprite music_OFF;
    public Sprite sound_ON;
    public Sprite sound_OFF;

    public Button btn_KG;
    public Button btn_LB;
    public Button btn_Music;
    public Button btn_Sound;

    /// <summary>
    /// Cached in Start so that every opening of the settings panel slides its groups to the same
    /// spots.
    /// </summary>
    private Vector3 kglbtarget;
    private Vector3 soundmusictarget;

    #endregion

    #region Rate us

    /// <summary>
    /// Reward element inside the rating dialog; its parent object is the dialog that
    /// OnRateUsBtnClick shows and OnCloseRate hides.
    /// </summary>
    public GameObject rateBonus;
    public Button btnCloseRateUs;
    public Button btnGoRate;
    /// <summary>
    /// Set by OnGoRate and cleared on every OnCloseRate, so closing the dialog grants the reward
    /// only if the player went to rate since it was last closed.
    /// </summary>
    private bool gorate;

    #endregion

    #region FreeGame

    /// <summary>
    /// Shown while the web view is open and hidden by either free game close handler.
    /// </summary>
    public GameObject FreeGameLayer;
    #endregion



    // Use this for initialization
    void Start()
    {
        // Targets are read once here, so moving a target object after Start does not change where
        // the buttons land.
        Vector3 target = AETarget.transform.position;
        Vector3 settarget = SetTarget.transform.position;
        Vector3 storetarget = StoreTarget.transform.position;
        Vector3 ratetarget = RateTarget.transform.position;
        Vector3 highttarget = HightTarget.transform.position;
        kglbtarget = KGLBTarget.transform.position;
        soundmusictarget = SoundMusicTarget.transform.position;

        //动画类型
        runType = iTween.EaseType.easeInOutBounce;


        #region 运行小球动画
        Hashtable setiTweenArgs = new Hashtable();
        // With ignoretimescale the slide still plays when Time.timeScale is zero.
        setiTweenArgs.Add("ignoretimescale", true);
        setiTweenArgs.Add("position", settarget);//运动后的位置
        setiTweenArgs.Add("time", runTime);//运动的时间
        setiTweenArgs.Add("easetype", runType);//运动动画形式
        iTween.MoveTo(btn_Set, setiTweenArgs);

        Hashtable hightiTweenArgs = new Hashtable();
        hightiTweenArgs.Add("ignoretimescale", true);
        hightiTweenArgs.Add("position", highttarget);//运动后的位置
        hightiTweenArgs.Add("time", runTime);//运动的时间
        hightiTweenArgs.Add("easetype", runType);//运动动画形式
        iTween.MoveTo(btn_Hight, hightiTweenArgs);

        Hashtable storeiTweenArgs = new Hashtable();
        storeiTweenArgs.Add("ignoretimescale", true);
        storeiTweenArgs.Add("position", storetarget);//运动后的位置
        storeiTweenArgs.Add("time", runTime);//运动的时间
        storeiTweenArgs.Add("easetype", runType);//运动动画形式
        // Only the store slide has a completion callback. iTween calls StoreDao on this object by
        // name when the move ends, so renaming that method stops the marker from appearing.
        storeiTweenArgs.Add("oncomplete", "StoreDao");
        storeiTweenArgs.Add("oncompletetarget", this.gameObject);
        iTween.MoveTo(btn_Store, storeiTweenArgs);

        Hashtable AEiTweenArgs = new Hashtable();
        AEiTweenArgs.Add("ignoretimescale", true);
        AEiTweenArgs.Add("position", target);//运动后的位置
        AEiTweenArgs.Add("time", runTime);//运动的时间
        AEiTweenArgs.Add("easetype", runType);//运动动画形式
        iTween.MoveTo(btn_AE, AEiTweenArgs);

        Hashtable RateiTweenArgs = new Hashtable();
        RateiTweenArgs.Add("ignoretimescale", true);
        RateiTweenArgs.Add("position", ratetarget);//运动后的位置
        RateiTweenArgs.Add("time", runTime);//运动的时间
        RateiTweenArgs.Add("easetype", runType);//运动动画形式
        iTween.MoveTo(btn_Rate, RateiTweenArgs);

        #endregion

        // KG and LB both follow the single IsKG flag: when it is true KG shows ON and LB shows
        // OFF, and when it is false the reverse.
        btn_Sound.image.sprite = (Config.Settings.SoundOpen ? sound_ON : sound_OFF);
        btn_Music.image.sprite = (Config.Settings.MusicOpen ? music_ON : music_OFF);
        btn_KG.image.sprite = (Config.Settings.IsKG ? KG_ON : KG_OFF);
        btn_LB.image.sprite = (Config.Settings.IsKG ? LB_OFF : LB_ON);

        // The toggle handlers below change Config.Settings without saving, so this call is where
        // those changes get written when the menu starts.
        GameHelper.Current.SaveSettings();
    }

    private void StoreDao()
    {
        // The marker is activated before its tween starts so it is visible while it bobs.
        this.image_NewHit.SetActive(true);
        #region animate
        Hashtable start = new Hashtable();
        start.Add("ignoretimescale", true);
        // The marker moves 15 units up and back in a pingPong loop with 0.2 s per leg. For
        // example, starting at y = 100 it travels between 100 and 115.
        start.Add("position", this.image_NewHit.transform.position + new Vector3(0, 15f, 0));
        start.Add("time", 0.2f);
        start.Add("loopType", iTween.LoopType.pingPong);
        start.Add("easetype", iTween.EaseType.linear);
        iTween.MoveTo(this.image_NewHit, start);
        #endregion
    }

    /// <summary>
    /// 更多游戏按钮响应事件
    /// </summary>
    public void OnAEBtnClick()
    {
        AudioManager.Current.PlaySound(AUDIO.UI_UPGRADE_BTN_CLICK);
        GameHelper.Current.OpenMoregameURL();
    }

    /// <summary>
    /// 设置按钮响应事件
    /// </summary>
    public void OnSettingBtnClick()
    {
        AudioManager.Current.PlaySound(AUDIO.UI_UPGRADE_BTN_CLICK);
        #region animate
        // The panel is shown first. The two groups then slide in from wherever OnCloseSreen last
        // parked them.
        settingLayer.SetActive(true);
        Hashtable soundMsuciL_args = new Hashtable();
        soundMsuciL_args.Add("ignoretimescale", true);
        soundMsuciL_args.Add("position", soundmusictarget);//运动后的位置
        soundMsuciL_args.Add("time", runTime);//运动的时间
        soundMsuciL_args.Add("easetype", runType);//运动动画形式
        iTween.MoveTo(btn_Sound_Music, soundMsuciL_args);

        Hashtable kgLb_args = new Hashtable();
        kgLb_args.Add("ignoretimescale", true);
        kgLb_args.Add("position", kglbtarget);//运动后的位置
        kgLb_args.Add("time", runTime);//运动的时间
        kgLb_args.Add("easetype", runType);//运动动画形式
        iTween.MoveTo(btn_KG_LB, kgLb_args);
        #endregion
    }

    /// <summary>
    /// 高分榜按钮响应事件
    /// </summary>
    public void OnHightBtnClick()
    {
        AudioManager.Current.PlaySound(AUDIO.UI_UPGRADE_BTN_CLICK);
    }

    /// <summary>
    /// 商店按钮响应事件
    /// </summary>
    public void OnStoreBtnClick()
    {
        AudioManager.Current.PlaySound(AUDIO.UI_UPGRADE_BTN_CLICK);
        // The store loads index 2 of the scene name list; OnPlayBtnClick loads index 1.
        Application.LoadLevel(Config.AllScreenNameList[2].ToString());
    }

    /// <summary>
    /// 评价按钮响应事件
    /// </summary>
    public void OnRateUsBtnClick()
    {
        AudioManager.Current.PlaySound(AUDIO.UI_UPGRADE_BTN_CLICK);
        // Once the reward has been claimed, the reward element is hidden, but the dialog still
        // opens.
        if (Config.Settings.IsRateUs == true)
        {
            rateBonus.SetActive(false);
        }
        rateBonus.transform.parent.gameObject.SetActive(true);
    }

    public void OnClickQuitCenterAd()
    {
        Application.OpenURL("market://details?id=com.example.app");
    }

    /// <summary>
    /// 关闭评价
    /// </summary>
    public void OnCloseRate()
    {
        rateBonus.transform.parent.gameObject.SetActive(false);

        // The reward needs both a visit to the rating page in this opening of the dialog and
        // IsRateUs still false. The flag and the 3 apples are saved at once, so the reward is
        // given at most once per saved settings.
        if (this.gorate)
        {
            if (!Config.Settings.IsRateUs)
            {
                Config.Settings.IsRateUs = true;
                Config.Settings.AllGoldApp += 3;
                GameHelper.Current.SaveSettings();
                MessageBox.Show("Congratulations! You have got 3 golden apples.", 30, FontStyle.Normal, Color.white, new Color(0.0f, 0f, 0f, 0.7529412f), 3);
            }
        }
        // This is reset on every close, so a later close without rating grants nothing.
        gorate = false;

    }

    /// <summary>
    /// 去评价
    /// </summary>
    public void OnGoRate()
    {
        GameHelper.Current.Review();
        // This only records that the player went to rate; OnCloseRate applies the reward.
        this.gorate = true;
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    public void OnPlayBtnClick()
    {
        AudioManager.Current.PlaySound(AUDIO.UI_PLAY_BTN_CLICK);
        Application.LoadLevel(Config.AllScreenNameList[1].ToString());
    }

    /// <summary>
    /// 背景音乐按钮
    /// </summary>
    public void OnMusicBtnClick()
    {
        AudioManager.Current.PlaySound(AUDIO.UI_UPGRADE_BTN_CLICK);
        // The flag flips first, then the sprite and the music follow its new value. Nothing is
        // saved here; Start saves it on the next menu load.
        Config.Settings.MusicOpen = !Config.Settings.MusicOpen;
        btn_Music.image.sprite = (Config.Settings.MusicOpen ? music_ON : music_OFF);
        if (Config.Settings.MusicOpen)
            AudioManager.Current.PlayMusic(Config.BGMusicPath, true);
        else
            AudioManager.Current.StopMusic(Config.BGMusicPath);
    }

    /// <summary>
    /// 音效按钮
    /// </summary>
    public void OnSoundBtnClick()
    {
        AudioManager.Current.PlaySound(AUDIO.UI_UPGRADE_BTN_CLICK);
        // Unlike the music toggle, this starts or stops nothing; only the flag and the sprite
        // change.
        Config.Settings.SoundOpen = !Config.Settings.SoundOpen;
        btn_Sound.image.sprite = (Config.Settings.SoundOpen ? sound_ON : sound_OFF);
    }

    /// <summary>
    /// 重力感应开关
    /// </summary>
    public void OnKG_LBBtnClick()
    {
        AudioManager.Current.PlaySound(AUDIO.UI_UPGRADE_BTN_CLICK);
        // A single flag drives both sprites, so exactly one of KG and LB shows ON after each
        // click.
        Config.Settings.IsKG = !Config.Settings.IsKG;
        btn_KG.image.sprite = (Config.Settings.IsKG ? KG_ON : KG_OFF);
        btn_LB.image.sprite = (Config.Settings.IsKG ? LB_OFF : LB_ON);
    }

    /// <summary>
    /// 联系我们
    /// </summary>
    public void OnContactBtnClick()
    {
        AudioManager.Current.PlaySound(AUDIO.UI_UPGRADE_BTN_CLICK);
        GameHelper.Current.Feedback();
    }

    /// <summary>
    /// 玩法按钮响应事件
    /// </summary>
    public void OnHelpBtnClick()
    {
        AudioManager.Current.PlaySound(AUDIO.UI_UPGRADE_BTN_CLICK);
    }

    /// <summary>
    /// 关闭设置界面
    /// </summary>
    public void OnCloseSreen()
    {
        AudioManager.Current.PlaySound(AUDIO.UI_UPGRADE_BTN_CLICK);
        // Both groups are parked at fixed world positions, x −200 and x 900 at y 265. The next
        // OnSettingBtnClick slides them back from there.
        btn_Sound_Music.transform.position = new Vector3(-200, 265, 0);
        btn_KG_LB.transform.position = new Vector3(900, 265, 0);
        settingLayer.SetActive(false);
    }

    public void OnFreeGameBtnClick()
    {
        AudioManager.Current.PlaySound(AUDIO.UI_UPGRADE_BTN_CLICK);
        FreeGameLayer.SetActive(true);
        // CloseAction is assigned before Show so the web view manager can call OnFreeGameClose to
        // hide the layer. OnFreeGameBackClose closes the view itself and then hides the layer.
        UnityWebViewManager.CloseAction = OnFreeGameClose;
        UnityWebViewManager.Instance.Show();
    }

    public void OnFreeGameBackClose()
    {
        UnityWebViewManager.Instance.Close();
        FreeGameLayer.SetActive(false);
    }

    public void OnFreeGameClose()
    {
        FreeGameLayer.SetActive(false);
    }
}
