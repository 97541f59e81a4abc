// The GamePlay scene, made in code as Unity's editor would have saved it: the objects the game's scripts need and
// the inspector fields they read. Its small helpers are shared with the Tutorial scene.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using IxlaVel.Gaming.Engine;

namespace Example
{
	public static class GamePlayScene
	{
		#region Layout
		// The letter grid: 4 rows by 4 columns, row 0 on top; a tile's key is its row and column joined ("23").
		internal const int Rows = 4, Columns = 4;
		internal static float TileX(int column) { return -3.75f + 2.5f * column; }
		internal static float TileY(int row) { return -7f - 2.5f * row; }
		// Power buttons above the power button, in a list the scripts slide between y 12 (off screen) and about 0.6.
		internal static float PowerY(int index) { return 3f + 2.3f * index; }
		#endregion

		#region Build
		public static void Build()
		{
			Camera cam = SceneKit.MakeCamera("Main Camera", "MainCamera", 16);
			cam.transform.position = new Vector3(0, 0, -50);

			// The scripts that call each other through GetComponent share one object; Read fills the word lists first.
			GameObject game = SceneKit.Make("GamePlay");
			game.AddComponent<Read>();
			GamePlay gamePlay = game.AddComponent<GamePlay>();
			SwapKeyboard keyboard = game.AddComponent<SwapKeyboard>();
			ScoreSystem scoreSystem = game.AddComponent<ScoreSystem>();
			PowerUps powerUps = game.AddComponent<PowerUps>();

			SceneKit.Sounds();
			Animator tail;
			GameObject blink;
			Animator dog = Dog(out tail, out blink);

			#region Water
			GameObject water = SceneKit.Make("Water", null, 0, -10.25f, 0);
			water.AddComponent<MeshRenderer>();
			water.AddComponent<Water2D>();
			// The trigger is the whole body of water below the surface, so what sinks stays inside it.
			GameObject trigger = At(SceneKit.Box("WaterLevel", water, 0, 0, 30, 60), 0, -30, 0);
			trigger.GetComponent<BoxCollider>().size = new Vector3(30, 60, 2);
			trigger.GetComponent<BoxCollider>().isTrigger = true;
			WaterLevel waterLevel = trigger.AddComponent<WaterLevel>();
			waterLevel.Water = water;
			waterLevel.script = game;
			waterLevel.dog = dog;
			waterLevel.dogTail = tail;
			waterLevel.dogEyeBlink = blink;
			GameObject ice = SceneKit.Make("WaterFreezeIce", water, 0, -10.25f, -0.5f);
			ice.AddComponent<MeshRenderer>();
			ice.SetActive(false);
			#endregion

			#region Letter grid and swipe
			GameObject grid = Grid("Keyboard", 0, true);
			keyboard.keyboardButton = grid;
			keyboard.startingPos = grid.transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
			keyboard.typeWord = Label("TypedWord", null, 0, -4.8f, "");
			keyboard.dogAnim = dog;
			keyboard.dogTail = tail;
			keyboard.DogEyeBlink = blink;
			keyboard.blastEffectEndPoint = SceneKit.Make("BlastEndPoint", null, -4, 14.5f).transform;
			keyboard.blastEndPointEffect = Emitter("ScoreSparkle", -5.6f, 14.5f);
			keyboard.sparkleObjectBlast = Emitter("Sparkle", 0, 0).gameObject;

			GameObject blastEffect = SceneKit.Make("ObjectBlastEffect");
			blastEffect.AddComponent<BlastEffect>();
			blastEffect.AddComponent<ParticleEmitter>();
			UnityHost.MakePrefab(blastEffect);
			keyboard.ObjectBlastEffect = blastEffect;

			// Both pieces of the blast share the two materials SwapKeyboard dresses: background, then picture.
			keyboard.matBlastAnimObject = new Material[] { new Material((Shader)null) { name = "BlastBg" }, new Material((Shader)null) { name = "BlastPicture" } };
			GameObject blastAnim = SceneKit.Make("BlastAnim");
			for (int i = 1; i <= 2; i++)
				SceneKit.Make("Piece" + i, blastAnim).AddComponent<MeshRenderer>().materials = keyboard.matBlastAnimObject;
			UnityHost.MakePrefab(blastAnim);
			keyboard.BlastAnimObject = blastAnim;
			keyboard.texBlastAnimObjectBg = Enumerable.Range(0, 5).Select(i => Tex(i.ToString())).ToArray();
			#endregion

			#region Falling object
			// Its background sprites are named by number: the piranha reads the number back as an index.
			gamePlay.spBlastObjectBg = Enumerable.Range(0, 5).Select(i => MakeSprite(i.ToString())).ToArray();
			GameObject fall = SceneKit.Box("FallingObject", null, 0, 13.8f, 2.5f, 2.5f, 0, "GameObject");
			fall.AddComponent<SpriteRenderer>();
			fall.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
			GameObject back = SceneKit.Make("Background", fall, 0, 13.8f);
			back.AddComponent<SpriteRenderer>();
			back.AddComponent<CapsuleCollider>().radius = 1.3f;
			Label("Guide", fall, 0, 1.8f, "");
			SceneKit.Make("Number", fall, 0, 13.8f).AddComponent<SpriteRenderer>().sprite = MakeSprite("NumberGlow");
			UnityHost.MakePrefab(fall);
			gamePlay.goObjects = fall;
			powerUps.pirahnaObjectBreak = Pieces("PirahnaObjectBreak", true);
			#endregion

			#region HUD and power-ups
			scoreSystem.score = Label("Score", null, -4, 14.5f, "0");
			powerUps.Coins = Label("Coins", null, 5, 14.5f, "0");
			Btn("Pause", null, -7.5f, 14.5f, -2, "Pause", "Base");

			GameObject powerRoot = SceneKit.Make("PowerUp", null, 7.5f, 2, -2);
			powerUps.ShowPowers = Btn("ShowPowers", powerRoot, 0, 0, 0, "ShowPowerUp", "Base");
			powerUps.powerChildList = At(SceneKit.Make("PowerChildList", powerRoot), 0, 12, 0);
			// PowerUps reads them by index (0 guide, 1 piranha, 2 ice, 3 timer) and their names by price.
			string[,] powers = { { "glowguide", "GlowGuide", "150" }, { "piranha", "Pirahna", "90" }, { "ice", "FreezWater", "60" }, { "timestopper", "TimeStopper", "20" } };
			powerUps.PowerList = new List<GameObject>();
			for (int i = 0; i < 4; i++)
			{
				Button power = Btn(powers[i, 0], powerUps.powerChildList, 0, PowerY(i), 0, powers[i, 1], "Base");
				power.gameObject.AddComponent<MeshRenderer>();
				Label("Price", power.gameObject, 1.5f, 0, powers[i, 2]);
				powerUps.PowerList.Add(power.gameObject);
			}

			powerUps.PowerRemaining = PowerRemaining(out powerUps.PowerInUsedIcon, out powerUps.PowerProgressMask);
			powerUps.powerUpLeftEffect = Effect("PowerUpLeftEffect", -8);
			powerUps.powerUpRightEffect = Effect("PowerUpRightEffect", 8);
			EffectColors(out powerUps.timerEffectColor, out powerUps.freezEffectColor, out powerUps.pirahnaEffectColor, out powerUps.glowGuideEffectColor);

			powerUps.piranha = SceneKit.Make("Piranha", null, -11.55f, -9, -1);
			powerUps.piranha.AddComponent<SpriteRenderer>();
			powerUps.waterFreeze = water;
			powerUps.waterFreezeIce = ice;
			powerUps.coinsAlertBox = SceneKit.Make("CoinsAlertBox", null, 0, 0, -15);
			powerUps.disabled = SceneKit.Make("Disabled", null, 0, 0, -8);
			powerUps.disabled.AddComponent<SpriteRenderer>();
			powerUps.disabled.SetActive(false);
			#endregion

			#region Popups
			GameObject pause = Popup("PausePopUp", -20, "Paused");
			Btn("Resume", pause, 0, 3, 0, "Resume", "PauseMenu", pause);
			gamePlay.SoundButton = Btn("Sound", pause, 0, 0, 0, "Sound", "PauseMenu");
			Btn("PauseMainMenu", pause, 0, -3, 0, "MainMenu", "PauseMenu");
			powerUps.PausePopUp = pause;

			GameObject store = Popup("StorePopUp", -20, "Store");
			GameObject storeCoins = Label("StoreCoins", store, 0, 6, "0").gameObject;
			string[] products = { "ws.coins.500", "ws.coins.1250", "ws.coins.3000", "ws.coins.8000", "ws.removeads" };
			string[] productNames = { "Buy500", "Buy1250", "Buy3000", "Buy8000", "RemoveAds" };
			for (int i = 0; i < products.Length; i++)
			{
				Button item = Btn(productNames[i], store, i % 2 == 0 ? -3 : 3, 3 - 3 * (i / 2), 0, "PurchaseItem", "Store", storeCoins);
				item.Data = products[i];
			}
			Btn("Restore", store, 3, -3, 0, "RestorePurchase", "Store");
			Btn("StoreBack", store, 0, -6, 0, "StorePlusBack", "Store", store);
			Btn("StorePlus", null, 7.8f, 14.5f, -2, "StorePlus", "Base", store, storeCoins);

			GameObject proceed = Popup("GameOverContinuePopUp", 0, "Continue?");
			powerUps.coinsForContinue = Label("ContinueCoins", proceed, 0, 4, "150");
			Btn("Continue", proceed, -3, 0, 0, "GameOverContinue", "GameOverContinue", store, storeCoins);
			Btn("NoThanks", proceed, 3, 0, 0, "GameOverEnd", "GameOverContinue");
			powerUps.gameOverContinueGlow = SceneKit.Make("Glow", proceed, 0, 0, -15);
			powerUps.gameOverContinuePopUp = proceed;

			GameObject over = Popup("GameOverPopUp", -20, "Game Over");
			powerUps.GameOverPlayScore = Label("GameOverScore", over, 0, 4, "0");
			Btn("PlayAgain", over, -3, 0, 0, "PlayAgain", "GameOver");
			Btn("GameOverMainMenu", over, 3, 0, 0, "MainMenu", "GameOver");
			Btn("Share", over, 0, -3, 0, "Share", "GameOver");
			powerUps.gameOverPop = over;

			GameObject number = Popup("FirstTimeNumberPopUp", 0, "Spell a number for bonus stars!");
			Btn("FirstTimeNumberOk", number, 0, -3, 0, "FirstTimeNumber", "FirstTimeNumber", number);
			gamePlay.FirstTimeNumber = number;

			GameObject achievement = SceneKit.Make("AchievementPopUp", null, 0, 13.5f, -14);
			powerUps.achievementPopUp = achievement;
			powerUps.AchievementName = Label("AchievementName", achievement, 0, 0, "");
			powerUps.matAchievementIcon = SceneKit.Make("AchievementIcon", achievement, -4, 13.5f, -14).AddComponent<MeshRenderer>().material;
			// An icon for each achievement the game reports, named by its id.
			powerUps.achievementIcon = GlobalConstant.ObjectAchievements.Keys.Concat(GlobalConstant.PowerupAchievements.Keys)
				.Concat(GlobalConstant.ScoreAchievements.Keys).Select(id => Tex(id)).ToArray();
			#endregion
		}
		#endregion

