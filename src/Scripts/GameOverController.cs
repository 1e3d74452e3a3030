/*
 * Fills the game-over screen from PlayerControl's result. Start resolves the resources bar,
 * ShowGameOver stores the score and ending type, and SetInfo draws the ending sprite and score and
 * awards coins once. OnSubmit saves the typed player name, and OnMenu loads the first listed
 * scene.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class GameOverController : MonoBehaviour {

    public Sprite[] OverTypeArray = new Sprite[4];
    public GameObject ScoreSpriteObj;
    ScoreSprite scoreSprite;
    public InputField PlayerName;
    public Image CurrentImage;
    public GameObject ResBarObj;

    private int _score = 0;
    private int overTypeIndex;
    ResourcesBarController rbc;

    // Use this for initialization
    void Start () {
        rbc = ResBarObj.GetComponent<ResourcesBarController>();
        ShowGameOver(PlayerControl.Current.CurrentScore, PlayerControl.Current.OverType);
        PlayerName.text =Config.Settings.PlayerName;
    }
    /// <summary>
    /// 显示游戏结束信息
    /// </summary>
    void SetInfo()
    {
        CurrentImage.sprite = OverTypeArray[overTypeIndex];
        scoreSprite =ScoreSpriteObj.GetComponent<ScoreSprite>();
        scoreSprite.SetOneNumber(_score,28);
        // AddCoins guards the reward, so showing this screen again for the same result pays
        // nothing more. The reward is a tenth of the score, rounded; for example, 257 gives 26
        // coins, and a reward of zero is skipped.
        if (!PlayerControl.Current.AddCoins)
        {
            PlayerControl.Current.AddCoins = true;
            int tOrgCoins =(int)Math.Round(PlayerControl.Current.CurrentScore * 0.1f);
            if (tOrgCoins > 0)
            {
                Config.Settings.AllCoins += tOrgCoins;
                rbc.AddEffect(0, "+" + tOrgCoins);
                rbc.ReBindData();
            }
        }
    }

    void ShowGameOver(int score, int overType)
    {
        _score = score;
        // Ending types above 3 share the last of the four sprites.
        overTypeIndex =overType>3?3:overType;
        SetInfo();
    }
    public void OnSubmit()
    {
        Config.Settings.PlayerName = PlayerName.text;
        Assets.Scripts.Helpers.GameHelper.Current.SaveSettings();
    }
    public void OnMenu()
    {
        Application.LoadLevel(Config.AllScreenNameList[0].ToString());
    }
}
