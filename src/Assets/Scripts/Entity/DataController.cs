/// <summary>
/// 场景召唤
/// </summary>
public enum SenceName
{
    /// <summary>
    /// Each member has an explicit number, so renaming is harmless but renumbering changes any
    /// scene stored, saved or compared as an integer.
    /// </summary>
    MenuSreen = 0,
    ModeSelectScreen = 1,
    StoreScreen = 2,
    KnifeBuyScreen = 3,
    PropsBuyScreen = 4,
    PlaySplashScreen = 5,
    ClassicScreen = 6,
    TimeRushScreen = 7,
    DartsScreen = 8,
    ZenScreen = 9,
    ActionScreen = 10,
    GameOverScreen = 11,
    SplashScreen = 12,
    None = 13,
}
//需要类型
public enum NeedType
{
    NeedCoins = 0,
    NeedGoldenApp = 1,
    NeedTickets = 2,
}
/// <summary>
/// 游戏状态
/// </summary>
public enum GameState
{
    None = 0,
    CountDown = 1,
    Play = 2,
    Over_Bomb = 3,
    Over_More = 4,
    Over_TimeUp = 5,
    WaitSaveMe = 6,
}
/// <summary>
/// 玩法状态
/// </summary>
public enum PlayManagerState
{
    /// <summary>
    /// Normal is 0, so a PlayManagerState field left at its default reads as Normal.
    /// </summary>
    Normal=0,//正常
    Freeze=1,//冰冻
    Fire=2//火焰
}
