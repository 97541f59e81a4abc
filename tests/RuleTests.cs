// Tests of the rules the game's jobs rest on, through the game's own classes (src/).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Leaderboard;
using UnityEngine;
using Xunit;
using Cfg = IxlaVel.Gaming.Engine.Config;

namespace Tests
{
	/// <summary>Every test starts from a clean engine, a fresh data folder and fresh progress.</summary>
	public abstract class RuleTestBase : IDisposable
	{
		protected readonly string DataDir;

		protected RuleTestBase()
		{
			UnityHost.Reset();
			UnityHost.Log = null;
			DataDir = Path.Combine(Path.GetTempPath(), "ruletests-" + Guid.NewGuid().ToString("N"));
			UnityHost.PersistentDataPath = DataDir;
			UnityHost.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			EtceteraAndroid.Reset();
			EtceteraAndroidManager.Reset();
			GoogleIAB.Reset();
			GoogleIABManager.Reset();
			FuseAPI.Reset();
			_PGS.PlayerProgress = new PlayerPreferance();
			_PGS.CurrentProfile = new Profile();
			_PGS.IsEncrypt = true;
			_PGS.SecurityKey = "rule-test-key";
			_PGS.IsInReview = false;
			GlobalConstant.earnCoins = 0f;
		}

		public void Dispose()
		{
			if (Directory.Exists(DataDir))
				Directory.Delete(DataDir, true);
		}

		/// <summary>Saves progress, runs the change, then loads what was saved.</summary>
		protected static PlayerPreferance SaveChangeReload(Action change)
		{
			Assert.True(_PGS.SavePlayerPreferences());
			change();
			_PGS.PlayerProgress = new PlayerPreferance();
			Assert.True(_PGS.LoadPlayerPreferences());
			return _PGS.PlayerProgress;
		}
	}

	public class LeaderboardRuleTests : RuleTestBase
	{
		static void Report(Leaderboards boards, LeaderboardType type, string name, int value)
		{
			if (type == LeaderboardType.Time)
				boards.Report("lb", name, TimeSpan.FromSeconds(value));
			else
				boards.Report("lb", name, (float)value);
		}

		// 30 < 90 < 600 by value, but "30" < "600" < "90" as text: the order must come from the values.
		[Theory]
		[InlineData(LeaderboardType.Score, ShortMethod.Descending, "b,c,a")]
		[InlineData(LeaderboardType.Score, ShortMethod.Ascending, "a,c,b")]
		[InlineData(LeaderboardType.Time, ShortMethod.Descending, "b,c,a")]
		[InlineData(LeaderboardType.Time, ShortMethod.Ascending, "a,c,b")]
		public void Report_SortsByValueOfTheBoardTypeInItsOrder(LeaderboardType type, ShortMethod order, string expected)
		{
			var boards = new Leaderboards();
			boards.Add("lb", "Board", 10, type, order);

			Report(boards, type, "a", 30);
			Report(boards, type, "b", 600);
			Report(boards, type, "c", 90);

			Assert.Equal(expected, string.Join(",", boards.MyLeaderboards[0].Scores.Select(s => s.Name)));
		}

		[Fact]
		public void ScoreReports_KeepOnlyTheBestUpToTheMaximum()
		{
			var boards = new Leaderboards();
			boards.Add("lb", "Board", 3, LeaderboardType.Score, ShortMethod.Descending);

			foreach (int score in new[] { 10, 50, 20, 40, 30 })
				boards.Report("lb", "p" + score, score);

			Assert.Equal(new[] { "50", "40", "30" }, boards.MyLeaderboards[0].Scores.Select(s => s.BestScore));
		}

		[Fact]
		public void GetScores_GivesNameScoreAndRankColumns_NamesCutToNine()
		{
			var boards = new Leaderboards();
			boards.Add("lb", "Board", 10, LeaderboardType.Score, ShortMethod.Descending);
			boards.Report("lb", "Bob", 95);
			boards.Report("lb", "Alexandrina", 120);

			Assert.True(boards.GetScores("lb", out string[] columns));
			Assert.Equal(new[] { "Alexandri\nBob\n", "120\n95\n", "1.\n2.\n" }, columns);

			Assert.False(boards.GetScores("missing", out columns));
			Assert.Equal(new[] { "", "", "" }, columns);
		}

