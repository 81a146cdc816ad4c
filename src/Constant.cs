/*
 * Shared tuning values and link strings read across the game.
 */
using UnityEngine;

public static class Constant
{
    /// <summary>
    /// These are public static fields rather than const, so code elsewhere can change them at
    /// runtime.
    /// </summary>
    public static string RATING_URL = @"https://play.google.com/store/apps/details?id=com.obnero.basekteballprotap";
    public static string MOREGAME_URL = @"https://play.google.com/store/apps/developer?id=ObneRo";
    public static int SHOW_ADS_PER_NUMBER_OF_GAMES = 1;

    public static float HOOP_ACTION_DURATION = 0.75f;
    public static float HOOP_APPEAR_DURATION = 0.5f;
    public static float TIME_DECREASE_RATIO = 0.97f;
   public static float START_GAME_DURATION = 0.5f;
    public static int MAX_LIVES = 10;
    public static float WATCH_VIDEO_DURATION = 10;

    /// <summary>
    /// 60 * 60 = 3600, which per the note is one hour in seconds.
    /// </summary>
    public static long NOTIFICATION_WAIT_TIME = 60 * 60; // 1 hour

    public static float STAGE_GAME_END_SHOW_DURATION = 3;

    public static int STAGE_MAX_NUMBER = 999;

    public static float SPECIAL_EFEFCT_DURATION = 20;
}
