// One test a job of shared/JOBS.md for the screens and play (start, menu, store, profile, words,
// water, power-ups, tutorial, sharing), each run through the example host's scenes and the stand-ins.
using System;
using System.IO;
using System.Linq;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ScreenJobTests
	{
		#region Helpers
		/// <summary>
		/// Reads _PGS.PlayerProgress on every access, so it follows the new object each Boot loads
		/// rather than holding an old one.
		/// </summary>
		static PlayerPreferance Progress { get { return _PGS.PlayerProgress; } }

		/// <summary>The progress file as saved, decrypted with the game's key.</summary>
		static string SavedProgress()
		{
			// "PlayerData_.dat" is the file with no profile suffix; a logged-in profile gets its
			// own file, such as "PlayerData_ann+example.info.dat" in J6.
			string text = File.ReadAllText(Path.Combine(TestGame.DataFolder, "PlayerData_.dat"));
			// The plain XML tag must not be in the file, which shows the progress is stored
			// encrypted; it is then decrypted with the same SecurityKey the game used.
			Assert.DoesNotContain("<PlayerPreferance", text);
			return Encryption.Decrypt(text, _PGS.SecurityKey);
		}

		static GameObject Find(string name)
		{
			// First throws when no object has the name, so a missing object fails the test right
			// at the lookup.
			return UnityHost.Objects.First(o => o.name == name);
		}

		static bool SceneIs(string name)
		{
			return TestGame.RunUntil(() => Application.loadedLevelName == name);
		}
		#endregion

		[Fact]
		public void J1_Start()
		{
			// Boot with no folder starts as a new install.
			TestGame.Boot();
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Assert.False(string.IsNullOrEmpty(_PGS.ApplicationName));
			Assert.Equal(LoadXML.XmlInfo.AppName, _PGS.ApplicationName);
			Assert.Equal(LoadXML.XmlInfo.SupportEMail, _PGS.SupportEMail);

			// Exactly three notifications are scheduled, and the id saved under each notify key in
			// PlayerPrefs is one of their keys.
			Assert.Equal(3, EtceteraAndroid.Notifications.Count);
			foreach (string key in new[] { "notify24h", "notify72h", "notify7day" })
				Assert.Contains(PlayerPrefs.GetInt(key, 0), EtceteraAndroid.Notifications.Keys);

			// A new player is logged out, has no coins, and has one local board, every configured
			// achievement and three missions, and the progress is already saved with AppVersion 1.
			Assert.Equal("logout", _PGS.CurrentProfile.Status);
			Assert.Equal(0, Progress.Coins);
			Assert.Equal(GS.APPLICATION_VERSION, Progress.AppVersion);
			Assert.Equal("ws.leaderboard.score", Progress.LocalLeaderboards.MyLeaderboards.Single().ID);
			Assert.Equal(LoadXML.AchievementsInfo.Count, Progress.LocalAchievements.MyAchivement.Count);
			Assert.Equal(3, Progress.LocalMissions.MyMission.Count);
			Assert.Contains("<AppVersion>1</AppVersion>", SavedProgress());

			Progress.Coins = 250;
			_PGS.SavePlayerPreferences();
			// Booting from the saved folder restores the 250 coins. Single shows that the config
			// merge on load added no second copy of the board.
			TestGame.Boot(TestGame.DataFolder);
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Assert.Equal(250, Progress.Coins);
			Assert.Single(Progress.LocalLeaderboards.MyLeaderboards);

			// Progress that cannot be read is kept aside, not saved over, and the game starts afresh.
			File.WriteAllText(Path.Combine(TestGame.DataFolder, "PlayerData_.dat"), "unreadable");
			TestGame.Boot(TestGame.DataFolder);
			Assert.Equal("MainMenu", Application.loadedLevelName);
			// The unreadable file is moved aside word for word under the "_Unreadable" name, and
			// the new progress starts at 0 coins.
			Assert.Equal("unreadable", File.ReadAllText(Path.Combine(TestGame.DataFolder, "PlayerData__Unreadable.dat")));
			Assert.Equal(0, Progress.Coins);
		}

		[Fact]
		public void J2_MainMenu()
		{
			TestGame.Boot();
			// A press posts scaleDown (the button shrinks), the release scaleUp and Sound.
			GameObject sound = Find("Sound");
			// The press goes to the screen point of Sound's world position, as a real touch on the
			// button would.
			Vector3 point = Camera.main.WorldToScreenPoint(sound.transform.position);
			UnityHost.MouseDown(point.x, point.y);
			UnityHost.Run(0.4f);
			// While the button is held it scales to 2.5; after the release it is back at 3. Both
			// are compared to two decimal places.
			Assert.Equal(2.5f, sound.transform.localScale.x, 2);
			UnityHost.MouseUp();
			UnityHost.Run(0.4f);
			Assert.Equal(3f, sound.transform.localScale.x, 2);
			// One release turns off both SFX and music and saves the change; the next tap turns
			// both on again.
			Assert.False(Progress.IsSFX || Progress.IsMusic);
			Assert.Contains("<IsSFX>false</IsSFX>", SavedProgress());
			TestGame.Do("tap Sound");
			Assert.True(Progress.IsSFX && Progress.IsMusic);

			string[] four = { "HighScore", "Store", "Share", "Help" };
			// The first Menu tap opens the four buttons enabled; the second closes them to scale
			// 0.
			TestGame.Do("tap Menu");
			Assert.All(four, name => Assert.False(Find(name).GetComponent<Button>().IsDisabled));
			TestGame.Do("tap Menu");
			Assert.All(four, name => Assert.Equal(0f, Find(name).transform.localScale.x, 2));

			TestGame.Do("tap MoreGames");
			Assert.Equal("http://store.example", EtceteraAndroid.LastWebViewUrl);

			TestGame.Do("tap Menu");
			TestGame.Do("tap Help");
			Assert.True(SceneIs("Tutorial"));
			// From Help the tutorial returns to MainMenu; from Play (below) it goes on to
			// GamePlay.
			Assert.Equal("MainMenu", Tutorial.afterTutorialSceneName);
			TestGame.Do("tap Pause");
			TestGame.Do("tap MainMenu");
			Assert.True(SceneIs("MainMenu"));

			// A first play goes through Loading to the tutorial; once it is played, to GamePlay.
			TestGame.Do("tap Play");
			Assert.True(SceneIs("Tutorial"));
			Assert.Equal("GamePlay", Tutorial.afterTutorialSceneName);
			// IsFirstTimePlay true marks the tutorial as played; after saving and rebooting, Play
			// skips the tutorial.
			Progress.IsFirstTimePlay = true;
			_PGS.SavePlayerPreferences();
			TestGame.Boot(TestGame.DataFolder);
			TestGame.Do("tap Play");
			Assert.True(SceneIs("GamePlay"));
		}
	
		[Fact]
		public void J3_Loading()
		{
			TestGame.Boot();
			TestGame.Do("tap Menu");
			// Tap is used instead of Do so that control comes back while Loading is still up;
			// RunUntil gets a limit of 1 for catching it.
			TestGame.Tap(Camera.main, Find("Help").transform.position);
			Assert.True(TestGame.RunUntil(() => Application.loadedLevelName == "Loading", 1));
			exSpriteBorder bar = Find("LoadingBar").GetComponent<exSpriteBorder>();
			var widths = new System.Collections.Generic.List<float> { bar.width };
			// At most 20 frames, recording the bar width once per frame until Loading gives way to
			// Tutorial.
			for (int i = 0; i < 20 && Application.loadedLevelName == "Loading"; i++)
			{
				UnityHost.Frame();
				widths.Add(bar.width);
			}
			Assert.Equal("Tutorial", Application.loadedLevelName);
			// The bar must grow in at least three distinct steps, never shrink (the list equals
			// its sorted copy) and end at 418.
			Assert.True(widths.Distinct().Count() >= 3, string.Join(" ", widths));
			Assert.Equal(widths.OrderBy(w => w), widths);
			Assert.Equal(418f, widths.Last());
		}

		[Fact]
		public void J4_HighScores()
		{
			TestGame.Boot();
			// The scores and a completed achievement exist only locally until the screen posts
			// them.
			Progress.LocalLeaderboards.Report("ws.leaderboard.score", "Bob", 95);
			Progress.LocalLeaderboards.Report("ws.leaderboard.score", "Ann", 120);
			Progress.LocalAchievements.Report("ww.obj.5", 100);

			// Offline, the columns come from the local board (120 above 95) and no Play Games call
			// is made.
			TestGame.Do("offline");
			TestGame.Do("tap Menu");
			TestGame.Do("tap HighScore");
			Assert.Equal("HighScore", GameEngine.CurrentLayer);
			Assert.Equal("Ann\nBob\n", Find("HighScoreNames").GetComponent<exSpriteFont>().text);
			Assert.Equal("120\n95\n", Find("HighScoreScores").GetComponent<exSpriteFont>().text);
			Assert.Equal("1.\n2.\n", Find("HighScoreRanks").GetComponent<exSpriteFont>().text);
			Assert.Empty(GoogleLeaderBoard.Calls);
			TestGame.Do("tap HighScoreBack");
			Assert.Equal("Base", GameEngine.CurrentLayer);

			TestGame.Do("online");
			TestGame.Do("tap HighScore");
			TestGame.Do("tap HighScoreBack");
			TestGame.Do("tap HighScore");
			// Online, the screen is opened twice, but the achievement is posted exactly once. The
			// saved progress marks it Completed and Posted, which keeps the second opening from
			// posting it again.
			Assert.Equal(new[] { "ReportAchievement play.ww.obj.5" }, GoogleLeaderBoard.Calls);
			Assert.Contains("ID=\"ww.obj.5\" Name=\"ww.obj.5\" GoogleID=\"play.ww.obj.5\" Completed=\"true\" Posted=\"true\"", SavedProgress());

			TestGame.Do("tap GameCenter");
			Assert.Equal("ShowLeaderboard", GoogleLeaderBoard.Calls.Last());
			TestGame.Do("tap AchievementTab");
			// _EffectAmount 0 leaves the icon of an achieved goal in colour; 1 greys out an open
			// one.
			Assert.Equal(0f, Find("ww.obj.5_icon").renderer.material.GetFloat("_EffectAmount"));
			Assert.Equal(1f, Find("ww.obj.10_icon").renderer.material.GetFloat("_EffectAmount"));
			TestGame.Do("tap GameCenter");
			Assert.Equal("ShowAchievements", GoogleLeaderBoard.Calls.Last());
		}

		[Fact]
		public void J5_StoreAndPurchases()
		{
			TestGame.Boot();
			Progress.Coins = 100;
			_PGS.SavePlayerPreferences();
			// The coins are saved and the game rebooted, so the store shows the stored value.
			TestGame.Boot(TestGame.DataFolder);
			TestGame.Do("tap Menu");
			TestGame.Do("tap Store");
			Assert.Equal("100", Find("CoinsYouHave").GetComponent<exSpriteFont>().text);

			// Billing answers unpaid.
			TestGame.Do("tap Buy500");
			// The failed purchase raises one alert and leaves the coins at 100; it is answered
			// before the loop so that Single holds there.
			Assert.Equal("Purchase Failed!", EtceteraAndroid.Alerts.Single().Title);
			Assert.Equal(100, Progress.Coins);
			TestGame.Do("alert Ok");

			float coins = 100;
			// Each pack is credited its full amount: 100 + 500 + 1250 + 3000 + 8000 = 12850.
			foreach (int amount in new[] { 500, 1250, 3000, 8000 })
			{
				GoogleIAB.SetPurchaseForTest("ws.coins." + amount);
				TestGame.Do("tap Buy" + amount);
				coins += amount;
				Assert.Equal(coins, Progress.Coins);
				Assert.Equal("Purchase Successfully", EtceteraAndroid.Alerts.Single().Title);
				TestGame.Do("alert Ok");
			}
			Assert.Equal(coins.ToString(), Find("CoinsYouHave").GetComponent<exSpriteFont>().text);
			Assert.Contains("<Coins>" + coins + "</Coins>", SavedProgress());

			TestGame.Do("tap RestorePurchase");
			// With only coin packs bought, restore finds nothing.
			Assert.Equal("There are nothing to Restore.", EtceteraAndroid.Alerts.Single().Message);
			TestGame.Do("alert Ok");

			GoogleIAB.SetPurchaseForTest("ws.removeads");
			TestGame.Do("tap RemoveAds");
			Assert.False(Progress.IsShowAds);
			Alert();
			// As on a new install: the ads are back until the purchase is restored.
			Progress.IsShowAds = true;
			TestGame.Do("tap RestorePurchase");
			Assert.False(Progress.IsShowAds);
			// Restore brings back the ad removal but credits no coin pack again: the coins stay at
			// 12850.
			Assert.Contains(EtceteraAndroid.Alerts, a => a.Message == "Restore Sucessfully.");
			Assert.Equal(coins, Progress.Coins);
		}

		/// <summary>Taps a profile form field and types into its keyboard.</summary>
		static void Type(string field, string text)
		{
			// "done" closes the keyboard after typing, before the next field or button is tapped.
			TestGame.Do("tap " + field);
			TestGame.Do("type " + text);
			TestGame.Do("done");
		}

		/// <summary>The open alerts' messages, first shown first; answers each with OK!.</summary>
		static string Alert()
		{
			// The messages are read before any alert is answered, so an alert opened by an answer
			// is dismissed by the loop but is not in the result.
			string messages = string.Join(" | ", EtceteraAndroid.Alerts.Select(a => a.Message));
			while (EtceteraAndroid.Alerts.Count > 0)
				TestGame.Do("alert OK!");
			return messages;
		}

		[Fact]
		public void J6_ProfileScreen()
		{
			TestGame.Boot();
			TestGame.Do("tap Profile");
			Assert.True(SceneIs("ProfileUI"));
			// Leaving through 11_RegisterLetter makes the player a guest and returns to the menu.
			TestGame.Do("tap 11_RegisterLetter");
			Assert.True(SceneIs("MainMenu"));
			Assert.Equal("Guest", _PGS.CurrentProfile.RegType);

			// Sign up: each field is checked in turn, then the account is made and logged in (a four-letter
			// top-level domain is an e-mail too).
			TestGame.Do("tap Profile");
			TestGame.Do("tap 02_Note");
			TestGame.Do("tap 09_Submit");
			// The fields are checked one at a time, each alert holding one message: first name,
			// then last name.
			Assert.Equal("Please enter your first name.", Alert());
			Type("FirstNameField", "Ann");
			TestGame.Do("tap 09_Submit");
			Assert.Equal("Please enter your last name.", Alert());
			Type("LastNameField", "Lee");
			Type("EMailField", "ann.example.com");
			Type("PasswordField", "secret1");
			Type("RetypePasswordField", "secret2");
			TestGame.Do("tap 09_Submit");
			// With both the e-mail and the passwords wrong, only text 215 shows; 217 comes only
			// once the e-mail is fixed, so the e-mail is checked before the passwords.
			Assert.Equal(MultilingualManager.GetRegionalText("215", _PGS.Language).Message, Alert());
			Type("EMailField", "ann@example.info");
			TestGame.Do("tap 09_Submit");
			Assert.Equal(MultilingualManager.GetRegionalText("217", _PGS.Language).Message, Alert());
			Type("RetypePasswordField", "secret1");
			TestGame.Do("tap 09_Submit");
			// Both messages are open together after the submit, so Alert joins them in the order
			// they were shown.
			Assert.Equal("Your profile has been created. Please check your e-mail to verify your account. | You have logged in successfully.", Alert());
			Assert.True(SceneIs("MainMenu"));
			Assert.Equal("LOGIN", _PGS.CurrentProfile.Status);
			Assert.Equal("ann@example.info", _PGS.CurrentProfile.EMailID);
			// The new profile's progress file is named after its e-mail, with "@" written as "+".
			Assert.True(File.Exists(Path.Combine(TestGame.DataFolder, "PlayerData_ann+example.info.dat")));

			// Log in: a wrong password is refused, the right one enters.
			TestGame.Do("tap Profile");
			Type("EMailField", "ann@example.info");
			Type("PasswordField", "wrong1");
			TestGame.Do("tap 06_Log In");
			// A wrong password keeps the player on ProfileUI.
			Assert.Equal("The password is wrong. Please try again.", Alert());
			Assert.Equal("ProfileUI", Application.loadedLevelName);
			Type("PasswordField", "secret1");
			TestGame.Do("tap 06_Log In");
			Assert.Equal("You have logged in successfully.", Alert());
			Assert.True(SceneIs("MainMenu"));
			Assert.Equal("Ann", _PGS.CurrentProfile.FirstName);

			// Forgot password.
			TestGame.Do("tap Profile");
			Type("EMailField", "ann@example.info");
			TestGame.Do("tap 05_ForgetPassword");
			Assert.Equal("A new password has been sent to your e-mail.", Alert());

			// An unverified account past its grace asks to resend the link.
			Services.ServicesStandIn.VerificationGrace = TimeSpan.Zero;
			Type("PasswordField", "secret1");
			TestGame.Do("tap 06_Log In");
			// That log in is refused with a two-button alert and the status stays logout; OK!
			// sends a new verification link.
			Assert.Equal(new[] { "OK!", "Cancel" }, EtceteraAndroid.Alerts.Single().Buttons);
			Assert.Equal("ProfileUI", Application.loadedLevelName);
			Assert.Equal("logout", _PGS.CurrentProfile.Status);
			TestGame.Do("alert OK!");
			Assert.Equal("A new verification link has been sent to your e-mail.", Alert());

			// Earlier visits of the screen answer no more: a failed Facebook log in says so once.
			TestGame.Do("tap 10_FacebookLogin");
			// Alert returns a single message here, so the screen visits from earlier steps added
			// no second alert.
			Assert.Equal(MultilingualManager.GetRegionalText("306", _PGS.Language).Message, Alert());

			// A Facebook account the service turns away (no e-mail) is answered, and the loading dialog goes.
			FacebookAndroid.HostAccount = new FacebookAndroid.Account { Id = "10001", FirstName = "Cy", LastName = "Ng", Email = "", PictureUrl = "http://graph.facebook.example/picture.png" };
			TestGame.Do("tap 10_FacebookLogin");
			Assert.Equal("Please enter your e-mail address.", Alert());
			Assert.False(EtceteraAndroid.ProgressDialogShown);

			// Facebook fills the profile.
			TestGame.Do("facebook Bea Ray bea@example.com");
			TestGame.Do("tap 10_FacebookLogin");
			Assert.Equal("You have logged in with Facebook.", Alert());
			Assert.True(SceneIs("MainMenu"));
			Assert.Equal("Bea", _PGS.CurrentProfile.FirstName);
			Assert.Equal("Ray", _PGS.CurrentProfile.LastName);
			Assert.Equal("bea@example.com", _PGS.CurrentProfile.EMailID);
			Assert.Equal("Facebook", _PGS.CurrentProfile.RegType);
		}

		[Fact]
		public void J7_ChangeProfile()
		{
			TestGame.Boot();
			TestGame.Do("facebook Bea Ray bea@example.com");
			TestGame.Do("tap Profile");
			TestGame.Do("tap 10_FacebookLogin");
			Assert.True(SceneIs("MainMenu"));
			// After a Facebook log in, a reboot from the saved folder sets IsLoadGame and still
			// lands on MainMenu.
			TestGame.Boot(TestGame.DataFolder);
			Assert.True(_PGS.IsLoadGame);
			Assert.Equal("MainMenu", Application.loadedLevelName);

			TestGame.Do("tap Profile");
			// After the 3 s wait, the layout is at full scale and the login panel is shown.
			TestGame.Do("wait 3");
			Assert.Equal("ProfileUI", Application.loadedLevelName);
			Assert.Equal(1f, Find("ScreenLayout").transform.localScale.x);
			Assert.True(Find("LoginParent").activeSelf);
			TestGame.Do("tap 10_CloseButton");
			Assert.True(SceneIs("MainMenu"));
		}

		/// <summary>Starts GamePlay from the main menu for a player who has played the tutorial and holds the coins.</summary>
		static void StartGamePlay(float coins)
		{
			// The tutorial is marked played and the coins are saved before a reboot, so GamePlay
			// starts from stored progress; it is ready once a blast object exists.
			TestGame.Boot();
			Progress.IsFirstTimePlay = true;
			Progress.Coins = coins;
			_PGS.SavePlayerPreferences();
			TestGame.Boot(TestGame.DataFolder);
			TestGame.Do("tap Play");
			Assert.True(SceneIs("GamePlay"));
			Assert.True(TestGame.RunUntil(() => GamePlay.blastObject != null));
		}

		static System.Collections.Generic.List<GameObject> Tiles()
		{
			// The tiles are the direct children of Keyboard.
			return Find("Keyboard").transform.Cast<Transform>().Select(t => t.gameObject).ToList();
		}

		static string Letter(GameObject tile)
		{
			return tile.GetComponent<SpriteRenderer>().sprite.name.ToUpperInvariant();
		}

		static bool Neighbours(GameObject a, GameObject b)
		{
			// Any of the eight cells around a tile counts as a neighbour: (2,3) and (3,4) are
			// neighbours, (2,3) and (4,3) are not, and a tile is never its own neighbour.
			ObjectMatrix p = a.GetComponent<WordPostion>().pos, q = b.GetComponent<WordPostion>().pos;
			return a != b && Math.Abs(p.row - q.row) <= 1 && Math.Abs(p.column - q.column) <= 1;
		}

		/// <summary>The tiles spelling the word, each a neighbour of the one before, or null.</summary>
		static System.Collections.Generic.List<GameObject> PathOf(string word, System.Collections.Generic.List<GameObject> path = null)
		{
			// Depth-first search with backtracking. Each branch works on a copy of the path, so a
			// dead end leaves the caller's list unchanged; null means no tile fits the next
			// letter. For "cat" it tries each C tile, then each unused neighbouring A tile, and so
			// on.
			path = path ?? new System.Collections.Generic.List<GameObject>();
			if (path.Count == word.Length)
				return path;
			foreach (GameObject tile in Tiles().Where(t => Letter(t) == word.Substring(path.Count, 1).ToUpperInvariant()
				&& !path.Contains(t) && (path.Count == 0 || Neighbours(path.Last(), t))))
			{
				var found = PathOf(word, new System.Collections.Generic.List<GameObject>(path) { tile });
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>Moves the held pointer onto a tile for a frame; answers the letters typed so far.</summary>
		static string Over(GameObject tile, bool press = false)
		{
			// Only a press starts a swipe; later calls move the held pointer. One frame then lets
			// the game read the move before TypedWord is read.
			Vector3 p = Camera.main.WorldToScreenPoint(tile.transform.position);
			if (press)
				UnityHost.MouseDown(p.x, p.y);
			else
				UnityHost.MouseMove(p.x, p.y);
			UnityHost.Frame();
			return Find("TypedWord").GetComponent<exSpriteFont>().text;
		}

		/// <summary>
		/// Number words are scored by name: two and six by 1, three to five by 2, seven by 3. Any
		/// other word not in a list scores 0. For example, "three" counts 5 × 2 = 10.
		/// </summary>
		static int Factor(string word)
		{
			string w = word.ToLowerInvariant();
			if (Read.EasyWordList.Contains(word) || w == "two" || w == "six")
				return 1;
			if (Read.MediumWordList.Contains(word) || w == "three" || w == "four" || w == "five")
				return 2;
			return Read.HardWordList.Contains(word) || w == "seven" ? 3 : 0;
		}

		[Fact]
		public void J8_SpellAWord()
		{
			StartGamePlay(0);
			string word = GamePlay.blastObject.name;
			float y = GamePlay.blastObject.transform.position.y;
			UnityHost.Run(0.5f);
			// The word object falls during the half second before the swipe.
			Assert.True(GamePlay.blastObject.transform.position.y < y);

			// The grid holds the word as a path; a swipe spells it, a non-neighbour is skipped, going back drops a letter.
			var path = PathOf(word);
			Assert.NotNull(path);
			// The far tile is neither next to the first tile nor on the path, so the game must
			// skip it.
			GameObject far = Tiles().First(t => !Neighbours(path[0], t) && !path.Contains(t));
			// Traced for "cat": the press gives "C", the far tile leaves "C", then "CA", then
			// "CAT", and moving back onto the A drops the T, leaving "CA".
			Assert.Equal(word.Substring(0, 1).ToUpper(), Over(path[0], true));
			Assert.Equal(word.Substring(0, 1).ToUpper(), Over(far));
			Assert.Equal(word.Substring(0, 2).ToUpper(), Over(path[1]));
			Assert.Equal(word.Substring(0, 3).ToUpper(), Over(path[2]));
			Assert.Equal(word.Substring(0, 2).ToUpper(), Over(path[1]));
			foreach (GameObject tile in path.Skip(2))
				Over(tile);
			UnityHost.MouseUp();
			UnityHost.Run(0.5f);
			// A right word scores its length times its list factor, pays 1 coin, and sends the
			// blast object back above y 12.
			Assert.Equal(word.Length * Factor(word), GlobalConstant.score);
			Assert.Equal(1, Progress.Coins);
			Assert.True(GamePlay.blastObject.transform.position.y > 12);

			// A wrong word clears.
			word = GamePlay.blastObject.name;
			// The swipe starts on a tile whose letter differs from the word's first letter; after
			// release the typed text clears and the same word stays in play.
			GameObject first = Tiles().First(t => Letter(t) != word.Substring(0, 1).ToUpper());
			Over(first, true);
			Over(Tiles().First(t => Neighbours(first, t)));
			UnityHost.MouseUp();
			UnityHost.Run(0.5f);
			Assert.Equal("", Find("TypedWord").GetComponent<exSpriteFont>().text);
			Assert.Equal(word, GamePlay.blastObject.name);

			// Right words score by their list and unlock the object and score achievements.
			float score = GlobalConstant.score, coins = 1;
			// Spells up to 40 words or until the score reaches 60, dismissing the FirstTimeNumber
			// layer whenever it opens. A word listed as a value in bonusNumber pays its key in
			// coins; any other word pays 1.
			for (int words = 1; words < 40 && score < 60; words++)
			{
				if (GameEngine.CurrentLayer == "FirstTimeNumber")
					TestGame.Do("tap FirstTimeNumberOk");
				word = GamePlay.blastObject.name;
				Assert.StartsWith("swiped", TestGame.Do("swipe " + word));
				score += word.Length * Factor(word);
				coins += GlobalConstant.bonusNumber.ContainsValue(word) ? GlobalConstant.bonusNumber.First(p => p.Value == word).Key : 1;
				Assert.Equal(score, GlobalConstant.score);
			}
			Assert.True(Progress.LocalAchievements.IsAchieved("ww.obj.5"));
			Assert.True(Progress.LocalAchievements.IsAchieved("ww.score.60"));
			// Each completed achievement adds 10 coins on top of the coins paid for words.
			Assert.Equal(coins + 10 * Progress.LocalAchievements.MyAchivement.Count(a => a.IsCompletedOnce), Progress.Coins);
		}

		/// <summary>Lets objects fall into the water until six are in (or the game leaves the play); answers the water's height at each count.</summary>
		static float[] FillWater()
		{
			GameObject water = Find("Water");
			// Seven slots, one per object count from 0 to 6. MinValue lets any height replace the
			// start value, and the loop keeps the highest height seen at each count.
			float[] levels = Enumerable.Repeat(float.MinValue, 7).ToArray();
			for (int i = 0; i < 1200 && WaterLevel.noOfObject < 6 && GameEngine.CurrentLayer == "Base"; i++)
			{
				// Up to 1200 steps stop at six objects or once the layer leaves Base, as when the
				// continue offer opens; then one more second is run.
				UnityHost.Run(0.5f, 0.1f);
				levels[WaterLevel.noOfObject] = Math.Max(levels[WaterLevel.noOfObject], water.transform.position.y);
			}
			UnityHost.Run(1f);
			return levels;
		}

		/// <summary>Fills the water; the continue offer is up at the given price.</summary>
		static void ContinueOffer(int price)
		{
			FillWater();
			Assert.Equal("GameOverContinue", GameEngine.CurrentLayer);
			Assert.Equal(price.ToString(), Find("ContinueCoins").GetComponent<exSpriteFont>().text);
		}

		/// <summary>Pays for a continue: the water is cleared and the game goes on.</summary>
		static void Continue(float coinsAfter)
		{
			TestGame.Do("tap Continue");
			Assert.Equal(coinsAfter, Progress.Coins);
			// A paid continue must empty the water, drop it below y -10 within 10 s and stay in
			// the GamePlay scene.
			Assert.True(TestGame.RunUntil(() => WaterLevel.noOfObject == 0 && GameEngine.CurrentLayer == "Base" && Find("Water").transform.position.y < -10, 10));
			Assert.Equal("GamePlay", Application.loadedLevelName);
		}

		[Fact]
		public void J9_WaterAndGameOver()
		{
			StartGamePlay(900);
			PlayerPrefs.SetString("StartTime", DateTime.Now.AddDays(-3).ToString());
			float[] levels = FillWater();
			// Each object that sinks raises the water above the level it had with one object
			// fewer.
			for (int i = 1; i <= 6; i++)
				Assert.True(levels[i] > levels[i - 1], string.Join(" ", levels));
			Assert.Equal("150", Find("ContinueCoins").GetComponent<exSpriteFont>().text);
			// The play-time clock goes on over a continue, when the scene is loaded again.
			TimeSpan played = PowerUps.totalTime.Elapsed;
			GameObject water = Find("Water");
			// The offer price rises by 150 per continue: 900 − 150 = 750, then 750 − 300 = 450,
			// then 450 − 450 = 0.
			Continue(750);
			// The continue loads the scene again; the test waits until the old Water object is
			// destroyed.
			Assert.True(TestGame.RunUntil(() => !water, 10));
			UnityHost.Frame();
			Assert.True(PowerUps.totalTime.Elapsed >= played);
			ContinueOffer(300);
			Continue(450);
			ContinueOffer(450);
			Continue(0);

			// The fourth ends the game: score to the local board and Play Games, the game-over ad.
			TestGame.Do("swipe " + GamePlay.blastObject.name);
			float score = GlobalConstant.score;
			Assert.True(score > 0);
			// Only Chartboost calls made after this count are checked for the interstitial.
			int ads = ChartboostAndroid.Calls.Count;
			FillWater();
			Assert.Equal("GameOver", GameEngine.CurrentLayer);
			Assert.Contains("ReportScore ws.leaderboard.score " + score, GoogleLeaderBoard.Calls);
			// The board stores the game-over score as text equal to score.ToString().
			Assert.Equal(score.ToString(), Progress.LocalLeaderboards.MyLeaderboards[0].Scores.Single().BestScore);
			Assert.Contains(ChartboostAndroid.Calls.Skip(ads), c => c.EndsWith("Interstitial default"));

			// Play again: the offer is back at 150, and short of coins the store opens.
			TestGame.Do("tap PlayAgain");
			Assert.True(TestGame.RunUntil(() => GameEngine.CurrentLayer == "Base" && GlobalConstant.score == 0 && WaterLevel.noOfObject == 0));
			// The price is back at 150, and with 0 coins a continue opens the Store.
			ContinueOffer(150);
			TestGame.Do("tap Continue");
			Assert.Equal("Store", GameEngine.CurrentLayer);
			TestGame.Do("tap StoreBack");
			TestGame.Do("tap NoThanks");
			Assert.Equal("GameOver", GameEngine.CurrentLayer);
			TestGame.Do("tap GameOverMainMenu");
			Assert.True(SceneIs("MainMenu"));
		}

		[Fact]
		public void J10_Pause()
		{
			StartGamePlay(0);
			GameObject pause = Find("PausePopUp");
			// Three ways to pause: the Pause button, the back key and an app pause. Each must open
			// the popup at x 0, hold the word still for 2 s, and let it fall again after Resume.
			foreach (string command in new[] { "tap Pause", "back", "pause" })
			{
				TestGame.Do(command);
				Assert.True(pause.activeSelf, command);
				Assert.Equal(0f, pause.transform.position.x, 1);
				float y = GamePlay.blastObject.transform.position.y;
				TestGame.Do("wait 2");
				Assert.Equal(y, GamePlay.blastObject.transform.position.y);

				TestGame.Do("tap Resume");
				TestGame.Do("wait 1");
				Assert.True(GamePlay.blastObject.transform.position.y < y, command);
			}

			// An app pause adds the time played since the last resume to the play time, not the whole session again.
			float resumed = Time.realtimeSinceStartup;
			TestGame.Do("resume");
			TestGame.Do("wait 3");
			float played = PlayerPrefs.GetFloat("Time"), paused = Time.realtimeSinceStartup;
			TestGame.Do("pause");
			// Worked case: resumed at R and paused at P about 3 s later, the saved "Time" grows by
			// P − R, checked to one decimal place, and not by the whole session.
			Assert.Equal(paused - resumed, PlayerPrefs.GetFloat("Time") - played, 1);
		}

		static float Grey(string power)
		{
			return Find(power).renderer.material.GetFloat("_EffectAmount");
		}

		/// <summary>Opens the power list and taps a power.</summary>
		static void Use(string power)
		{
			TestGame.Do("tap ShowPowers");
			TestGame.Do("tap " + power);
		}

		[Fact]
		public void J11_PowerUps()
		{
			StartGamePlay(700);
			// The water distance with nothing sunk; every piranha use must bring it back to this
			// value.
			float empty = WaterLevel.RemainingWaterDistance();
			Assert.True(TestGame.RunUntil(() => WaterLevel.noOfObject == 1, 60));
			GameObject sunk = GlobalConstant.underWaterObjects.Single(), water = Find("Water");

			// Ice: 60; the water and what is in it hold 10 s; nothing else while it runs.
			Use("ice");
			// Ice costs 60 (700 − 60 = 640). The timer tapped while ice runs is refused, so the
			// coins stay at 640.
			Assert.Equal(640, Progress.Coins);
			Assert.True(GlobalConstant.isWaterFreez);
			Assert.True(SoundController.AudioPitchWaterLevel.mute);
			Assert.Equal(RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation, sunk.rigidbody.constraints);
			Use("timestopper");
			Assert.Equal(640, Progress.Coins);
			TestGame.Do("wait 7");
			Assert.True(GlobalConstant.isWaterFreez);
			TestGame.Do("wait 1.5");
			Assert.False(GlobalConstant.isWaterFreez);
			Assert.False(SoundController.AudioPitchWaterLevel.mute);
			Assert.False(sunk.rigidbody.constraints.HasFlag(RigidbodyConstraints.FreezePositionY));

			// Timer: 20, the drag doubled for 10 s.
			float drag = GamePlay.blastObject.rigidbody.drag;
			Use("timestopper");
			// The timer costs 20 (640 − 20 = 620) and doubles the drag until the 10 s wait is
			// over.
			Assert.Equal(620, Progress.Coins);
			Assert.Equal(drag * 2, GamePlay.blastObject.rigidbody.drag);
			TestGame.Do("wait 10");
			Assert.Equal(drag, GamePlay.blastObject.rigidbody.drag);

			// Guide: 150, the word shown 10 s.
			Use("glowguide");
			// The guide costs 150 (620 − 150 = 470) and writes the word on the object's second
			// child.
			Assert.Equal(470, Progress.Coins);
			Assert.Equal(GamePlay.blastObject.name, GamePlay.blastObject.transform.GetChild(1).GetComponent<exSpriteFont>().text);
			TestGame.Do("wait 10");
			Assert.Equal("", GamePlay.blastObject.transform.GetChild(1).GetComponent<exSpriteFont>().text);

			// Piranha: 90, eats what is in the water, copies of one word too, and the water's target follows each
			// eaten object, also one that sinks while it swims; five uses unlock its achievement (+10), as the fifth
			// paid use of any power-up unlocks ww.powers.5 (+10).
			Assert.True(TestGame.RunUntil(() => WaterLevel.noOfObject >= 2, 60));
			// The second sunk object gets the first one's sprite, so two copies of one word lie in
			// the water. On the second use the falling object gets it too, once it is within 2
			// units above the water, which makes three objects to bring back instead of two.
			Sprite word = GlobalConstant.underWaterObjects[0].GetComponent<SpriteRenderer>().sprite;
			GlobalConstant.underWaterObjects[1].GetComponent<SpriteRenderer>().sprite = word;
			float level = water.transform.position.y;
			for (int i = 1; i <= 5; i++)
			{
				if (i == 2)
				{
					Assert.True(TestGame.RunUntil(() => GamePlay.blastObject.transform.position.y < water.transform.position.y + 2, 60));
					GamePlay.blastObject.GetComponent<SpriteRenderer>().sprite = word;
				}
				Use("piranha");
				Assert.True(TestGame.RunUntil(() => !GlobalConstant.isPiranha, 10));
				Assert.Equal(0, WaterLevel.noOfObject);
				Assert.Equal(empty, WaterLevel.RemainingWaterDistance());
				Assert.Equal(i == 1 ? 2 : 3, PowerUps.reInstantiateObject.Count);
			}
			Assert.True(water.transform.position.y < level - 1);
			Assert.True(Progress.LocalAchievements.IsAchieved("ww.piranha.5") && Progress.LocalAchievements.IsAchieved("ww.powers.5"));
			// 470 − 5 × 90 = 20, plus 10 for each of the two achievements, leaves 40 coins.
			Assert.Equal(470 - 5 * 90 + 20, Progress.Coins);
			float y = GamePlay.blastObject.transform.position.y;
			TestGame.Do("wait 1");
			Assert.True(GamePlay.blastObject.transform.position.y < y);

			// With 40 coins the dearer ones are greyed and refused.
			Assert.Equal(new[] { 1f, 1f, 1f, 0f }, new[] { "glowguide", "piranha", "ice", "timestopper" }.Select(Grey));
			Use("ice");
			Assert.False(GlobalConstant.isWaterFreez);
			Assert.False(SoundController.AudioPitchWaterLevel.mute);
			Assert.Equal(40, Progress.Coins);
		}

		static string Text(string name)
		{
			return Find(name).GetComponent<exSpriteFont>().text;
		}

		/// <summary>Waits for a lesson's end popup; answers its title and button, and presses the button.</summary>
		static string LessonEnd()
		{
			// The lesson is over once the TutorialNext layer is up and its popup is active; the
			// text and the button label are joined with one space.
			Assert.True(TestGame.RunUntil(() => GameEngine.CurrentLayer == "TutorialNext" && Find("NextTutPopup").activeSelf, 30));
			string end = Text("TutorialText1") + " " + Find("NextTutorial").transform.Find("Label").GetComponent<exSpriteFont>().text;
			TestGame.Do("tap NextTutorial");
			return end;
		}

		/// <summary>A power lesson: open the power bar, use the power, spell the word (if any).</summary>
		static string PowerLesson(string power, string word)
		{
			// The power bar must be enabled before a power can be tapped.
			Assert.True(TestGame.RunUntil(() => !Find("ShowPowers").GetComponent<Button>().IsDisabled, 10));
			TestGame.Do("tap ShowPowers");
			TestGame.Do("tap " + power);
			if (word != null)
			{
				TestGame.Do("wait 1");
				Assert.StartsWith("swiped", TestGame.Do("swipe " + word));
			}
			return LessonEnd();
		}

		/// <summary>The six lessons, the timer lesson failed once; answers the last popup's button.</summary>
		static string PlayLessons()
		{
			TestGame.Do("wait 3");
			Assert.StartsWith("swiped", TestGame.Do("swipe fish"));
			Assert.Equal("Well Done! Okay", LessonEnd());
			// The first timer lesson is played without a word, so it ends with "Try Again" and is
			// played once more with "cake".
			Assert.Equal("Relaaaxxx!!! Try Again", PowerLesson("timestopper", null));
			Assert.Equal("Well Done! Okay", PowerLesson("timestopper", "cake"));
			Assert.Equal("Well Done! Okay", PowerLesson("ice", "cat"));
			Assert.Equal("Well Done! Okay", PowerLesson("piranha", null));
			Assert.True(TestGame.RunUntil(() => !Find("ShowPowers").GetComponent<Button>().IsDisabled, 10));
			TestGame.Do("tap ShowPowers");
			TestGame.Do("tap glowguide");
			// The guide lesson shows HOUSE on the one active Guide object.
			Assert.Equal("HOUSE", UnityHost.Objects.Single(o => o.name == "Guide" && o.activeInHierarchy).GetComponent<exSpriteFont>().text);
			Assert.StartsWith("swiped", TestGame.Do("swipe house"));
			Assert.Equal("Well Done! Okay", LessonEnd());
			// After the six lessons, a last popup starting "Well Done champ!" follows; the button
			// label after that prefix is returned.
			string last = LessonEnd();
			Assert.StartsWith("Well Done champ!", last);
			return last.Substring("Well Done champ! ".Length);
		}

		[Fact]
		public void J12_Tutorial()
		{
			// From Help: pause and resume, the six lessons, then back to the main menu.
			TestGame.Boot();
			TestGame.Do("tap Menu");
			TestGame.Do("tap Help");
			Assert.True(SceneIs("Tutorial"));
			TestGame.Do("tap Pause");
			// Pausing the tutorial stops time (timeScale 0); Resume sets it back to 1.
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal("PauseMenu", GameEngine.CurrentLayer);
			TestGame.Do("tap Resume");
			Assert.Equal(1f, Time.timeScale);
			// From Help the last button reads "Main Menu", and the first-play flag stays false.
			Assert.Equal("Main Menu", PlayLessons());
			Assert.True(SceneIs("MainMenu"));
			Assert.False(Progress.IsFirstTimePlay);

			// A first play: the intro, the lessons, then GamePlay with the first play saved.
			TestGame.Do("tap Play");
			Assert.True(SceneIs("Tutorial"));
			TestGame.Do("tap StartTutorial");
			// On a first play the last button reads "Play", and the played flag is saved as true.
			Assert.Equal("Play", PlayLessons());
			Assert.True(SceneIs("GamePlay"));
			Assert.True(Progress.IsFirstTimePlay);
			Assert.Contains("<IsFirstTimePlay>true</IsFirstTimePlay>", SavedProgress());
		}

		[Fact]
		public void J13_Share()
		{
			TestGame.Boot();
			GameObject window = Find("ShareWindow");
			TestGame.Do("tap Menu");
			TestGame.Do("tap Share");
			TestGame.Do("wait 1");
			// The share window slides in to y 0 within 1 s and the Social layer takes input.
			Assert.Equal(0f, window.transform.localPosition.y, 1);
			Assert.Equal("Social", GameEngine.CurrentLayer);

			// A Facebook post pays 3 coins; a Twitter post the same day pays nothing more.
			TestGame.Do("tap ShareFacebook");
			Assert.True(FacebookAndroid.ShareDialogShown);
			Assert.Contains("adorable dog", (string)FacebookAndroid.LastShareDialog["description"]);
			// The posted Facebook share pays 3 coins.
			TestGame.Do("fbshare post");
			Assert.Equal("Message successfully posted", Alert());
			Assert.Equal(3, Progress.Coins);

			TestGame.Do("twitter");
			// The first Twitter tap after logging in posts nothing; the second posts. The same-day
			// post pays no more coins.
			TestGame.Do("tap ShareTwitter");
			Assert.True(TwitterAndroid.isLoggedIn());
			Assert.Empty(TwitterAndroid.Posts);
			TestGame.Do("tap ShareTwitter");
			Assert.Contains("adorable dog", TwitterAndroid.Posts.Single());
			Assert.Equal("Message successfully posted", Alert());
			Assert.Equal(3, Progress.Coins);

			// Mail uses the app name as subject and pays no coins.
			TestGame.Do("tap ShareMail");
			Assert.Equal(_PGS.ApplicationName, EtceteraAndroid.LastEmail.Subject);
			Assert.Contains("adorable dog", EtceteraAndroid.LastEmail.Body);
			Assert.Equal(3, Progress.Coins);

			// Offline, Facebook sharing is refused with an alert.
			TestGame.Do("offline");
			TestGame.Do("tap ShareFacebook");
			Assert.Equal("Internet connection not available", Alert());
			TestGame.Do("online");

			// Back slides the window out to y −150 and returns input to Base.
			TestGame.Do("tap ShareBack");
			Assert.Equal(-150f, window.transform.localPosition.y, 1);
			Assert.Equal("Base", GameEngine.CurrentLayer);
		}

		[Fact]
		public void J14_ChallengeAFriend()
		{
			TestGame.Boot();
			TestGame.Do("tap Menu");
			TestGame.Do("tap HighScore");
			TestGame.Do("tap ChallengeFriend");
			// With an empty board there is nothing to challenge with: an alert opens and no share
			// dialog is shown.
			Assert.Equal("Nothing to share", EtceteraAndroid.Alerts.Single().Title);
			Assert.False(FacebookAndroid.ShareDialogShown);
			Alert();

			Progress.LocalLeaderboards.Report("ws.leaderboard.score", "Ann", 42);
			Progress.LocalLeaderboards.Report("ws.leaderboard.score", "Bob", 17);
			TestGame.Do("tap ChallengeFriend");
			Assert.True(FacebookAndroid.ShareDialogShown);
			// The challenge text uses the best score, 42 rather than 17, and links to
			// ApplicationURL.
			Assert.Equal("BEAT MY SCORE 42 AND PROVE WHO IS THE BEST PET RANGER AROUND", FacebookAndroid.LastShareDialog["description"]);
			Assert.Equal(_PGS.ApplicationURL, FacebookAndroid.LastShareDialog["link"]);
			TestGame.Do("fbshare post");
			Assert.Equal("Message successfully posted", EtceteraAndroid.Alerts.Single().Message);
		}
	}
}
