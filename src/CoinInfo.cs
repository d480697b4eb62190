using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The run's coin counter: a car shot down pays coins, and a coin flies from the bike's place on
/// the road to the counter.
/// </summary>
public class CoinInfo : MonoBehaviour
{
    /// <summary>
    /// Coins for a car shot down.
    /// </summary>
    public int hitCoin = 10;

    public Texture2D coinTexture;

    private List<CoinObject> coins = new List<CoinObject>();

    private Transform moto;

    private void Start()
    {
        moto = GameObject.Find("Motorcycle").transform;
    }

    public void AddHit()
    {
        MotoState.coin += hitCoin;
        coins.Add(new CoinObject(moto.position.x));
    }

    private void Update()
    {
        foreach (CoinObject coin in coins)
        {
            coin.Update(Time.deltaTime);
        }
        coins.RemoveAll(coin => coin.GetState() == 2);
    }

    private void OnGUI()
    {
        // CoinObject works in the 480x800 portrait layout.
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 480.0f, Screen.height / 800.0f, 1));
        foreach (CoinObject coin in coins)
        {
            GUI.DrawTexture(new Rect(coin.x, coin.y, 40f * coin.scale, 40f * coin.scale), coinTexture);
        }
    }
}
