// The MainMenu scene: MainMenu with its buttons (the game's Button component), the four buttons the menu
// bar hides and shows, the high score popup (HighScore) and the store popup; SoundController first, as
// MainMenu's Awake uses it.
using System.Collections.Generic;
using UnityEngine;
using IxlaVel.Gaming.Engine;
using static Example.SceneKit;

namespace Example
{
	public static class MainMenuScene
	{
		#region Build
		public static void Build()
		{
			MakeCamera("Main Camera", "MainCamera", 10);
			Sounds();

			// MainMenu and ProfileMainMenu sit on the same root object, and menu.changeProfile
			// points at that second component.
			GameObject root = Make("MainMenu");
			MainMenu menu = root.AddComponent<MainMenu>();
			menu.changeProfile = root.AddComponent<ProfileMainMenu>();
			Font("Title", null, 0, 7, "Word Game");

			// Tap's arguments run name, parent, x, y, scale x, scale y, notification, data, layer,
			// then an optional label; the bar gets no Tap label because its text is the separate
			// MenuText font below.
			GameObject play = Tap("Play", null, 0, 1, 3.5f, 3.5f, "Play", "play", "Base", "Play");
			GameObject bar = Tap("Menu", null, 0, -3.5f, 5.299348f, 1.712717f, "HideMenu", "menu", "Base");
			exSpriteFont barText = Font("MenuText", bar, 0, -3.5f, "Menu");
			GameObject highScore = Tap("HighScore", null, 0, -3.5f, 3, 3, "HighScore", "highscore", "Base", "High Scores");
			GameObject store = Tap("Store", null, 0, -3.5f, 3, 3, "Store", "store", "Base", "Store");
			GameObject share = Tap("Share", null, 0, -3.5f, 3, 3, "Share", "share", "Base", "Share");
			GameObject help = Tap("Help", null, 0, -3.5f, 3, 3, "Help", "help", "Base", "Help");
			List<GameObject> menuButtons = new List<GameObject> { highScore, store, share, help };
			// All four menu buttons share the bar's x and y; only the z of 0.5 tells them apart in
			// depth from the bar.
			foreach (GameObject button in menuButtons)
				button.transform.localPosition = new Vector3(0, -3.5f, 0.5f);
			GameObject sound = Tap("Sound", null, -4.5f, 8.5f, 3, 3, "Sound", "sound", "Base", "Sound");
			GameObject more = Tap("MoreGames", null, 4.5f, 8.5f, 3, 3, "MoreGames", "moregames", "Base", "More Games");
			GameObject profile = Tap("Profile", null, 4.5f, -9, 3, 3, "Profile", "profile", "Base", "Profile");

			Button barButton = bar.GetComponent<Button>();
			// The bar's ExtraGameObjects and menu.buttonData get the same list object, so a change
			// made through either one shows in both.
			barButton.ExtraGameObjects = menuButtons;
			barButton.ExtraGameObject = barText.gameObject;
			menu.buttonData = menuButtons;
			menu.menuTex = barText.gameObject;
			menu.SoundButton = sound.GetComponent<Button>();
			// This holds all nine buttons made on the main screen, in the order they were made;
			// buttons inside the two popups are not in it.
			menu.Buttons = new[] { play, bar, highScore, store, share, help, sound, more, profile };

			// The high score button keeps its default empty ExtraGameObjects, while StorePopUp
			// below also fills the store button's ExtraGameObjects.
			highScore.GetComponent<Button>().ExtraGameObject = HighScorePopUp(menu);
			Button storeButton = store.GetComponent<Button>();
			storeButton.ExtraGameObject = StorePopUp(storeButton);
		}

