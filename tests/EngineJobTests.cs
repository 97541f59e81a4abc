// One test a job of shared/JOBS.md for the engine and services (ads, reminders, boards, languages, encryption, accounts, sound, menus): each runs the job through the game's own classes as the
// example host joins them (its scenes, the stand-ins, frames and input).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Example;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Ads;
using IxlaVel.Gaming.Engine.Leaderboard;
using IxlaVel.Gaming.Engine.Map;
using UnityEngine;
using Xunit;
using ZalraVio.Gaming.Engine.Ads;
using static Example.SceneKit;

namespace Tests
{
	public class EngineJobTests
	{
		#region Helpers
		/// <summary>A new launch of the game on the same data folder; the device (plug-in stand-ins) keeps its state.</summary>
		static void Relaunch()
		{
			// Reset starts a new launch, and the wait returns once MainMenu or any scene named
			// ProfileUI-something is loaded, with 20 passed to RunUntil as its limit, so a test
			// resumes wherever a launch lands.
			UnityHost.Reset();
			UnityHost.LoadScene(FirstScene.Name);
			TestGame.RunUntil(() => Application.loadedLevelName == "MainMenu" || Application.loadedLevelName.StartsWith("ProfileUI"), 20);
		}

		/// <summary>Boots the game and leaves an empty scene (the first scene's managers stay) for objects a test builds.</summary>
		static void BootToEmptyScene()
		{
			TestGame.Boot();
			// StoryBoard serves as the empty scene, and the extra frame lets the newly loaded
			// scene run once before a test adds its objects.
			UnityHost.LoadScene("StoryBoard");
			UnityHost.Frame();
		}

		/// <summary>A horizontal swipe at y 100 in one move, then a second for the page to settle.</summary>
		static void Swipe(float x0, float x1)
		{
			// The press gets a frame of its own so it is seen apart from the move; the move and
			// release then share one frame, which makes the swipe a single fast step.
			UnityHost.MouseDown(x0, 100);
			UnityHost.Frame();
			UnityHost.MouseMove(x1, 100);
			UnityHost.MouseUp();
			UnityHost.Frame();
			UnityHost.Run(1);
		}

		/// <summary>
		/// Presses at (x, y0), moves to y1 in equal steps with a frame after each, waits holdFrames
		/// still frames, then releases. For example, with y0 480, y1 560 and 5 steps the pointer
		/// moves 16 pixels a frame. Holding still before the release lets a test make the end of a
		/// drag slow.
		/// </summary>
		static void Drag(float x, float y0, float y1, int steps, int holdFrames = 0)
		{
			UnityHost.MouseDown(x, y0);
			UnityHost.Frame();
			for (int i = 1; i <= steps; i++)
			{
				UnityHost.MouseMove(x, y0 + (y1 - y0) * i / steps);
				UnityHost.Frame();
			}
			for (int i = 0; i < holdFrames; i++)
				UnityHost.Frame();
			UnityHost.MouseUp();
			UnityHost.Frame();
		}

		static int AdCalls()
		{
			return AdMobAndroid.Calls.Count + ChartboostAndroid.Calls.Count + FuseBoxAnalytics.Calls.Count;
		}

		static AdsManager AddAdsManager(AdsStatus status, AdServiceType form)
		{
			// This adds a second manager beside the first scene's one. The 0.2 seconds of frames
			// let it run its start-up work, whose calls the tests then check.
			AdsManager ads = Make("AdsManager2").AddComponent<AdsManager>();
			ads.AdServiceStatus = status;
			ads.ServiceReturn = form;
			UnityHost.Run(0.2f);
			return ads;
		}

		class MenuListener : MonoBehaviour
		{
			public List<string> Actions = new List<string>();

			/// <summary>
			/// Registered with NotificationCentre in J29, it records the option name of every
			/// MenuAction message in the order it arrives.
			/// </summary>
			void MenuAction(MenuEventArgs args)
			{
				Actions.Add(args.OptionName);
			}
		}
		#endregion

