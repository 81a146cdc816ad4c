/*
 * Runs the game twice on one folder. The first run turns music off, gets 50 gold from a video,
 * ticks the tutorial's don't-show-again box and scores one Perfect. The second run checks that
 * each of these came back.
 */
using Xunit;

/// <summary>What the game saves survives a restart of the program.</summary>
public class SavedDataTests
{
    [Fact]
    public void GoldSettingsTutorialAndBestScoresSurviveARestart()
    {
        var folder = Host.NewFolder();
        using (var first = new Host(folder))
        {
            first.Do("tap Setting; tap Music; tap Close; wait 0.5; tap Shop; wait 0.1; tap WatchVideo; tap OK; tap Back; wait 0.1");
            first.Do("tap Distance; tap DontShowAgain; tap Start; wait 1");
            first.Perfect();
        }
        using var again = new Host(folder);
        Assert.Contains("SoundManager volume 0", again.Started);
        Assert.Contains("Music [ ]", again.Do("tap Setting; look"));
        Assert.Contains("Gold \"50\"", again.Do("tap Close; wait 0.5; tap Shop; wait 0.1; look"));
        var game = again.Do("tap Back; wait 0.1; tap Distance; wait 1; look");
        Assert.DoesNotContain("DontShowAgain", game);
        // The best of 4 is what the first run's single Perfect left.
        Assert.Contains("Best \"4\"", game);
    }
}