		[Fact]
		public void AddFromConfig_SkipsIdsAlreadyThere_AndKeepsTheirScores()
		{
			var boards = new Leaderboards();
			boards.Add("lb", "Mine", 5, LeaderboardType.Score, ShortMethod.Descending);
			boards.Report("lb", "Ann", 42);

			boards.Add(new List<Cfg.Leaderboard>
			{
				new Cfg.Leaderboard { LeaderboardID = "lb", RefName = "Config", MaxScores = 99, LeaderboardType = "Time", ShortMethod = "Ascending" },
				new Cfg.Leaderboard { LeaderboardID = "t", RefName = "Times", MaxScores = 3, LeaderboardType = "Time", ShortMethod = "Ascending" },
				new Cfg.Leaderboard { LeaderboardID = "t", RefName = "Again", MaxScores = 7, LeaderboardType = "Score", ShortMethod = "Descending" },
			});

			Assert.Equal(new[] { "lb", "t" }, boards.MyLeaderboards.Select(b => b.ID));
			Leaderboard mine = boards.MyLeaderboards[0], times = boards.MyLeaderboards[1];
			Assert.Equal(new object[] { "Mine", 5, "42" }, new object[] { mine.Name, mine.MaxScoresToStore, mine.Scores.Single().BestScore });
			Assert.Equal(new object[] { "Times", 3, LeaderboardType.Time, ShortMethod.Ascending }, new object[] { times.Name, times.MaxScoresToStore, times.BoradType, times.ShortSystem });
		}

		[Fact]
		public void ResetScores_EmptiesOneBoard_ResetAllEmptiesEveryBoardButKeepsThem()
		{
			var boards = new Leaderboards();
			boards.Add("a", "A", 10, LeaderboardType.Score, ShortMethod.Descending);
			boards.Add("b", "B", 10, LeaderboardType.Score, ShortMethod.Descending);
			boards.Report("a", "Ann", 1);
			boards.Report("b", "Bob", 2);

			boards.ResetScores("a");
			Assert.Empty(boards.MyLeaderboards[0].Scores);
			Assert.Single(boards.MyLeaderboards[1].Scores);

			boards.ResetAllScores();
			Assert.Equal(2, boards.MyLeaderboards.Count);
			Assert.All(boards.MyLeaderboards, b => Assert.Empty(b.Scores));
		}
	}

	public class MissionAndAchievementRuleTests : RuleTestBase
	{
		[Fact]
		public void Missions_ProgressAddsUpToTarget_CompletesAndUnlocksItsSubMissions()
		{
			var missions = new Missions(new List<Cfg.Mission>
			{
				new Cfg.Mission { Sequence = 1, ID = "w10", Name = "Spell 10", TargetValue = 10 },
				new Cfg.Mission { Sequence = 2, ID = "w50", Name = "Spell 50", TargetValue = 50, IsLocked = true, MasterMission = "w10" },
				new Cfg.Mission { Sequence = 3, ID = "other", Name = "Other", TargetValue = 5, IsLocked = true, MasterMission = "x" },
			});

			missions.Report("w50", 5);
			Assert.Equal(0f, missions.Get("w50").Progress);   // a locked mission takes no progress

			missions.Report("w10", 4);
			missions.Report("w10", 4);
			Assert.Equal(8f, missions.Get("w10").Progress);
			Assert.False(missions.Get("w10").IsCompleted);

			missions.Report("w10", 4);
			Assert.Equal(10f, missions.Get("w10").Progress);
			Assert.True(missions.Get("w10").IsCompleted);
			Assert.False(missions.Get("w50").IsLocked);
			Assert.True(missions.Get("other").IsLocked);

			missions.Report("w50", 5);
			Assert.Equal(5f, missions.Get("w50").Progress);
		}

		[Fact]
		public void EmptyMissionReturn_UnlocksNoMissionWithoutMaster()
		{
			var missions = new Missions(new List<Cfg.Mission>
			{
				new Cfg.Mission { Sequence = 1, ID = "a", Name = "A", TargetValue = 3, IsLocked = true },
			});

			missions.Report("a", 1);   // rejected: locked, so Achived gives the empty MissionReturn
			Assert.Empty(missions.UnlockSubMission(new MissionReturn()));
			Assert.True(missions.Get("a").IsLocked);
		}

