/*
 * Drives the Loading, ShowR and Shop scenes through MotoState statics set before Play. It checks
 * the rendered text, which ES2 keys the Escape exits save, and the thousands formatting helpers.
 * Loading reads NameScreen to pick the next scene and check_hien_tip to decide whether a tip is
 * shown. Before gameplay it also moves state_moto down to an owned bike. Shop clicks open a detail
 * view that Escape or Close hides before Escape leaves the scene.
 */
using UnityEngine;
using Xunit;

/// <summary>Loading, the bike showroom and the weapon shop.</summary>
public class ScreenTests : GameTest
{
    [Fact]
    public void LoadingShowsATipThenLoadsTheNamedScreen()
    {
        // NameScreen picks the scene that Loading opens after its one-second wait.
        MotoState.NameScreen = "Shop";
        Assert.Contains("TipBox/Tip \"Tip: ", Play("Loading"));
        Assert.StartsWith("== Shop ==", Host.Do("wait 1"));

        // With check_hien_tip false, no tip line appears at all.
        MotoState.check_hien_tip = false;
        Assert.DoesNotContain("Tip", Play("Loading"));
    }

    [Fact]
    public void LoadingStepsTheChosenBikeDownToAnOwnedOneBeforeGameplay()
    {
        // Stepping down from state 5, the states 5 and 4 line up with the unowned entries 4 and 3.
        // State 3 lines up with the owned entry 2, so the result is 3.
        MotoState.buyMoto = new[] { true, false, true, false, false, false };
        MotoState.state_moto = 5;
        MotoState.NameScreen = "gameplay";
        Play("Loading");
        Assert.Equal(3, MotoState.state_moto);
    }

    [Fact]
    public void ShowroomShowsEachBikesStatsPricesAndBuyButtonsOrLock()
    {
        string owned = Play("ShowR");
        Assert.Contains("InfoMotor/InfoSpeed sprite=2", owned);
        Assert.DoesNotContain("Lock", owned);

        // Bike 3 is not owned, so it shows stat sprite 4, a coin price of 8,000, a coin buy button
        // and the lock.
        string third = Host.Do("send InfoMotor GetInfo 3");
        Assert.Contains("InfoMotor/InfoSpeed sprite=4", third);
        Assert.Contains("InfoMotor/PriceCoin \"8,000\"", third);
        Assert.Contains("InfoMotor/BuyCoin", third);
        Assert.Contains("InfoMotor/Lock", third);

        // Bike 6 still shows its coin price but offers only the cash buy button.
        string sixth = Host.Do("send InfoMotor GetInfo 6");
        Assert.Contains("InfoMotor/PriceCoin \"55,000\"", sixth);
        Assert.DoesNotContain("BuyCoin", sixth);
        Assert.Contains("InfoMotor/BuyCash", sixth);
        // The HP stat sprite is sized 32 by 32.
        Assert.Equal(new Vector2(32, 32), Any("InfoHp").GetComponent<dfSprite>().Size);
    }

    [Fact]
    public void ShowroomEscapeSavesGroupOneAndReturnsToTheMenu()
    {
        Play("ShowR");
        // These values are changed after the scene starts, so they are what Escape must save.
        // Weapon keys such as stateColdWeapon are not part of this save.
        MotoState.gold = 777;
        MotoState.buyMoto[1] = true;
        Assert.StartsWith("== Menu ==", Host.Do("key Escape"));
        Assert.Equal(777, ES2.Load<int>("gold"));
        Assert.True(ES2.Load<bool>("buyMoto1"));
        Assert.False(ES2.Exists("stateColdWeapon"));
    }

    [Fact]
    public void NumbersAreGroupedByThousands()
    {
        // Both classes group digits in threes with commas and add no comma below 1000.
        InfoMotor info = new GameObject("x").AddComponent<InfoMotor>();
        ShopShowItem shop = new GameObject("y").AddComponent<ShopShowItem>();
        foreach ((int n, string text) in new[] { (0, "0"), (123, "123"), (123456, "123,456"), (1234567, "1,234,567") })
        {
            Assert.Equal(text, info.formatString(n));
            Assert.Equal(text, shop.formatString(n));
        }
        // For this input, ReverseXor gives the same result as a plain reversal.
        Assert.Equal("cba", StringReverseXor.ReverseXor("abc"));
        Assert.Equal("dcba", StringReverseXor.ReverseNormal("abcd"));
    }

    [Fact]
    public void ShopShowsAWeaponsPricesOrItsEquipState()
    {
        // With buyHotWeapon[1] set, Show1 later shows an equip button instead of prices.
        MotoState.buyHotWeapon[1] = true;
        string axe = Play("Shop", "click Show2");
        Assert.Contains("ItemShow/Tenvp \"Legendary King Axe\"", axe);
        Assert.Contains("BuyGold/GiavangShow \"2,000\"", axe);
        Assert.Contains("BuyCash/GiatienShow \"10\"", axe);
        Assert.Contains("BigAxe", axe);
        Assert.Contains("Detail/SetLanh", axe);
        // Show3 shows the same axe name as Show2.
        Assert.Contains("Tenvp \"Legendary King Axe\"", Host.Do("click Show3"));
        Assert.DoesNotContain("Big", Host.Do("click Close"));
        string sticks = Host.Do("click Show1");
        Assert.Contains("ItemShow/Tenvp \"Wooden Sticks\"", sticks);
        Assert.Contains("ItemShow/Equip sprite=nut_equip_press", sticks);
        Assert.DoesNotContain("BuyGold", sticks);
        // After Escape closes the detail, Show6 shows the unpressed equip sprite.
        Host.Do("key Escape");
        Assert.Contains("ItemShow/Equip sprite=nut_equip\n", Host.Do("click Show6"));
    }

    [Fact]
    public void ShopEscapeClosesTheDetailThenSavesGroupTwoAndLeavesForTheShowroom()
    {
        // Gold of 1234567 shows grouped as 1,234,567. The first Escape closes only the detail and
        // hides the big gun model.
        MotoState.gold = 1234567;
        Assert.Contains("Sovang \"1,234,567\"", Play("Shop", "click Show5"));
        Assert.DoesNotContain("Detail", Host.Do("key Escape"));
        Assert.False(Any("BigGun1").activeSelf);
        Assert.Contains("Detail", Host.Do("click Show8"));
        Assert.DoesNotContain("Detail", Host.Do("click Close"));

        // The next Escape saves gold and the weapon keys, passes through Loading and reaches ShowR
        // after one second.
        Assert.StartsWith("== Loading ==", Host.Do("key Escape"));
        Assert.Equal(1234567, ES2.Load<int>("gold"));
        Assert.True(ES2.Exists("buyHotWeapon3"));
        Assert.StartsWith("== ShowR ==", Host.Do("wait 1"));
    }

    [Fact]
    public void ShopTabsShowTheirWeaponModels()
    {
        // Each tab lists only its own models: cold shows the axe, hot shows sung4, and items shows
        // neither guns nor sets.
        string cold = Play("Shop");
        Assert.Contains("\naxe", cold);
        Assert.DoesNotContain("sung1", cold);
        string hot = Host.Do("click TabHot");
        Assert.Contains("\nsung4", hot);
        Assert.DoesNotContain("axe", hot);
        string items = Host.Do("click TabItems");
        Assert.DoesNotContain("sung4", items);
        Assert.DoesNotContain("\nset", items);
    }
}
