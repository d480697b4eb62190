/*
 * Plays the gameplay scene for set spans of time and checks positions, counters and the screen
 * dump. It covers the traffic car weaving and turning at a ramp, bullets wrecking cars, a car
 * falling off the road, pickups, the shield, the hp bar, pausing, and a coin flying to the
 * counter.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests : GameTest
{
    private static float X(string name) => Any(name).transform.position.x;

    /// <summary>
    /// An object counts as alive while the engine still lists one under that name.
    /// </summary>
    private static bool Alive(string name) => Engine.Objects.Any(o => o.name == name);

    [Fact]
    public void TheTrafficCarWeavesBetweenItsLimitsAndMovesOnAfterItsCycle()
    {
        // The taxi leaves 80 and weaves inside 64 to 80, showing DenPhai in one of the next
        // frames, and is back at 80 about a second in. After three seconds with no indicator,
        // DenTrai shows across forty 0.02-second frames before it weaves again.
        Play("gameplay", "wait 0.4");
        Assert.InRange(X("Taxi"), 66.5f, 79.9f);
        Assert.Contains("Taxi/DenPhai", Host.Screen() + Host.Do("wait 0.1") + Host.Do("wait 0.1"));
        Host.Do("wait 0.6");
        Assert.Equal(80f, X("Taxi"));
        Assert.DoesNotContain("Taxi/Den", Host.Do("wait 3"));
        Assert.Equal(80f, X("Taxi"));
        string warning = string.Concat(Enumerable.Range(0, 40).Select(_ => Host.Do("wait 0.02")));
        Assert.Contains("Taxi/DenTrai", warning);
        Assert.Contains("Taxi/DenTrai", Host.Do("wait 1.2"));
        Assert.InRange(X("Taxi"), 64f, 79.9f);
    }

    [Fact]
    public void ARampAheadTurnsTheCarBack()
    {
        // By 8.4 seconds a ramp ahead has brought the taxi to 64, and 0.4 seconds later it is
        // moving back toward 80.
        Play("gameplay", "wait 8.4");
        Assert.Equal(64f, X("Taxi"));
        Host.Do("wait 0.4");
        Assert.True(X("Taxi") > 66f);
    }

    [Fact]
    public void BulletsTakeTheGunsDamageAndWreckTheCarForItsCoins()
    {
        // The kill and explosion counts of 2 include Faller, which the next test shows falling off
        // and counting one kill with no coins, so the 10 coins come from Target alone.
        Play("gameplay", "wait 0.42");
        Assert.Equal(25, Any("Target").GetComponent<TaxiScrip>().hp);
        Assert.Contains("Target/HitEffect(Clone)", Host.Screen());
        Assert.False(Alive("Bullet1"));
        string wrecked = Host.Do("wait 0.2");
        Assert.False(Alive("Target"));
        Assert.Equal(2, MotoState.kill);
        Assert.Equal(10, MotoState.coin);
        Assert.Equal(2, Engine.Objects.Count(o => o.name == "Explosion(Clone)"));
        Assert.Contains("gui: texture coin", wrecked);

        MotoState.state_hotWeapon = 2;
        Play("gameplay", "wait 0.42");
        Assert.False(Alive("Target"));
    }

    [Fact]
    public void ACarFallingBelowTheRoadExplodesAndABulletThatHitsNothingLeavesItsEffect()
    {
        Play("gameplay", "wait 0.2");
        Assert.True(Alive("Faller"));
        Host.Do("wait 0.2");
        Assert.False(Alive("Faller"));
        Assert.Equal(1, MotoState.kill);
        Assert.Equal(0, MotoState.coin);
        Host.Do("wait 0.2");
        Assert.False(Alive("Bullet3"));
        Assert.Equal(new Vector3(62, 0.5f, 186), Any("BulletEffect(Clone)").transform.position);
    }

    [Fact]
    public void PickupsSpinAndHideOnceTheBikeIsThirtyUnitsPast()
    {
        Play("gameplay", "wait 1");
        Assert.True(Any("Nitro").activeSelf);
        Assert.False(Any("Nitro").transform.rotation == Quaternion.identity);
        Assert.False(Any("CoinPickup").transform.rotation == Quaternion.identity);
        Host.Do("wait 1.1");
        Assert.False(Any("Nitro").activeSelf);

        // With the game over, the Nitro is still visible at the point where it would otherwise
        // have hidden.
        GameOverScrip.state = GameOverScrip.GAME_OVER;
        Play("gameplay", "wait 2.1");
        Assert.True(Any("Nitro").activeSelf);
    }

    [Fact]
    public void TheShieldSpendsOneForFiveSecondsAndHidesWhenNoneAreLeft()
    {
        // The first click comes while checkFirstPlay is still set. Once it is cleared, a click
        // spends one shield for five seconds, a click while a shield is active spends nothing, and
        // nothing is spent while timeScale is 0.
        Play("gameplay", "click ImageShield");
        Assert.Equal(2, MotoState.soluongkhien);
        MotoState.checkFirstPlay = false;
        BikeControler bike = Any("Motorcycle").GetComponent<BikeControler>();
        Assert.Contains("MyGUI/NumbShield \"1\"", Host.Do("click ImageShield"));
        Assert.True(bike.sudungkhien);
        Host.Do("click ImageShield");
        Assert.Equal(1, MotoState.soluongkhien);
        Host.Do("wait 4.9");
        Assert.True(bike.sudungkhien);
        Host.Do("wait 0.1");
        Assert.False(bike.sudungkhien);

        Time.timeScale = 0;
        Host.Do("click ImageShield");
        Assert.Equal(1, MotoState.soluongkhien);
        Time.timeScale = 1;
        Assert.DoesNotContain("ImageShield", Host.Do("click ImageShield"));
        Assert.Equal(0, MotoState.soluongkhien);
    }

    [Fact]
    public void TheHpBarFollowsTheBikesHp()
    {
        Assert.DoesNotContain("fill=", Play("gameplay", "set Motorcycle.hp 100"));
        Assert.Contains("MyGUI/hp sprite=hp_bar fill=0.40", Host.Do("set Motorcycle.hp 40"));
    }

    [Fact]
    public void EscapePausesAndResumesAfterTheFirstRun()
    {
        // On the first run Escape does nothing. After that it sets timeScale to 0, swaps the HUD
        // for PauseView and holds the bike still until it is pressed again.
        Play("gameplay", "key Escape");
        Assert.Equal(1f, Time.timeScale);
        MotoState.checkFirstPlay = false;
        string paused = Host.Do("key Escape");
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("\nPauseView", paused);
        Assert.DoesNotContain("MyGUI", paused);
        float z = Any("Motorcycle").transform.position.z;
        Host.Do("wait 1");
        Assert.Equal(z, Any("Motorcycle").transform.position.z);
        string resumed = Host.Do("key Escape");
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("MyGUI/NumbShield", resumed);
        Assert.DoesNotContain("PauseView", resumed);
    }

    [Fact]
    public void ACoinFliesFromItsRoadPositionToTheCounterInAboutSevenTenthsOfASecond()
    {
        CoinObject coin = new CoinObject(61.5f);
        Assert.Equal(51.6f, coin.x, 1);
        int frames = 0;
        // The loop stops when the coin leaves state 1 or after 100 frames. At 0.02 seconds a
        // frame, 34 to 36 frames is about 0.7 seconds.
        while (coin.GetState() == 1 && frames < 100)
        {
            coin.Update(0.02f);
            frames++;
        }
        Assert.Equal(2, coin.GetState());
        Assert.InRange(frames, 34, 36);
        Assert.Equal(160f, coin.x, 0);
        Assert.Equal(90f, coin.y, 0);
    }
}