		[Fact]
		public void Achievements_CompleteOnlyAtHundred_AndStayCompletedThroughConfigMerge()
		{
			var config = new List<Cfg.Achievement>
			{
				new Cfg.Achievement { ID = "x", Name = "X", GoogleAchievementID = "g.x" },
				new Cfg.Achievement { ID = "x", Name = "Duplicate", GoogleAchievementID = "g.dup" },
				new Cfg.Achievement { ID = "y", Name = "Y", GoogleAchievementID = "g.y" },
			};
			var achievements = new Achievements();
			achievements.Add(config);
			Assert.Equal(new[] { "X", "Y" }, achievements.MyAchivement.Select(a => a.Name));

			achievements.Report("x", 50f);
			Assert.False(achievements.IsAchieved("x"));
			achievements.Report("x", 100f);
			achievements.Report("x", 100f);
			Assert.True(achievements.IsAchieved("x"));
			Assert.False(achievements.IsAchieved("y"));

			achievements.Add(config);
			Assert.Equal(2, achievements.MyAchivement.Count);
			Assert.True(achievements.Get("x").IsCompletedOnce);
			Assert.Equal("g.x", achievements.Get("x").GoogleAchievementID);
			Assert.False(achievements.IsAchieved("missing"));
			Assert.Null(achievements.Get("missing"));
		}
	}

	public class ProgressRuleTests : RuleTestBase
	{
		// daysAgo is LastPlayedDate relative to today; every bonus slot is collected except, when
		// collected is false, the one the next day checks (index days).
		[Theory]
		[InlineData(1, 2, true, 3)]    // consecutive day counted
		[InlineData(1, 2, false, 0)]   // the slot was not collected: streak and slots reset
		[InlineData(3, 4, true, 0)]    // a gap resets
		[InlineData(1, 6, true, 0)]    // day 7 wraps to 0
		[InlineData(-1, 3, true, 0)]   // a date ahead of today resets
		[InlineData(0, 3, true, 3)]    // same day: unchanged and not saved
		public void CheckDailyBonus_CountsOrResetsByTheDates(int daysAgo, int days, bool collected, int expected)
		{
			var p = _PGS.PlayerProgress;
			p.LastPlayedDate = DateTime.Now.Date.AddDays(-daysAgo);
			p.ConsecutiveDays = days;
			for (int i = 0; i < p.isBounsCollected.Length; i++)
				p.isBounsCollected[i] = collected || i != days;

			Assert.Equal(expected, GS.CheckDailyBonus());
			Assert.Equal(expected, _PGS.PlayerProgress.ConsecutiveDays);

			_PGS.PlayerProgress = new PlayerPreferance();
			bool saved = _PGS.LoadPlayerPreferences();
			Assert.Equal(daysAgo != 0, saved);
			if (saved)
			{
				Assert.Equal(expected, _PGS.PlayerProgress.ConsecutiveDays);
				Assert.Equal(DateTime.Now.Date, _PGS.PlayerProgress.LastPlayedDate);
				Assert.Equal(collected, _PGS.PlayerProgress.isBounsCollected.Any(c => c));   // cleared only when not collected
			}
		}

