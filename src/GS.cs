/*
 * Shared game-state helpers built around the saved progress in _PGS.PlayerProgress. After
 * preferences load, it raises the stored app version, grants a one-time login bonus and mirrors
 * the coin balance into GlobalConstant.earnCoins, which purchase code later adds to. Static
 * helpers track the daily-bonus streak, read local leaderboard columns and reset progress, saving
 * through _PGS.SavePlayerPreferences after each change.
 */
using UnityEngine;
using System;

using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Common;

public class GS : MonoBehaviour 
{
	public static string NextScene=string.Empty;
	/// <summary>
	/// Compared with the stored AppVersion on load; any stored value below this one is overwritten
	/// with it and saved.
	/// </summary>
	public const float APPLICATION_VERSION=1.0f;
	
	public static readonly string[] GameEndMessage = new string[4]{
		"Cops caught you even\nbefore starting the engine.",
		"Just a warm up run.\nYou can do better.",
		"Good run!\nCops really had a hard time.",
		"Hell of a ride!\nYou made Cops taste the dirt."
	};
	
	private static string[] scoreColumns;
	private string leaderboard;
	private string shareText;
	
	void Awake()
	{
		NotificationCentre.AddObserver(this, "Share");
		NotificationCentre.AddObserver(this, "UserPrefrenceLoaded");
		NotificationCentre.AddObserver(this, "ShowLeaderboard");
	}
	
	private void UserPrefrenceLoaded()
	{
		MyDebug.Log("User Preferance Loaded");
		if (_PGS.PlayerProgress.AppVersion < APPLICATION_VERSION)
		{
			UpdateVersion();
		}
		// The status check ignores case, and clearing IsFirstTimeLogin before saving limits the
		// 300-coin grant to one time.
		if((_PGS.CurrentProfile.Status.ToLower()=="login") && (_PGS.PlayerProgress.IsFirstTimeLogin))
		{
			_PGS.PlayerProgress.IsFirstTimeLogin =false;
			_PGS.PlayerProgress.Coins += 300.0f;
			_PGS.SavePlayerPreferences();
		}
		// Runs on every load, so earnCoins starts equal to the saved balance before any purchase
		// adds to it.
		GlobalConstant.earnCoins = _PGS.PlayerProgress.Coins;
	}
	
	private void UpdateVersion()
	{
		_PGS.PlayerProgress.AppVersion = APPLICATION_VERSION;
		_PGS.SavePlayerPreferences();
	}
	
	private void Share(ButtonEventArgs args)
	{
		if (GameEngine.IsInternetConnection())
		{
			if (Application.loadedLevelName == "MainMenu")
			{
				shareText = "Hi, I found a cool game called 'Word Shooter' Where we save the adorable dog"
				+" by spelling the words correctly.";
			}
			else
			{
				shareText = "BEAT MY SCORE "+GetHighScore(_PGS.PlayerProgress.LocalLeaderboards.MyLeaderboards[0].ID)[0]
				+" AND PROVE WHO IS THE BEST PET RANGER AROUND";
			}
			_PGS.INICShare.Share( shareText ,_PGS.ApplicationURL);
		}
		else
		{
			MyDebug.Log("Internet is not avaialbel");
		}
	}
	
	public static int CheckDailyBonus()
	{     
		// LastPlayedDate is stored as a date only, so this block runs at most once per calendar
		// day.
		if (_PGS.PlayerProgress.LastPlayedDate != DateTime.Now.Date) 
		{
			MyDebug.Log("Today");
			int Difference = (DateTime.Now.Date - _PGS.PlayerProgress.LastPlayedDate.Date).Days;	
			if (Difference == 1) 
			{
				// Example: ConsecutiveDays is 2 and the last play was yesterday, so it becomes 3
				// and isBounsCollected[2] is checked; if that bonus was never collected, the
				// streak and all flags are cleared.
				_PGS.PlayerProgress.ConsecutiveDays ++;
				if (!_PGS.PlayerProgress.isBounsCollected[_PGS.PlayerProgress.ConsecutiveDays - 1])
				{
					_PGS.PlayerProgress.ConsecutiveDays = 0;
					for (int i = 0; i < _PGS.PlayerProgress.isBounsCollected.Length; i++)
					{
						_PGS.PlayerProgress.isBounsCollected[i] = false;
					}
					
				}
			}
			else if(Difference > 1)
			{
				_PGS.PlayerProgress.ConsecutiveDays = 0;
			}
			else if(Difference < 1)
			{
				_PGS.PlayerProgress.ConsecutiveDays = 0;
			}
			
			if(_PGS.PlayerProgress.ConsecutiveDays == 7)
			{
				_PGS.PlayerProgress.ConsecutiveDays = 0;
			}
			
			_PGS.PlayerProgress.LastPlayedDate = DateTime.Now.Date;
			_PGS.SavePlayerPreferences();
		}
		return _PGS.PlayerProgress.ConsecutiveDays;
	}
	
	private void ShowLeaderboard(ButtonEventArgs args)
	{
	}
	
	public static string[] GetHighScore(string leaderboard)
	{
		string[] highScore=new string[]{string.Empty,string.Empty};
		scoreColumns=new string[]{string.Empty,string.Empty};
		
		// Column 1 holds scores separated by newlines, and only the first line is kept, so
		// "1200\n900" gives "1200"; element 1 of the result always stays empty.
		_PGS.PlayerProgress.LocalLeaderboards.GetScores(leaderboard, out scoreColumns);
		if (scoreColumns.Length>1)
		{
			
			highScore[0] = scoreColumns[1].Split(new Char[]{'\n'})[0];
		}
		return highScore;
	}
	
	public static void DisplayHighScore(TextMesh playerName,TextMesh score,string leaderboard)
	{
		scoreColumns = new string[]{string.Empty,string.Empty};
		
		_PGS.PlayerProgress.LocalLeaderboards.GetScores(leaderboard, out scoreColumns);
		playerName.text = scoreColumns[0];
		score.text = scoreColumns[1];
	}
	
	public static void ResetScore()
	{
		_PGS.PlayerProgress.ResetLeaderbords();
		// Re-adds the default lists that LoadXML fills in its Start; before that runs they are
		// still empty.
		_PGS.PlayerProgress.LocalLeaderboards.Add(LoadXML.LeaderBoardsInfo);
		_PGS.PlayerProgress.LocalAchievements.Add(LoadXML.AchievementsInfo);
		_PGS.PlayerProgress.LocalMissions.Add(LoadXML.MissionInfo);
		_PGS.SavePlayerPreferences();
	}
	
	public static void ResetSettings()
	{
		_PGS.PlayerProgress.ResetSttings();
		_PGS.SavePlayerPreferences();
	}
	
	public static void ResetGame()
	{
		_PGS.PlayerProgress.SetDefaults();
		ResetScore();
	}
}
