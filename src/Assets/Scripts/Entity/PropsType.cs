/*
 * Declares the item categories as fixed integers 0 to 6, from DefBomb to Props.
 */
namespace Assets.Scripts.Entity
{
    public enum PropsType
    {
        DefBomb=0,
        SuperFruit=1,
        SuperDarts=2,
        SuperTimes=3,
        BG=4,
        Knife=5,
        Props=6,
    }
}
