/*
 * Sets the Image on the same object to the sprite for a game state. Freeze and Fire each get their
 * own sprite, and any other state gets the background chosen in the saved settings.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game
{
    /// <summary>
    /// 游戏背景:正常时用已选的背景,冰冻和火焰时换成对应的背景
    /// </summary>
    public class ChangeBackGround : MonoBehaviour
    {
        public Sprite[] BGArray = new Sprite[8];
        public Sprite FreezeBG;
        public Sprite FireBG;

        public void Change(PlayManagerState state)
        {
            Image bg = GetComponent<Image>();
            switch (state)
            {
                case PlayManagerState.Freeze:
                    bg.sprite = FreezeBG;
                    break;
                case PlayManagerState.Fire:
                    bg.sprite = FireBG;
                    break;
                default:
                    // BackGroundCurrentIndex must be below the length of BGArray, which is 8 by
                    // default; a larger index throws IndexOutOfRangeException.
                    bg.sprite = BGArray[Config.Settings.BackGroundCurrentIndex];
                    break;
            }
        }
    }
}