		#region Shared parts
		internal static GameObject At(GameObject go, float x, float y, float z)
		{
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		/// <summary>A 2 x 2 tappable Button labelled with its name, placed relative to its parent.</summary>
		internal static Button Btn(string name, GameObject parent, float x, float y, float z, string notification, string layer, GameObject extra = null, params GameObject[] extras)
		{
			Button button = At(SceneKit.Box(name, parent, 0, 0, 2, 2), x, y, z).AddComponent<Button>();
			button.NotificationName = notification;
			button.Layer = new string[] { layer };
			button.ExtraGameObject = extra;
			button.ExtraGameObjects = new List<GameObject>(extras);
			Label("Label", button.gameObject, 0, 0, name);
			return button;
		}

		internal static exSpriteFont Label(string name, GameObject parent, float x, float y, string text)
		{
			exSpriteFont font = SceneKit.Font(name, parent, 0, 0, text);
			At(font.gameObject, x, y, 0);
			return font;
		}

		/// <summary>A popup panel with its title, inactive until a script shows it.</summary>
		internal static GameObject Popup(string name, float x, string title)
		{
			GameObject popup = SceneKit.Make(name, null, x, 0, -15);
			Label("Title", popup, 0, 7, title);
			popup.SetActive(false);
			return popup;
		}

		internal static Texture2D Tex(string name)
		{
			return new Texture2D(1, 1) { name = name };
		}

		internal static Sprite MakeSprite(string name)
		{
			return new Sprite { name = name, texture = Tex(name) };
		}

		internal static ParticleEmitter Emitter(string name, float x, float y)
		{
			ParticleEmitter emitter = SceneKit.Make(name, null, x, y).AddComponent<ParticleEmitter>();
			emitter.emit = false;
			return emitter;
		}

		/// <summary>The bar of a running power: its icon and the mask the scripts slide as its time runs out; hidden until a power runs.</summary>
		internal static GameObject PowerRemaining(out GameObject icon, out GameObject mask)
		{
			GameObject bar = SceneKit.Make("PowerRemaining", null, 0, 11, -3);
			icon = SceneKit.Make("PowerInUsedIcon", bar, 0, 11, -3);
			icon.AddComponent<MeshRenderer>();
			mask = At(SceneKit.Make("PowerProgressMask", bar), 0, 2.42f, 0);
			bar.SetActive(false);
			return bar;
		}

		/// <summary>The glow colour of each power's effect.</summary>
		internal static void EffectColors(out Color timer, out Color freeze, out Color piranha, out Color guide)
		{
			timer = new Color(1, 0.9f, 0.2f, 1);
			freeze = new Color(0.6f, 0.9f, 1, 1);
			piranha = new Color(1, 0.4f, 0.3f, 1);
			guide = new Color(0.5f, 1, 0.5f, 1);
		}

		/// <summary>A side glow of the power-up effect; the scripts turn it on.</summary>
		internal static GameObject Effect(string name, float x)
		{
			GameObject effect = SceneKit.Make(name, null, x, 0, -3);
			effect.AddComponent<MeshRenderer>();
			effect.SetActive(false);
			return effect;
		}

		/// <summary>The broken object the piranha eats: a box and two pieces dressed with two materials each.</summary>
		internal static GameObject Pieces(string name, bool body)
		{
			GameObject pieces = SceneKit.Box(name, null, 0, 0, 2.5f, 2.5f);
			if (body)
				pieces.AddComponent<Rigidbody>();
			for (int i = 1; i <= 2; i++)
				SceneKit.Make("Piece" + i, pieces).AddComponent<MeshRenderer>().materials = new Material[] { new Material((Shader)null), new Material((Shader)null) };
			UnityHost.MakePrefab(pieces);
			return pieces;
		}

		/// <summary>The 4 x 4 letter tiles on layer 8, each with its sprite, collider and swipe line.</summary>
		internal static GameObject Grid(string name, float z, bool positions)
		{
			GameObject grid = SceneKit.Make(name);
			for (int row = 0; row < Rows; row++)
				for (int column = 0; column < Columns; column++)
				{
					GameObject tile = At(SceneKit.Box("Tile" + row + column, grid, 0, 0, 2.4f, 2.4f, 8), TileX(column), TileY(row), z);
					tile.AddComponent<SpriteRenderer>();
					tile.AddComponent<LineRenderer>();
					if (positions)
						tile.AddComponent<WordPostion>().pos = new ObjectMatrix { row = row, column = column };
				}
			return grid;
		}

		/// <summary>The dog on its resting frame, with its tail and eye blink.</summary>
		internal static Animator Dog(out Animator tail, out GameObject blink)
		{
			GameObject dog = SceneKit.Make("Dog", null, 0, -3, 1);
			dog.AddComponent<SpriteRenderer>().sprite = MakeSprite("Dog sitting0006");
			tail = SceneKit.Make("DogTail", dog, 1.5f, -3.5f, 1).AddComponent<Animator>();
			tail.gameObject.AddComponent<SpriteRenderer>();
			blink = SceneKit.Make("DogEyeBlink", dog, 0, -2, 0.5f);
			blink.AddComponent<Animator>();
			blink.AddComponent<SpriteRenderer>();
			blink.SetActive(false);
			return dog.AddComponent<Animator>();
		}
		#endregion
	}
}
