/*
 * A prop's shop entry: its id, count, text fields and type, and how it is paid for, which is coins
 * unless set otherwise.
 */
namespace Assets.Scripts.Entity
{
    /// <summary>
    /// 道具信息
    /// </summary>
    public class PropsInfo
    {
        public int P_ID;
        public int P_Count;
        public string P_Title;
        public string P_Dis;
        public string P_Sprice;
        public PropsType P_Type;
        public PropBuyType P_BuyType = PropBuyType.Coins;
    }
}
