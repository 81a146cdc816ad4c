/*
 * Plays the arcade, time and distance modes through Host, which runs the game as its own process
 * and feeds it typed commands. Play taps a mode and Start, and Perfect, Shoot and Miss throw balls
 * by dragging. Each check reads what the game printed: a look's object list, counts of names, or
 * ball positions. Tests that need saved data pass their own folder so that they can read its
 * PlayerPrefs.json afterwards. Expected numbers are traced from the printed events, so a change to
 * scoring, lives or timing shows as a text mismatch.
 */
using System.IO;
using System.Linq;
using Xunit;

/// <summary>Arcade, time and distance games, played from the home screen.</summary>
public class GameTests
{
    [Fact]
    public void ArcadeGoalsScoreByDistanceComboAndPerfection()
    {
        var folder = Host.NewFolder();
        using var host = new Host(folder);
        // A first visit to Arcade shows the tutorial with DontShowAgain unchecked. Tapping it here
        // is what lets the last step reach the mode with no tutorial.
        Assert.Contains("DontShowAgain [ ]", host.Do("tap Arcade; wait 0.5; look"));
        host.Do("tap DontShowAgain; tap Start; wait 1");
        // At the starting level, dragging from (600, 400) to (700, 300) lays out 28 aiming dots.
        Assert.Equal(28, Host.Count(host.Do("down 600 400; move 700 300; look"), "Dot(Clone)"));
        host.Do("move 600 400; up");

        // The waiting ball's x, truncated to int, is part of the score. A perfect goal scores (10
        // + x + 1) * 2, so a ball at x = 3 gives 28.
        int x = (int)Host.PositionsOf(host.Do("look"), "Ball(Clone)").Single().x;
        var perfect = host.Perfect();
        Assert.Contains("Pefect :True", perfect);
        Assert.Contains("OnChangeScore : " + (10 + x + 1) * 2, perfect);
        // A perfect goal also adds a ball, which takes lives from 5 to 6.
        Assert.Contains("OnChangeLives : 6 - amount :1", perfect);

        int x2 = (int)Host.PositionsOf(host.Do("look"), "Ball(Clone)").Single().x;
        // A short 1.2 s flight toward the hoop centre counts as a goal but not a perfect one. It
        // pays 10 + x2 + 2, with no doubling.
        var rim = host.Shoot(-7, 1, 1.2f);
        Assert.Contains("Pefect :False", rim);
        Assert.Contains("amount :" + (10 + x2 + 2), rim);
        var look = host.Do("wait 1; look");
        // The HUD score is the sum of both goals. Lives stay at 6 after the second goal.
        Assert.Contains("Score \"" + ((10 + x + 1) * 2 + 10 + x2 + 2) + "\"", look);
        Assert.Contains("Lives \"6\"", look);
        Assert.Contains("best_score_keyARCADE", File.ReadAllText(Path.Combine(folder, "PlayerPrefs.json")));

        // Back home and into Arcade again, the tutorial is skipped because DontShowAgain stayed
        // checked.
        Assert.DoesNotContain("DontShowAgain", host.Do("tap Pause; tap Home; wait 0.1; tap Arcade; wait 0.1; look"));
    }

    [Fact]
    public void FiveGoalsInARowGiveALongAimForTwentySeconds()
    {
        using var host = new Host();
        host.Play("Arcade");
        // The first four perfect goals in a row give no bonus; the fifth gives AIM_LONG.
        for (int i = 0; i < 4; i++) Assert.DoesNotContain("AIM_LONG", host.Perfect());
        Assert.Contains("OnGetBonus : AIM_LONG", host.Perfect());
        // While AIM_LONG lasts, the same drag shows 999 dots. After 20 more seconds of play the
        // count is back to 28.
        Assert.Equal(999, Host.Count(host.Do("down 600 400; move 700 300; look"), "Dot(Clone)"));
        host.Do("move 600 400; up; wait 20");
        Assert.Equal(28, Host.Count(host.Do("down 600 400; move 700 300; look"), "Dot(Clone)"));
    }

