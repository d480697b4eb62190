/*
 * Restores saved progress into static game state and writes groups of it back. Start copies each
 * ES2 entry into MotoState or Thongbao only if that entry exists, so a missing entry leaves the
 * in-code default in place. Other code calls SaveInfo with a group number to persist just the
 * fields that changed. Start and SaveInfo use the same key strings, so every value saved there can
 * be read back. The load runs once per app session because a static flag guards it.
 */
using UnityEngine;

public class LoadInfo : MonoBehaviour
{
    /// <summary>
    /// Static, so it outlives scene reloads; later Start calls on any instance skip the load.
    /// </summary>
    public static bool CheckFirst = false;

    private void Start()
    {
        if (!CheckFirst)
        {
            // The flag is set before loading, so a second instance that starts in the same session
            // does nothing.
            CheckFirst = true;
            if (ES2.Exists("checkads"))
            {
                // The ES2 path carries query options that request encryption; SaveInfo writes the
                // same path, so the value round-trips.
                MotoState.check_ads = ES2.Load<bool>("checkads?encrypt=true&password=PASSWORD_PLACEHOLDER");
            }
            if (ES2.Exists("checkfirstplay"))
            {
                MotoState.checkFirstPlay = ES2.Load<bool>("checkfirstplay?encrypt=true&password=PASSWORD_PLACEHOLDER");
            }
            if (ES2.Exists("achistateDistance"))
            {
                Thongbao.stateDistance = ES2.Load<int>("achistateDistance?encrypt=true&password=PASSWORD_PLACEHOLDER");
            }
            if (ES2.Exists("achistateKill"))
            {
                Thongbao.stateKill = ES2.Load<int>("achistateKill?encrypt=true&password=PASSWORD_PLACEHOLDER");
            }
            if (ES2.Exists("achistateNitro"))
            {
                Thongbao.stateNitro = ES2.Load<int>("achistateNitro?encrypt=true&password=PASSWORD_PLACEHOLDER");
            }
            if (ES2.Exists("achistateCoin"))
            {
                Thongbao.stateCoin = ES2.Load<int>("achistateCoin?encrypt=true&password=PASSWORD_PLACEHOLDER");
            }
            // Currency entries overwrite the defaults in MotoState (200 gold, 0 dola) only when
            // saved values exist.
            if (ES2.Exists("gold"))
            {
                MotoState.gold = ES2.Load<int>("gold?encrypt=true&password=PASSWORD_PLACEHOLDER");
            }
            if (ES2.Exists("dola"))
            {
                MotoState.dola = ES2.Load<int>("dola?encrypt=true&password=PASSWORD_PLACEHOLDER");
            }
            if (ES2.Exists("soluongkhien"))
            {
                MotoState.soluongkhien = ES2.Load<int>("soluongkhien?encrypt=true&password=PASSWORD_PLACEHOLDER");
            }
            if (ES2.Exists("checkSound"))
            {
                MotoState.check_sound = ES2.Load<bool>("checkSound?encrypt=true&password=PASSWORD_PLACEHOLDER");
            }
            if (ES2.Exists("checkVibrate"))
            {
                MotoState.check_vibrate = ES2.Load<bool>("checkVibrate?encrypt=true&password=PASSWORD_PLACEHOLDER");
            }
            if (ES2.Exists("itemNitro"))
            {
                MotoState.itemNitro = ES2.Load<bool>("itemNitro?encrypt=true&password=PASSWORD_PLACEHOLDER");
            }
            if (ES2.Exists("itemBlood"))
            {
                MotoState.itemBlood = ES2.Load<bool>("itemBlood?encrypt=true&password=PASSWORD_PLACEHOLDER");
            }
            // Distance is stored as a float, unlike the integer counters around it, so Load must
            // use the matching type.
            if (ES2.Exists("distance"))
            {
                MotoState.distance = ES2.Load<float>("distance?encrypt=true&password=PASSWORD_PLACEHOLDER");
            }
            if (ES2.Exists("kill"))
            {
                MotoState.kill = ES2.Load<int>("kill?encrypt=true&password=PASSWORD_PLACEHOLDER");
            }
            if (ES2.Exists("nitro"))
            {
                MotoState.nitro = ES2.Load<int>("nitro?encrypt=true&password=PASSWORD_PLACEHOLDER");
            }
            if (ES2.Exists("coin"))
            {
                MotoState.coin = ES2.Load<int>("coin?encrypt=true&password=PASSWORD_PLACEHOLDER");
            }
            // Loop bounds match the array sizes in MotoState: six bikes, four weapons of each kind
            // and seven quest entries. A key suffixed with index i fills slot i.
            for (int i = 0; i < 6; i++)
            {
                if (ES2.Exists("buyMoto" + i))
                {
                    MotoState.buyMoto[i] = ES2.Load<bool>("buyMoto" + i + "?encrypt=true&password=PASSWORD_PLACEHOLDER");
                }
            }
            for (int j = 0; j < 4; j++)
            {
                if (ES2.Exists("buyColdWeapon" + j))
                {
                    MotoState.buyColdWeapon[j] = ES2.Load<bool>("buyColdWeapon" + j + "?encrypt=true&password=PASSWORD_PLACEHOLDER");
                }
            }
            for (int k = 0; k < 4; k++)
            {
                if (ES2.Exists("buyHotWeapon" + k))
                {
                    MotoState.buyHotWeapon[k] = ES2.Load<bool>("buyHotWeapon" + k + "?encrypt=true&password=PASSWORD_PLACEHOLDER");
                }
            }
            for (int l = 0; l < 7; l++)
            {
                // The stateQuest keys fill MotoState.stateDistance, not the Thongbao fields loaded
                // above.
                if (ES2.Exists("stateQuest" + l))
                {
                    MotoState.stateDistance[l] = ES2.Load<int>("stateQuest" + l + "?encrypt=true&password=PASSWORD_PLACEHOLDER");
                }
            }
            // The selected bike and weapons are loaded after the purchase arrays, so both kinds of
            // state are in place before any scene reads them.
            if (ES2.Exists("stateMoto"))
            {
                MotoState.state_moto = ES2.Load<int>("stateMoto?encrypt=true&password=PASSWORD_PLACEHOLDER");
            }
            if (ES2.Exists("stateColdWeapon"))
            {
                MotoState.state_coldWeapon = ES2.Load<int>("stateColdWeapon?encrypt=true&password=PASSWORD_PLACEHOLDER");
            }
            if (ES2.Exists("stateHotWeapon"))
            {
                MotoState.state_hotWeapon = ES2.Load<int>("stateHotWeapon?encrypt=true&password=PASSWORD_PLACEHOLDER");
            }
            if (ES2.Exists("highScore"))
            {
                MotoState.highScore = ES2.Load<int>("highScore?encrypt=true&password=PASSWORD_PLACEHOLDER");
            }
        }
    }

