/*
 * Tests the profile data types, which keep values in PlayerPrefs under encrypted keys with
 * encrypted values. It writes each kind, restarts and reads it back, then covers defaults for
 * missing or unreadable entries, skipped writes of an unchanged value, the 32-bit mask and whole
 * profiles. Restart resets statics but keeps the saved data, so reads come from storage rather
 * than from memory.
 */
using System;
using com.dev.util.SecurityHelper;
using com.evrotra.appwarp.user;
using UnityEngine;
using Xunit;

public class SaveDataTests : GameTest
{
    [Fact]
    public void EveryKindRoundTripsThroughThePrefsFileEncrypted()
    {
        DateTime when = new DateTime(2026, 3, 4, 5, 6, 7);
        Quaternion turn = Quaternion.Euler(0, 90, 0);
        new IntProfileData("i").saveValue(-42);
        new LongProfileData("l").saveValue(1L << 40);
        new BoolProfileData("b").saveValue(true);
        new FloatProfileData("f").saveValue(1.5f);
        new DoubleProfileData("d").saveValue(-2.25);
        new DateTimeProfileData("t").saveValue(when);
        new QuaternionProfileData("q").saveValue(turn);
        new StringProfileData("s").saveValue("rider@example.com");
        // The save flushes PlayerPrefs before Restart, so the reads after it come from the stored
        // data.
        PlayerPrefs.Save();
        Restart();

        // The key is found by encrypting the name. The stored value must decrypt to the email yet
        // not contain its plain text.
        Assert.Equal("rider@example.com", DataEncryption.decrypt(PlayerPrefs.GetString(DataEncryption.encrypt("s"))));
        Assert.DoesNotContain("rider", PlayerPrefs.GetString(DataEncryption.encrypt("s")));
        IntProfileData i = new IntProfileData("i"); i.loadValue(); Assert.Equal(-42, i.getValue());
        LongProfileData l = new LongProfileData("l"); l.loadValue(); Assert.Equal(1L << 40, l.getValue());
        BoolProfileData b = new BoolProfileData("b"); b.loadValue(); Assert.True(b.getValue());
        FloatProfileData f = new FloatProfileData("f"); f.loadValue(); Assert.Equal(1.5f, f.getValue());
        DoubleProfileData d = new DoubleProfileData("d"); d.loadValue(); Assert.Equal(-2.25, d.getValue());
        DateTimeProfileData t = new DateTimeProfileData("t"); t.loadValue(); Assert.Equal(when, t.getValue());
        QuaternionProfileData q = new QuaternionProfileData("q"); q.loadValue(); Assert.True(turn == q.getValue());
        StringProfileData s = new StringProfileData("s"); s.loadValue(); Assert.Equal("rider@example.com", s.getValue());
    }

    [Fact]
    public void MissingOrDamagedValuesGiveTheDefaults()
    {
        // This value was not made by encrypt, so reading it falls back to 0.
        PlayerPrefs.SetString(DataEncryption.encrypt("i"), "not encrypted");
        // Two comma-separated parts are not a full quaternion, so the read gives identity. The
        // text yes is not accepted as a bool, so the read gives false.
        PlayerPrefs.SetString(DataEncryption.encrypt("q"), DataEncryption.encrypt("1,2"));
        PlayerPrefs.SetString(DataEncryption.encrypt("b"), DataEncryption.encrypt("yes"));

        IntProfileData i = new IntProfileData("i"); i.loadValue(); Assert.Equal(0, i.getValue());
        QuaternionProfileData q = new QuaternionProfileData("q"); q.loadValue(); Assert.True(Quaternion.identity == q.getValue());
        QuaternionProfileData none = new QuaternionProfileData("none"); none.loadValue(); Assert.True(Quaternion.identity == none.getValue());
        BoolProfileData b = new BoolProfileData("b"); b.loadValue(); Assert.False(b.getValue());
        // A missing string reads as empty. A missing DateTime reads as the current time, checked
        // to within 5 seconds.
        StringProfileData s = new StringProfileData("none"); s.loadValue(); Assert.Equal(string.Empty, s.getValue());
        DateTimeProfileData t = new DateTimeProfileData("none"); t.loadValue(); Assert.True((DateTime.Now - t.getValue()).TotalSeconds < 5);
        // decrypt throws on an empty string rather than returning a value.
        Assert.ThrowsAny<Exception>(() => DataEncryption.decrypt(string.Empty));
    }

    [Fact]
    public void SavingTheCachedValueWritesNothing()
    {
        // A new object starts with 0 cached, so saving 0 writes nothing and GetString returns
        // empty. Saving 3 differs from the cache and is stored as the text 3.
        IntProfileData fresh = new IntProfileData("zero");
        fresh.saveValue(0);
        Assert.Equal(string.Empty, PlayerPrefs.GetString(DataEncryption.encrypt("zero")));
        fresh.saveValue(3);
        Assert.Equal("3", DataEncryption.decrypt(PlayerPrefs.GetString(DataEncryption.encrypt("zero"))));
    }

    [Fact]
    public void BitMaskTurnsSingleBitsOnAndOffWithinItsThirtyTwo()
    {
        // Bits 0 to 31 are valid, so turnOn(32) and turnOn(-1) change nothing. turnOff(0) clears
        // bit 0, leaving bits 5 and 31, and bit 31 makes the int negative.
        IntBitMaskProfileData mask = new IntBitMaskProfileData("mask");
        mask.turnOn(0);
        mask.turnOn(5);
        mask.turnOn(31);
        mask.turnOff(0);
        mask.turnOn(32);
        mask.turnOn(-1);
        Assert.Equal((1 << 5) | (1 << 31), mask.getValue());
        Assert.True(mask.isOn(5));
        Assert.False(mask.isOn(0));
        Assert.False(mask.isOn(32));
        // A second object with the same key reads bit 31 back, so the bit changes were saved
        // without an explicit save call.
        IntBitMaskProfileData loaded = new IntBitMaskProfileData("mask");
        loaded.loadValue();
        Assert.True(loaded.isOn(31));
    }

    [Fact]
    public void ProfilesSaveTheirDefaultsAndLoadWhatWasSaved()
    {
        // saveDefaultValue writes each field's default before single fields are overwritten. After
        // the restart, load returns the overwritten values and the defaults for the rest, such as
        // false for isGetTodayGift and isVerified.
        DailyGiftProfile gift = new DailyGiftProfile();
        gift.saveDefaultValue();
        gift.numberLogin.saveValue(4);
        OfflineUserData user = new OfflineUserData();
        user.saveDefaultValue();
        user.emailID.saveValue("a@b.co");
        user.loginState.saveValue(true);
        PlayerPrefs.Save();
        Restart();

        DailyGiftProfile giftAgain = new DailyGiftProfile();
        giftAgain.load();
        OfflineUserData userAgain = new OfflineUserData();
        userAgain.load();
        Assert.Equal(4, giftAgain.numberLogin.getValue());
        Assert.False(giftAgain.isGetTodayGift.getValue());
        Assert.Equal("a@b.co", userAgain.emailID.getValue());
        Assert.True(userAgain.loginState.getValue());
        Assert.False(userAgain.isVerified.getValue());
    }
}
