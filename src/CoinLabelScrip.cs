using UnityEngine;

/// <summary>
/// The gold counter: shows MotoState.gold on its label.
/// </summary>
public class CoinLabelScrip : MonoBehaviour
{
    private dfLabel label;

    private void Start()
    {
        label = GetComponent<dfLabel>();
        label.Text = $"{MotoState.gold:n00}";
    }

    /// <summary>
    /// Pays coins into gold; from is the screen point the reward was claimed at.
    /// </summary>
    public void AddCoin(int coin, Vector2 from)
    {
        MotoState.gold += coin;
        label.Text = $"{MotoState.gold:n00}";
    }
}
