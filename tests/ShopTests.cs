/*
 * Drives the shop through Host scripts and reads its text dump. It covers starting gold, prices
 * and the picked item, gold from videos, buying and cancelling, messages with the network off, and
 * leaving by button or back key.
 */
using Xunit;

/// <summary>The shop of balls and hoops.</summary>
public class ShopTests
{
    [Fact]
    public void GoldFromVideosBuysABallThatTheNextGameUses()
    {
        using var host = new Host();
        var shop = host.Do("tap Shop; wait 0.1; look");
        Assert.Contains("Gold \"0\"", shop);
        Assert.Matches("Ball \\(button\\) sprite=Ball_Default_2\\s+Picked", shop);
        Assert.Matches("Ball \\(button\\) sprite=Ball_Fire\\s+Price \"100\"", shop);
        Assert.Matches("Hoop \\(button\\) sprite=Hoop_2\\s+Price \"300\"", shop);

        var video = host.Do("tap WatchVideo; look");
        Assert.Contains("Message \"You got 50 golds\"", video);
        Assert.Contains("Gold \"50\"", video);
        Assert.Contains("AddGoldText \"+ 50 Golds\"", video);
        host.Do("tap OK");
        // With 50 gold the 100-gold Fire ball can't be bought, so a GetGold button is offered, and
        // one more video brings gold to 100.
        Assert.Contains("GetGold \"GetGold\" (button)", host.Do("tap Ball 2; look"));
        Assert.Contains("Gold \"100\"", host.Do("tap GetGold; tap OK; look"));

        Assert.Contains("Unlock with <color=orange>100</color> Golds", host.Do("tap Ball 2; look"));
        // Confirming spends the full 100, leaving 0, and the ball loses its price label.
        var bought = host.Do("tap OK; look");
        Assert.Contains("Gold \"0\"", bought);
        Assert.DoesNotContain("Price \"100\"", bought);
        Assert.Matches("sprite=Ball_Fire\\s+Picked", host.Do("tap Ball 2; look"));
        // The bought ball must also be the one spawned in the next Arcade game, not only the one
        // marked in the shop.
        Assert.Contains("Ball(Clone) sprite=Ball_Fire", host.Do("tap Back; wait 0.1; tap Arcade; tap Start; wait 1; look"));
    }

    [Fact]
    public void CancelKeepsTheGoldAndWithoutNetworkTooLittleGoldIsOnlyTold()
    {
        using var host = new Host();
        var kept = host.Do("tap Shop; wait 0.1; tap WatchVideo; tap OK; tap Ball 2; tap GetGold; tap OK; tap Ball 2; tap Cancel; look");
        Assert.Contains("Gold \"100\"", kept);
        Assert.Contains("Price \"100\"", kept);
        // Hoop 2 costs 300 against 100 gold; with the network off, only the not-enough message
        // appears.
        Assert.Contains("Message \"You do not have enought golds !\"", host.Do("net off; tap Hoop 2; look"));
        // With the network on, the shortfall offers GetGold, and cutting the network before
        // tapping it gives the video failure message.
        Assert.Contains("Message \"Can not watch video ads !\"", host.Do("tap OK; net on; tap Hoop 2; net off; tap GetGold; look"));
    }

    [Fact]
    public void WithoutNetworkTheVideoButtonSaysSo()
    {
        using var host = new Host();
        Assert.Contains("Message \"Can not watch video ads !\"", host.Do("tap Shop; wait 0.1; net off; tap WatchVideo; look"));
    }

    [Fact]
    public void BackAndTheBackKeyLeaveTheShop()
    {
        using var host = new Host();
        Assert.Contains("scene HomeScene", host.Do("tap Shop; wait 0.1; tap Back; wait 0.1; look"));
        Assert.Contains("scene HomeScene", host.Do("tap Shop; wait 0.1; key escape; wait 0.1; look"));
    }
}
