/*
 * Holds the leaderboard identifier as a compile-time constant.
 */
using System;

public static class Constants
{
    public const String leaderboard_build_the_wall = "LEADERBOARD_ID_PLACEHOLDER";
}
