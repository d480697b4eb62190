/*
 * Groups the three persisted daily-gift values, each under its own key. saveDefaultValue writes a
 * fresh state (now, day 0, unclaimed), while load reads the stored one;
 * DailyGiftMenu.initDailyGiftProfile calls one of the two.
 */
using System;

public class DailyGiftProfile : BaseProfile
{
    public DateTimeProfileData lastLogin;

    public IntProfileData numberLogin;

    public BoolProfileData isGetTodayGift;

    public DailyGiftProfile()
    {
        lastLogin = new DateTimeProfileData("last_login");
        numberLogin = new IntProfileData("number_login");
        isGetTodayGift = new BoolProfileData("is_get_today_gift");
    }

    public override void saveDefaultValue()
    {
        lastLogin.saveDefaultValue(DateTime.Now);
        numberLogin.saveDefaultValue(0);
        isGetTodayGift.saveDefaultValue(false);
    }

    public override void load()
    {
        lastLogin.loadValue();
        numberLogin.loadValue();
        isGetTodayGift.loadValue();
    }
}
