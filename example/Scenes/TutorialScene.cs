// The Tutorial scene, made in code as Unity's editor would have saved it: the six lessons' data (tiles, letters,
// hand paths, texts, pictures), the hand, the power bar, the popups and the fields Tutorial reads.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using IxlaVel.Gaming.Engine;

namespace Example
{
	public static class TutorialScene
	{
		#region Lessons
		// Lesson words and their tiles (row, column) on the grid; lessons 3 (piranha) and 5 (game-over demo) spell nothing.
		static readonly string[] words = { "fish", "cake", "cat", "", "house", "" };
		static readonly int[][] paths =
		{
			new[] { 0, 0, 0, 1, 0, 2, 0, 3 },
			new[] { 1, 0, 1, 1, 1, 2, 1, 3 },
			new[] { 2, 0, 2, 1, 2, 2 },
			new int[0],
			new[] { 3, 0, 3, 1, 3, 2, 3, 3, 2, 3 },
			new int[0]
		};
		static readonly string[][] texts =
		{
			new[] { "Swipe over the letters", "to spell the object" },
			new[] { "Falling too fast?", "Tap the power button", "Tap the Timer", "to slow the object down" },
			new[] { "Water rising?", "Tap the power button", "Tap the Ice", "to freeze the water" },
			new[] { "Too many objects in the water?", "Tap the power button", "Tap the Piranha", "to clear the water" },
			new[] { "Can't find the word?", "Tap the power button", "Tap the Guide", "to see the word" },
			new string[0]
		};
		// Pictures of the six objects that sink in the game-over demo.
		static readonly string[] demoWords = { "apple", "ball", "box", "bus", "cup", "dog" };
		#endregion

