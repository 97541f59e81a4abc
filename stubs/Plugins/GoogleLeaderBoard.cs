// Stand-in for the Google Play Games leaderboard and achievements plug-in (GoogleLeaderBoard): records each call.
using System.Collections.Generic;

public class GoogleLeaderBoard
{
	public static List<string> Calls = new List<string>();

	public static void Reset()
	{
		Calls.Clear();
	}

	public static void ReportScore(long score, string leaderboardId)
	{
		Calls.Add("ReportScore " + leaderboardId + " " + score);
	}

	public static void ReportAchievement(string achievementId)
	{
		Calls.Add("ReportAchievement " + achievementId);
	}

	public static void ShowLeaderboard()
	{
		Calls.Add("ShowLeaderboard");
	}

	public static void ShowAchievements()
	{
		Calls.Add("ShowAchievements");
	}
}