		[Fact]
		public void J15_Ads()
		{
			// Boot leaves _AdsManager with the XML form applied; the checks below read its parsed
			// provider names.
			TestGame.Boot();
			// The first scene's AdsManager fetched the XML form, applied it and started the ad engines.
			Assert.Equal("AdMob", _AdsManager.AdsXML.AdsElement.BannerAd);
			Assert.Equal("Chartboost", _AdsManager.AdsXML.AdsElement.FullScreenAds.MainMenu);
			Assert.Contains(ChartboostAndroid.Calls, c => c.StartsWith("init "));

			// First two days: nothing shown.
			int before = AdCalls();
			_AdsManager.ShowAds(AdsPlaceArea.PauseMenu, AdsType.FullScreen);
			_AdsManager.ShowAds(AdsPlaceArea.GameOver, AdsType.FullScreen);
			Assert.Equal(before, AdCalls());

			// Three days later each placement goes to its provider: pause to AdMob, game over to Chartboost.
			PlayerPrefs.SetString("StartTime", DateTime.Now.AddDays(-3).ToString());
			// The two counts are taken separately so that each ShowAds can be shown to reach
			// exactly one provider and leave the other untouched.
			int adMob = AdMobAndroid.Calls.Count, chartboost = ChartboostAndroid.Calls.Count;
			_AdsManager.ShowAds(AdsPlaceArea.PauseMenu, AdsType.FullScreen);
			Assert.True(AdMobAndroid.Calls.Count > adMob);
			Assert.Equal(chartboost, ChartboostAndroid.Calls.Count);
			adMob = AdMobAndroid.Calls.Count;
			_AdsManager.ShowAds(AdsPlaceArea.GameOver, AdsType.FullScreen);
			Assert.True(ChartboostAndroid.Calls.Count > chartboost);
			Assert.Equal(adMob, AdMobAndroid.Calls.Count);

			// The key:value form: applied (its first-daily placement) and the engines started.
			AddAdsManager(AdsStatus.Live, AdServiceType.JSonBasedXMLString);
			Assert.Contains("init YOUR_CHARTBOOST_APP_ID", ChartboostAndroid.Calls);
			Assert.Contains("requestInterstital YOUR_ADMOB_INTERSTITIAL_ID", AdMobAndroid.Calls);
			chartboost = ChartboostAndroid.Calls.Count;
			_AdsManager.ShowAds(AdsPlaceArea.MainMenuFirstTimeDaily, AdsType.FullScreen);
			Assert.True(ChartboostAndroid.Calls.Count > chartboost);

			// After remove-ads, and with ads off, nothing is shown.
			_PGS.PlayerProgress.IsShowAds = false;
			before = AdCalls();
			_AdsManager.ShowAds(AdsPlaceArea.PauseMenu, AdsType.FullScreen);
			_AdsManager.ShowAds(AdsPlaceArea.GameOver, AdsType.FullScreen);
			Assert.Equal(before, AdCalls());
			_PGS.PlayerProgress.IsShowAds = true;
			// With IsShowAds back on, the added manager's Off status must keep the same two
			// placements from adding any calls to the total counted while ads were removed.
			AddAdsManager(AdsStatus.Off, AdServiceType.XMLString);
			_AdsManager.ShowAds(AdsPlaceArea.PauseMenu, AdsType.FullScreen);
			_AdsManager.ShowAds(AdsPlaceArea.GameOver, AdsType.FullScreen);
			Assert.Equal(before, AdCalls());
		}

		[Fact]
		public void J16_Quit()
		{
			TestGame.Boot();
			Assert.Equal("MainMenu", Application.loadedLevelName);
			// On the main menu, back raises exactly one alert with Yes and No; No leaves the game
			// running, and a second back followed by Yes quits.
			TestGame.Do("back");
			EtceteraAndroid.Alert prompt = Assert.Single(EtceteraAndroid.Alerts);
			Assert.Equal("Do you want to quit the game?", prompt.Message);
			Assert.Equal(new[] { "Yes", "No" }, prompt.Buttons);
			TestGame.Do("alert No");
			Assert.False(UnityHost.QuitCalled);
			TestGame.Do("back");
			TestGame.Do("alert Yes");
			Assert.True(UnityHost.QuitCalled);
		}

		[Fact]
		public void J17_ReviewAndFeedback()
		{
			TestGame.Boot();
			// The coin total is read before the review so that the reward can be checked as
			// exactly 200 more.
			float coins = _PGS.PlayerProgress.Coins;
			_PGS.AskForReview("Enjoying the game? Rate it!");
			EtceteraAndroid.Alert review = Assert.Single(EtceteraAndroid.Alerts);
			Assert.Equal("Enjoying the game? Rate it!", review.Message);
			TestGame.Do("alert OK");
			Assert.Equal(coins + 200, _PGS.PlayerProgress.Coins);
			Assert.True(_PGS.PlayerProgress.IsAleradyRated);
			// Another OK, outside a review, pays nothing.
			EtceteraAndroid.showAlert("Word Game", "Other", "OK");
			TestGame.Do("alert OK");
			Assert.Equal(coins + 200, _PGS.PlayerProgress.Coins);

			_PGS.SendFeedback();
			Assert.NotNull(EtceteraAndroid.LastEmail);
			Assert.Equal("support@example.com", EtceteraAndroid.LastEmail.To);
			Assert.Contains("Support / Feedback", EtceteraAndroid.LastEmail.Subject);
		}

