/*
 * Static game state shared by every scene, holding in-code defaults until LoadInfo overwrites them
 * from saved data.
 */
using UnityEngine;

public class MotoState : MonoBehaviour
{
    public static bool checkFirstPlay = true;

    /// <summary>
    /// These selections are 1-based; Loading indexes buyMoto with state_moto - 1.
    /// </summary>
    public static int state_moto = 1;

    public static int state_coldWeapon = 1;

    public static int state_hotWeapon = 1;

    public static int check_achievement_view = 0;

    public static int check_tj = 0;

    public static bool check_ads = true;

    public static string NameScreen = "ShowR";

    /// <summary>
    /// Only the first entry of each ownership array starts out true.
    /// </summary>
    public static bool[] buyMoto = new bool[] { true, false, false, false, false, false };

    /// <summary>
    /// costCoinMoto and costMoneyMoto line up index by index with buyMoto, six entries each.
    /// </summary>
    public static int[] costCoinMoto = new int[] { 0, 2000, 8000, 20000, 25000, 55000 };

    public static int[] costMoneyMoto = new int[] { 0, 10, 35, 90, 180, 220 };

    public static int[] soluongdan = new int[] { 5, 6, 7, 8 };

    public static int[] soluonggay = new int[] { 4, 6, 6, 7 };

    public static int[] damegay = new int[] { 5, 10, 15, 20 };

    public static int[] damesung = new int[] { 50, 75, 100, 150 };

    public static int soluongkhien = 2;

    public static bool check_hien_tip = true;

    public static bool check_sound = true;

    public static bool check_vibrate = true;

    public static bool itemNitro = false;

    public static bool itemBlood = false;

    public static int gold = 200;

    public static int dola = 0;

    public static float distance = 0f;

    public static int kill = 0;

    public static int nitro = 0;

    public static int coin = 0;

    public static int highScore = 0;

    public static bool[] buyColdWeapon = new bool[] { true, false, false, false };

    public static bool[] buyHotWeapon = new bool[] { true, false, false, false };

    /// <summary>
    /// Seven entries, filled from and saved to the stateQuest keys by LoadInfo.
    /// </summary>
    public static int[] stateDistance = new int[7];
}
