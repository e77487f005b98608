/// <summary>
/// Holds string identifiers as compile-time constants, one with a leaderboard prefix and eight with
/// an achievement prefix. Because they are const, each value is embedded in the code that reads it,
/// so changing one means rebuilding those callers.
/// </summary>
public static class GPGSIds {
public const string leaderboard_the_best_score = "YOUR_LEADERBOARD_THE_BEST_SCORE_ID";
public const string achievement_dr_888 = "YOUR_ACHIEVEMENT_DR_888_ID";
public const string achievement_fun_888 = "YOUR_ACHIEVEMENT_FUN_888_ID";
public const string achievement_888_hero = "YOUR_ACHIEVEMENT_888_HERO_ID";
public const string achievement_fresh_start = "YOUR_ACHIEVEMENT_FRESH_START_ID";
public const string achievement_888_mania = "YOUR_ACHIEVEMENT_888_MANIA_ID";
public const string achievement_888_you_are_the_one = "YOUR_ACHIEVEMENT_888_YOU_ARE_THE_ONE_ID";
public const string achievement_888_first_made = "YOUR_ACHIEVEMENT_888_FIRST_MADE_ID";
public const string achievement_888_expert = "YOUR_ACHIEVEMENT_888_EXPERT_ID";
}