    /// <summary>
    /// Writes one group of fields chosen by index; values outside 1..8 save nothing. Several groups
    /// repeat gold and dola, so a purchase and its cost are stored in the same call.
    /// </summary>
    public static void SaveInfo(int index)
    {
        switch (index)
        {
            // Bike selection, currencies and all six bike ownership flags.
            case 1:
                ES2.Save(MotoState.state_moto, "stateMoto?encrypt=true&password=PASSWORD_PLACEHOLDER");
                ES2.Save(MotoState.gold, "gold?encrypt=true&password=PASSWORD_PLACEHOLDER");
                ES2.Save(MotoState.dola, "dola?encrypt=true&password=PASSWORD_PLACEHOLDER");
                for (int j = 0; j < 6; j++)
                {
                    ES2.Save(MotoState.buyMoto[j], "buyMoto" + j + "?encrypt=true&password=PASSWORD_PLACEHOLDER");
                }
                break;
            // Currencies, weapon selections, the soluongkhien count, both item flags and all eight
            // weapon ownership flags.
            case 2:
                ES2.Save(MotoState.gold, "gold?encrypt=true&password=PASSWORD_PLACEHOLDER");
                ES2.Save(MotoState.dola, "dola?encrypt=true&password=PASSWORD_PLACEHOLDER");
                ES2.Save(MotoState.state_coldWeapon, "stateColdWeapon?encrypt=true&password=PASSWORD_PLACEHOLDER");
                ES2.Save(MotoState.state_hotWeapon, "stateHotWeapon?encrypt=true&password=PASSWORD_PLACEHOLDER");
                ES2.Save(MotoState.soluongkhien, "soluongkhien?encrypt=true&password=PASSWORD_PLACEHOLDER");
                ES2.Save(MotoState.itemNitro, "itemNitro?encrypt=true&password=PASSWORD_PLACEHOLDER");
                ES2.Save(MotoState.itemBlood, "itemBlood?encrypt=true&password=PASSWORD_PLACEHOLDER");
                for (int k = 0; k < 4; k++)
                {
                    ES2.Save(MotoState.buyColdWeapon[k], "buyColdWeapon" + k + "?encrypt=true&password=PASSWORD_PLACEHOLDER");
                }
                for (int l = 0; l < 4; l++)
                {
                    ES2.Save(MotoState.buyHotWeapon[l], "buyHotWeapon" + l + "?encrypt=true&password=PASSWORD_PLACEHOLDER");
                }
                break;
            // Currencies plus the seven quest entries, under the stateQuest keys that Start reads
            // back into stateDistance.
            case 3:
                ES2.Save(MotoState.gold, "gold?encrypt=true&password=PASSWORD_PLACEHOLDER");
                ES2.Save(MotoState.dola, "dola?encrypt=true&password=PASSWORD_PLACEHOLDER");
                for (int m = 0; m < 7; m++)
                {
                    ES2.Save(MotoState.stateDistance[m], "stateQuest" + m + "?encrypt=true&password=PASSWORD_PLACEHOLDER");
                }
                break;
            // Currencies, consumables, sound and vibrate settings, the run totals and highScore.
            case 4:
                ES2.Save(MotoState.gold, "gold?encrypt=true&password=PASSWORD_PLACEHOLDER");
                ES2.Save(MotoState.dola, "dola?encrypt=true&password=PASSWORD_PLACEHOLDER");
                ES2.Save(MotoState.soluongkhien, "soluongkhien?encrypt=true&password=PASSWORD_PLACEHOLDER");
                ES2.Save(MotoState.itemNitro, "itemNitro?encrypt=true&password=PASSWORD_PLACEHOLDER");
                ES2.Save(MotoState.itemBlood, "itemBlood?encrypt=true&password=PASSWORD_PLACEHOLDER");
                ES2.Save(MotoState.check_sound, "checkSound?encrypt=true&password=PASSWORD_PLACEHOLDER");
                ES2.Save(MotoState.check_vibrate, "checkVibrate?encrypt=true&password=PASSWORD_PLACEHOLDER");
                ES2.Save(MotoState.distance, "distance?encrypt=true&password=PASSWORD_PLACEHOLDER");
                ES2.Save(MotoState.kill, "kill?encrypt=true&password=PASSWORD_PLACEHOLDER");
                ES2.Save(MotoState.nitro, "nitro?encrypt=true&password=PASSWORD_PLACEHOLDER");
                ES2.Save(MotoState.coin, "coin?encrypt=true&password=PASSWORD_PLACEHOLDER");
                ES2.Save(MotoState.highScore, "highScore?encrypt=true&password=PASSWORD_PLACEHOLDER");
                break;
            // Only the sound and vibrate settings.
            case 5:
                ES2.Save(MotoState.check_sound, "checkSound?encrypt=true&password=PASSWORD_PLACEHOLDER");
                ES2.Save(MotoState.check_vibrate, "checkVibrate?encrypt=true&password=PASSWORD_PLACEHOLDER");
                break;
            // Only gold and dola.
            case 6:
                ES2.Save(MotoState.gold, "gold?encrypt=true&password=PASSWORD_PLACEHOLDER");
                ES2.Save(MotoState.dola, "dola?encrypt=true&password=PASSWORD_PLACEHOLDER");
                break;
            // Only check_ads, which Start restores from the checkads key.
            case 7:
                ES2.Save(MotoState.check_ads, "checkads?encrypt=true&password=PASSWORD_PLACEHOLDER");
                break;
            // Currencies and soluongkhien, plus only the last slot of each ownership array: weapon
            // index 3 of each kind and bike index 5.
            case 8:
                ES2.Save(MotoState.gold, "gold?encrypt=true&password=PASSWORD_PLACEHOLDER");
                ES2.Save(MotoState.dola, "dola?encrypt=true&password=PASSWORD_PLACEHOLDER");
                ES2.Save(MotoState.soluongkhien, "soluongkhien?encrypt=true&password=PASSWORD_PLACEHOLDER");
                ES2.Save(MotoState.buyColdWeapon[3], "buyColdWeapon3?encrypt=true&password=PASSWORD_PLACEHOLDER");
                ES2.Save(MotoState.buyHotWeapon[3], "buyHotWeapon3?encrypt=true&password=PASSWORD_PLACEHOLDER");
                ES2.Save(MotoState.buyMoto[5], "buyMoto5?encrypt=true&password=PASSWORD_PLACEHOLDER");
                break;
        }
    }
}