		[Fact]
		public void J18_Reminders()
		{
			TestGame.Boot();
			// The three reminder ids kept in PlayerPrefs must match the scheduled notifications
			// exactly and be three different numbers.
			int[] first = { PlayerPrefs.GetInt("notify24h"), PlayerPrefs.GetInt("notify72h"), PlayerPrefs.GetInt("notify7day") };
			Assert.Equal(first.OrderBy(i => i), EtceteraAndroid.Notifications.Keys.OrderBy(i => i));
			Assert.Equal(3, first.Distinct().Count());

			// The next launch cancels those three and schedules three new ones.
			Relaunch();
			int[] second = { PlayerPrefs.GetInt("notify24h"), PlayerPrefs.GetInt("notify72h"), PlayerPrefs.GetInt("notify7day") };
			// The device keeps its notifications across Relaunch, so an exact match with the new
			// ids, together with the empty intersection, proves that the old three were cancelled.
			Assert.Equal(second.OrderBy(i => i), EtceteraAndroid.Notifications.Keys.OrderBy(i => i));
			Assert.Empty(second.Intersect(first));

			// A notification that arrives cancels all three.
			EtceteraAndroid.ReceiveNotification("reminder");
			Assert.Empty(EtceteraAndroid.Notifications);
		}

		[Fact]
		public void J19_DailyBonus()
		{
			TestGame.Boot();
			PlayerPreferance progress = _PGS.PlayerProgress;
			// Every bonus is marked collected before the checks, so they run with no daily bonus
			// left to collect.
			for (int i = 0; i < progress.isBounsCollected.Length; i++)
				progress.isBounsCollected[i] = true;

			// Played yesterday: one more consecutive day, today saved as the last day played.
			progress.LastPlayedDate = DateTime.Now.Date.AddDays(-1);
			progress.ConsecutiveDays = 2;
			Assert.Equal(3, GS.CheckDailyBonus());
			// A second check on the same day still returns 3, so today is not counted twice.
			Assert.Equal(3, GS.CheckDailyBonus());
			// Reloading from storage shows that the check saved today's date and the new count.
			Assert.True(_PGS.LoadPlayerPreferences());
			Assert.Equal(DateTime.Now.Date, _PGS.PlayerProgress.LastPlayedDate);
			Assert.Equal(3, _PGS.PlayerProgress.ConsecutiveDays);

			// A day missed: back to zero.
			_PGS.PlayerProgress.LastPlayedDate = DateTime.Now.Date.AddDays(-3);
			// With a day missed, the count drops to 0.
			Assert.Equal(0, GS.CheckDailyBonus());
		}

		[Fact]
		public void J20_Resets()
		{
			TestGame.Boot();
			PlayerPreferance p = _PGS.PlayerProgress;
			// The setup fills each kind of state a reset might touch: a board score, an
			// achievement, a mission step, coins, both sound switches and music volume.
			string board = p.LocalLeaderboards.MyLeaderboards[0].ID;
			int boards = p.LocalLeaderboards.MyLeaderboards.Count;
			p.LocalLeaderboards.Report(board, "Ann", 120);
			p.LocalAchievements.Report("ww.obj.5", 100);
			p.LocalMissions.Report("ws.mission.words.10", 10);
			p.Coins = 500;
			p.IsSFX = p.IsMusic = false;
			p.MusicVolume = 0.3f;

			// Scores: the config's boards, achievements and missions back empty; coins and settings kept.
			GS.ResetScore();
			// Each reset is followed by a reload, so the asserts read the saved state and not just
			// the objects in memory.
			Assert.True(_PGS.LoadPlayerPreferences());
			p = _PGS.PlayerProgress;
			Assert.Equal(boards, p.LocalLeaderboards.MyLeaderboards.Count);
			Assert.Empty(p.LocalLeaderboards.MyLeaderboards[0].Scores);
			Assert.False(p.LocalAchievements.Get("ww.obj.5").IsCompletedOnce);
			Assert.True(p.LocalMissions.Get("ws.mission.words.50").IsLocked);
			Assert.Equal(500, p.Coins);
			Assert.False(p.IsSFX);

			// ResetSettings restores the sound defaults, both switches on and music volume 1, and
			// keeps the coins.
			GS.ResetSettings();
			Assert.True(_PGS.LoadPlayerPreferences());
			p = _PGS.PlayerProgress;
			Assert.True(p.IsSFX && p.IsMusic);
			Assert.Equal(1f, p.MusicVolume);
			Assert.Equal(500, p.Coins);

			// ResetGame also clears coins and restores the ads and first-login flags, while the
			// configured boards come back with the same count.
			GS.ResetGame();
			Assert.True(_PGS.LoadPlayerPreferences());
			p = _PGS.PlayerProgress;
			Assert.Equal(0, p.Coins);
			Assert.True(p.IsShowAds && p.IsFirstTimeLogin);
			Assert.Equal(boards, p.LocalLeaderboards.MyLeaderboards.Count);
			Assert.False(p.LocalAchievements.Get("ww.obj.5").IsCompletedOnce);
			Assert.True(p.LocalMissions.Get("ws.mission.words.50").IsLocked);
		}

