using UnityEngine;

public class CoinInfo : MonoBehaviour
{
    /// <summary>
    /// Coins for a car shot down.
    /// </summary>
    public int hitCoin = 10;

    public void AddHit()
    {
        MotoState.coin += hitCoin;
    }
}
