using UnityEngine;

public class MenuControl : MonoBehaviour
{
    /// <summary>
    /// The menu's open panel: 0 none, 1 settings, 2 info.
    /// </summary>
    public static int check_view = 0;
}