    [Fact]
    public void ACoinOnThePathGivesGold()
    {
        var folder = Host.NewFolder();
        using var host = new Host(folder);
        host.Play("Arcade");
        // Misses are thrown until a coin appears in the look.
        var coins = Host.PositionsOf(host.Do("look"), "Coin");
        while (coins.Count == 0)
        {
            host.Miss();
            coins = Host.PositionsOf(host.Do("look"), "Coin");
        }
        // A 0.6 s flight through the coin, then 0.2 s more, picks it up. The game shows +2 gold
        // and the HUD reads 2.
        var output = host.Shoot(coins[0].x, coins[0].y, 0.6f, 0.2f) + host.Do("look");
        Assert.Contains("AddGoldText \"+ 2 Golds\"", output);
        Assert.Contains("Gold \"2\"", output);
        Assert.Contains("\\u0022golds\\u0022:2", File.ReadAllText(Path.Combine(folder, "PlayerPrefs.json")));

        // A second host plays Time mode. It keeps missing until a coin shows and the
        // farthest-right ball lies at least 4 units to its right.
        using var time = new Host();
        time.Play("Time");
        coins = Host.PositionsOf(time.Do("look"), "Coin");
        while (coins.Count == 0 || Host.PositionsOf(time.Do("look"), "Ball(Clone)").Max(b => b.x) - coins[0].x < 4)
        {
            time.Miss();
            coins = Host.PositionsOf(time.Do("look"), "Coin");
        }
        // A slow shot and then a fast one both pass the coin: only the first touch pays.
        time.Shoot(coins[0].x, coins[0].y, 1.2f, -0.6f);
        // The first shot already collected the coin, so a second pass through the same spot leaves
        // the gold at 2.
        Assert.Contains("Gold \"2\"", time.Shoot(coins[0].x, coins[0].y, 0.4f) + time.Do("look"));
    }

    [Fact]
    public void MissesCostLivesAndAContinueVideoGivesTwoMore()
    {
        using var host = new Host();
        host.Play("Arcade");
        // Lives start at 5 in Arcade, so the first four misses print 4, 3, 2 and 1.
        for (int i = 0; i < 4; i++) Assert.Contains("OnChangeLives : " + (4 - i), host.Miss());
        // The fifth miss offers a video for two more balls. Skip starts disabled, and Pause can no
        // longer be tapped.
        var over = host.Miss() + host.Do("look");
        Assert.Contains("BallPanel \"Watch a video for 2 more balls\"", over);
        Assert.Contains("Skip \"Skip\" (button, disabled)", over);
        Assert.Contains("nothing to tap: Pause", host.Do("tap Pause"));
        // OK plays the rewarded video and sets lives to 2.
        var video = host.Do("tap OK; wait 1; look");
        Assert.Contains("Ads: rewarded video shown", video);
        Assert.Contains("Lives \"2\"", video);
        host.Miss();
        // When those two balls are lost, no second offer comes; the end popup with Retry appears
        // instead.
        var end = host.Miss() + host.Do("wait 1; look");
        Assert.DoesNotContain("BallPanel", end);
        Assert.Contains("Retry \"Retry\" (button)", end);
        Assert.Contains("scene HomeScene", host.Do("tap Home; wait 0.1; look"));
    }

    [Fact]
    public void SkippingTheContinueShowsAnAdThenTheEndAndRetryPlaysAgain()
    {
        using var host = new Host();
        host.Play("Arcade");
        // One perfect goal makes the score nonzero and lives 6, so six misses end the game.
        host.Perfect();
        for (int i = 0; i < 6; i++) host.Miss();
        // Skipping the offer shows an interstitial before the end popup.
        var end = host.Do("wait 1; tap Skip; wait 1; look");
        Assert.Contains("Ads: interstitial shown", end);
        // The 60 characters before Retry hold the popup's Best and Score lines, and both must be
        // nonzero.
        var popup = end.Substring(end.IndexOf("Retry") - 60);
        Assert.Matches("Best \"[1-9]\\d*\"\\s+Score \"[1-9]\\d*\"", popup);
        Assert.Contains("GAME STARTED", host.Do("tap Retry; wait 0.1; tap Start; wait 1"));
        for (int i = 0; i < 5; i++) host.Miss();
        // In the retried game, lives are back to 5, so five misses bring the offer again. With the
        // network off, OK shows the cannot-watch message above the end popup's Retry instead of a
        // video.
        var noVideo = host.Do("wait 1; net off; tap OK; wait 1; net on; look");
        Assert.Matches("Message \"Can not watch video ads!\"\\s+OK \"OK\" \\(button\\)(.|\\n)+Retry", noVideo);
    }

