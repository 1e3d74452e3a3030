/*
 * Writes a whole number of seconds into the Text component on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game
{
    /// <summary>
    /// 倒计时显示
    /// </summary>
    public class TimeDJS : MonoBehaviour
    {
        public void SetSecond(int second)
        {
            GetComponent<Text>().text = second.ToString();
        }
    }
}
