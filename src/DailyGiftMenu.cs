/*
 * Runs the bonus screen: a seven-day login reward, a gift-code form and labels for the two
 * currencies. Start selects the daily-gift tab, creates or refreshes the shared static
 * DailyGiftProfile, and registers the gift-code callbacks. Each frame, Update copies MotoState
 * currencies into the labels and uses the profile to decide whether the visible day shows a claim
 * button or a claimed label. A claim pays dola into MotoState, saves it with ES2, and records the
 * claim time that the next initDailyGiftProfile call measures from.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class DailyGiftMenu : MonoBehaviour
{
    public GiftCodeController giftCodeController;

    public dfButton[] bonusTabButton;

    public dfTabContainer bonusTabPanel;

    public dfTabContainer dailyGiftTabPanel;

    public dfButton dailyGiftClaim;

    public dfLabel moneyLabel;

    public dfLabel cashLabel;

    public dfTextbox giftCodeText;

    public dfLabel giftcodeNotice;

    /// <summary>
    /// Last values written to the labels; Update compares against them so the text is rebuilt only
    /// when MotoState changes.
    /// </summary>
    private int gold;

    private int dola;

    /// <summary>
    /// Static and shared: initDailyGiftProfile creates it once, and both Update and claimOnClick
    /// read it, so it must exist before either runs.
    /// </summary>
    public static DailyGiftProfile dailyGiftProfile;

    public GameObject iabPanel;

    public dfLabel labelClaimed;

    private void Start()
    {
        dailyGiftOnClick();
        initDailyGiftProfile();
        GiftCodeController.init(698, 1);
        // Registered right after init so that any result of checkGiftCode reaches OnSuccess or
        // OnFailure.
        GiftCodeController.registerCallBack(OnSuccess, OnFailure);
        PlayerPrefs.Save();
        // Seeding the cached values stops Update from redrawing on its first frame; n00 groups
        // digits with no decimals, so 12345 shows as 12,345 in an English culture.
        gold = MotoState.gold;
        moneyLabel.Text = $"{MotoState.gold:n00}";
        dola = MotoState.dola;
        cashLabel.Text = $"{MotoState.dola:n00}";
    }

    /// <summary>
    /// Advances or resets the login streak from the time since lastLogin, which only claimOnClick
    /// and the defaults set. Example: day 3 is claimed and the game reopens 30 hours later, giving
    /// day 4 unclaimed; after 10 hours nothing changes; after 50 hours the streak resets to day 1.
    /// </summary>
    public static void initDailyGiftProfile()
    {
        if (dailyGiftProfile == null)
        {
            dailyGiftProfile = new DailyGiftProfile();
            // A first run stores day 0, which the final else branch below turns into day 1.
            if (BaseProfile.isFirstTime())
            {
                dailyGiftProfile.saveDefaultValue();
                BaseProfile.saveFirstTime(false);
                PlayerPrefs.Save();
            }
            else
            {
                dailyGiftProfile.load();
            }
        }
        if (dailyGiftProfile.numberLogin.getValue() > 0)
        {
            // This is a local clock difference. A clock set back gives a negative span, which
            // passes the 48-hour test but not the 24-hour one, so nothing changes.
            TimeSpan timeSpan = new TimeSpan(DateTime.Now.Ticks - dailyGiftProfile.lastLogin.getValue().Ticks);
            if (timeSpan.TotalHours <= 48.0)
            {
                // A new day needs both a full day to have passed and today's gift to have been
                // taken; an unclaimed day keeps its number until the 48-hour limit resets it.
                if (timeSpan.TotalHours >= 24.0 && dailyGiftProfile.isGetTodayGift.getValue())
                {
                    // Day 7 wraps to 1, so numberLogin stays within 1..7.
                    if (dailyGiftProfile.numberLogin.getValue() < 7)
                    {
                        dailyGiftProfile.numberLogin.saveValue(dailyGiftProfile.numberLogin.getValue() + 1);
                    }
                    else
                    {
                        dailyGiftProfile.numberLogin.saveValue(1);
                    }
                    dailyGiftProfile.isGetTodayGift.saveValue(false);
                }
            }
            else
            {
                dailyGiftProfile.numberLogin.saveValue(1);
                dailyGiftProfile.isGetTodayGift.saveDefaultValue(false);
            }
        }
        else
        {
            dailyGiftProfile.numberLogin.saveValue(1);
            dailyGiftProfile.isGetTodayGift.saveDefaultValue(false);
        }
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            backOnClick();
            return;
        }
        if (gold != MotoState.gold)
        {
            gold = MotoState.gold;
            moneyLabel.Text = $"{MotoState.gold:n00}";
        }
        if (dola != MotoState.dola)
        {
            dola = MotoState.dola;
            cashLabel.Text = $"{MotoState.dola:n00}";
        }
        // Day n sits on tab n-1. With numberLogin 3, only tab index 2 shows the claim button (if
        // unclaimed) or the claimed label (if claimed), so claimOnClick can be reached from this
        // screen once per day.
        if (dailyGiftTabPanel.SelectedIndex + 1 == dailyGiftProfile.numberLogin.getValue() && !dailyGiftProfile.isGetTodayGift.getValue())
        {
            dailyGiftClaim.IsVisible = true;
        }
        else
        {
            dailyGiftClaim.IsVisible = false;
        }
        if (dailyGiftTabPanel.SelectedIndex + 1 == dailyGiftProfile.numberLogin.getValue() && dailyGiftProfile.isGetTodayGift.getValue())
        {
            labelClaimed.IsVisible = true;
        }
        else
        {
            labelClaimed.IsVisible = false;
        }
    }

    public void backOnClick()
    {
        // Escape and the back button first close the purchase panel if it is open, and leave for
        // the menu only otherwise; Loading reads NameScreen to choose the scene.
        if (!iabPanel.activeSelf)
        {
            MotoState.NameScreen = "Menu";
            AutoFade.LoadLevel("Loading", 0.5f, 0.5f, Color.black);
        }
        else
        {
            iabPanel.SetActive(false);
        }
    }

    public void achievementOnClick()
    {
        MotoState.NameScreen = "Achievement";
        AutoFade.LoadLevel("Loading", 0.5f, 0.5f, Color.black);
    }

    public void nextOnClick()
    {
        MotoState.NameScreen = "ShowR";
        AutoFade.LoadLevel("Loading", 0.5f, 0.5f, Color.black);
    }

    public void dailyGiftOnClick()
    {
        // Re-enable the old tab's button, switch tabs, then disable the new tab's button so the
        // active tab cannot be pressed again; bonusTabButton must be indexed the same way as the
        // tabs.
        bonusTabButton[bonusTabPanel.SelectedIndex].IsEnabled = true;
        bonusTabPanel.SelectedIndex = 0;
        bonusTabButton[bonusTabPanel.SelectedIndex].IsEnabled = false;
    }

    public void giftCodeOnClick()
    {
        bonusTabButton[bonusTabPanel.SelectedIndex].IsEnabled = true;
        bonusTabPanel.SelectedIndex = 1;
        bonusTabButton[bonusTabPanel.SelectedIndex].IsEnabled = false;
    }

    public void freeCoinOnClick()
    {
        bonusTabButton[bonusTabPanel.SelectedIndex].IsEnabled = true;
        bonusTabPanel.SelectedIndex = 2;
        bonusTabButton[bonusTabPanel.SelectedIndex].IsEnabled = false;
    }

    public void buyCash()
    {
        iabPanel.SetActive(true);
    }

    public void nextDailyGiftOnClick()
    {
        // Seven daily pages: index 6 wraps to 0, and prevDailyGiftOnClick wraps 0 to 6.
        dailyGiftTabPanel.SelectedIndex = (dailyGiftTabPanel.SelectedIndex + 1) % 7;
    }

    public void prevDailyGiftOnClick()
    {
        int index = dailyGiftTabPanel.SelectedIndex - 1;
        if (index < 0)
        {
            dailyGiftTabPanel.SelectedIndex = 6;
        }
        else
        {
            dailyGiftTabPanel.SelectedIndex = index;
        }
    }

    public void claimOnClick()
    {
        // Rewards by day are 5, 5, 10, 10, 10, 15, 15 dola; any other numberLogin pays nothing but
        // still marks the day as claimed.
        switch (dailyGiftProfile.numberLogin.getValue())
        {
            case 1:
                MotoState.dola += 5;
                // Saved under the key LoadInfo reads at startup, so the reward survives a restart.
                ES2.Save(MotoState.dola, "dola?encrypt=true&password=PASSWORD_PLACEHOLDER");
                break;
            case 2:
                MotoState.dola += 5;
                ES2.Save(MotoState.dola, "dola?encrypt=true&password=PASSWORD_PLACEHOLDER");
                break;
            case 3:
                MotoState.dola += 10;
                ES2.Save(MotoState.dola, "dola?encrypt=true&password=PASSWORD_PLACEHOLDER");
                break;
            case 4:
                MotoState.dola += 10;
                ES2.Save(MotoState.dola, "dola?encrypt=true&password=PASSWORD_PLACEHOLDER");
                break;
            case 5:
                MotoState.dola += 10;
                ES2.Save(MotoState.dola, "dola?encrypt=true&password=PASSWORD_PLACEHOLDER");
                break;
            case 6:
                MotoState.dola += 15;
                ES2.Save(MotoState.dola, "dola?encrypt=true&password=PASSWORD_PLACEHOLDER");
                break;
            case 7:
                MotoState.dola += 15;
                ES2.Save(MotoState.dola, "dola?encrypt=true&password=PASSWORD_PLACEHOLDER");
                break;
        }
        dailyGiftProfile.isGetTodayGift.saveDefaultValue(true);
        // The claim time is the reference point for the 24- and 48-hour checks in
        // initDailyGiftProfile.
        dailyGiftProfile.lastLogin.saveValue(DateTime.Now);
    }

    public void confirmGiftCodeOnClick()
    {
        giftcodeNotice.Text = "Processing...";
        giftCodeController.checkGiftCode(giftCodeText.Text);
    }

    public void tapjoyOnClick()
    {
    }

    public void vungleOnClick()
    {
    }

    public void OnSuccess(int amount)
    {
        // Integer division: an amount of 1000 gives 100 coins, and anything below 10 gives 0.
        MotoState.gold += amount / 10;
        ES2.Save(MotoState.gold, "gold?encrypt=true&password=PASSWORD_PLACEHOLDER");
        giftcodeNotice.Text = "You have received " + $"{amount / 10:n00}" + " coins";
    }

    public void OnFailure(string errorDescription)
    {
        giftcodeNotice.Text = errorDescription;
    }
}
