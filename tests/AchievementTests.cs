/*
 * Checks the Achievement scene against MotoState counters that are set before each scene plays.
 * Each row shows progress toward its current tier, and its Get button is enabled only once the
 * target is met. Claiming pays the tier's reward into gold and moves the row on, Escape leads back
 * to the screen that opened it, and claims survive a restart.
 */
using Xunit;

public class AchievementTests : GameTest
{
    [Fact]
    public void RowsShowProgressAgainstTheNextTierAndGetOnlyWhenMet()
    {
        MotoState.distance = 6000;
        MotoState.stateDistance[0] = 2;
        MotoState.kill = 120;
        string screen = Play("Achievement");
        // A distance of 6000, with the first row already at tier 2, falls short of 9000, so its
        // Get stays disabled. The 120 kills pass the 50 target, and the newline right after "100"
        // shows that no disabled flag follows.
        Assert.Contains("Row1/Name \"Never give up\"", screen);
        Assert.Contains("Row1/chitieu \"6000/9000\"", screen);
        Assert.Contains("Row1/Get \"900\" disabled", screen);
        Assert.Contains("Row2/chitieu \"120/50\"", screen);
        Assert.Contains("Row2/Get \"100\"\n", screen);
        Assert.Contains("(nothing to click", Host.Do("click Row1/Get"));
    }

    [Fact]
    public void GetPaysTheTierIntoGoldAndMovesToTheNextTier()
    {
        MotoState.kill = 120;
        Play("Achievement");
        // Gold starts at 200, so the 100 reward gives 300. The row moves to the 100-kill tier,
        // whose button is enabled again only after a second.
        string claimed = Host.Do("click Row2/Get");
        Assert.Contains("sovang \"300\"", claimed);
        Assert.Contains("Row2/Name \"Double kill\"", claimed);
        Assert.Contains("Row2/chitieu \"120/100\"", claimed);
        Assert.Contains("Row2/Get \"200\" disabled", claimed);
        Assert.Equal(1, AchievementScrip.stateDistance[1]);

        Assert.Contains("Row2/Get \"200\"\n", Host.Do("wait 1"));
        string second = Host.Do("click Row2/Get");
        Assert.Contains("sovang \"500\"", second);
        Assert.Contains("Row2/chitieu \"120/200\"", second);
        Assert.Contains("Row2/Get \"1000\" disabled", Host.Do("wait 1"));
    }

    [Fact]
    public void TheLastTierPaysAfterItsDelayAndThenShowsDone()
    {
        MotoState.buyColdWeapon[2] = true;
        Play("Achievement", "click Row5/Get");
        Assert.Equal(200, MotoState.gold);
        Host.Do("wait 2");
        Assert.Equal(2200, MotoState.gold);
        Assert.Contains(UnityEngine.Engine.log, l => l == "GoogleAnalytics: Get achievement First weapon");
        Assert.Contains("Row5/Get \"Done\" disabled", Host.Do("load Achievement"));
    }

    [Fact]
    public void EscapeSavesGroupThreeAndReturnsToTheScreenThatOpenedIt()
    {
        // View 2 goes through Loading, which moves on to ShowR a second later.
        foreach ((int view, string scene) in new[] { (0, "Menu"), (1, "Menu"), (3, "Shop"), (2, "Loading") })
        {
            MotoState.check_achievement_view = view;
            Assert.StartsWith("== " + scene + " ==", Play("Achievement", "key Escape"));
        }
        Assert.StartsWith("== ShowR ==", Host.Do("wait 1"));
        Assert.True(ES2.Exists("stateQuest6"));
    }

    [Fact]
    public void ClaimsAreSavedAndRestoredAfterARestart()
    {
        MotoState.distance = 2500;
        Play("Achievement", "click Row1/Get", "wait 1", "key Escape");
        Restart();
        Play("Menu");
        Assert.Equal(400, MotoState.gold);
        Assert.Equal(1, MotoState.stateDistance[0]);
        Assert.Contains("Row1/Name \"Fugitive\"", Host.Do("send Achievement OnMouseUp"));
    }
}
