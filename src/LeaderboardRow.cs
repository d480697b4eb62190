/*
 * Fills one leaderboard line from a score record: the rank, a display name and the score value
 * with grouped digits.
 */
using System;
using UnityEngine;

public class LeaderboardRow : MonoBehaviour
{
    public dfLabel userRank;

    public dfLabel userName;

    public dfLabel userScore;

    public void updateScore(int rank, com.shephertz.app42.paas.sdk.csharp.game.Game.Score score)
    {
        userRank.Text = rank.ToString();
        string name = score.GetUserName();
        // Keeps only the text before the first @, so name@host shows as name.
        if (name.Contains("@"))
        {
            int length = name.IndexOf('@');
            userName.Text = name.Substring(0, length);
        }
        else
        {
            userName.Text = name;
        }
        userScore.Text = $"{score.GetValue():n00}";
    }

    public void clearAllText()
    {
        // Only the rank label is tested; if it is already empty, the other two labels are left as
        // they are.
        if (userRank.Text != string.Empty)
        {
            userRank.Text = string.Empty;
            userName.Text = string.Empty;
            userScore.Text = string.Empty;
        }
    }
}
