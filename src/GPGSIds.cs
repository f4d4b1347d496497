/*
 * The Play Games achievement ids that GM unlocks by name. Each one is the matching
 * AchievementsHolder id, so an unlock sets that holder's flag when the achievements load.
 */
public static class GPGSIds
{
    public const string achievement_play_the_endless_mode_10_times = AchievementsHolder._PlayEndlessMode10Times_id;
    public const string achievement_play_the_timer_mode_10_times = AchievementsHolder._PlayTimerMode10Times_id;
    public const string achievement_crash_with_speed_above_130_kmphr = AchievementsHolder._CrashOver130kmph_id;
    public const string achievement_crash_with_speed_above_140_kmphr = AchievementsHolder._CrashOver140kmph_id;
    public const string achievement_crash_with_speed_above_145_kmphr = AchievementsHolder._CrashOver145kmph_id;
    public const string achievement_collect_the_5000_coins = AchievementsHolder._collect5000coins_id;
    public const string achievement_ride_5km_on_a_single_run = AchievementsHolder._Ride5kmsInsingleRun_id;
    public const string achievement_ride_10km_on_a_single_run = AchievementsHolder._Ride10kmsInsingleRun_id;
    public const string achievement_ride_20km_on_a_single_run = AchievementsHolder._Ride20kmsInsingleRun_id;
    public const string achievement_ride_30km_on_a_single_run = AchievementsHolder._Ride30kmsInsingleRun_id;
}
