// Tests of the rules the game's jobs rest on, through the game's own classes (src/).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
		/// <summary>
		/// Each instance gets its own folder under the system temp path, named with a Guid in "N"
		/// format (32 hex digits, no dashes), so no two tests read or overwrite each other's saved
		/// progress files.
		/// </summary>
		protected readonly string DataDir;

		/// <summary>
		/// xUnit builds a new instance of the test class for every test, so this runs before each
		/// one. The engine state lives in statics (UnityHost, _PGS, the Android classes) that
		/// outlive a test, so every value a test depends on is set again here.
		/// </summary>
		protected RuleTestBase()
		{
			UnityHost.Reset();
			UnityHost.Log = null;
			DataDir = Path.Combine(Path.GetTempPath(), "ruletests-" + Guid.NewGuid().ToString("N"));
			UnityHost.PersistentDataPath = DataDir;
			// Tests start with the network reachable over LAN; the screen tests switch it with
			// their "offline" and "online" commands.
			UnityHost.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			EtceteraAndroid.Reset();
			EtceteraAndroidManager.Reset();
			// New PlayerPreferance and Profile objects replace whatever an earlier test left
			// behind. Encryption is on with a fixed key, so saved progress is written encrypted
			// and read back with the same key by LoadPlayerPreferences.
			_PGS.PlayerProgress = new PlayerPreferance();
			_PGS.CurrentProfile = new Profile();
			_PGS.IsEncrypt = true;
			_PGS.SecurityKey = "rule-test-key";
			_PGS.IsInReview = false;
		}

		/// <summary>
		/// xUnit calls Dispose after each test. The Exists check covers tests that never saved
		/// anything, and the recursive delete removes every progress file the test wrote.
		/// </summary>
		public void Dispose()
		{
			if (Directory.Exists(DataDir))
				Directory.Delete(DataDir, true);
		}
	}

	public class LeaderboardRuleTests : RuleTestBase
	{
		/// <summary>
		/// One theory row drives either board type: Time boards get the value as a TimeSpan of that
		/// many seconds, every other type gets it as a float.
		/// </summary>
		static void Report(Leaderboards boards, LeaderboardType type, string name, int value)
		{
			if (type == LeaderboardType.Time)
				boards.Report("lb", name, TimeSpan.FromSeconds(value));
			else
				boards.Report("lb", name, (float)value);
		}

		// 30 < 90 < 600 by value, but "30" < "600" < "90" as text: the order must come from the values.
		// (Scores high first, times low first and the trimming are the job test's.)
		[Theory]
		[InlineData(LeaderboardType.Score, ShortMethod.Ascending, "a,c,b")]
		[InlineData(LeaderboardType.Time, ShortMethod.Descending, "b,c,a")]
		public void Report_SortsByValueOfTheBoardTypeInItsOrder(LeaderboardType type, ShortMethod order, string expected)
		{
			var boards = new Leaderboards();
			boards.Add("lb", "Board", 10, type, order);

			// Worked case: the Score board sorts ascending as 30 (a), 90 (c), 600 (b), giving
			// "a,c,b". The Time board sorts descending as 600 (b), 90 (c), 30 (a), giving "b,c,a".
			// A text sort would put "600" before "90".
			Report(boards, type, "a", 30);
			Report(boards, type, "b", 600);
			Report(boards, type, "c", 90);

			Assert.Equal(expected, string.Join(",", boards.MyLeaderboards[0].Scores.Select(s => s.Name)));
		}

		[Fact]
		public void GetScores_GivesNameScoreAndRankColumns_NamesCutToNine()
		{
			var boards = new Leaderboards();
			boards.Add("lb", "Board", 10, LeaderboardType.Score, ShortMethod.Descending);
			boards.Report("lb", "Bob", 95);
			boards.Report("lb", "Alexandrina", 120);

			// GetScores returns three newline-terminated columns: names, scores and ranks.
			// "Alexandrina" is cut to "Alexandri", its nine first letters, and 120 ranks above 95
			// because the board sorts descending.
			Assert.True(boards.GetScores("lb", out string[] columns));
			Assert.Equal(new[] { "Alexandri\nBob\n", "120\n95\n", "1.\n2.\n" }, columns);

			// An unknown id returns false and still fills three empty strings, not nulls, so
			// callers can show the columns as they are.
			Assert.False(boards.GetScores("missing", out columns));
			Assert.Equal(new[] { "", "", "" }, columns);
		}

		[Fact]
		public void AddFromConfig_SkipsIdsAlreadyThere_AndKeepsTheirScores()
		{
			var boards = new Leaderboards();
			boards.Add("lb", "Mine", 5, LeaderboardType.Score, ShortMethod.Descending);
			boards.Report("lb", "Ann", 42);

			// The config repeats the existing "lb" and lists "t" twice. Only ids not yet present
			// are added, and for a repeated id only the first entry is taken.
			boards.Add(new List<Cfg.Leaderboard>
			{
				new Cfg.Leaderboard { LeaderboardID = "lb", RefName = "Config", MaxScores = 99, LeaderboardType = "Time", ShortMethod = "Ascending" },
				new Cfg.Leaderboard { LeaderboardID = "t", RefName = "Times", MaxScores = 3, LeaderboardType = "Time", ShortMethod = "Ascending" },
				new Cfg.Leaderboard { LeaderboardID = "t", RefName = "Again", MaxScores = 7, LeaderboardType = "Score", ShortMethod = "Descending" },
			});

			Assert.Equal(new[] { "lb", "t" }, boards.MyLeaderboards.Select(b => b.ID));
			Leaderboard mine = boards.MyLeaderboards[0], times = boards.MyLeaderboards[1];
			// The board added in code keeps its name, its limit of 5 and its stored score;
			// BestScore holds the score as text.
			Assert.Equal(new object[] { "Mine", 5, "42" }, new object[] { mine.Name, mine.MaxScoresToStore, mine.Scores.Single().BestScore });
			// The string fields "Time" and "Ascending" from the config end up as enum values on
			// the new board.
			Assert.Equal(new object[] { "Times", 3, LeaderboardType.Time, ShortMethod.Ascending }, new object[] { times.Name, times.MaxScoresToStore, times.BoradType, times.ShortSystem });
		}
	}

	public class MissionAndAchievementRuleTests : RuleTestBase
	{
		[Fact]
		public void Missions_ProgressAddsUpToTarget_CompletesAndUnlocksOnlyItsSubMissions()
		{
			// "w50" hangs under "w10". "other" names a master that is no mission id, and "solo"
			// has no master, so neither should be unlocked by completing "w10".
			var missions = new Missions(new List<Cfg.Mission>
			{
				new Cfg.Mission { Sequence = 1, ID = "w10", Name = "Spell 10", TargetValue = 10 },
				new Cfg.Mission { Sequence = 2, ID = "w50", Name = "Spell 50", TargetValue = 50, IsLocked = true, MasterMission = "w10" },
				new Cfg.Mission { Sequence = 3, ID = "other", Name = "Other", TargetValue = 5, IsLocked = true, MasterMission = "x" },
				new Cfg.Mission { Sequence = 4, ID = "solo", Name = "No master", TargetValue = 3, IsLocked = true },
			});

			// A locked mission takes no progress, and the empty answer of its report unlocks no mission without a master.
			missions.Report("w50", 5);
			Assert.Equal(0f, missions.Get("w50").Progress);
			Assert.True(missions.Get("solo").IsLocked);

			// Reports add up: 4 + 4 = 8 is still short of the target of 10.
			missions.Report("w10", 4);
			missions.Report("w10", 4);
			Assert.Equal(8f, missions.Get("w10").Progress);
			Assert.False(missions.Get("w10").IsCompleted);

			// A third 4 would reach 12, but progress stops at the target of 10. Completing "w10"
			// unlocks only "w50", the mission whose MasterMission is "w10".
			missions.Report("w10", 4);
			Assert.Equal(10f, missions.Get("w10").Progress);
			Assert.True(missions.Get("w10").IsCompleted);
			Assert.False(missions.Get("w50").IsLocked);
			Assert.True(missions.Get("other").IsLocked);
			Assert.True(missions.Get("solo").IsLocked);

			missions.Report("w50", 5);
			Assert.Equal(5f, missions.Get("w50").Progress);
		}

		[Fact]
		public void Achievements_CompleteOnlyAtHundred_AndStayCompletedThroughConfigMerge()
		{
			// Config with "x" twice; the merge keeps the first entry, so the second name and
			// Google id never appear.
			var config = new List<Cfg.Achievement>
			{
				new Cfg.Achievement { ID = "x", Name = "X", GoogleAchievementID = "g.x" },
				new Cfg.Achievement { ID = "x", Name = "Duplicate", GoogleAchievementID = "g.dup" },
				new Cfg.Achievement { ID = "y", Name = "Y", GoogleAchievementID = "g.y" },
			};
			var achievements = new Achievements();
			achievements.Add(config);
			Assert.Equal(new[] { "X", "Y" }, achievements.MyAchivement.Select(a => a.Name));

			// 50 leaves "x" open; 100 completes it, and a second 100 changes nothing.
			achievements.Report("x", 50f);
			Assert.False(achievements.IsAchieved("x"));
			achievements.Report("x", 100f);
			achievements.Report("x", 100f);
			Assert.True(achievements.IsAchieved("x"));
			Assert.False(achievements.IsAchieved("y"));

			// Merging the same config again adds nothing and resets nothing: the count stays 2,
			// and "x" keeps its completion and the Google id from its first entry.
			achievements.Add(config);
			Assert.Equal(2, achievements.MyAchivement.Count);
			Assert.True(achievements.Get("x").IsCompletedOnce);
			Assert.Equal("g.x", achievements.Get("x").GoogleAchievementID);
		}
	}

	public class ProgressRuleTests : RuleTestBase
	{
		// daysAgo is LastPlayedDate relative to today; every bonus slot is collected except, when
		// collected is false, the one the next day checks (index days). The next day, a gap and
		// the same day are the job test's.
		[Theory]
		[InlineData(1, 2, false, 0)]   // the slot was not collected: streak and slots reset
		[InlineData(1, 6, true, 0)]    // day 7 wraps to 0
		[InlineData(-1, 3, true, 0)]   // a date ahead of today resets
		public void CheckDailyBonus_CountsOrResetsByTheDates(int daysAgo, int days, bool collected, int expected)
		{
			var p = _PGS.PlayerProgress;
			p.LastPlayedDate = DateTime.Now.Date.AddDays(-daysAgo);
			p.ConsecutiveDays = days;
			// Every slot is true when collected is set; otherwise every slot but index days is
			// true. Row (1, 2, false): yesterday with slot 2 open, so the streak resets to 0. Row
			// (1, 6, true): day 7 wraps to 0. Row (-1, 3, true): a LastPlayedDate of tomorrow
			// resets.
			for (int i = 0; i < p.isBounsCollected.Length; i++)
				p.isBounsCollected[i] = collected || i != days;

			// The returned count and the stored ConsecutiveDays must agree.
			Assert.Equal(expected, GS.CheckDailyBonus());
			Assert.Equal(expected, _PGS.PlayerProgress.ConsecutiveDays);

			// A blank object is loaded over the in-memory progress, so these asserts only pass if
			// CheckDailyBonus saved its result, with LastPlayedDate moved to today.
			_PGS.PlayerProgress = new PlayerPreferance();
			Assert.True(_PGS.LoadPlayerPreferences());
			Assert.Equal(expected, _PGS.PlayerProgress.ConsecutiveDays);
			Assert.Equal(DateTime.Now.Date, _PGS.PlayerProgress.LastPlayedDate);
			Assert.Equal(collected, _PGS.PlayerProgress.isBounsCollected.Any(c => c));   // cleared only when not collected
		}
	}

	public class AlertRuleTests : RuleTestBase
	{
		[Fact]
		public void ReviewCancel_EndsTheReviewWithoutPaying()
		{
			// A PGS component is put into the scene before the prompt opens. Coins start at 10, so
			// any payment would show. Cancel is answered first, then OK; at the end the flag
			// cleared in the base constructor must be false again, the coins unchanged and the
			// rated flag unset.
			new GameObject("PGS").AddComponent<PGS>();
			_PGS.PlayerProgress.Coins = 10;

			_PGS.AskForReview("Rate us");
			EtceteraAndroid.PressAlertButton("Cancel");
			EtceteraAndroid.PressAlertButton("OK");

			Assert.False(_PGS.IsInReview);
			Assert.Equal(10f, _PGS.PlayerProgress.Coins);
			Assert.False(_PGS.PlayerProgress.IsAleradyRated);
		}
	}
}
