// The game's first scene as Unity's editor would hold it: the configuration reader and the game's start
// (PGS), the share window, the service, ads, billing, quit and sound managers, kept across loads.
using UnityEngine;
using IxlaVel.Gaming.Engine;
using ZalraVio.Gaming.Engine.Ads;
using static Example.SceneKit;

namespace Example
{
	public static class FirstScene
	{
		#region Build
		/// <summary>
		/// The name Boot registers this builder under and loads first.
		/// </summary>
		public const string Name = "0_scene";

		public static void Build()
		{
			Camera cam = MakeCamera("Main Camera", "MainCamera", 10);

			GameObject game = Make("PGS");
			game.AddComponent<LoadXML>();
			PGS pgs = game.AddComponent<PGS>();
			// The scene PGS moves on to; Boot registers "MainMenu".
			pgs.NextScene = "MainMenu";
			pgs.CursorChar = "_";
			pgs.Cam = cam;
			pgs.IsLoginSystem = true;
			pgs.IsEncryptDataFile = true;
			pgs.ClickSoundClipNo = 0;
			pgs.TouchSoundClipNo = 1;
			pgs.VideoName = string.Empty;
			game.AddComponent<GS>();

			BuildShare();

			WebServiceManager service = Make("WebServiceManager").AddComponent<WebServiceManager>();
			service.Service = WebServiceMode.Production;
			service.ServiceKey = "APPWEBSERVICE";

			AdsManager ads = Make("AdsManager").AddComponent<AdsManager>();
			ads.AdServiceStatus = IxlaVel.Gaming.Engine.Ads.AdsStatus.Live;
			ads.ServiceReturn = IxlaVel.Gaming.Engine.Ads.AdServiceType.XMLString;

			Make("GoogleInApps").AddComponent<GoogleInApps>();
			Make("GameQuit").AddComponent<GameQuit>();

			GameObject bg = Make("BGSoundController");
			bg.AddComponent<AudioSource>();
			BGSoundController music = bg.AddComponent<BGSoundController>();
			music.BGMusics = Clips("GamePlayBG", 2);
			music.BGDefault = Clips("MainMenuBG", 1)[0];

			GameObject sfx = Make("SFXController");
			sfx.AddComponent<AudioSource>();
			sfx.AddComponent<SFXController>().SFXSounds = Clips("Button", 2);

			// Every name listed must exist under that name when this line runs, because
			// GameObject.Find looks each one up. These objects then survive scene loads, while the
			// main camera is not listed, so each scene brings its own camera.
			foreach (string name in new[] { "PGS", "IxlaVelShare", "Sharecam", "WebServiceManager", "AdsManager", "GoogleInApps", "GameQuit", "BGSoundController", "SFXController" })
				Object.DontDestroyOnLoad(GameObject.Find(name));
		}

		/// <summary>
		/// The share window sits apart from the game's screen, seen by its own camera; its buttons are on
		/// layer 30 and told apart by tag.
		/// </summary>
		static void BuildShare()
		{
			Camera shareCam = MakeCamera("Sharecam", "Sharecam", 10);
			// The share camera sits at x 1000 over the share root, far from the main camera at the
			// origin. OnScreen therefore sees the share buttons only through this camera.
			shareCam.transform.position = new Vector3(1000, 0, -100);

			GameObject root = Make("IxlaVelShare", null, 1000, 0);
			SocialShare share = root.AddComponent<SocialShare>();
			GameObject window = Make("ShareWindow", root);
			window.transform.localPosition = new Vector3(0, -150, 0);
			share.ShareWindow = window;
			Font("ShareTitle", window, 1000, -146, "Share");

			// Each button is 2 x 2, on layer 30 and placed in world coordinates. Its tag says
			// which button it is, and a TextMesh shows the tag so the screen listing names it.
			GameObject fb = Box("ShareFacebook", window, 997, -150, 2, 2, 30, "facebook");
			GameObject tw = Box("ShareTwitter", window, 1000, -150, 2, 2, 30, "twitter");
			foreach (GameObject button in new[] { fb, tw, Box("ShareMail", window, 1003, -150, 2, 2, 30, "mail"), Box("ShareBack", window, 1000, -154, 2, 2, 30, "back") })
				button.AddComponent<TextMesh>().text = button.tag;
			share.FBBut = fb.GetComponent<BoxCollider>();
			share.TweetBut = tw.GetComponent<BoxCollider>();
			// Each tint sits at the same position as its button and is a child of it.
			share.FBTint = Make("FBTint", fb, 997, -150);
			share.TweetTint = Make("TweetTint", tw, 1000, -150);
		}
		#endregion
	}
}
