/*
 * Calls PopupManager directly in this process through InProcess, then checks what the following
 * commands print. It covers the reward, reward-info, classic end-game, end-game and stage-info
 * pop-ups. Each test starts with InProcess.Start, which clears PlayerPrefs and loads HomeScene.
 * The tests share one engine in one collection, so they never run at once.
 */
using UnityEngine;
using Xunit;

/// <summary>The pop-ups that PopupManager shows when it is called, though no screen calls it yet.</summary>
[Collection(InProcess.Collection)]
public class PopupCallTests
{
    static PopupManager Popups { get { return SingletonDontDestroy<PopupManager>.Instance; } }

    static ItemHolder Items { get { return SingletonDontDestroy<ItemHolder>.Instance; } }

    [Fact]
    public void RewardShowsTheBallOrTheHoopWithAGlowAndGetClosesIt()
    {
        InProcess.Start();
        // Showing a reward plays its sound at once; its content is checked only after 0.1 s.
        Assert.Contains("Sound: reward", InProcess.Capture(() => Popups.ShowReward(Items.GetBallItem("Ball_Fire"))));
        var ball = InProcess.Do("wait 0.1; look");
        Assert.Contains("Ball sprite=Ball_Fire", ball);
        Assert.Contains("Glow sprite=glow", ball);
        Assert.DoesNotContain("Glow", InProcess.Do("tap Get; wait 0.5; look"));

        // For a hoop item, the popup shows the basket sprite and no ball.
        Popups.ShowReward(Items.GetHoopItem("Hoop_2"));
        var hoop = InProcess.Do("wait 0.1; look");
        Assert.Contains("Basket sprite=Hoop_2_basket", hoop);
        Assert.DoesNotContain("Ball sprite", hoop);
    }

    [Fact]
    public void RewardInfoClosesOnOkAndTryGoesToTheGame()
    {
        InProcess.Start();
        Popups.ShowRewardInfo(Items.GetBallItem("Ball_Gold"));
        Assert.Contains("Ball sprite=Ball_Gold", InProcess.Do("wait 0.1; look"));
        Assert.DoesNotContain("Ball_Gold", InProcess.Do("tap OK; wait 0.5; look"));
        Popups.ShowRewardInfo(Items.GetBallItem("Ball_Gold"));
        // Try leaves the home screen for GameScene.
        Assert.Contains("scene GameScene", InProcess.Do("tap Try; wait 0.5; look"));
    }

    [Fact]
    public void ClassicEndShowsSpriteDigitsAndItsButtonsWork()
    {
        InProcess.Start();
        // Going to the Shop first means the final "scene HomeScene" can only come from the popup's
        // Home button.
        InProcess.Do("tap Shop; wait 0.1");
        bool retried = false;
        Popups.ShowEndGameClassic(12, 30, 2).SetRetryCallback(() => retried = true);
        var look = InProcess.Do("wait 0.5; look");
        // Numbers are drawn as one sprite tag per digit: score 12 gives tags 1 and 2, best 30
        // gives 3 and 0, and 2 stars give one tag.
        Assert.Contains("Score \"<sprite name=\"1\"><sprite name=\"2\">\"", look);
        Assert.Contains("Best \"<sprite name=\"3\"><sprite name=\"0\">\"", look);
        Assert.Contains("Stars \"<sprite name=\"2\">\"", look);
        var video = InProcess.Do("tap WatchVideo; look");
        Assert.Contains("Ads: rewarded video shown", video);
        // After one video, the WatchVideo button is disabled.
        Assert.Contains("WatchVideo \"WatchVideo\" (button, disabled)", video);
        Assert.Contains("Open URL: " + Constant.RATING_URL, InProcess.Do("tap Rate"));
        InProcess.Do("tap Retry; wait 0.5");
        Assert.True(retried);

        // Offline, a new end popup opens with WatchVideo already disabled.
        Application.internetReachability = NetworkReachability.NotReachable;
        Popups.ShowEndGameClassic(1, 1, 1);
        Assert.Contains("WatchVideo \"WatchVideo\" (button, disabled)", InProcess.Do("wait 0.5; look"));
        Assert.Contains("scene HomeScene", InProcess.Do("tap Home; wait 0.5; look"));
    }

    [Fact]
    public void APopupSlidingFromTheTopCallsBackOnceWhenHidden()
    {
        InProcess.Start();
        int hidden = 0;
        // Hiding an end popup that slides in from the top calls back exactly once within 0.5 s.
        Popups.ShowEndGame(2, 1).Hide(() => hidden++);
        InProcess.Do("wait 0.5");
        Assert.Equal(1, hidden);
    }

    [Fact]
    public void StageInfoIsCreatedByNameAndBothButtonsCloseIt()
    {
        InProcess.Start();
        // The stage-info popup is built from its name, and Cancel and Play each close it.
        Popups.Create<PopupStageInfo>("PopupStageInfo").Show();
        Assert.Contains("Play \"Play\" (button)", InProcess.Do("look"));
        Assert.DoesNotContain("Play \"Play\"", InProcess.Do("tap Cancel; look"));
        Popups.Create<PopupStageInfo>("PopupStageInfo").Show();
        Assert.DoesNotContain("Play \"Play\"", InProcess.Do("tap Play; look"));
    }
}
