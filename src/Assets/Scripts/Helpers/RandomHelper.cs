/*
 * Draws random ints, floats and bools from one shared System.Random. It also picks a list index
 * with a chance proportional to the weight at that index.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Helpers
{
    public class RandomHelper
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// min到max之间的整数,不包括max
        /// </summary>
        public static int GetInt(int min, int max)
        {
            return random.Next(min, max);
        }

        public static float GetFloat(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }

        public static bool GetBool()
        {
            return random.Next(2) == 0;
        }

        /// <summary>
        /// 按几率选出一个下标,没有可选的返回-1
        /// </summary>
        public static int WhileCreate(List<float> gaiLvList)
        {
            float total = 0;
            foreach (float gaiLv in gaiLvList)
            {
                // Zero and negative weights count as nothing and can never be picked; a list that
                // is empty or all zero gives -1.
                total += gaiLv > 0 ? gaiLv : 0;
            }
            if (total <= 0)
            {
                return -1;
            }
            // Example: weights [2, 0, 3] total 5. A draw of 1.5 drops below zero at index 0. A
            // draw of 2.5 leaves 0.5 after index 0, skips index 1 and lands on index 2.
            float value = GetFloat(0, total);
            for (int i = 0; i < gaiLvList.Count; i++)
            {
                if (gaiLvList[i] <= 0)
                {
                    continue;
                }
                value -= gaiLvList[i];
                if (value < 0)
                {
                    return i;
                }
            }
            // This is reached only if float rounding leaves the value at or above zero after the
            // last weight; the last positive index is then returned.
            return gaiLvList.FindLastIndex(gaiLv => gaiLv > 0);
        }
    }
}
