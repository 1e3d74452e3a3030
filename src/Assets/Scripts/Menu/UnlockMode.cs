/*
 * Shows and spins one mode icon, chosen by senceLevel, whose sprite depends on whether the mode is
 * unlocked. BindData treats level 2 as always unlocked. Levels 3 to 6 read their Config.Settings
 * flag, and while it is false they set it from whether GameHelper.Current.HaiCha returns zero or
 * less, then save. Update reruns BindData after a purchase flag of 1 for level 5 or 11 for level
 * 6. It then writes −2, which UnlockMessage reads to close its pop-up.
 */
using UnityEngine;
using Assets.Scripts.Pause;
using Assets.Scripts.Helpers;

public class UnlockMode : MonoBehaviour
{
    #region params
    /// <summary>
    /// Stays false when Config.Settings is null or senceLevel matches no branch.
    /// </summary>
    private bool unLock;
    /// <summary>
    /// Values 2 to 6 select a mode; below 2 the sprite is left untouched.
    /// </summary>
    public int senceLevel = 2;
    private float selfRoateSpeed = 1f;
    /// <summary>
    /// Each frame rotates by _rotDir × selfRoateSpeed × PauseRealTime.deltaTime about z, which is
    /// −12 times the delta with the defaults.
    /// </summary>
    private float _rotDir = -12f;
    #endregion

    void Start()
    {
        BindData();
    }
    void BindData()
    {
        if (Config.Settings != null)
        {
            int outValue = 0;
            if (senceLevel == 2)
            {
                unLock = true;
            }
            else if (senceLevel == 3)
            {
                //木镖
                if (!Config.Settings.UnLockDarts)
                {
                    outValue = GameHelper.Current.HaiCha(SenceName.DartsScreen);
                    // Once this flag is true it is never rechecked, so an unlock stays permanent
                    // in the saved settings.
                    Config.Settings.UnLockDarts = outValue <= 0;
                }
                unLock = Config.Settings.UnLockDarts;
            }
            else if (senceLevel == 4)
            {
                //行动派
                if (!Config.Settings.UnlockAction)
                {
                    outValue = GameHelper.Current.HaiCha(SenceName.ActionScreen);
                    Config.Settings.UnlockAction = outValue <= 0;
                }
                unLock = Config.Settings.UnlockAction;
            }
            else if (senceLevel == 5)
            {
                //计时赛
                if (!Config.Settings.UnLockTimeRush)
                {
                    outValue = GameHelper.Current.HaiCha(SenceName.TimeRushScreen);
                    Config.Settings.UnLockTimeRush = outValue <= 0;
                }
                unLock = Config.Settings.UnLockTimeRush;
            }
            else if (senceLevel == 6)
            {
                //zen
                if (!Config.Settings.UnLockZen)
                {
                    outValue = GameHelper.Current.HaiCha(SenceName.ZenScreen);
                    Config.Settings.UnLockZen = outValue <= 0;
                }
                unLock = Config.Settings.UnLockZen;
            }
        }

        if (senceLevel >= 2)
        {
            // For example, a locked level 4 loads "Images/ModeSelect/mode/4_unlock", and an
            // unlocked one loads "Images/ModeSelect/mode/4".
            string unLockString = unLock ? string.Empty : "_unlock";

            string picPath = string.Format("Images/ModeSelect/mode/" + senceLevel + unLockString);

            Sprite currentSpImg = Resources.Load<Sprite>(picPath);

            SpriteRenderer sr = this.gameObject.GetComponent<SpriteRenderer>();
            sr.sprite = currentSpImg;
        }
        // Saves any unlock flag newly set above.
        GameHelper.Current.SaveSettings();
    }
    void Update()
    {
        this.transform.Rotate(new Vector3(0, 0, _rotDir) * selfRoateSpeed * PauseRealTime.deltaTime);

        // Only levels 5 and 6 react to purchase results; other levels leave the flag as it is.
        if (senceLevel == 5 && GlobalContext.Current.BuySuccesedFlag == 1)
        {
            BindData();
            GlobalContext.Current.BuySuccesedFlag = -2;

        }
        else if (senceLevel == 6 && GlobalContext.Current.BuySuccesedFlag == 11)
        {
            BindData();
            GlobalContext.Current.BuySuccesedFlag = -2;
        }
    }
}