		[Fact]
		public void J21_LeaderboardsAchievementsMissions()
		{
			TestGame.Boot();
			PlayerPreferance p = _PGS.PlayerProgress;
			Leaderboard board = p.LocalLeaderboards.MyLeaderboards[0];
			// Twelve scores from 10 to 120 are reported; GetScores returns three newline-joined
			// columns of names, scores and rank labels, best first, so P12 with 120 leads.
			for (int i = 1; i <= 12; i++)
				p.LocalLeaderboards.Report(board.ID, "P" + i, i * 10);
			string[] columns;
			Assert.True(p.LocalLeaderboards.GetScores(board.ID, out columns));
			Assert.StartsWith("P12\nP11\n", columns[0]);
			Assert.StartsWith("120\n110\n", columns[1]);
			Assert.StartsWith("1.\n2.\n", columns[2]);
			// After twelve reports the board holds exactly MaxScoresToStore entries, which
			// requires that limit to be twelve or fewer.
			Assert.Equal(board.MaxScoresToStore, board.Scores.Count);
			Assert.Equal("120", GS.GetHighScore(board.ID)[0]);

			// A time board that keeps 2 entries in ascending order: of 90, 30 and 60 seconds it
			// keeps 30 and 60, so Fast and Mid remain and Slow is dropped.
			p.LocalLeaderboards.Add("ws.time", "Fastest", 2, LeaderboardType.Time, ShortMethod.Ascending);
			p.LocalLeaderboards.Report("ws.time", "Slow", TimeSpan.FromSeconds(90));
			p.LocalLeaderboards.Report("ws.time", "Fast", TimeSpan.FromSeconds(30));
			p.LocalLeaderboards.Report("ws.time", "Mid", TimeSpan.FromSeconds(60));
			Assert.True(p.LocalLeaderboards.GetScores("ws.time", out columns));
			Assert.Equal("Fast\nMid\n", columns[0]);
			p.LocalLeaderboards.ResetScores(board.ID);
			Assert.Empty(board.Scores);

			// An achievement reports once.
			Assert.False(p.LocalAchievements.IsAchieved("ww.score.60"));
			// The achievement's Google id is the local id with a play. prefix.
			p.LocalAchievements.Report("ww.score.60", 100);
			Assert.True(p.LocalAchievements.IsAchieved("ww.score.60"));
			Assert.Equal("play.ww.score.60", p.LocalAchievements.Get("ww.score.60").GoogleAchievementID);

			// A mission completes and unlocks its sub-missions.
			p.LocalMissions.Report("ws.mission.words.10", 4);
			Assert.True(p.LocalMissions.Get("ws.mission.words.50").IsLocked);
			p.LocalMissions.Report("ws.mission.words.10", 6);
			Assert.True(p.LocalMissions.Get("ws.mission.words.10").IsCompleted);
			Assert.False(p.LocalMissions.Get("ws.mission.words.50").IsLocked);
			Assert.False(p.LocalMissions.Get("ws.mission.score.500").IsLocked);

			// All of it is kept by the save.
			Assert.True(_PGS.SavePlayerPreferences());
			Assert.True(_PGS.LoadPlayerPreferences());
			Assert.True(_PGS.PlayerProgress.LocalAchievements.IsAchieved("ww.score.60"));
			Assert.True(_PGS.PlayerProgress.LocalMissions.Get("ws.mission.words.10").IsCompleted);
		}

