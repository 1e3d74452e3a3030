/*
 * Declares the three ways a prop can be paid for, as fixed integers 0 to 2.
 */
namespace Assets.Scripts.Entity
{
    //道具购买方式
    public enum PropBuyType
    {
        Coins = 0,
        Money = 1,
        Tickets = 2,
    }
}
