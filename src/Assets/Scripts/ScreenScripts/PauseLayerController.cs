/*
 * Hooks the pause layer's five buttons up to handlers on a ClassicUI found in the scene. If no
 * ClassicUI exists when Start runs, the buttons get no listeners.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseLayerController : MonoBehaviour
{
    public GameObject PauseLayer;

    public Button Btn_Muisc;
    public Button Btn_Sound;
    public Button Btn_Replay;
    public Button Btn_Menu;
    public Button Btn_GoOn;

    void Start()
    {
        // FindObjectOfType returns the first active ClassicUI, so only one of several would be
        // wired.
        ClassicUI _classicUI = FindObjectOfType<ClassicUI>();
        if (_classicUI != null)
        {
            Btn_Muisc.onClick.AddListener(_classicUI.OnMusicBtnClick);
            Btn_Sound.onClick.AddListener(_classicUI.OnSoundBtnClick);
            Btn_Replay.onClick.AddListener(_classicUI.OnRePlayBtnClick);
            Btn_Menu.onClick.AddListener(_classicUI.OnMenuBtnClick);
            Btn_GoOn.onClick.AddListener(_classicUI.OnGoOnBtnClick);
        }
    }
}