		[Fact]
		public void J22_TextsByLanguage()
		{
			TestGame.Boot();
			// Code 100 in English gives a message, a font, and a material that is the font's own
			// material.
			LanguageData text = MultilingualManager.GetRegionalText("100", "English");
			Assert.Equal("100", text.Code);
			Assert.Equal("You have logged in successfully.", text.Message);
			Assert.NotNull(text.LanguageFont);
			Assert.NotNull(text.FontMaterial);
			Assert.Equal(text.LanguageFont.material, text.FontMaterial);

			// A language the game lacks falls back to English, text and font.
			LanguageData missing = MultilingualManager.GetRegionalText("100", "Klingon");
			Assert.Equal(text.Message, missing.Message);
			Assert.Equal(text.LanguageFont, missing.LanguageFont);
			// An unknown code still returns a LanguageData object, but with a null message.
			Assert.Null(MultilingualManager.GetRegionalText("no-such-code").Message);
		}

		[Fact]
		public void J23_Encryption()
		{
			TestGame.Boot();
			// A long text, as the saved progress is, comes back whole.
			string plain = string.Concat(Enumerable.Repeat("Grüße, 世界 – €100 <Coins>5</Coins>\n", 150));
			string secret = Encryption.Encrypt(plain, _PGS.SecurityKey);
			Assert.DoesNotContain("Coins", secret);
			Assert.Equal(plain, Encryption.Decrypt(secret, _PGS.SecurityKey));

			// The UTF-8 text's MD5, two hex digits a byte (the hash of "" has bytes under 0x10).
			foreach (string text in new[] { "", "pässwörd 密码" })
				Assert.Equal(Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant(), Encryption.PHPMd5Sum(text));
		}

		[Fact]
		public void J24_AccountServiceCalls()
		{
			TestGame.Boot();
			// A random eight-hex-digit suffix makes the email new on every run, so the first
			// existence check gives the not-found code 204.
			string email = "ann" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com";
			IDictionary<string, string> result = null;

			Assert.Equal(204, _WebServiceManagerBase.IsUserExists(email));
			Assert.Equal(101, _WebServiceManagerBase.CreateProfile("Ann", "Lee", email, "secret1", "EMail"));
			Assert.Equal(207, _WebServiceManagerBase.IsUserExists(email));
			// A successful login fills result with the account's fields; the UserID it returns is
			// then needed by ChangePassword and UpdateProfile.
			Assert.Equal(100, _WebServiceManagerBase.LoginUser(email, "secret1", ref result));
			string userID = result["UserID"];
			Assert.False(string.IsNullOrEmpty(userID));
			Assert.Equal(201, _WebServiceManagerBase.LoginUser(email, "wrong", ref result));
			Assert.Equal(220, _WebServiceManagerBase.IsUserVerified(email, ref result));
			Assert.Equal("No", result["TimeExceed"]);
			Assert.Equal(109, _WebServiceManagerBase.ResendVerification(email));
			Assert.Equal(102, _WebServiceManagerBase.ForgetPassword(email));
			// The password change needs the old password and the user id; the login that follows
			// works only with the new password and returns the updated first name.
			Assert.Equal(103, _WebServiceManagerBase.ChangePassword(email, "secret1", "secret2", userID));
			Assert.Equal(104, _WebServiceManagerBase.UpdateProfile("Anne", "Lee", email, userID));
			Assert.Equal(100, _WebServiceManagerBase.LoginUser(email, "secret2", ref result));
			Assert.Equal("Anne", result["Firstname"]);
			Assert.Equal(105, _WebServiceManagerBase.RegisterDevice(email, "wordgame", "udid-1", "00:11:22:33:44:55", "127.0.0.1", "INDIA", "ENGLISH"));
			// Registering a device for an unknown email gives 204, the same code as the first
			// existence check.
			Assert.Equal(204, _WebServiceManagerBase.RegisterDevice("no" + email, "wordgame", "udid-1", "00:11:22:33:44:55", "127.0.0.1", "INDIA", "ENGLISH"));

			const string ip2details = "http://api.gameservice.example/api.php?Key=APPWEBSERVICE&Action=ip2details";
			Assert.Equal("India", _WebServiceManagerBase.IPAddressFromURL(ip2details, "country"));
			Assert.Equal("127.0.0.1", _WebServiceManagerBase.IPAddressFromURL(ip2details, "ip"));
			IDictionary detail = _WebServiceManagerBase.GetCountryAndIPDetail();
			Assert.Equal("success", detail["status"].ToString());
			Assert.Equal("India", detail["country"].ToString());
			Assert.Equal("unverified", _WebServiceManagerBase.PurchaseVerification("receipt-data")["status"]);
		}