    [Fact]
    public void TheContinueOfferRunsOutByItself()
    {
        using var host = new Host();
        host.Play("Arcade");
        for (int i = 0; i < 5; i++) host.Miss();
        // With no answer, the offer is still up after 9 s. By 9.3 s, OK no longer plays a video,
        // and the end popup follows.
        Assert.DoesNotContain("Retry", host.Do("wait 9; look"));
        var end = host.Do("wait 0.3; tap OK; wait 1.7; look");
        Assert.DoesNotContain("rewarded video", end);
        Assert.Contains("Retry \"Retry\" (button)", end);
    }

    [Fact]
    public void OfflineTheGameEndsWithoutContinueOrAds()
    {
        using var host = new Host();
        host.Play("Arcade");
        // Going offline before the lives run out means no continue popup and no interstitial, only
        // the end popup.
        var end = host.Do("net off");
        for (int i = 0; i < 5; i++) end += host.Miss();
        end += host.Do("look");
        Assert.DoesNotContain("PopupContinues", end);
        Assert.DoesNotContain("Ads: interstitial shown", end);
        Assert.Contains("Retry \"Retry\" (button)", end);
    }

    [Fact]
    public void TimeGamesCountDownGainTimeByGoalsAndOfferMoreTimeWhenOut()
    {
        using var host = new Host();
        host.Play("Time");
        // The Time mode clock starts at 60 s and shows whole seconds.
        Assert.Contains("Time \"59s\"", host.Do("wait 1; look"));
        // A perfect goal adds time, and the event prints the new total.
        Assert.Contains("OnChangeTime : 61", host.Perfect());
        Assert.Contains("Time \"30s\"", host.Do("wait 30; look"));
        Assert.Contains("Time \"39s\"", host.Perfect(0.1f) + host.Do("look"));
        // Waiting 42 s runs the clock out. A video is offered for 10 more seconds, and the last
        // look shows no balls.
        var timeOut = host.Do("wait 42; look");
        Assert.Contains("TimePanel \"Watch a video for 10 more seconds\"", timeOut);
        Assert.DoesNotContain("Ball(Clone)", Host.LastLook(timeOut));
        // The video puts the clock at 11 and brings a ball back. Once that time runs out, the end
        // popup shows.
        var more = host.Do("tap OK; wait 1; look");
        Assert.Contains("OnChangeTime : 11", more);
        Assert.Contains("Ball(Clone)", Host.LastLook(more));
        Assert.Contains("Retry \"Retry\" (button)", host.Do("wait 12; look"));
    }

    [Fact]
    public void LevelsCutTheAimingDots()
    {
        using var host = new Host();
        host.Play("Time");
        // Thirteen throws, all backwards misses, raise the level to 2. The same drag then lays
        // only 26 dots instead of 28.
        for (int i = 0; i < 12; i++) host.Do("down 600 400; move 500 300; up; wait 0.6");
        Assert.Contains("Increase level :2", host.Do("down 600 400; move 500 300; up; wait 0.6"));
        Assert.Equal(26, Host.Count(host.Do("down 600 400; move 700 300; look"), "Dot(Clone)"));
    }

    [Fact]
    public void DistanceMeterIsScoreAndLivesAndBallsSpawnFarther()
    {
        using var host = new Host();
        host.Play("Distance");
        // Distance mode uses the meter as both score and lives. It starts at 3 m, a perfect goal
        // adds 1 and moves the next ball to x = 1, and each miss takes 1.
        Assert.Contains("Meter \"3m\"", host.Do("look"));
        host.Perfect();
        var look = host.Do("look");
        Assert.Contains("Meter \"4m\"", look);
        Assert.Equal(1, Host.PositionsOf(look, "Ball(Clone)").Single().x);
        Assert.Contains("OnChangeMeter : 3 - amount :-1", host.Miss());
        host.Miss();
        host.Miss();
        // Four misses take the meter from 4 to 0 and end the game. Its best is the highest meter
        // reached, 4.
        var end = host.Miss() + host.Do("look");
        Assert.Contains("Best \"4\"", end);
        Assert.Contains("Retry \"Retry\" (button)", end);
    }

