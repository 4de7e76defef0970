// Stand-in for the leaderboard service: keeps the reported score and prints it when asked to show.
using UnityEngine;

public static class GoogleRank
{
    public static int reportedScore;

    public static void ReportScore2Rank(int score)
    {
        reportedScore = score;
        Debug.Log("[leaderboard] reported " + score);
    }

    public static void ShowRankUI()
    {
        Debug.Log("[leaderboard] score " + reportedScore);
    }
}
