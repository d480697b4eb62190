/*
 * Holds whether play is running or over in one static int.
 */
using UnityEngine;

public class GameOverScrip : MonoBehaviour
{
    public const int GAME_PLAY = 0;

    public const int GAME_OVER = 1;

    public static int state = GAME_PLAY;
}
