/*
 * Plays stages through Host scripts and checks the picker and the stage game. It covers which
 * stages are unlocked, paging 25 stages at a time up to the cap of 999, the ball count, stars and
 * bonus at a stage's end, and what is saved.
 */
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

/// <summary>The stage picker and stage games.</summary>
public class StageTests
{
    /// <summary>
    /// Opens the picker, taps the given stage, confirms the prompt and starts, then returns the
    /// dump of the running game.
    /// </summary>
    static string PlayStage(Host host, int stage)
    {
        return host.Do("tap Stage; wait 1; tap Stage " + stage + "; tap OK; wait 0.2; tap Start; wait 1; look");
    }

    [Fact]
    public void AStageOfTenBallsEndsWithStarsBonusAndTheNextStage()
    {
        var folder = Host.NewFolder();
        using var host = new Host(folder);
        var picker = host.Do("tap Stage; wait 1; look");
        Assert.Contains("Stage \"1\" (button)", picker);
        // A fresh profile opens on the first page, which has no Left button, and stage 2 is still
        // locked, so tapping it asks nothing.
        Assert.DoesNotContain("Left", picker);
        Assert.DoesNotContain("Start stage", host.Do("tap Stage 2; look"));
        Assert.Contains("Message \"Start stage 1 ?\"", host.Do("tap Stage 1; look"));
        var start = host.Do("tap OK; wait 0.2; tap Start; wait 1; look");
        Assert.Contains("Stage \"1\"", start);
        Assert.Contains("Balls \"10/10\"", start);
        Assert.Contains("Lives \"5\"", start);
        // Stage 1's background line is kept so a later check can show that stage 2 draws a
        // different one.
        var world = start.Split('\n').First(l => l.Contains("MainBackground"));

        // Ten Perfects use all ten balls: the stage ends at 0/10 with a bonus of x2, and three
        // stars show two seconds later.
        for (int i = 0; i < 10; i++) host.Perfect();
        var done = host.Do("wait 1.5; look");
        Assert.Contains("Balls \"0/10\"", done);
        Assert.Contains("DoneStage \"1\"", done);
        Assert.Contains("BonusBalls \"x2\"", done);
        Assert.Contains("StarImage sprite=stars_3", host.Do("wait 2; look"));

        Assert.Contains("Ads: interstitial shown", host.Do("tap Next; wait 1.5"));
        Assert.Contains("NextStageText \"STAGE 2\"", host.Do("look"));
        var next = host.Do("wait 2; look");
        Assert.Contains("Stage \"2\"", next);
        Assert.Contains("Balls \"10/10\"", next);
        Assert.DoesNotContain(world, next);

        // Back in the picker, stage 1 keeps its three stars and stage 2 is offered; the stars are
        // also saved under level_star_key1.
        var again = host.Do("tap Pause; tap Home; wait 0.2; tap Stage; wait 1; look");
        Assert.Matches("Stage \"1\" \\(button\\).*\\n\\s+StarImage sprite=stars_3", again);
        Assert.Contains("Start stage 2 ?", host.Do("tap Stage 2; look"));
        Assert.Contains("\"level_star_key1\":3", File.ReadAllText(Path.Combine(folder, "PlayerPrefs.json")));
    }

    [Fact]
    public void StarsAndBonusLivesFollowTheGoalsOfTheStage()
    {
        using var host = new Host();
        PlayStage(host, 1);
        // Five Perfects and five Misses give x1 and two stars; on stage 2, four Perfects and six
        // Misses give x0 and one star.
        for (int i = 0; i < 5; i++) host.Perfect();
        for (int i = 0; i < 5; i++) host.Miss();
        var middle = host.Do("wait 4; look");
        Assert.Contains("BonusBalls \"x1\"", middle);
        Assert.Contains("StarImage sprite=stars_2", middle);
        host.Do("tap Next; wait 4");
        for (int i = 0; i < 4; i++) host.Perfect();
        for (int i = 0; i < 6; i++) host.Miss();
        var low = host.Do("wait 4; look");
        Assert.Contains("BonusBalls \"x0\"", low);
        Assert.Contains("StarImage sprite=stars_1", low);
    }

    [Fact]
    public void PagesTurnByButtonsAndDragAndHideTheirButtonsAtTheEnds()
    {
        using var host = new Host();
        var second = host.Do("tap Stage; wait 1; tap Right; wait 1; look");
        Assert.Contains("Stage \"26\" (button)", second);
        Assert.Contains("Stage \"50\" (button)", second);
        Assert.DoesNotContain("Stage \"25\"", second);
        Assert.Contains("Left \"Left\" (button)", second);
        // Dragging right from x 400 to 600 turns back to page 1; dragging left and then tapping
        // Right reaches page 3, which starts at stage 51.
        Assert.Contains("Stage \"1\" (button)", host.Do("down 400 300; move 600 300; up; wait 1; look"));
        Assert.Contains("Stage \"51\" (button)", host.Do("down 600 300; move 400 300; up; tap Right; wait 1; look"));
        // From page 3, 37 Rights reach page 40, the last, holding stages 976 to 999; two Lefts
        // then land on page 38, which holds stages 926 to 950.
        Assert.Contains("Stage \"950\" (button)", host.Do(string.Concat(Enumerable.Repeat("tap Right; wait 1; ", 37)) + "tap Left; wait 1; tap Left; wait 1; look"));
    }

    [Fact]
    public void TheLastStageIsTheCap()
    {
        var folder = Host.NewFolder();
        // A profile already at stage 999 is written as a JSON string under user_save_key before
        // the Host starts, and the game picks it up on launch.
        var profile = "{\"currentBallItemName\":\"Ball_Default_2\",\"currentHoopItemName\":\"Hoop_1\",\"highestStage\":999,\"golds\":0,"
                      + "\"unlockedBalls\":[\"Ball_Default_2\"],\"unlockedHoops\":[\"Hoop_1\"]}";
        File.WriteAllText(Path.Combine(folder, "PlayerPrefs.json"), JsonSerializer.Serialize(new { user_save_key = profile }));
        using var host = new Host(folder);
        var picker = host.Do("tap Stage; wait 1; look");
        // The picker opens on the last page, 976 to 999, with neither stage 1000 nor a Right
        // button.
        Assert.Contains("Stage \"976\" (button)", picker);
        Assert.Contains("Stage \"999\" (button)", picker);
        Assert.DoesNotContain("1000", picker);
        Assert.DoesNotContain("Right", picker);

        host.Do("tap Stage 24; tap OK; wait 0.2; tap Start; wait 1");
        for (int i = 0; i < 10; i++) host.Perfect();
        Assert.Contains("NextStageText \"STAGE 999\"", host.Do("wait 1.5; tap Next; wait 1.5; look"));
        Assert.Contains("\\u0022highestStage\\u0022:999", File.ReadAllText(Path.Combine(folder, "PlayerPrefs.json")));
    }

    [Fact]
    public void BackAndTheBackKeyLeaveThePicker()
    {
        using var host = new Host();
        Assert.Contains("scene HomeScene", host.Do("tap Stage; wait 0.1; tap Back; wait 0.1; look"));
        Assert.Contains("scene HomeScene", host.Do("tap Stage; wait 0.1; key escape; wait 0.1; look"));
    }
}