		/// <summary>
		/// The high score popup: two tabs (scores, achievements), Play Games, challenge a friend, back. It
		/// waits off screen on the left; MainMenu slides it in.
		/// </summary>
		static GameObject HighScorePopUp(MainMenu menu)
		{
			// The popup's contents are laid out while it sits at x 0; it is moved to x -20 only at
			// the end.
			GameObject popUp = Make("HighScorePopUp", null, 0, 0, -15);
			HighScore highScore = popUp.AddComponent<HighScore>();
			Font("HighScoreTitle", popUp, 0, 9, "High Scores");

			GameObject scores = Make("HighScoreContent", popUp, 0, 0, -15);
			// The three columns start empty at x -3, 1 and 4; HighScore gets the same scores font
			// as the menu.
			menu.highScoreName = Font("HighScoreNames", scores, -3, 3, string.Empty);
			menu.highScore = Font("HighScoreScores", scores, 1, 3, string.Empty);
			menu.highScoreNumber = Font("HighScoreRanks", scores, 4, 3, string.Empty);
			highScore.exHighscore = menu.highScore;

			GameObject achievements = Make("AchievementContent", popUp, 0, 0, -15);
			// The three rows sit at y 4, 0 and -4, and each has one icon per key of its
			// GlobalConstant table.
			highScore.objectAch = Icons("ObjectAchievements", achievements, 4, GlobalConstant.ObjectAchievements.Keys);
			highScore.powerUpAch = Icons("PowerUpAchievements", achievements, 0, GlobalConstant.PowerupAchievements.Keys);
			highScore.scoreAch = Icons("ScoreAchievements", achievements, -4, GlobalConstant.ScoreAchievements.Keys);
			// Only the scores content starts visible, which matches the scores tab being the first
			// one.
			achievements.SetActive(false);

			GameObject scoresTab = Tap("HighScoreTab", popUp, -2.5f, 7.5f, 3, 3, "HighScoreTab", "tab", "HighScore");
			GameObject achievementsTab = Tap("AchievementTab", popUp, 2.5f, 7.5f, 3, 3, "AchievementTab", "tab", "HighScore");
			// The chained assignment gives both tabs the same collider size. With a scale of 3,
			// the 1.3 by 0.4 box covers 3.9 by 1.2 world units.
			scoresTab.GetComponent<BoxCollider>().size = achievementsTab.GetComponent<BoxCollider>().size = new Vector3(1.3f, 0.4f, 1);
			Font("HighScoreTabText", scoresTab, -2.5f, 7.5f, "Scores");
			Font("AchievementTabText", achievementsTab, 2.5f, 7.5f, "Achievements");
			// Each tab's ExtraGameObject is its own content, and its ExtraGameObjects are the
			// other tab's content and the other tab itself. The variable is reused for the second
			// tab.
			Button tab = scoresTab.GetComponent<Button>();
			tab.ExtraGameObject = scores;
			tab.ExtraGameObjects = new List<GameObject> { achievements, achievementsTab };
			tab = achievementsTab.GetComponent<Button>();
			tab.ExtraGameObject = achievements;
			tab.ExtraGameObjects = new List<GameObject> { scores, scoresTab };

			// Its scale is 0.55, so the 4 by 4 collider reaches about 2.2 world units, close to
			// the other buttons' 3.
			Tap("GameCenter", popUp, -3.5f, -7, 0.55f, 0.55f, "GameCenter", "GameCenter", "HighScore", "Play Games").GetComponent<BoxCollider>().size = new Vector3(4, 4, 1);
			Tap("ChallengeFriend", popUp, 0, -7, 3, 3, "ChallengeFriend", "challenge", "HighScore", "Challenge a friend");
			Button back = Tap("HighScoreBack", popUp, 3.5f, -7, 3, 3, "HighScoreBack", "back", "HighScore", "Back").GetComponent<Button>();
			back.ExtraGameObject = popUp;
			// Back carries the popup and every tab piece, so whatever handles it can reach both
			// contents and both tabs.
			back.ExtraGameObjects = new List<GameObject> { scoresTab, achievementsTab, scores, achievements };

			popUp.transform.position = new Vector3(-20, 0, -15);
			return popUp;
		}

