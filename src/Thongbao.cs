/*
 * Four public static int fields that any code can read or set.
 */
using UnityEngine;

public class Thongbao : MonoBehaviour
{
    public static int stateDistance;

    public static int stateKill;

    public static int stateNitro;

    public static int stateCoin;
}