		#region Build
		public static void Build()
		{
			Camera cam = SceneKit.MakeCamera("Main Camera", "MainCamera", 16);
			cam.transform.position = new Vector3(0, 0, -50);

			Tutorial tutorial = SceneKit.Make("Tutorial").AddComponent<Tutorial>();
			SceneKit.Sounds();
			tutorial.dog = GamePlayScene.Dog(out tutorial.dogTail, out tutorial.dogEyeBlink);

			#region Letter grid, hand and answer
			// Tiles rest at z 8 behind the highlight; the highlight brings a lesson's tiles to z -11.
			GameObject grid = GamePlayScene.Grid("Keyboard", 8, false);
			tutorial.keyBoard = grid;
			tutorial.hand = SceneKit.Make("Hand", null, 0, 0, -14);
			tutorial.hand.AddComponent<SpriteRenderer>();
			tutorial.hand.layer = 10;
			tutorial.hand.SetActive(false);
			tutorial.texAns = GamePlayScene.Label("Answer", null, 0, -4.8f, "");
			tutorial.disableHighlight = SceneKit.Make("DisableHighlight", null, 0, 0, -10);
			tutorial.disableHighlight.AddComponent<SpriteRenderer>();
			tutorial.sparkleEffect = GamePlayScene.Emitter("Sparkle", 0, 0);
			GameObject bubble = SceneKit.Make("DetailBubble", null, 0, 9, -5);
			tutorial.tutDetail = GamePlayScene.Label("TutDetail", bubble, 0, 0, "");
			#endregion

			#region Power bar
			GameObject powerRoot = SceneKit.Make("PowerUp", null, 7.5f, 2, -12);
			tutorial.PowerUp = powerRoot;
			tutorial.ShowPowers = GamePlayScene.Btn("ShowPowers", powerRoot, 0, 0, 0, "TutorialShowPowerUp", "Base");
			tutorial.powerChildList = GamePlayScene.At(SceneKit.Make("PowerChildList", powerRoot), 0, 8, 0);
			// Lessons 1 to 4 use PowerList 0 to 3: timer, ice, piranha, guide.
			string[,] powers = { { "timestopper", "TutorialTimeStopper" }, { "ice", "TutorialFreezWater" }, { "piranha", "TutorialPirahna" }, { "glowguide", "TutorialGlowGuide" } };
			tutorial.PowerList = new List<GameObject>();
			for (int i = 0; i < 4; i++)
			{
				Button power = GamePlayScene.Btn(powers[i, 0], tutorial.powerChildList, 0, GamePlayScene.PowerY(i), 0, powers[i, 1], "Base");
				power.gameObject.AddComponent<MeshRenderer>();
				tutorial.PowerList.Add(power.gameObject);
			}
			tutorial.PowerRemaining = GamePlayScene.PowerRemaining(out tutorial.PowerInUsedIcon, out tutorial.PowerProgressMask);
			tutorial.powerUpLeftEffect = GamePlayScene.Effect("PowerUpLeftEffect", -8);
			tutorial.powerUpRightEffect = GamePlayScene.Effect("PowerUpRightEffect", 8);
			GamePlayScene.EffectColors(out tutorial.timerEffectColor, out tutorial.freezEffectColor, out tutorial.pirahnaEffectColor, out tutorial.glowGuideEffectColor);
			#endregion

			#region Water, piranha and objects
			// The water's grandchild is its surface trigger: what falls in is destroyed, unless the ice makes it solid.
			GameObject water = SceneKit.Make("Water", null, 0, -10.25f, 9);
			water.AddComponent<MeshRenderer>();
			water.AddComponent<Water2D>();
			GameObject surface = GamePlayScene.At(SceneKit.Make("WaterBody", water), 0, 0, 0);
			GameObject trigger = GamePlayScene.At(SceneKit.Box("WaterTrigger", surface, 0, 0, 30, 60), 0, -30, -2.5f);
			trigger.GetComponent<BoxCollider>().size = new Vector3(30, 60, 15);
			trigger.GetComponent<BoxCollider>().isTrigger = true;
			trigger.AddComponent<DestroyObjectOnTrigger>();
			tutorial.waterFreeze = water;
			tutorial.waterFreezeIce = SceneKit.Make("WaterFreezeIce", water, 0, -10.25f, 8.5f);
			tutorial.waterFreezeIce.AddComponent<MeshRenderer>();
			tutorial.waterFreezeIce.SetActive(false);
			tutorial.piranha = SceneKit.Make("Piranha", null, -11.55f, -9, 5);
			tutorial.piranha.AddComponent<SpriteRenderer>();
			tutorial.pirahnaObjectBreak = GamePlayScene.Pieces("PirahnaObjectBreak", false);

			// The falling object: child 0 is hidden as it falls, the "Plane" children carry the picture in their second
			// material, and child 10 is the guide that shows the guide lesson's word.
			GameObject fall = SceneKit.Box("TutorialObject", null, 0, 11, 2.5f, 2.5f);
			fall.AddComponent<Rigidbody>().drag = 5;
			fall.AddComponent<Animation>();
			SceneKit.Make("Shadow", fall, 0, 11).AddComponent<SpriteRenderer>();
			for (int i = 1; i <= 9; i++)
				SceneKit.Make("Plane" + i, fall, 0, 11).AddComponent<MeshRenderer>().materials = new Material[] { new Material((Shader)null), new Material((Shader)null) };
			GamePlayScene.Label("Guide", fall, 0, 1.8f, words[4].ToUpper()).gameObject.SetActive(false);
			UnityHost.MakePrefab(fall);
			tutorial.blastObject = fall;
			tutorial.texBlastObj = demoWords.Select(w => Resources.Load<Texture2D>(w)).ToArray();
			#endregion

			#region Lessons' data
			float showPowersY = 2, listY = 2 + 0.68f;
			tutorial.tutorial = new TutorialInfo[6];
			for (int lesson = 0; lesson < 6; lesson++)
			{
				int[] path = paths[lesson];
				TutorialInfo info = new TutorialInfo();
				info.blastObjectName = words[lesson];
				info.texBlastObject = words[lesson] == "" ? null : Resources.Load<Texture2D>(words[lesson]);
				info.text = texts[lesson];
				info.keyBoard = new SpriteRenderer[path.Length / 2];
				info.alphabet = new Sprite[path.Length / 2];
				List<Vector3> hand = new List<Vector3>();
				if (lesson >= 1 && lesson <= 4)
				{
					// Points 0 and 1 by the power button, 2 and 3 by the lesson's power; only their y is read.
					float powerY = listY + GamePlayScene.PowerY(lesson - 1);
					hand.Add(new Vector3(3.5f, showPowersY - 0.5f, -14));
					hand.Add(new Vector3(4.4f, showPowersY + 0.5f, -14));
					hand.Add(new Vector3(3.5f, powerY - 0.5f, -14));
					hand.Add(new Vector3(4.4f, powerY + 0.5f, -14));
				}
				for (int i = 0; i < path.Length / 2; i++)
				{
					int row = path[2 * i], column = path[2 * i + 1];
					info.keyBoard[i] = grid.transform.GetChild(row * GamePlayScene.Columns + column).GetComponent<SpriteRenderer>();
					info.alphabet[i] = Resources.Load<Sprite>("_NormalAlphabet/" + words[lesson][i]);
					info.keyBoard[i].sprite = info.alphabet[i];
					hand.Add(new Vector3(GamePlayScene.TileX(column), GamePlayScene.TileY(row), -14));
				}
				info.handPath = hand.ToArray();
				tutorial.tutorial[lesson] = info;
			}
			#endregion

			#region Popups and buttons
			tutorial.PauseButton = GamePlayScene.Btn("Pause", null, -7.5f, 14.5f, -12, "TutorialPause", "Base").gameObject;

			GameObject pause = GamePlayScene.Popup("PausePopUp", -20, "Paused");
			GamePlayScene.Btn("Resume", pause, 0, 2, 0, "TutorialResume", "PauseMenu");
			GamePlayScene.Btn("MainMenu", pause, 0, -2, 0, "TutorialMainMenu", "PauseMenu");
			tutorial.pausePopUp = pause;

			GameObject next = GamePlayScene.Popup("NextTutPopup", 0, "");
			tutorial.exTutorialText1 = GamePlayScene.Label("TutorialText1", next, 0, 4, "");
			tutorial.exTutorialText2 = GamePlayScene.Label("TutorialText2", next, 0, 1.5f, "");
			tutorial.tutorialEndText = GamePlayScene.Btn("NextTutorial", next, 0, -3, 0, "NextTutorial", "TutorialNext").transform.Find("Label").GetComponent<exSpriteFont>();
			tutorial.NextTutPopup = next;

			// The intro panel shown before the first play's lessons.
			GameObject intro = SceneKit.Make("TutZoomIn", null, 0, 0, -15);
			GamePlayScene.Label("Title", intro, 0, 4, "Help the dog! Learn to spell the objects");
			GamePlayScene.Btn("StartTutorial", intro, 0, -3, 0, "StartTutorial", "Base");
			tutorial.TutZoomIn = intro;
			#endregion
		}
		#endregion
	}
}