		[Fact]
		public void J25_DeviceAndRegion()
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			try
			{
				// The French culture is set and the PGS fields are cleared so that Boot must
				// derive language and country again; the finally block restores the culture so
				// that later tests do not run under French settings.
				CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
				CultureInfo.CurrentCulture.ClearCachedData();
				_PGS.Language = _PGS.Country = _PGS.IPAddress = _PGS.MACAddress = string.Empty;
				TestGame.Boot();
				// The MAC address must be six pairs of uppercase hex digits joined by colons.
				Assert.Matches("^([0-9A-F]{2}:){5}[0-9A-F]{2}$", _PGS.MACAddress);
				Assert.Equal("FRENCH", _PGS.Language);
				Assert.Equal("127.0.0.1", _PGS.IPAddress.Trim());
				Assert.Equal("FRANCE", _PGS.Country);

				// The location's country, through the geocode service (the device writes decimals with a comma).
				MonoBehaviour host = GameObject.Find("PGS").GetComponent<PGS>();
				// A running location near 28.61, 77.21 must come back from the geocode service as
				// IN, India; a failed location leaves the country code empty.
				UnityHost.SetLocation(LocationServiceStatus.Running, 28.61f, 77.21f, true);
				host.StartCoroutine(RegionData.GetCountry());
				UnityHost.Run(0.5f);
				Assert.Equal("IN", RegionData.CountryData.CountryCode);
				Assert.Equal("India", RegionData.CountryData.CountryName);

				UnityHost.SetLocation(LocationServiceStatus.Failed, 0, 0, true);
				host.StartCoroutine(RegionData.GetCountry());
				UnityHost.Run(0.5f);
				Assert.Equal(string.Empty, RegionData.CountryData.CountryCode);
			}
			finally
			{
				CultureInfo.CurrentCulture = culture;
				CultureInfo.CurrentCulture.ClearCachedData();
			}

			// A log in sends them with device_details.
			List<string> log = new List<string>();
			UnityHost.Log = log.Add;
			TestGame.Do("facebook Bea Ray bea@example.com");
			TestGame.Do("tap Profile");
			TestGame.Do("tap 10_FacebookLogin");
			Assert.Contains(log, line => line.StartsWith("URL: ") && line.Contains("Action=device_details") && line.Contains("&Language=FRENCH&Country=FRANCE&"));
		}

		[Fact]
		public void J26_Sound()
		{
			TestGame.Boot();
			// A second of frames passes first, and by then menu music is playing, as the later
			// checks expect.
			UnityHost.Run(1);
			AudioSource music = GameObject.Find("BGSoundController").audio;
			AudioSource effects = GameObject.Find("SFXController").audio;

			// Effects by number while sound is on; none while it is off.
			_SFXController.AudioPlaySFX(1);
			// Effect 1 is the Button1 clip; a frame runs before checking so the source has
			// started.
			UnityHost.Frame();
			Assert.Equal("Button1", effects.clip.name);
			Assert.True(effects.isPlaying);

			// The Sound button mutes every source of the scene's SoundController, and unmutes them.
			// (Its "WaterSound" source is one the scripts never play.)
			AudioSource[] sources = GameObject.Find("SoundController").GetComponentsInChildren<AudioSource>().Where(s => s.name != "WaterSound").ToArray();
			// Eleven sources remain once WaterSound is left out.
			Assert.Equal(11, sources.Length);
			TestGame.Do("tap Sound");
			Assert.False(_PGS.PlayerProgress.IsSFX);
			Assert.All(sources, s => Assert.True(s.mute));
			Assert.True(music.mute);
			Assert.True(effects.mute);
			// Asking for effect 0 while sound is off leaves the Button1 clip in place, so no new
			// effect was loaded.
			_SFXController.AudioPlaySFX(0);
			UnityHost.Frame();
			Assert.Equal("Button1", effects.clip.name);
			TestGame.Do("tap Sound");
			Assert.True(_PGS.PlayerProgress.IsSFX);
			Assert.All(sources, s => Assert.False(s.mute));
			Assert.False(music.mute);

			// Menu music plays with the music on, pauses with the game, and a game scene gets one of the game tracks.
			Assert.NotNull(music.clip);
			Assert.Equal("MainMenuBG0", music.clip.name);
			Assert.True(music.isPlaying);
			// Pausing stops the menu music and unpausing resumes it, each checked after one frame.
			GameEngine.PauseGame(true);
			UnityHost.Frame();
			Assert.False(music.isPlaying);
			GameEngine.UnPauseGame();
			UnityHost.Frame();
			Assert.True(music.isPlaying);
			UnityHost.LoadScene("StoryBoard");
			// After StoryBoard loads, ChangeBGSound picks a track whose name starts with
			// GamePlayBG.
			_BGSoundController.ChangeBGSound();
			UnityHost.Frame();
			Assert.StartsWith("GamePlayBG", music.clip.name);
		}

