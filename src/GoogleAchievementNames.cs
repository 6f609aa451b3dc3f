/// <summary>
/// String constants for achievement and event identifiers, 37 in all: 31 prefixed achievement_ and
/// 6 prefixed event_, the same counts as AchievementName's common and event members. Because they
/// are const, callers in other assemblies pick up a changed value only when rebuilt. Nothing in
/// this class ties a constant to an AchievementName value, and the order here differs from that
/// enum.
/// </summary>
public static class GoogleAchievementNames 
{
    public const string achievement_blue_watcher = "ACHIEVEMENT_ID_BLUE_WATCHER";
    public const string achievement_blue_collector = "ACHIEVEMENT_ID_BLUE_COLLECTOR";
    public const string achievement_green_watcher = "ACHIEVEMENT_ID_GREEN_WATCHER";
    /// <summary>
    /// horizon_explosive_1, look_up_to_1 and detonator_1 keep the numeric suffix that their
    /// AchievementName members also carry.
    /// </summary>
    public const string achievement_horizon_explosive_1 = "ACHIEVEMENT_ID_HORIZON_EXPLOSIVE_1";
    public const string achievement_blue_pumped_2 = "ACHIEVEMENT_ID_BLUE_PUMPED_2";
    public const string achievement_look_up_to_1 = "ACHIEVEMENT_ID_LOOK_UP_TO_1";
    public const string achievement_green_collector = "ACHIEVEMENT_ID_GREEN_COLLECTOR";
    /// <summary>
    /// The six event_ constants are scattered among the achievements, not grouped at the end as
    /// AchievementName's event members are.
    /// </summary>
    public const string event_coins_spent = "EVENT_ID_COINS_SPENT";
    public const string achievement_meerkanamite = "ACHIEVEMENT_ID_MEERKANAMITE";
    public const string achievement_purple_collector = "ACHIEVEMENT_ID_PURPLE_COLLECTOR";
    public const string achievement_fosforkat = "ACHIEVEMENT_ID_FOSFORKAT";
    public const string achievement_yellow_watcher = "ACHIEVEMENT_ID_YELLOW_WATCHER";
    public const string achievement_green_pumped_1 = "ACHIEVEMENT_ID_GREEN_PUMPED_1";
    public const string achievement_green_pumped_2 = "ACHIEVEMENT_ID_GREEN_PUMPED_2";
    public const string event_rewarded_video_chest_watched = "EVENT_ID_REWARDED_VIDEO_CHEST_WATCHED";
    public const string event_rewarded_video_diamonds_watched = "EVENT_ID_REWARDED_VIDEO_DIAMONDS_WATCHED";
    /// <summary>
    /// This name ends in _1, although the AchievementName member OneForAllAllForOne has no number.
    /// </summary>
    public const string achievement_one_for_all_all_for_one_1 = "ACHIEVEMENT_ID_ONE_FOR_ALL_ALL_FOR_ONE_1";
    public const string achievement_detonator_1 = "ACHIEVEMENT_ID_DETONATOR_1";
    public const string achievement_yellow_pumped_1 = "ACHIEVEMENT_ID_YELLOW_PUMPED_1";
    public const string achievement_yellow_pumped_2 = "ACHIEVEMENT_ID_YELLOW_PUMPED_2";
    public const string achievement_red_watcher = "ACHIEVEMENT_ID_RED_WATCHER";
    public const string achievement_meerkatcerine = "ACHIEVEMENT_ID_MEERKATCERINE";
    public const string event_diamonds_spent = "EVENT_ID_DIAMONDS_SPENT";
    public const string achievement_blue_pumped_1 = "ACHIEVEMENT_ID_BLUE_PUMPED_1";
    public const string achievement_social_meerkat = "ACHIEVEMENT_ID_SOCIAL_MEERKAT";
    public const string achievement_red_collector = "ACHIEVEMENT_ID_RED_COLLECTOR";
    public const string achievement_yellow_collector = "ACHIEVEMENT_ID_YELLOW_COLLECTOR";
    public const string event_coins_earned = "EVENT_ID_COINS_EARNED";
    public const string achievement_hiker = "ACHIEVEMENT_ID_HIKER";
    public const string event_diamonds_earned = "EVENT_ID_DIAMONDS_EARNED";
    public const string achievement_walker = "ACHIEVEMENT_ID_WALKER";
    public const string achievement_purple_watcher = "ACHIEVEMENT_ID_PURPLE_WATCHER";
    public const string achievement_purple_pumped_1 = "ACHIEVEMENT_ID_PURPLE_PUMPED_1";
    public const string achievement_purple_pumped_2 = "ACHIEVEMENT_ID_PURPLE_PUMPED_2";
    /// <summary>
    /// The walker, hiker and marathonist constants have no suffix, like their AchievementName
    /// members.
    /// </summary>
    public const string achievement_marathonist = "ACHIEVEMENT_ID_MARATHONIST";
    public const string achievement_red_pumped_1 = "ACHIEVEMENT_ID_RED_PUMPED_1";
    public const string achievement_red_pumped_2 = "ACHIEVEMENT_ID_RED_PUMPED_2";
}
