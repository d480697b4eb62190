/*
 * Exercises the Bonus scene and the daily gift and gift code logic behind it: the day tabs and
 * their Claim button, the login streak rules, gift codes checked over HTTP, the GiftCode scene,
 * and the Back and Escape routes out. Claims are checked both in MotoState and in what ES2 has
 * saved. One case runs the whole program on scripted input to see a claim survive a restart.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class BonusTests : GameTest
{
    [Fact]
    public void TheFirstVisitOffersDayOneAndClaimingPaysAndHidesTheButton()
    {
        string first = Play("Bonus");
        Assert.Contains("DayTabs tab=0", first);
        Assert.Contains("DayTabs/Claim \"Claim\"\n", first);
        Assert.Contains("DayTabs/Claimed \"Claimed\" hidden", first);

        string claimed = Host.Do("click Claim");
        Assert.Equal(5, MotoState.dola);
        Assert.Equal(5, ES2.Load<int>("dola"));
        Assert.Contains("Cash \"5\"", claimed);
        Assert.Contains("DayTabs/Claim \"Claim\" hidden", claimed);
        Assert.Contains("DayTabs/Claimed \"Claimed\"\n", claimed);
    }

    [Fact]
    public void AGiftClaimedBeforeTheGameClosesIsNotOfferedAgainTheSameDay()
    {
        // Program.Main reads its commands from standard input here, so the visit and the claim
        // happen in a full run started at Menu, before the restart.
        Console.SetIn(new StringReader("send Bonus OnMouseUp\nclick Claim\n"));
        Program.Main(new[] { "Menu" });
        Restart();
        string again = Play("Menu", "send Bonus OnMouseUp");
        Assert.Contains("DayTabs/Claim \"Claim\" hidden", again);
        Assert.Contains("DayTabs/Claimed \"Claimed\"\n", again);
        Assert.Contains("Cash \"5\"", again);
    }

    [Fact]
    public void DayTabsWrapAndBonusTabsKeepOneMarked()
    {
        // Going back from day one wraps to tab 6, where no Claim is offered, and going forward
        // from there wraps to tab 0.
        Assert.Contains("DayTabs tab=6", Play("Bonus", "click PrevDay"));
        Assert.Contains("DayTabs/Claim \"Claim\" hidden", Host.Screen());
        Assert.Contains("DayTabs tab=0", Host.Do("click NextDay"));
        string code = Host.Do("click TabGiftCode");
        Assert.Contains("BonusTabs tab=1", code);
        Assert.Contains("TabGiftCode \"Gift code\" disabled", code);
        Assert.Contains("TabDaily \"Daily gift\"\n", code);
        Assert.Contains("TabFreeCoin \"Free coin\" disabled", Host.Do("click TabFreeCoin"));
        Assert.Contains("(nothing to click", Host.Do("click TabFreeCoin"));
    }

    /// <summary>
    /// Day 3 claimed 30 hours ago moves to day 4 and clears the claim. Day 7 wraps to 1. At 10
    /// hours ago it is still the same day, so the claim is kept. An unclaimed day 3 stays at 3, and
    /// 50 hours ago restarts the streak at 1.
    /// </summary>
    [Theory]
    [InlineData(3, 30, true, 4, false)]
    [InlineData(7, 30, true, 1, false)]
    [InlineData(3, 10, true, 3, true)]
    [InlineData(3, 30, false, 3, false)]
    [InlineData(5, 50, true, 1, false)]
    public void TheStreakAdvancesAfterADayAndRestartsAfterTwo(int day, int hoursAgo, bool claimed, int nextDay, bool stillClaimed)
    {
        // The first call makes sure the profile exists. After the streak values are saved, the
        // second call applies the streak rules to them.
        DailyGiftMenu.initDailyGiftProfile();
        DailyGiftProfile profile = DailyGiftMenu.dailyGiftProfile;
        profile.numberLogin.saveValue(day);
        profile.isGetTodayGift.saveValue(claimed);
        profile.lastLogin.saveValue(DateTime.Now.AddHours(-hoursAgo));
        DailyGiftMenu.initDailyGiftProfile();
        Assert.Equal(nextDay, profile.numberLogin.getValue());
        Assert.Equal(stillClaimed, profile.isGetTodayGift.getValue());
    }

    [Fact]
    public void AGiftCodePaysATenthInGoldOnceAndBadCodesShowTheServersError()
    {
        Play("Bonus", "click TabGiftCode", "type GiftCodeText WELCOME500");
        // WELCOME500 pays 50 coins, a tenth, which takes gold from 200 to 250. A second use and an
        // unknown code both leave gold as it was.
        Assert.Contains("GiftCodeNotice \"You have received 50 coins\"", Host.Do("click Confirm"));
        Assert.Equal(250, MotoState.gold);
        Assert.Equal(250, ES2.Load<int>("gold"));
        Assert.Contains("GiftCodeNotice \"Gift code has already been used\"", Host.Do("click Confirm"));
        Host.Do("type GiftCodeText NOPE");
        Assert.Contains("GiftCodeNotice \"Gift code is not valid\"", Host.Do("click Confirm"));
        Assert.Equal(250, MotoState.gold);
    }

    [Fact]
    public void AnHttpErrorWithABodyShowsOnlyTheError()
    {
        // A local listener answers the single request with 503 and a body. The notice then shows
        // WWW's error text, made of the status code and the reason phrase, rather than the body.
        string url = "http://127.0.0.1:" + Services.StubServer.FreePort() + "/";
        using HttpListener server = new HttpListener();
        server.Prefixes.Add(url);
        server.Start();
        Task.Run(() =>
        {
            HttpListenerContext context = server.GetContext();
            context.Response.StatusCode = 503;
            using (StreamWriter page = new StreamWriter(context.Response.OutputStream)) page.Write("Service Unavailable");
        });
        Play("Bonus", "click TabGiftCode", "type GiftCodeText WELCOME500");
        GiftCodeController.checkGiftCodeURL = url + "{0}/{1}/{2}";
        Assert.Contains("GiftCodeNotice \"503 Service Unavailable\"", Host.Do("click Confirm"));
    }

    [Fact]
    public void TheGiftCodeScreenChecksACodeForTheTypedProduct()
    {
        // Each answer here is only logged. The first check of TESTCODE logs 250, a repeat says the
        // code is used, and product 698 makes the same code invalid.
        Play("GiftCode", "type #1 1", "type #2 x", "type #3 TESTCODE", "press Check", "wait 0.1");
        Assert.Contains("250", Engine.log);
        Host.Do("press Check");
        Host.Do("wait 0.1");
        Assert.Contains("Gift code has already been used", Engine.log);
        Host.Do("type #1 698");
        Host.Do("type #3 TESTCODE");
        Host.Do("press Check");
        Host.Do("wait 0.1");
        Assert.Contains("Gift code is not valid", Engine.log);
    }

    [Fact]
    public void BackClosesThePurchasePanelFirstThenLeavesThroughLoading()
    {
        // Escape closes the purchase panel without leaving Bonus, and Back then goes through
        // Loading to Menu.
        Assert.Contains("IABPanel", Play("Bonus", "click BuyCash"));
        Assert.StartsWith("== Bonus ==", Host.Do("key Escape"));
        Assert.StartsWith("== Loading ==", Host.Do("click Back"));
        Assert.StartsWith("== Menu ==", Host.Do("wait 1"));
        foreach ((string button, string scene) in new[] { ("AchievementBtn", "Achievement"), ("Next", "ShowR") })
        {
            Play("Bonus", "click " + button, "wait 1");
            Assert.Equal(scene, Application.loadedLevelName);
        }
    }
}
