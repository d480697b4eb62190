/*
 * Tests the leaderboard screen through Host commands. Scores are saved under different emails, the
 * board is opened, and its rendered text is checked. GameTest gives each test fresh saved data, so
 * ranks depend only on the scores saved inside that test.
 */
using com.evrotra.appwarp.user;
using Xunit;

public class LeaderboardTests : GameTest
{
    /// <summary>
    /// The email is stored first so that the online save that follows files the score under
    /// whichever email was set last.
    /// </summary>
    private static void SaveAs(string email, double score)
    {
        BaseUserManager.offlineUserData.emailID.saveValue(email);
        Host.Do("call AppwarpLeaderboard.saveUserScoreOnline " + score);
    }

    [Fact]
    public void BoardsShowEachPlayersBestFirstWithNamesCutAtTheAtAndTheOwnRank()
    {
        Play("Menu");
        SaveAs("alice@example.com", 1500);
        SaveAs("bob@example.com", 2000);
        // This lower second score for the same email must not replace the earlier 1500, because
        // row 2 still expects 1,500.
        SaveAs("alice@example.com", 900);
        // An email with no at sign keeps its whole text as the shown name.
        SaveAs("carol", 1200);
        string day = Host.Do("send Leaderboard OnMouseUp");
        Assert.Contains("Leaderboard/Title \"DAY\"", day);
        Assert.Contains("Row1/Rank \"1\"\nRow1/Name \"bob\"\nRow1/Score \"2,000\"", day);
        Assert.Contains("Row2/Name \"alice\"\nRow2/Score \"1,500\"", day);
        Assert.Contains("Row3/Name \"carol\"", day);
        Assert.DoesNotContain("Row4/Name \"", day);
        // Own rank is 3 because the last email set scored 1200, below 2000 and 1500. The own score
        // is shown without the thousands comma that the rows use.
        Assert.Contains("YourRank \"3\"\nYourScore \"1200\"", day);
        Assert.Contains("Waiting hidden", day);

        // The first NextBoard goes from DAY to MONTH. The second goes to ALL, which the re-read
        // screen then confirms.
        Assert.Contains("Title \"MONTH\"", Host.Do("click NextBoard"));
        Assert.Contains("Row1/Name \"bob\"", Host.Do("click NextBoard"));
        Assert.Contains("Title \"ALL\"", Host.Screen());
        // Next from ALL wraps round to DAY, and Prev from DAY wraps back to ALL.
        Assert.Contains("Title \"DAY\"", Host.Do("click NextBoard"));
        Assert.Contains("Title \"ALL\"", Host.Do("click PrevBoard"));
        Host.Do("click Back");
        // The wait lets the Back transition finish before the board is reopened. The same own rank
        // shows that the saved scores last across visits.
        Host.Do("wait 1");
        Assert.Contains("YourRank \"3\"\nYourScore \"1200\"", Host.Do("send Leaderboard OnMouseUp"));
    }

    [Fact]
    public void WaitingShowsWhileABoardIsEmpty()
    {
        // With no scores saved, after 0.3 seconds the board shows the waiting text, an empty
        // own-rank line and no rows.
        string screen = Play("Menu", "send Leaderboard OnMouseUp", "wait 0.3");
        Assert.Contains("Leaderboard/Waiting \"Waiting.", screen);
        Assert.Contains("YourRank\n", screen);
        Assert.DoesNotContain("Row1/Rank \"", screen);
    }

    [Fact]
    public void BuyCashOpensThePanelThatEscapeClosesBeforeLeaving()
    {
        Assert.Contains("IABPanel", Play("Menu", "send Leaderboard OnMouseUp", "click BuyCash"));
        // The first Escape closes only the purchase panel. The second leaves through the Loading
        // screen, which reaches Menu after a one-second wait.
        Assert.StartsWith("== Leaderboard ==", Host.Do("key Escape"));
        Assert.StartsWith("== Loading ==", Host.Do("key Escape"));
        Assert.StartsWith("== Menu ==", Host.Do("wait 1"));
        // Each button is tried from a freshly started Menu, so earlier navigation does not carry
        // over.
        foreach ((string button, string scene) in new[] { ("Back", "Menu"), ("AchievementBtn", "Achievement"), ("Next", "ShowR") })
        {
            Play("Menu", "send Leaderboard OnMouseUp", "click " + button, "wait 1");
            Assert.Equal(scene, UnityEngine.Application.loadedLevelName);
        }
    }
}
