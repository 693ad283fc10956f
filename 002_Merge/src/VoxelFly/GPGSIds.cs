/*
 * Holds string constants that name achievements and leaderboards, so callers refer to each entry
 * through a compile-time field rather than repeating the literal text.
 */
namespace VoxelFly
{
    /// <summary>
    /// Since the fields are const, their values are copied into calling assemblies at compile time,
    /// so changing one requires rebuilding those callers.
    /// </summary>
    public static class GPGSIds
    {
        /// <summary>
        /// Fields are unordered; the point achievements cover 100, 200, 300, 400, 500 and 1000.
        /// </summary>
        public const string achievement_300_points = "YOUR_ACHIEVEMENT_300_POINTS_ID";
        public const string achievement_100_points = "YOUR_ACHIEVEMENT_100_POINTS_ID";
        public const string achievement_500_points = "YOUR_ACHIEVEMENT_500_POINTS_ID";
        public const string achievement_earn_1000_with_hangglider = "YOUR_ACHIEVEMENT_EARN_1000_WITH_HANGGLIDER_ID";
        public const string achievement_400_points = "YOUR_ACHIEVEMENT_400_POINTS_ID";
        public const string achievement_200_points = "YOUR_ACHIEVEMENT_200_POINTS_ID";
        public const string achievement_play_with_5_planes = "YOUR_ACHIEVEMENT_PLAY_WITH_5_PLANES_ID";
        public const string achievement_no_move = "YOUR_ACHIEVEMENT_NO_MOVE_ID";
        public const string achievement_1000_points = "YOUR_ACHIEVEMENT_1000_POINTS_ID";
        public const string achievement_get_the_trap = "YOUR_ACHIEVEMENT_GET_THE_TRAP_ID";
        /// <summary>
        /// The two leaderboard ids sit among the achievements and are told apart only by their
        /// leaderboard_ prefix, not by position.
        /// </summary>
        public const string leaderboard_madness_highscore = "YOUR_LEADERBOARD_MADNESS_HIGHSCORE_ID";
        public const string achievement_earn_500_with_quadcopter = "YOUR_ACHIEVEMENT_EARN_500_WITH_QUADCOPTER_ID";
        public const string achievement_collect_5_traps = "YOUR_ACHIEVEMENT_COLLECT_5_TRAPS_ID";
        public const string achievement_reach_the_rain = "YOUR_ACHIEVEMENT_REACH_THE_RAIN_ID";
        public const string leaderboard_highscore = "YOUR_LEADERBOARD_HIGHSCORE_ID";
        public const string achievement_play_with_all_planes = "YOUR_ACHIEVEMENT_PLAY_WITH_ALL_PLANES_ID";
    }
}
