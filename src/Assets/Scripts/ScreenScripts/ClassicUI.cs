/*
 * Button handlers for the play scene, each of which plays the click sound first. Pause shows the
 * PauseLayer held by the scene's PauseLayerController and pauses; go-on hides it and resumes;
 * replay and menu resume before they act. The music and sound switches flip their flags in
 * Config.Settings.
 */
using UnityEngine;
using Assets.Scripts.Pause;

/// <summary>
/// 游戏场景的界面:分数、金苹果、最高分、连击和暂停
/// </summary>
public class ClassicUI : MonoBehaviour
{
    public FireComboController FireCombosController;
    public DefBombController DefCombController;
    public ScoreSprite scoreSprite;
    public ScoreSprite jinAppSprite;
    public ScoreSprite bestScoreSprite;

    /// <summary>
    /// 暂停按钮
    /// </summary>
    public void OnPauseBtnClick()
    {
        AudioManager.Current.PlaySound(AUDIO.UI_UPGRADE_BTN_CLICK);
        FindObjectOfType<PauseLayerController>().PauseLayer.SetActive(true);
        PauseController.Pause();
    }

    public void OnMusicBtnClick()
    {
        AudioManager.Current.PlaySound(AUDIO.UI_UPGRADE_BTN_CLICK);
        // The flag only changes in memory; this handler does not save it.
        Config.Settings.MusicOpen = !Config.Settings.MusicOpen;
        if (Config.Settings.MusicOpen)
            AudioManager.Current.PlayMusic(Config.BGMusicPath, true);
        else
            AudioManager.Current.StopMusic(Config.BGMusicPath);
    }

    public void OnSoundBtnClick()
    {
        AudioManager.Current.PlaySound(AUDIO.UI_UPGRADE_BTN_CLICK);
        Config.Settings.SoundOpen = !Config.Settings.SoundOpen;
    }

    public void OnRePlayBtnClick()
    {
        OnGoOnBtnClick();
        PlayerControl.Current.ReSetData();
    }

    public void OnMenuBtnClick()
    {
        OnGoOnBtnClick();
        // Entry 0 of Config.AllScreenNameList, turned to a string, names the scene that is loaded.
        Application.LoadLevel(Config.AllScreenNameList[0].ToString());
    }

    public void OnGoOnBtnClick()
    {
        AudioManager.Current.PlaySound(AUDIO.UI_UPGRADE_BTN_CLICK);
        FindObjectOfType<PauseLayerController>().PauseLayer.SetActive(false);
        PauseController.Resume();
    }
}