		[Fact]
		public void J27_Scrolling()
		{
			BootToEmptyScene();
			MakeCamera("Main Camera", "MainCamera", 10);
			Camera gui = MakeCamera("GUI Camera", "GUICamera", 10);
			GameObject list = Make("List");
			Scrolling scrolling = Make("Scroller").AddComponent<Scrolling>();
			scrolling.scrollObject = list;
			scrolling.scrollMinPos_Y = -5;
			scrolling.scrollMaxPos_Y = 5;
			GameObject pages = Make("Pages");
			pages.AddComponent<ScrollingLevels>();
			UnityHost.Frame();
			// Pixels per world unit for the GUI camera: with a screen height of 800 and an
			// orthographic size of 10 this is 800 / 20 = 40, so the 2-unit drag below covers 80
			// pixels, 16 per step.
			float unit = Screen.height / (2 * gui.orthographicSize);

			// A slow drag of 2 units up: the list follows, then glides a little further and stops.
			Drag(270, 480, 480 + 2 * unit, 5, 45);
			float released = list.transform.position.y;
			Assert.InRange(released, 1.9f, 2.6f);
			UnityHost.Run(3);
			float stopped = list.transform.position.y;
			Assert.True(stopped > released + 0.5f && stopped < 5, "momentum moved it to " + stopped);
			UnityHost.Run(1);
			// A further second of frames leaves the list where it stopped, and x stays 0, so
			// scrolling moves only along y.
			Assert.Equal(stopped, list.transform.position.y);
			Assert.Equal(0, list.transform.position.x);

			// A fast flick stops at the limit.
			Drag(270, 200, 200 + 8 * unit, 3);
			UnityHost.Run(3);
			Assert.Equal(5, list.transform.position.y);
			Drag(270, 900, 900 - 16 * unit, 3);
			UnityHost.Run(3);
			Assert.Equal(-5, list.transform.position.y);

			// A swipe left turns to the second page, a swipe right back; a short one stays.
			Swipe(400, 200);
			Assert.Equal(5.4f, pages.transform.localPosition.x, 2);
			Swipe(200, 205);
			Assert.Equal(5.4f, pages.transform.localPosition.x, 2);
			Swipe(200, 400);
			Assert.Equal(0, pages.transform.localPosition.x, 2);
		}

