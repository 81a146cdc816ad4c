/*
 * Wraps PlayerPrefs for all saved game data: the user profile as one JSON string, and flags and
 * counters as ints. Bools are stored as 1 or 0 and read back by comparing with 1, and each getter
 * supplies its own default for a missing key. Per-mode and per-level keys are made by appending
 * the enum name or level number to a base key. No method here calls PlayerPrefs.Save.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;

public static class DataUtil
{
    /// <summary>
    /// These strings are the stored key names; renaming one makes earlier saved values unreachable.
    /// </summary>
    private static string USER_SAVE_KEY = "user_save_key";
    private static string VIBRATE_SAVE_KEY = "vibrate_save_key";
    private static string MUSIC_SAVE_KEY = "music_save_key";
    private static string NUMBER_OF_PLAYED_GAME_KEY = "number_of_played_game_key";
    private static string MAX_PERFECT_STREAK_KEY = "max_perfect_streak_key";
    private static string MAX_SCORE_WITHOUT_TOUCH_BORDER_KEY = "max_score_without_touch_the_border";
    private static string BASKET_SCORED_KEY = "basket_scored_key";
    private static string NUMBER_OF_PERFECTS_KEY = "number_of_perfect_key";
    private static string BEST_SCORE_KEY = "best_score_key";
    private static string SHOW_TUT_KEY = "show_tut_key";
    private static string RATING_KEY = "rating_key";
    private static string LEVEL_STARS = "level_star_key";

    // save others userinfo to json

    public static UserInfo LoadUserInfo()
    {
        string json = PlayerPrefs.GetString(USER_SAVE_KEY, string.Empty);
        // On first run, with no stored JSON, a default profile is returned (one ball and one hoop
        // unlocked, stage 1, zero gold); it is not saved here.
        if (string.IsNullOrEmpty(json)) // no data
        {
            UserInfo info = new UserInfo
            {
                currentBallItemName = "Ball_Default_2",
                currentHoopItemName = "Hoop_1",
                golds = 0,
                unlockedBalls = new List<string>() { "Ball_Default_2" },
                unlockedHoops = new List<string>() { "Hoop_1"},
                highestStage= 1
            };
            return info;
        }
        // The defaults above apply only when nothing is stored; otherwise the profile comes
        // entirely from the saved JSON.
        UserInfo userInfo = JsonUtility.FromJson<UserInfo>(json);

        return userInfo;
    }

    public static void SaveUserInfo(UserInfo info)
    {
        string json = JsonUtility.ToJson(info);
        Debug.Log("DataUtil: SaveUserInfo [" + json + "]");
        PlayerPrefs.SetString(USER_SAVE_KEY, json);
    }

    public static void SetVibrate(bool isVibrate)
    {
        PlayerPrefs.SetInt(VIBRATE_SAVE_KEY, isVibrate ? 1 : 0);
    }

    public static bool GetVibrate()
    {
        // Vibration defaults to on (1) until set; music below does the same.
        return PlayerPrefs.GetInt(VIBRATE_SAVE_KEY, 1) == 1;
    }

    public static void SetMusic(bool isOn)
    {
        PlayerPrefs.SetInt(MUSIC_SAVE_KEY, isOn ? 1 : 0);
    }

    public static bool GetMusic()
    {
        return PlayerPrefs.GetInt(MUSIC_SAVE_KEY, 1) == 1;
    }

    public static void SetBestScore(int bestSocre, GameModeType type)
    {
        // The key is the base plus the enum name, for example ARCADE gives "best_score_keyARCADE",
        // so each mode keeps its own best score.
        PlayerPrefs.SetInt(BEST_SCORE_KEY + type, bestSocre);
    }

    public static int GetBestScore(GameModeType type)
    {
        return PlayerPrefs.GetInt(BEST_SCORE_KEY + type, 0);
    }

    public static void SetShowTutorial(bool isTrue, GameModeType type)
    {
        PlayerPrefs.SetInt(SHOW_TUT_KEY + type, isTrue ? 1 : 0);
    }

    public static bool GetShowTutorial(GameModeType type)
    {
        // The tutorial counts as pending (default 1) for a mode until it is set false for that
        // mode.
        return PlayerPrefs.GetInt(SHOW_TUT_KEY + type, 1) == 1;
    }

    //use it to question how many times user played - to show ads follow number of gamesCount times
    public static int GetNumberOfPlayedGame()
    {
        return PlayerPrefs.GetInt(NUMBER_OF_PLAYED_GAME_KEY, 0);
    }

    public static void SetNumberOfPlayedGame(int number)
    {
        PlayerPrefs.SetInt(NUMBER_OF_PLAYED_GAME_KEY, number);
    }

    public static int GetMaxPerfectStreak()
    {
        return PlayerPrefs.GetInt(MAX_PERFECT_STREAK_KEY, 0);
    }

    public static void SetMaxPerfectStreak(int number)
    {
        PlayerPrefs.SetInt(MAX_PERFECT_STREAK_KEY, number);
    }

    public static int GetNumberOfPerfects()
    {
        return PlayerPrefs.GetInt(NUMBER_OF_PERFECTS_KEY, 0);
    }

    public static void SetNumberOfPerfects(int number)
    {
        PlayerPrefs.SetInt(NUMBER_OF_PERFECTS_KEY, number);
    }

    public static int GetMaxScoreWithoutTouchBorder()
    {
        return PlayerPrefs.GetInt(MAX_SCORE_WITHOUT_TOUCH_BORDER_KEY, 0);
    }

    public static void SetMaxScoreWithoutTouchBorder(int number)
    {
        PlayerPrefs.SetInt(MAX_SCORE_WITHOUT_TOUCH_BORDER_KEY, number);
    }

    public static int GetNumberOfScoredBasket()
    {
        return PlayerPrefs.GetInt(BASKET_SCORED_KEY, 0);
    }

    public static void SetNumberOfScoredBasket(int number)
    {
        PlayerPrefs.SetInt(BASKET_SCORED_KEY, number);
    }

    public static void SetRating(bool isRated)
    {
        PlayerPrefs.SetInt(RATING_KEY, isRated ? 1 : 0);
    }

    public static bool GetRating()
    {
        // Defaults to not rated until SetRating(true) is called.
        return (PlayerPrefs.GetInt(RATING_KEY, 0)==1);
    }

    public static void SetStarsForLevel(int stars, int level)
    {
        // Level 3 uses the key "level_star_key3"; a level never saved reads as 0 stars.
        PlayerPrefs.SetInt(LEVEL_STARS + level, stars);
    }

    public static int GetStarsOfLevel(int level)
    {
        return PlayerPrefs.GetInt(LEVEL_STARS + level,0);
    }
}