    [Fact]
    public void PauseStopsTheGameUntilResumedAndHomeLeavesIt()
    {
        using var host = new Host();
        host.Play("Time");
        // The Pause button freezes the clock at 59 s, and Resume lets it run, so 3 s drop it to
        // 56. The host's pause and resume commands stop it too.
        var paused = host.Do("wait 1; tap Pause; look");
        Assert.Contains("Resume \"Resume\" (button)", paused);
        Assert.Contains("Time \"59s\"", paused);
        Assert.Contains("Time \"59s\"", host.Do("wait 3; look"));
        Assert.Contains("Time \"56s\"", host.Do("tap Resume; wait 3; look"));
        Assert.Contains("Time \"56s\"", host.Do("pause; wait 10; resume; look"));
        Assert.Contains("scene HomeScene", host.Do("tap Pause; tap Home; wait 0.1; look"));
    }

    [Fact]
    public void EveryThirdGameAsksForARating()
    {
        using var host = new Host();
        for (int game = 1; game <= 3; game++)
        {
            // The first game is Distance, whose three misses end it. Each later game starts from
            // the end popup's Retry, and only the third end shows PopupRating.
            var output = host.Play(game == 1 ? "Distance" : "Retry");
            for (int i = 0; i < 3; i++) output += host.Miss();
            output += host.Do("wait 1.5");
            Assert.Equal(game == 3, output.Contains("PopupRating"));
        }
        Assert.Contains("Open URL: " + Constant.RATING_URL, host.Do("tap Rate"));
    }

    [Fact]
    public void APerfectGoalPlaysItsAnimationAndTheHudEffects()
    {
        using var host = new Host();
        host.Play("Arcade");
        // Looking just 0.1 s after the flight catches the perfect animation while it is still up.
        // It also catches the HUD texts for the score, the +Ball bonus and +1 life, and shows the
        // ball's shadow at the ball's x.
        var look = host.Perfect(0.1f) + host.Do("look");
        Assert.Contains("PerfectEffect sprite=perfect_", look);
        Assert.Contains("HoopScoreText \"+", look);
        Assert.Contains("BonusText \"+Ball\"", look);
        Assert.Contains("LivesEffect \"+1\"", look);
        var ball = Host.PositionsOf(look, "Ball(Clone)").First();
        Assert.Equal(ball.x, Host.PositionsOf(look, "Shadow").First().x);
        // A second later, the perfect effect is gone.
        Assert.DoesNotContain("PerfectEffect", host.Do("wait 1; look"));
        // A miss that grazes the rim leaves no touch for the next clean goal.
        host.Shoot(-8.2f, 1.3f, 1.8f);
        Assert.Contains("Pefect :True", host.Perfect());
    }

    [Fact]
    public void TheCameraWidensToTheFarthestBallAndBackgroundTilesFollow()
    {
        using var host = new Host();
        host.Play("Distance");
        // Distance mode starts with two background tiles. Eight perfect goals take the meter from
        // 3 to 11, and the look then shows three. A miss back to 10 leaves two, and a goal back to
        // 11 brings the third back.
        Assert.Equal(2, Host.Count(host.Do("look"), "BackgroundTile"));
        for (int meter = 3; meter < 11; meter++) Assert.Contains("OnChangeMeter : " + (meter + 1), host.Perfect());
        Assert.Equal(3, Host.Count(host.Do("wait 1; look"), "BackgroundTile"));
        host.Miss();
        Assert.Equal(2, Host.Count(host.Do("wait 1; look"), "BackgroundTile"));
        host.Perfect();
        Assert.Equal(3, Host.Count(host.Do("wait 1; look"), "BackgroundTile"));
    }
}