		[Fact]
		public void J28_SmallParts()
		{
			BootToEmptyScene();
			Camera cam = MakeCamera("Main Camera", "MainCamera", 10);

			// What enters the trigger is destroyed.
			GameObject trigger = Box("Trigger", null, 0, -8, 20, 2);
			trigger.GetComponent<BoxCollider>().isTrigger = true;
			trigger.AddComponent<DestroyObjectOnTrigger>();
			GameObject falling = Box("Falling", null, 0, -4, 1, 1);
			falling.AddComponent<Rigidbody>();
			UnityHost.Run(2);
			Assert.False(falling);
			Assert.True(trigger);

			// The effect turns itself off without a shader.
			PostProcessBase none = Make("NoShader").AddComponent<PostProcessBase>();
			PostProcessBase withShader = Make("WithShader").AddComponent<PostProcessBase>();
			withShader.shader = Shader.Find("Hidden/Effect");
			UnityHost.Frame();
			// The component with no shader disables itself within one frame, while the one with a
			// shader stays enabled.
			Assert.False(none.enabled);
			Assert.True(withShader.enabled);

			// A click splashes the water, or drops a copy of the object.
			GameObject water = Make("Water", null, 0, -6, 5);
			Water2D surface = water.AddComponent<Water2D>();
			WaterTester tester = Make("WaterTester").AddComponent<WaterTester>();
			tester.water = surface;
			tester.force = 1;
			tester.size = 1;
			UnityHost.Frame();
			// A tap with no object to drop splashes the water at the tapped point, here (2, 3).
			TestGame.Tap(cam, new Vector3(2, 3, 0));
			Vector3 splash = Assert.Single(surface.Splashes);
			Assert.Equal(2, splash.x, 1);
			Assert.Equal(3, splash.y, 1);
			GameObject rock = Box("Rock", null, 0, 0, 1, 1);
			rock.AddComponent<Rigidbody>();
			// Once the rock is a prefab and set as the object to drop, a tap makes a copy instead
			// of a splash, so the splash count stays at one.
			UnityHost.MakePrefab(rock);
			tester.objectToInstantiate = rock;
			int objects = UnityHost.Objects.Count(o => o.name.StartsWith("Rock"));
			TestGame.Tap(cam, new Vector3(-2, 3, 0));
			GameObject copy = UnityHost.Objects.Where(o => o.name.StartsWith("Rock")).Last();
			Assert.Equal(objects + 1, UnityHost.Objects.Count(o => o.name.StartsWith("Rock")));
			float scale = copy.transform.localScale.x;
			Assert.InRange(scale, 0.5f, 1.3f);
			// The copy's mass follows its scale, mapping 0.5 to 1.3 onto 0.1 to 1; for example, a
			// scale of 0.9 gives InverseLerp 0.5 and a mass of 0.55.
			Assert.Equal(Mathf.Lerp(0.1f, 1f, Mathf.InverseLerp(0.5f, 1.3f, scale)), copy.rigidbody.mass, 3);
			Assert.Single(surface.Splashes);

			// The promo video plays, then StoryBoard loads.
			_PGS.PromoVideoName = "promo.mp4";
			GameObject video = Make("Video");
			video.AddComponent<VideoPlay>();
			// Within 0.1 seconds the video with PromoVideoName has been played, StoryBoard has
			// loaded, and the video object has been destroyed.
			UnityHost.Run(0.1f);
			Assert.Equal("promo.mp4", Handheld.lastMovie);
			Assert.Equal("StoryBoard", Application.loadedLevelName);
			Assert.False(video);
		}

		[Fact]
		public void J29_RotatingMenu()
		{
			BootToEmptyScene();
			Camera gui = MakeCamera("GUI Camera", "GUICamera", 10);
			// The title text sits under UIBackGround and TitleLine; with IsReplaceTitle set, the
			// menu writes the selected option into it in capitals.
			TextMesh title = Text("MenuText", Make("TitleLine", Make("UIBackGround")), 0, 8, string.Empty);
			MenuListener listener = Make("Listener").AddComponent<MenuListener>();
			NotificationCentre.AddObserver(listener, "MenuAction");

			GameObject root = Make("RotatingMenu");
			SuperRidesMenu menu = root.AddComponent<SuperRidesMenu>();
			// Items sit at the bottom, right, top and left of a radius-3 circle, each paired with
			// a turn angle; TouchPosition 0 makes the bottom the selected spot, so Play is
			// selected first.
			menu.TouchPositions = new[] { new Vector3(0, -3, 0), new Vector3(3, 0, 0), new Vector3(0, 3, 0), new Vector3(-3, 0, 0) };
			menu.DegreeSteps = new[] { 0, -90, 180, 90 };
			menu.TouchPosition = 0;
			menu.IsReplaceTitle = true;
			string[] options = { "Play", "Store", "Scores", "Help" };
			GameObject[] items = new GameObject[4];
			for (int i = 0; i < 4; i++)
			{
				items[i] = Make(options[i], root, menu.TouchPositions[i].x, menu.TouchPositions[i].y);
				items[i].AddComponent<MeshRenderer>();
				ChildRotation item = items[i].AddComponent<ChildRotation>();
				item.MenuName = "Main Menu";
				item.OptionName = options[i];
				item.Action = "MenuAction";
				item.IsSendData = true;
				item.ExecutaionType = MenuExecutation.SelectionTap;
			}
			UnityHost.Run(0.2f);
			Assert.Equal("PLAY", title.text);

			// A tap on Store (right) turns the menu a quarter so Store stands on the selected spot.
			TestGame.Tap(gui, items[1].transform.position);
			UnityHost.Run(0.2f);
			Assert.Equal(0, items[1].transform.position.x, 1);
			Assert.Equal(-3, items[1].transform.position.y, 1);
			Assert.Equal(-3, items[0].transform.position.x, 1);
			Assert.Equal("STORE", title.text);
			Assert.Empty(listener.Actions);

			// A tap on the selected item posts its action.
			TestGame.Tap(gui, items[1].transform.position);
			UnityHost.Run(0.2f);
			Assert.Equal(new[] { "Store" }, listener.Actions);
			Assert.Equal(0, items[1].transform.position.x, 1);
		}
	}
}