		[Theory]
		[InlineData("ann@example.com")]
		[InlineData("")]   // a guest
		public void SavedProgress_LoadsBackEncrypted(string email)
		{
			_PGS.CurrentProfile.EMailID = email;
			var p = _PGS.PlayerProgress;
			p.Coins = 321;
			p.LocalLeaderboards.Add("lb", "Board", 10, LeaderboardType.Score, ShortMethod.Descending);
			p.LocalLeaderboards.Report("lb", "Ann", 42);
			p.LocalAchievements.Add(new List<Cfg.Achievement> { new Cfg.Achievement { ID = "x", Name = "X", GoogleAchievementID = "g.x" } });
			p.LocalAchievements.Report("x", 100f);
			p.LocalMissions.Add(1, "m", "M", 10f);
			p.LocalMissions.Report("m", 3f);

			Assert.True(_PGS.SavePlayerPreferences());
			Assert.True(GameEngine.LoadPlayerData(email.Replace("@", "+"), out string raw));
			Assert.DoesNotContain("Coins", raw);

			_PGS.PlayerProgress = new PlayerPreferance();
			Assert.True(_PGS.LoadPlayerPreferences());
			var q = _PGS.PlayerProgress;
			Assert.Equal(321f, q.Coins);
			Assert.Equal("42", q.LocalLeaderboards.MyLeaderboards.Single().Scores.Single().BestScore);
			Assert.True(q.LocalAchievements.IsAchieved("x"));
			Assert.Equal(3f, q.LocalMissions.Get("m").Progress);
			Assert.Equal(10f, q.LocalMissions.Get("m").TargetValue);
		}

		[Fact]
		public void ResetScore_PutsConfigBoardsAchievementsAndMissionsBackEmpty_KeepsCoins()
		{
			new GameObject("LoadXML").AddComponent<LoadXML>();
			UnityHost.Frame();   // LoadXML.Start reads the config
			var p = _PGS.PlayerProgress;
			p.Coins = 50;
			p.LocalLeaderboards.Add(LoadXML.LeaderBoardsInfo);
			p.LocalLeaderboards.Report("ws.leaderboard.score", "Ann", 99);
			p.LocalAchievements.Add(LoadXML.AchievementsInfo);
			p.LocalAchievements.Report("ww.obj.5", 100f);
			p.LocalMissions.Add(LoadXML.MissionInfo);
			p.LocalMissions.Report("ws.mission.words.10", 10f);

			var q = SaveChangeReload(GS.ResetScore);

			Assert.Equal(50f, q.Coins);
			Assert.Empty(q.LocalLeaderboards.MyLeaderboards.Single(b => b.ID == "ws.leaderboard.score").Scores);
			Assert.Equal(25, q.LocalAchievements.MyAchivement.Count);
			Assert.DoesNotContain(q.LocalAchievements.MyAchivement, a => a.IsCompletedOnce);
			Assert.Equal(3, q.LocalMissions.MyMission.Count);
			Assert.False(q.LocalMissions.Get("ws.mission.words.10").IsCompleted);
			Assert.True(q.LocalMissions.Get("ws.mission.words.50").IsLocked);
		}

		[Fact]
		public void ResetSettings_TurnsSoundAndMusicBackOnFull_KeepsCoins()
		{
			var p = _PGS.PlayerProgress;
			p.Coins = 70;
			p.IsSFX = p.IsMusic = false;
			p.SFXVolume = p.MusicVolume = 0.2f;

			var q = SaveChangeReload(GS.ResetSettings);

			Assert.Equal(new object[] { true, true, 1f, 1f, 70f }, new object[] { q.IsSFX, q.IsMusic, q.SFXVolume, q.MusicVolume, q.Coins });
		}

		[Fact]
		public void ResetGame_PutsAllProgressBackToANewPlayers()
		{
			var p = _PGS.PlayerProgress;
			p.Coins = 70;
			p.IsShowAds = false;
			p.IsAleradyRated = true;
			p.IsFirstTimePlay = true;
			p.ConsecutiveDays = 3;
			p.IsSFX = false;
			p.LocalLeaderboards.Add("lb", "Board", 10, LeaderboardType.Score, ShortMethod.Descending);

			var q = SaveChangeReload(GS.ResetGame);

			Assert.Equal(new object[] { 0f, true, false, false, 0, true, true },
				new object[] { q.Coins, q.IsShowAds, q.IsAleradyRated, q.IsFirstTimePlay, q.ConsecutiveDays, q.IsSFX, q.IsFirstTimeLogin });
			Assert.Empty(q.LocalLeaderboards.MyLeaderboards);
		}
	}

	public class EncryptionRuleTests
	{
		[Fact]
		public void EncryptThenDecrypt_GivesTheTextBack()
		{
			string text = string.Concat(Enumerable.Repeat("Grüße, 世界 – €100 <Coins>5</Coins>\n", 150));

			string secret = Encryption.Encrypt(text, "key-1");

			Assert.DoesNotContain("Coins", secret);
			Assert.Equal(text, Encryption.Decrypt(secret, "key-1"));
			Assert.NotEqual(text, Encryption.Decrypt(secret, "key-2"));
		}

