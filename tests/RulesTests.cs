/*
 * Checks rules of the game's data classes without a scene. It covers the profile defaults and
 * their save and load through PlayerPrefs, the copy of a mode's settings made for one game, and
 * how loading infos compare.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Rules of the game's own code that need no scene.</summary>
[Collection(InProcess.Collection)]
public class RulesTests
{
    [Fact]
    public void ProfileStartsWithTheDefaultItemsAndRoundTripsThroughPlayerPrefs()
    {
        // Deleting every key first makes the load below fall back to the defaults.
        PlayerPrefs.DeleteAll();
        var fresh = DataUtil.LoadUserInfo();
        Assert.Equal("Ball_Default_2", fresh.currentBallItemName);
        Assert.Equal(new List<string> { "Hoop_1" }, fresh.unlockedHoops);

        fresh.golds = 120;
        fresh.unlockedBalls.Add("Ball_Fire");
        DataUtil.SaveUserInfo(fresh);
        Engine.Reset();
        var loaded = DataUtil.LoadUserInfo();
        Assert.Equal(120, loaded.golds);
        Assert.Equal(new List<string> { "Ball_Default_2", "Ball_Fire" }, loaded.unlockedBalls);
        Assert.Equal(1, loaded.highestStage);
    }

    [Fact]
    public void ModeConfigIsClonedSoAGameCannotSpendTheSharedContinues()
    {
        // continuesTimes is left unset here, yet the shared copy still reads 1 after the clone
        // spends one.
        var shared = new GameModeInfo { modeType = GameModeType.TIME, beginTime = 60, tutorial = "t" };
        var clone = shared.Clone();
        clone.continuesTimes--;
        Assert.Equal(1, shared.continuesTimes);
        Assert.Equal(60, clone.beginTime);
        Assert.Equal(GameModeType.TIME, clone.modeType);
    }

    [Fact]
    public void LoadingInfosMatchByKeyAlone()
    {
        // The first argument and the trailing false are ignored by equality: only the key decides.
        Assert.True(new PopupLoadingInfo("one", "k").Equals(new PopupLoadingInfo("two", "k", false)));
        Assert.False(new PopupLoadingInfo("one", "k").Equals(new PopupLoadingInfo("one", "j")));
    }
}
