/// <summary>
/// Maps readable names to Google Play Games IDs for achievements and leaderboards, with the kind
/// shown by the achievement_ or leaderboard_ prefix. The leaderboards cover endless mode and four
/// timer-mode tiers: novice, beginner, intermediate and expert. speedo_Digital passes
/// achievement_gag_it, achievement_flogging_it, achievement_crack_it and achievement_flying_low to
/// UnlockNormalAchievement at 120, 135, 140 and 150. These are const, so each value is compiled
/// into the code that uses it. Every ID must match the game's Play Games setup; if one is changed,
/// that unlock or score submission goes to a different or missing entry.
/// </summary>
public static class LeaderboardResources
{  
    public const string achievement_2x_prime = "CgkI-Z3Q-pMGEAIQIQ";
    public const string leaderboard_novice_timer_mode = "CgkI-Z3Q-pMGEAIQCA";
    public const string achievement_the_impossible = "CgkI-Z3Q-pMGEAIQFw";
    public const string achievement_crack_it = "CgkI-Z3Q-pMGEAIQCw";
    public const string leaderboard_expert_timer_mode = "CgkI-Z3Q-pMGEAIQCg";
    public const string achievement_ripping_it_up = "CgkI-Z3Q-pMGEAIQFA";
    public const string leaderboard_intermediate_timer_mode = "CgkI-Z3Q-pMGEAIQCQ";
    public const string achievement_the_backyard = "CgkI-Z3Q-pMGEAIQDg";
    public const string achievement_resurrector = "CgkI-Z3Q-pMGEAIQGg";
    public const string achievement_broken_wings = "CgkI-Z3Q-pMGEAIQEg";
    public const string achievement_play_endless_mode = "CgkI-Z3Q-pMGEAIQLA";
    public const string achievement_pucker_factor = "CgkI-Z3Q-pMGEAIQAg";
    public const string achievement_sweeper = "CgkI-Z3Q-pMGEAIQDw";
    public const string achievement_timer_prime = "CgkI-Z3Q-pMGEAIQIw";
    public const string achievement_almost_there = "CgkI-Z3Q-pMGEAIQFg";
    public const string achievement_eat_asphalt = "CgkI-Z3Q-pMGEAIQEQ";
    public const string achievement_angel_wings = "CgkI-Z3Q-pMGEAIQHA";
    public const string achievement_coin_collector_champ = "CgkI-Z3Q-pMGEAIQGQ";
    public const string achievement_invincible_prime = "CgkI-Z3Q-pMGEAIQJw";
    public const string achievement_gag_it = "CgkI-Z3Q-pMGEAIQBA";
    public const string achievement_flying_low = "CgkI-Z3Q-pMGEAIQDA";
    public const string achievement_stitch_the_line = "CgkI-Z3Q-pMGEAIQAw";
    public const string achievement_magnet_star = "CgkI-Z3Q-pMGEAIQJA";
    public const string achievement_nitro_prime = "CgkI-Z3Q-pMGEAIQHw";
    public const string leaderboard_endless_mode = "CgkI-Z3Q-pMGEAIQAA";
    public const string achievement_poser = "CgkI-Z3Q-pMGEAIQDQ";
    public const string achievement_ride_general = "CgkI-Z3Q-pMGEAIQLg";
    public const string achievement_ride_captain = "CgkI-Z3Q-pMGEAIQFQ";
    public const string achievement_nitro_star = "CgkI-Z3Q-pMGEAIQHQ";
    public const string achievement_no_fuel_left = "CgkI-Z3Q-pMGEAIQEA";
    public const string leaderboard_beginner_timer_mode = "CgkI-Z3Q-pMGEAIQBw";
    public const string achievement_timer_star = "CgkI-Z3Q-pMGEAIQIg";
    public const string achievement_power_ups_prime = "CgkI-Z3Q-pMGEAIQKA";
    public const string achievement_magnet_prime = "CgkI-Z3Q-pMGEAIQJQ";
    public const string achievement_unlock_bikes = "CgkI-Z3Q-pMGEAIQKQ";
    public const string achievement_life_walker = "CgkI-Z3Q-pMGEAIQGw";
    public const string achievement_upgrade_bikes = "CgkI-Z3Q-pMGEAIQKg";
    public const string achievement_road_rash = "CgkI-Z3Q-pMGEAIQEw";
    public const string achievement_flogging_it = "CgkI-Z3Q-pMGEAIQBQ";
    public const string achievement_play_timer_mode = "CgkI-Z3Q-pMGEAIQLQ";
    public const string achievement_thirteen = "CgkI-Z3Q-pMGEAIQAQ";
    public const string achievement_2x_star = "CgkI-Z3Q-pMGEAIQIA";
    public const string achievement_invincible_star = "CgkI-Z3Q-pMGEAIQJg";
}
