/*
 * Keeps the player's saved UserInfo in a static field, loaded through DataUtil on first access,
 * and writes it back after every change to the stage, equipped items, gold or unlocked items.
 * Every setter reads through GetUserInfo, so each one depends on loading having succeeded.
 */
using UnityEngine;

public class BasketUser  {

    static UserInfo info = null;

    /// <summary>
    /// A null load result is not cached, so loading is tried again on each call until it succeeds.
    /// </summary>
    public static UserInfo GetUserInfo()
    {
        if (info != null)
        {
            return info;
        }

        info = DataUtil.LoadUserInfo();
        if (info == null) return null;

        return info;
    }

    public static void SaveUserInfo()
    {
        // Saves the cached object as it is, without loading it first.
        DataUtil.SaveUserInfo(info);
    }

    public static int GetHighestUnlockedStage()
    {
        return GetUserInfo().highestStage;
    }

    public static void SetHighestStage( int stageNumber)
    {
        // Only raises the stage. For example, with highest 5, passing 3 or 5 changes nothing and
        // skips the save.
        if (stageNumber <= GetUserInfo().highestStage)
            return;

        GetUserInfo().highestStage = stageNumber;
        SaveUserInfo();
    }

    public static void SetUsedBall( string ballName)
    {
        GetUserInfo().currentBallItemName = ballName;
        SaveUserInfo();
    }

    public static void SetUsedHoop(string hoopName )
    {
        GetUserInfo().currentHoopItemName = hoopName;
        SaveUserInfo();
    }

    public static void SetGolds( int gold)
    {
        GetUserInfo().golds = gold;
        SaveUserInfo();
    }

    public static void UnlockHoop( string hoopName)
    {
        // Checked first so each name is listed only once, and a duplicate causes no save.
        if (!IsUnlockThisHoop(hoopName))
        {
            GetUserInfo().unlockedHoops.Add(hoopName);
            SaveUserInfo();
        }
    }
    public static void UnlockBall( string ballName)
    {
        if (!IsUnlockThisBall(ballName))
        {
            GetUserInfo().unlockedBalls.Add(ballName);
            SaveUserInfo();
        }
    }
    public static bool IsUnlockThisBall( string item)
    {
        return GetUserInfo().unlockedBalls.Contains(item);
    }

    public static bool IsUnlockThisHoop( string item)
    {
        return GetUserInfo().unlockedHoops.Contains(item);
    }
}