		[Theory]
		[InlineData("")]   // its hash has a 00 byte, so every byte must keep two digits
		[InlineData("abc")]
		[InlineData("pässwörd 密码")]
		public void PHPMd5Sum_IsTheLowerCaseMd5HexOfTheUtf8Text(string text)
		{
			string expected = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
			Assert.Equal(expected, Encryption.PHPMd5Sum(text));
		}
	}

	public class AlertAndBillingRuleTests : RuleTestBase
	{
		[Theory]
		[InlineData("Yes", true)]
		[InlineData("YES!", true)]
		[InlineData("No", false)]
		[InlineData("OK", false)]
		public void GameQuit_QuitsOnlyOnAYesButton(string button, bool quits)
		{
			new GameObject("GameQuit").AddComponent<GameQuit>();
			EtceteraAndroid.showAlert("Word Game", "Do you want to quit the game?", "Yes", "No");

			EtceteraAndroid.PressAlertButton(button);

			Assert.Equal(quits, UnityHost.QuitCalled);
		}

		[Fact]
		public void ReviewOk_Pays200CoinsOnce_AndMarksRated()
		{
			new GameObject("PGS").AddComponent<PGS>();
			_PGS.PlayerProgress.Coins = 10;

			_PGS.AskForReview("Rate us");
			EtceteraAndroid.PressAlertButton("OK");
			EtceteraAndroid.showAlert("Purchase Successfully", "500 stars purchased succesfully.", "OK");
			EtceteraAndroid.PressAlertButton("OK");   // another alert's OK pays nothing

			Assert.Equal(210f, _PGS.PlayerProgress.Coins);
			Assert.True(_PGS.PlayerProgress.IsAleradyRated);
			Assert.False(_PGS.IsInReview);
		}

		[Fact]
		public void ReviewCancel_EndsTheReviewWithoutPaying()
		{
			new GameObject("PGS").AddComponent<PGS>();
			_PGS.PlayerProgress.Coins = 10;

			_PGS.AskForReview("Rate us");
			EtceteraAndroid.PressAlertButton("Cancel");
			EtceteraAndroid.PressAlertButton("OK");

			Assert.False(_PGS.IsInReview);
			Assert.Equal(10f, _PGS.PlayerProgress.Coins);
			Assert.False(_PGS.PlayerProgress.IsAleradyRated);
		}

		static void Purchase(string sku)
		{
			var store = new GameObject("Store");
			var coins = new GameObject("CoinsYouHave");
			coins.AddComponent<exSpriteFont>();
			NotificationCentre.PostNotification(new Notification(null, "PurchaseItem",
				new ButtonEventArgs(null, sku, store) { ExtraGameObject = coins }));
		}

		[Fact]
		public void Billing_AnswersUnpaid_SoAPurchaseFailsWithItsAlert()
		{
			new GameObject("GoogleInApps").AddComponent<GoogleInApps>();
			_PGS.PlayerProgress.Coins = GlobalConstant.earnCoins = 100;

			Purchase("ws.coins.500");

			Assert.Equal("Purchase Failed!", EtceteraAndroid.Alerts.Last().Title);
			Assert.Equal(100f, _PGS.PlayerProgress.Coins);
			Assert.True(_PGS.PlayerProgress.IsShowAds);
		}

		// earnCoins in step with Coins, as PowerUps sets it in GamePlay (see report: at the main menu it is not).
		[Theory]
		[InlineData("ws.coins.500", 600f, true)]
		[InlineData("ws.removeads", 100f, false)]
		public void Billing_WithAPurchaseTheTestSets_PaysTheItemAndSaves(string sku, float coins, bool ads)
		{
			new GameObject("GoogleInApps").AddComponent<GoogleInApps>();
			_PGS.PlayerProgress.Coins = GlobalConstant.earnCoins = 100;
			GoogleIAB.SetPurchaseForTest(sku);

			Purchase(sku);

			Assert.Equal("Purchase Successfully", EtceteraAndroid.Alerts.Last().Title);
			_PGS.PlayerProgress = new PlayerPreferance();
			Assert.True(_PGS.LoadPlayerPreferences());
			Assert.Equal(coins, _PGS.PlayerProgress.Coins);
			Assert.Equal(ads, _PGS.PlayerProgress.IsShowAds);
		}
	}

