/*
 * Drives the pop-up test scene through a host started in PopupTestScene. It covers the message and
 * yes-no pop-ups, hiding the topmost one, the timed loading queue and its editable variant, and a
 * reserved popup that waits for open ones to close.
 */
using Xunit;

/// <summary>The pop-up test screen, driven through the host.</summary>
public class PopupTestScreenTests
{
    [Fact]
    public void MessageYesNoAndHidingTheHighestPopup()
    {
        using var host = new Host(scene: "PopupTestScene");
        Assert.Contains("Message \"This is the message popup\"", host.Do("tap Message; look"));
        Assert.DoesNotContain("message popup", host.Do("tap OK; look"));
        // With Yes-No opened before Message, HideHighest closes Message, the later one, and leaves
        // Yes-No up.
        var both = host.Do("tap YesNo; tap Message; look");
        Assert.Contains("Message \"This is the Yes No popup\"", both);
        Assert.Contains("Cancel \"Cancel\" (button)", both);
        var left = host.Do("tap HideHighest; wait 0.1; look");
        Assert.DoesNotContain("message popup", left);
        Assert.Contains("Yes No popup", left);
        Assert.DoesNotContain("Yes No popup", host.Do("tap Cancel; look"));
    }

    [Fact]
    public void TheLoadingQueueShowsEachKeyedLoadingInTurn()
    {
        using var host = new Host(scene: "PopupTestScene");
        // Nothing shows at 0.5 s, and the first text is up by 1.5 s. The second text follows by
        // 3.5 s and the third by 6.5 s. At 9.5 s only a circle remains, and by 12.5 s the queue is
        // empty.
        Assert.DoesNotContain("LoadingText", host.Do("tap Loading; wait 0.5; look"));
        Assert.Contains("LoadingText \"Just test the Delay Message 1", host.Do("wait 1; look"));
        Assert.Contains("LoadingText \"Testing message 2", host.Do("wait 2; look"));
        var third = host.Do("wait 3; look");
        Assert.Contains("LoadingText \"Testing message 3", third);
        Assert.DoesNotContain("Circle", third);
        var fourth = host.Do("wait 3; look");
        Assert.DoesNotContain("LoadingText", fourth);
        Assert.Contains("Circle sprite=circle", fourth);
        Assert.DoesNotContain("Circle", host.Do("wait 3; look"));
    }

    [Fact]
    public void TheTweakableLoadingChangesItsTextTwiceAndCloses()
    {
        using var host = new Host(scene: "PopupTestScene");
        // The text changes about every 2 s, and the popup is gone 2 s after the second change.
        Assert.Contains("LoadingText \"I going to change this text\"", host.Do("tap TweakableLoading; wait 0.1; look"));
        Assert.Contains("LoadingText \"I already changed it\"", host.Do("wait 2; look"));
        Assert.Contains("LoadingText \"I changed it again", host.Do("wait 2; look"));
        Assert.DoesNotContain("LoadingText", host.Do("wait 2; look"));
    }

    [Fact]
    public void AReservedPopupWaitsUntilTheOpenOnesAreGone()
    {
        using var host = new Host(scene: "PopupTestScene");
        // With nothing open, Reserve prints its Show line at once. Tapped while Message is open,
        // it prints nothing until OK closes Message.
        Assert.Contains("Show [", host.Do("tap Reserve"));
        host.Do("tap OK; tap Message");
        Assert.DoesNotContain("Show [", host.Do("tap Reserve"));
        Assert.Contains("Show [", host.Do("tap OK"));
    }
}
