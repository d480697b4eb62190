// Stand-in for the AutoFade script: loads the level (no fade is drawn).
using UnityEngine;

public static class AutoFade
{
    public static void LoadLevel(string level, float fadeOutTime, float fadeInTime, Color color) => Application.LoadLevel(level);
}
