using UnityEngine;

/// <summary>
/// The player's bike: its hp, the shield the player switched on, and the count of wrecked cars.
/// </summary>
public class BikeControler : MonoBehaviour
{
    /// <summary>
    /// Middle of the road, which spans x 61.5 to 83.
    /// </summary>
    public static float race_center = 72.25f;

    public float hp = 100f;

    /// <summary>
    /// Full hp.
    /// </summary>
    public float c_hp = 100f;

    public bool sudungkhien;

    /// <summary>
    /// Seconds of shield left; the shield goes off at 0.
    /// </summary>
    public float thoigianbaove;

    private void Update()
    {
        if (sudungkhien)
        {
            thoigianbaove -= Time.deltaTime;
            if (thoigianbaove <= 0f)
            {
                thoigianbaove = 0f;
                sudungkhien = false;
            }
        }
    }

    /// <summary>
    /// A car was wrecked; the kill achievements read this count.
    /// </summary>
    public void oto_no()
    {
        MotoState.kill++;
    }
}
