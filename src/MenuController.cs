using System;
using UnityEngine;
using com.evrotra.appwarp.user;

/// <summary>
/// Starts the online services on the menu: the user manager with the game's keys, then the
/// leaderboard's score service.
/// </summary>
public class MenuController : MonoBehaviour
{
    public UserManager userManager;

    public string appWarpApiKey;

    public string appWarpSecretKey;

    public string awsAccessKey;

    public string awsSecretKey;

    public static DateTime getCurrentTime()
    {
        return DateTime.Now;
    }

    private void Start()
    {
        userManager.initUserManager(appWarpApiKey, appWarpSecretKey, awsAccessKey, awsSecretKey);
        AppwarpLeaderboard.init();
    }
}
