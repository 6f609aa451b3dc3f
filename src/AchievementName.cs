/// <summary>
/// Achievement identifiers with explicit values: 0 to 30 are regular achievements and 31 to 36 are
/// events, which ICustomAchievements.SubmitEvent takes along with a count.
/// </summary>
public enum AchievementName
{
    //Common
    SocialMeerkat = 0,	
    Fosforkat = 1,	
    Meerkatcerine = 2,	
    Meerkanamite = 3,	
    Walker = 4,	
    Hiker = 5,	
    Marathonist = 6,
    /// <summary>
    /// The second level of each colour's Pumped pair follows the first directly, except red, whose
    /// RedPumped2 sits at 12.
    /// </summary>
    RedPumped1 = 7,
    HorizonExplosive1 = 8,	
    LookUpTo1 = 9,	
    OneForAllAllForOne = 10,	
    Detonator1 = 11,	
    RedPumped2 = 12,
    YellowPumped1 = 13,	
    YellowPumped2 = 14,
    BluePumped1 = 15,	
    BluePumped2 = 16,
    GreenPumped1 = 17,	
    GreenPumped2 = 18,
    PurplePumped1 = 19,	
    PurplePumped2 = 20,
    RedCollector = 21,
    RedWatcher = 22,	
    YellowCollector = 23,
    YellowWatcher = 24,	
    BlueCollector = 25,
    BlueWatcher = 26,	
    GreenCollector = 27,
    GreenWatcher = 28,	
    PurpleCollector = 29,
    PurpleWatcher = 30,	

    //Events
    CoinsSpentEvent = 31,
    RewardedVideoChestWatchedEvent = 32,
    RewardedVideoDiamondsWatchedEvent = 33,
    DiamondsSpentEvent = 34,
    CoinsEarnedEvent = 35,
    DiamondsEarnedEvent = 36
}
