/*
 * Checks the home screen and the managers that stay across scenes, through a host process. It
 * covers startup output, settings saved to PlayerPrefs.json, store links, the back-key quit
 * dialog, and reminders scheduled on pause. It also checks that a round trip to the Shop leaves
 * one copy of each manager.
 */
using System.IO;
using Xunit;

/// <summary>The home screen and the services that live across scenes.</summary>
public class HomeTests
{
    [Fact]
    public void StartShowsTheHomeButtonsTheBannerAndClearsOldReminders()
    {
        using var host = new Host();
        // Startup sets the sound volume to 1, shows the banner and cancels pending reminders.
        Assert.Contains("SoundManager volume 1", host.Started);
        Assert.Contains("Ads: banner shown", host.Started);
        Assert.Contains("Notifications cancelled", host.Started);
        var look = host.Do("look");
        foreach (var name in new[] { "Arcade", "Stage", "Time", "Distance", "Setting", "MoreGame", "Rating", "Shop" })
            Assert.Contains(name + " \"" + name + "\" (button)", look);
    }

    [Fact]
    public void SettingsToggleSaveAndApplyAndTheCreditsShow()
    {
        var folder = Host.NewFolder();
        using var host = new Host(folder);
        Assert.Contains("Music [x]", host.Do("tap Setting; look"));
        // Music starts checked, and tapping it mutes the sound. Vibrate also starts checked, so
        // one tap turns it off.
        Assert.Contains("SoundManager volume 0", host.Do("tap Music"));
        var look = host.Do("tap Vibrate; tap Credit; look");
        Assert.Contains("Message \"Music: Hey - Bensound.com\"", look);
        Assert.Contains("Vibrate [ ]", look);
        Assert.DoesNotContain("Vibrate [", host.Do("tap OK; tap Close; wait 1; look"));
        host.Play("Arcade");
        // With vibration off, a perfect goal prints no Vibrate line, and both settings are saved
        // as 0.
        Assert.DoesNotContain("Vibrate", host.Perfect());
        var saved = File.ReadAllText(Path.Combine(folder, "PlayerPrefs.json"));
        Assert.Contains("\"music_save_key\":0", saved);
        Assert.Contains("\"vibrate_save_key\":0", saved);
    }

    [Fact]
    public void RateAndMoreGamesOpenTheStorePagesAndRatingIsRemembered()
    {
        var folder = Host.NewFolder();
        using var host = new Host(folder);
        // Tapping Rating opens the store page and also saves rating_key as 1.
        Assert.Contains("Open URL: " + Constant.RATING_URL, host.Do("tap Rating"));
        Assert.Contains("Open URL: " + Constant.MOREGAME_URL, host.Do("tap MoreGame"));
        Assert.Contains("\"rating_key\":1", File.ReadAllText(Path.Combine(folder, "PlayerPrefs.json")));
    }

    [Fact]
    public void BackKeyAtHomeAsksToQuitAndCancelOrOkAnswer()
    {
        using var host = new Host();
        Assert.Contains("Message \"Quit Application ?\"", host.Do("key escape; look"));
        Assert.DoesNotContain("Quit Application", host.Do("tap Cancel; look"));
        var output = host.Do("key escape; tap OK; look");
        Assert.Contains("Application.Quit", output);
        // OK quits the host, so the look that follows is never echoed.
        Assert.DoesNotContain("> look", output);
    }

    [Fact]
    public void RemindersAreScheduledInTheBackgroundAndCancelledOnReturn()
    {
        using var host = new Host();
        var paused = host.Do("pause");
        // Sending the app to the background schedules six reminders titled with the product name;
        // coming back cancels them.
        Assert.Equal(6, Host.Count(paused, "Notification "));
        Assert.Contains("Basketball - ", paused);
        Assert.Contains("Notifications cancelled", host.Do("resume"));
    }

    [Fact]
    public void ComingBackHomeKeepsOneCopyOfEachManager()
    {
        using var host = new Host();
        host.Do("tap Shop; wait 0.1; tap Back; wait 0.1");
        // After leaving Home for the Shop and coming back, pausing still schedules six reminders,
        // not twelve. The settings show a single Show toggle.
        Assert.Equal(6, Host.Count(host.Do("pause"), "Notification "));
        Assert.Equal(1, Host.Count(host.Do("resume; tap Setting"), "Show ["));
    }
}