		/// <summary>
		/// One icon per achievement, named after it before an underscore, as HighScore looks them up.
		/// </summary>
		static GameObject Icons(string name, GameObject parent, float y, IEnumerable<string> achievements)
		{
			GameObject group = Make(name, parent, 0, y, -15);
			// Icons step 1.2 to the right from -4.5. With five achievements they sit at -4.5,
			// -3.3, -2.1, -0.9 and 0.3.
			float x = -4.5f;
			foreach (string achievement in achievements)
			{
				GameObject icon = Make(achievement + "_icon", group, x, y, -15);
				// Reading .material gives each icon its own material instance, so setting
				// _EffectAmount changes only this icon.
				icon.AddComponent<MeshRenderer>().material.SetFloat("_EffectAmount", 1);
				x += 1.2f;
			}
			return group;
		}

		/// <summary>
		/// The store popup: the coins the player has, the five products, restore and back.
		/// </summary>
		static GameObject StorePopUp(Button storeButton)
		{
			GameObject popUp = Make("StorePopUp", null, 0, 0, -15);
			Font("StoreTitle", popUp, 0, 9, "Store");
			exSpriteFont coins = Font("CoinsYouHave", popUp, 0, 7.5f, "0");
			// This replaces any earlier ExtraGameObjects on the store button with a list holding
			// only the coins text.
			storeButton.ExtraGameObjects = new List<GameObject> { coins.gameObject };

			// The two arrays are parallel and must keep the same length. Index i pairs a product
			// id, which becomes the button's Data and label, with its object name.
			string[] products = { "ws.coins.500", "ws.coins.1250", "ws.coins.3000", "ws.coins.8000", "ws.removeads" };
			string[] names = { "Buy500", "Buy1250", "Buy3000", "Buy8000", "RemoveAds" };
			for (int i = 0; i < products.Length; i++)
			{
				// Rows step down 2.5 from y 5, so the five buttons sit at 5, 2.5, 0, -2.5 and -5.
				Button buy = Tap(names[i], popUp, 0, 5 - i * 2.5f, 3, 3, "PurchaseItem", products[i], "Store").GetComponent<Button>();
				// A 1 by 0.7 collider at scale 3 covers 3 by 2.1 world units.
				buy.GetComponent<BoxCollider>().size = new Vector3(1, 0.7f, 1);
				buy.ExtraGameObject = coins.gameObject;
				Font(names[i] + "Text", buy.gameObject, 0, 5 - i * 2.5f, products[i]);
			}
			Tap("RestorePurchase", popUp, -3, -8, 3, 3, "RestorePurchase", "restore", "Store", "Restore");
			Tap("StoreBack", popUp, 3, -8, 3, 3, "StoreBack", "back", "Store", "Back").GetComponent<Button>().ExtraGameObject = popUp;

			popUp.transform.position = new Vector3(-20, 0, -15);
			return popUp;
		}
		#endregion

		#region Shared
		/// <summary>
		/// A Button of the game: a box collider scaled like the scripts' scaleUp sizes, posting the
		/// notification while GameEngine.CurrentLayer is the given layer.
		/// </summary>
		public static GameObject Tap(string name, GameObject parent, float x, float y, float scaleX, float scaleY, string notification, string data, string layer, string label = null)
		{
			// The collider box starts at 1 by 1 and is then scaled by scaleX and scaleY.
			GameObject go = Box(name, parent, x, y, 1, 1);
			// With a parent, x and y become world coordinates, and z is taken from the parent's
			// world z.
			if (parent != null)
				go.transform.position = new Vector3(x, y, parent.transform.position.z);
			go.transform.localScale = new Vector3(scaleX, scaleY, 1);
			Button button = go.AddComponent<Button>();
			button.NotificationName = notification;
			button.Data = data;
			// Button answers only while GameEngine.CurrentLayer equals this single entry. That is
			// "Base" on the main screen and "HighScore" or "Store" inside the popups.
			button.Layer = new[] { layer };
			if (label != null)
				Font(name + "Label", go, x, y, label);
			return go;
		}
		#endregion
	}
}