	public class GameEngineRuleTests : RuleTestBase
	{
		[Fact]
		public void ProfileXml_RoundTripsIncludingNamesWithSpaces()
		{
			var profile = new Profile
			{
				UserID = "7", FirstName = "Ann", EMailID = "ann@example.com", CreateTime = "01-Jan-2024 10:00:00",
				LastPlayTime = "02-Jan-2024 11:00:00", LastLoginTime = "03-Jan-2024 12:00:00", RegType = "Facebook",
				OS = "Android", Status = "login", IsVerified = "Yes"
			};
			profile.UniqueIDs.Add("fb-1");

			string xml = GameEngine.Serialize(typeof(Profile), profile, SerializationType.XML);
			var back = (Profile)GameEngine.Deserialize(typeof(Profile), xml, SerializationType.XML);

			Assert.Equal(
				new object[] { profile.UserID, profile.EMailID, profile.CreateTime, profile.LastPlayTime, profile.LastLoginTime, profile.RegType, profile.OS, profile.Status },
				new object[] { back.UserID, back.EMailID, back.CreateTime, back.LastPlayTime, back.LastLoginTime, back.RegType, back.OS, back.Status });
			Assert.Equal(new[] { "fb-1" }, back.UniqueIDs);
		}

		[Fact]
		public void PlayerData_SavedUnderAnEmptyNameIntoANewFolder_LoadsBack_AndOtherNamesFindNothing()
		{
			Assert.False(Directory.Exists(DataDir));

			Assert.True(GameEngine.SavePlayerData("", "guest data"));

			Assert.True(GameEngine.LoadPlayerData("", out string data));
			Assert.Equal("guest data", data);
			Assert.False(GameEngine.LoadPlayerData("someone+example.com", out data));
			Assert.Equal("", data);
		}

		[Fact]
		public void Wait_EndsInRealTimeWhileTimeScaleIsZero()
		{
			Time.timeScale = 0f;
			IEnumerator wait = GameEngine.Wait(0.5f);

			Assert.True(wait.MoveNext());
			UnityHost.Run(0.4f);
			Assert.True(wait.MoveNext());
			UnityHost.Run(0.2f);
			Assert.False(wait.MoveNext());
			Assert.Equal(0f, Time.time);
		}

		public class Observer : MonoBehaviour
		{
			public int Plain, TapNoArgs, TapWithArgs, Routine;
			public string TapData;

			void Ping() { Plain++; }
			void Tap() { TapNoArgs++; }
			void Tap(ButtonEventArgs args) { TapWithArgs++; TapData = args.Data; }
			IEnumerator Later() { Routine++; yield return null; Routine++; }
		}

		[Fact]
		public void NotificationCentre_CallsEachKindOfMethodOnce_AndDropsDestroyedObservers()
		{
			var go = new GameObject("Observer");
			var observer = go.AddComponent<Observer>();
			foreach (string name in new[] { "Ping", "Ping", "Tap", "Later" })
				NotificationCentre.AddObserver(observer, name);

			NotificationCentre.PostNotification(null, "Ping");
			NotificationCentre.PostNotification(new Notification(null, "Tap", new ButtonEventArgs(null, "play", go)));
			NotificationCentre.PostNotification(null, "Later");
			UnityHost.Frame();

			Assert.Equal(new object[] { 1, 0, 1, "play", 2 },
				new object[] { observer.Plain, observer.TapNoArgs, observer.TapWithArgs, observer.TapData, observer.Routine });

			UnityEngine.Object.DestroyImmediate(go);
			var other = new GameObject("Other").AddComponent<Observer>();
			NotificationCentre.AddObserver(other, "Ping");
			NotificationCentre.PostNotification(null, "Ping");

			Assert.Equal(1, observer.Plain);
			Assert.Equal(1, other.Plain);
		}
	}
}
