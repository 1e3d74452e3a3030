using UnityEngine;

/// <summary>
/// 水果信息
/// </summary>
public class FruitInfo
{
    public int ID;
    public string Name;
    /// <summary>
    /// 污渍颜色
    /// </summary>
    public Color WuZiColor = Color.white;
    /// <summary>
    /// 漏掉时增加的重量
    /// </summary>
    public int SelfWeight;
    /// <summary>
    /// 正常和火焰模式下的出现几率
    /// </summary>
    public float NormalGaiLv;
    public float Fire_GaiLv;

    public FruitInfo(int id, string name)
    {
        ID = id;
        Name = name;
    }
}
