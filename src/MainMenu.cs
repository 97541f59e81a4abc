/*
 * Drives the main menu screen. On Awake it registers with NotificationCentre under names that
 * match its handler methods, most of which take a ButtonEventArgs. The static isHide flag,
 * together with a four-entry button list, decides whether HideShowMenu fans the menu buttons out
 * and enables them or collapses and disables them. Popups slide in from x -20 and back out, while
 * GameEngine.CurrentLayer switches to the popup's name and then back to "Base". Play and Help set
 * Loading.sceneName before loading the Loading scene, and several handlers log a "Menu" event to
 * FuseAPI.
 */
using UnityEngine;
using System.Collections;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Ads;
using ZalraVio.Gaming.Engine.Ads;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour 
{
	public GameObject[] Buttons;
	
	public Button SoundButton;
	
	public GameObject disabled;
	
	public ProfileMainMenu changeProfile;
	
	public List<GameObject> buttonData;
	public GameObject menuTex;
	
	public exSpriteFont highScore, highScoreName, highScoreNumber;
	
	/// <summary>
	/// Static, so the value lasts across scene loads. HideMenu flips it before HideShowMenu reads
	/// it.
	/// </summary>
	public static bool isHide = false;
	
	/// <summary>
	/// All three are in seconds: the press scale tween, each button's fly in or out, and the
	/// stagger between buttons.
	/// </summary>
	float scaleInOutTime = 0.2f,inoutTime = 0.3f,inoutWaitTime = 0.05f;
	
	void Awake()
	{
		EtceteraAndroid.hideProgressDialog();
		
		NotificationCentre.AddObserver(this,"Play");
		NotificationCentre.AddObserver(this,"Profile");
		NotificationCentre.AddObserver(this,"HighScore");
		NotificationCentre.AddObserver(this,"HighScoreBack");
		NotificationCentre.AddObserver(this,"Store");
		NotificationCentre.AddObserver(this,"StoreBack");
		NotificationCentre.AddObserver(this,"Share");
		NotificationCentre.AddObserver(this,"MoreGames");
		NotificationCentre.AddObserver(this,"EnableButtons");
		NotificationCentre.AddObserver(this,"DisableButtons");
		NotificationCentre.AddObserver(this,"Sound");
		NotificationCentre.AddObserver(this,"HideMenu");
		NotificationCentre.AddObserver(this,"Help");
		NotificationCentre.AddObserver(this,"scaleDown");
		NotificationCentre.AddObserver(this,"scaleUp");
		
		// Applies the stored isHide state on every load, so the menu comes back the way it was
		// left. On the first load isHide is false, so the buttons start collapsed.
		StartCoroutine(HideShowMenu(buttonData,menuTex));
		
		SoundController.VolumeBg(1);
		
		CheckSound();
		
		// Starts on the base layer. ButtonToggle later moves it to a popup's layer and back.
		GameEngine.CurrentLayer ="Base";
		
		// Background music starts half a second after Awake.
		Invoke("PlayBg",0.5f);
	}
	
	void PlayBg()
	{
		SoundController.PlayBg();
	}
	
	void BannerAds()
	{
		MyDebug.Log("Main Menu Banner Ads");
		_AdsManager.ShowAds(AdsType.Banner);
	}
	
	void LoadLevel()
	{
		// When IsFirstTimePlay is false, the player goes to Tutorial first, with GamePlay queued
		// as the scene to follow. Otherwise the game goes straight to GamePlay.
		if(!_PGS.PlayerProgress.IsFirstTimePlay)
		{
			Tutorial.afterTutorialSceneName = "GamePlay";
			Loading.sceneName = "Tutorial";
		}
		else
		{
			Loading.sceneName = "GamePlay";
		}
		
		// The Loading scene reads the static Loading.sceneName in its Start, so that value must be
		// set before this call.
		Application.LoadLevel("Loading");
	}
	
	/// <summary>
	/// Shrinks the pressed button to a size keyed by data.Data, and scaleUp grows it back. For
	/// example, "play" goes to 3 and then back to 3.5, each tween taking 0.2 s. "menu" scales x and
	/// y unevenly, and any unlisted key uses 2.5 and 3.
	/// </summary>
	void scaleDown(ButtonEventArgs data)
	{
		switch(data.Data)
		{
		case "play":
			iTween.ScaleTo(data.Container.gameObject,iTween.Hash("x",3f,"y",3f,"easetype",iTween.EaseType.easeOutExpo,"isLocal",true,"time",scaleInOutTime));
			break;
		case "menu":
			iTween.ScaleTo(data.Container.gameObject,iTween.Hash("x",3.597409f,"y",1.162661f,"easetype",iTween.EaseType.easeOutExpo,"isLocal",true,"time",scaleInOutTime));
			break;
		case "GameCenter":
			iTween.ScaleTo(data.Container.gameObject,iTween.Hash("x",0.4f,"y",0.4f,"easetype",iTween.EaseType.easeOutExpo,"isLocal",true,"time",scaleInOutTime));
			break;
		default:
			iTween.ScaleTo(data.Container.gameObject,iTween.Hash("x",2.5f,"y",2.5f,"easetype",iTween.EaseType.easeOutExpo,"isLocal",true,"time",scaleInOutTime));
			break;
		}
	}
	
	void scaleUp(ButtonEventArgs data)
	{
		switch(data.Data)
		{
		case "play":
			iTween.ScaleTo(data.Container.gameObject,iTween.Hash("x",3.5f,"y",3.5f,"easetype",iTween.EaseType.easeOutExpo,"isLocal",true,"time",scaleInOutTime));
			break;
		case "menu":
			iTween.ScaleTo(data.Container.gameObject,iTween.Hash("x",5.299348f,"y",1.712717f,"easetype",iTween.EaseType.easeOutExpo,"isLocal",true,"time",scaleInOutTime));
			break;
		case "GameCenter":
			iTween.ScaleTo(data.Container.gameObject,iTween.Hash("x",0.55f,"y",0.55f,"easetype",iTween.EaseType.easeOutExpo,"isLocal",true,"time",scaleInOutTime));
			break;
		default:
			iTween.ScaleTo(data.Container.gameObject,iTween.Hash("x",3,"y",3,"easetype",iTween.EaseType.easeOutExpo,"isLocal",true,"time",scaleInOutTime));
			break;
		}
	}
	
	void Play(ButtonEventArgs data)
	{
		GlobalConstant.mode = 0;
		LoadLevel();
		
			// The banner is removed because the menu scene is being left.
			_AdsManager.DestroyBannerAds();
	}
	
	void Profile(ButtonEventArgs data)
	{
		changeProfile.OnProfile();
		_PGS.FuseAPIData.Clear();
		_PGS.FuseAPIData.Add("Location","Profile");
		FuseAPI.RegisterEvent("Menu",_PGS.FuseAPIData);
	}
	
	void HideMenu(ButtonEventArgs data)
	{
		// The flag must flip before the coroutine starts, because HideShowMenu branches on it.
		isHide = !isHide;
		StartCoroutine(HideShowMenu(data.ExtraGameObjects,data.ExtraGameObject));
	}
	
	/// <summary>
	/// Reads indices 0 to 3 of data, so the list needs at least four buttons. Each button's tween
	/// starts inoutWaitTime after the previous one, so the fourth starts 0.15 s after the first.
	/// The buttons' IsDisabled flags change right after the last tween starts, not when it ends.
	/// </summary>
	IEnumerator HideShowMenu(List<GameObject> data,GameObject ExtraGameObject)
	{
		if(isHide)
		{
			// While the buttons are shown, the label offers "Hide Menu", and it reads "Menu" once
			// they collapse.
			ExtraGameObject.GetComponent<exSpriteFont>().text = "Hide Menu";
			
			// The buttons fan out to local positions (-5,-4.5), (-1.8,-6.95), (1.8,-6.95) and
			// (5,-4.5), each at scale 3.
			iTween.MoveTo(data[0].gameObject,iTween.Hash("x",-5f,"y",-4.5f,"z",0,"easetype",iTween.EaseType.easeOutExpo,"isLocal",true,"time",inoutTime));
			iTween.ScaleTo(data[0].gameObject,iTween.Hash("x",3,"y",3,"easetype",iTween.EaseType.easeOutExpo,"time",inoutTime));
			
			yield return new WaitForSeconds(inoutWaitTime);
			
			iTween.MoveTo(data[1].gameObject,iTween.Hash("x",-1.8f,"y",-6.95f,"z",0,"easetype",iTween.EaseType.easeOutExpo,"isLocal",true,"time",inoutTime));
			iTween.ScaleTo(data[1].gameObject,iTween.Hash("x",3,"y",3,"easetype",iTween.EaseType.easeOutExpo,"time",inoutTime));
			
			yield return new WaitForSeconds(inoutWaitTime);
			
			iTween.MoveTo(data[2].gameObject,iTween.Hash("x",1.8f,"y",-6.95f,"z",0,"easetype",iTween.EaseType.easeOutExpo,"isLocal",true,"time",inoutTime));
			iTween.ScaleTo(data[2].gameObject,iTween.Hash("x",3,"y",3,"easetype",iTween.EaseType.easeOutExpo,"time",inoutTime));
			
			yield return new WaitForSeconds(inoutWaitTime);
			
			iTween.MoveTo(data[3].gameObject,iTween.Hash("x",5f,"y",-4.5f,"z",0,"easetype",iTween.EaseType.easeOutExpo,"isLocal",true,"time",inoutTime));
			iTween.ScaleTo(data[3].gameObject,iTween.Hash("x",3,"y",3,"easetype",iTween.EaseType.easeOutExpo,"isLocal",true,"time",inoutTime));
			
			data[0].gameObject.GetComponent<Button>().IsDisabled = false;
			data[1].gameObject.GetComponent<Button>().IsDisabled = false;
			data[2].gameObject.GetComponent<Button>().IsDisabled = false;
			data[3].gameObject.GetComponent<Button>().IsDisabled = false;
		}
		else if(!isHide)
		{
			ExtraGameObject.GetComponent<exSpriteFont>().text = "Menu";
			
			// Collapsing sends every button to local (0,-3.5,0.5) and scales it to 0 with
			// easeInBack.
			iTween.MoveTo(data[0].gameObject,iTween.Hash("x",0f,"y",-3.5f,"z",0.5f,"easetype",iTween.EaseType.easeInBack,"isLocal",true,"time",inoutTime));
			iTween.ScaleTo(data[0].gameObject,iTween.Hash("x",0,"y",0,"easetype",iTween.EaseType.easeInBack,"time",inoutTime));
			
			yield return new WaitForSeconds(inoutWaitTime);
			
			iTween.MoveTo(data[1].gameObject,iTween.Hash("x",0f,"y",-3.5f,"z",0.5f,"easetype",iTween.EaseType.easeInBack,"isLocal",true,"time",inoutTime));
			iTween.ScaleTo(data[1].gameObject,iTween.Hash("x",0,"y",0,"easetype",iTween.EaseType.easeInBack,"time",inoutTime));
			
			yield return new WaitForSeconds(inoutWaitTime);
			
			iTween.MoveTo(data[2].gameObject,iTween.Hash("x",0f,"y",-3.5f,"z",0.5f,"easetype",iTween.EaseType.easeInBack,"isLocal",true,"time",inoutTime));
			iTween.ScaleTo(data[2].gameObject,iTween.Hash("x",0,"y",0,"easetype",iTween.EaseType.easeInBack,"time",inoutTime));
			
			yield return new WaitForSeconds(inoutWaitTime);
			
			iTween.MoveTo(data[3].gameObject,iTween.Hash("x",0f,"y",-3.5f,"z",0.5f,"easetype",iTween.EaseType.easeInBack,"isLocal",true,"time",inoutTime));
			iTween.ScaleTo(data[3].gameObject,iTween.Hash("x",0,"y",0,"easetype",iTween.EaseType.easeInBack,"time",inoutTime));
			
			// Disabled buttons ignore presses while hidden, and the show branch enables them
			// again.
			data[0].gameObject.GetComponent<Button>().IsDisabled = true;
			data[1].gameObject.GetComponent<Button>().IsDisabled = true;
			data[2].gameObject.GetComponent<Button>().IsDisabled = true;
			data[3].gameObject.GetComponent<Button>().IsDisabled = true;
		}
	}
	
	/// <summary>
	/// Opens the high score popup, fills it from the first local leaderboard and switches to its
	/// layer. When online, it also reports achievements.
	/// </summary>
	void HighScore(ButtonEventArgs data)
	{
		PopUpIn(data.ExtraGameObject);
		
		string[] scoreColumns;
		
		// scoreColumns is read at indices 0 to 2, so GetScores must fill at least three entries.
		_PGS.PlayerProgress.LocalLeaderboards.GetScores(_PGS.PlayerProgress.LocalLeaderboards.MyLeaderboards[0].ID,out scoreColumns);
		
		highScore.text = string.Empty;
		// Column 1 goes to highScore, column 0 to highScoreName and column 2 to highScoreNumber.
		highScore.text = scoreColumns[1];
		
		highScoreName.text = string.Empty;
		highScoreName.text = scoreColumns[0];
		
		highScoreNumber.text = string.Empty;
		highScoreNumber.text = scoreColumns[2];
		
		ButtonToggle("HighScore");
		
		// The popup always opens on the high score tab.
		data.ExtraGameObject.GetComponent<HighScore>().isHighscoreTab = true;
		data.ExtraGameObject.GetComponent<HighScore>().isAchievmentTab = false;
		
		_PGS.FuseAPIData.Clear();
		_PGS.FuseAPIData.Add("Location","Highscore");
		FuseAPI.RegisterEvent("Menu",_PGS.FuseAPIData);
		
		if(GameEngine.IsInternetConnection())
		{
			for(int i=0;i<_PGS.PlayerProgress.LocalAchievements.MyAchivement.Count;i++)
			{
				// Only achievements that are completed and not yet posted are reported. IsPosted
				// is set right away, so later visits skip them.
				if(_PGS.PlayerProgress.LocalAchievements.MyAchivement[i].IsCompletedOnce && !_PGS.PlayerProgress.LocalAchievements.MyAchivement[i].IsPosted)
				{
					Debug.Log(_PGS.PlayerProgress.LocalAchievements.MyAchivement[i].ID);
					GoogleLeaderBoard.ReportAchievement(_PGS.PlayerProgress.LocalAchievements.MyAchivement[i].GoogleAchievementID);
					_PGS.PlayerProgress.LocalAchievements.MyAchivement[i].IsPosted = true;
				}
			}
			
			// Saving keeps the IsPosted flags, and it runs only when online.
			_PGS.SavePlayerPreferences();
		}
	}
	
	void HighScoreBack(ButtonEventArgs data)
	{
		// Puts the two tab objects back at z 8.8 and 8.9, keeping their x and y, and restores the
		// active states of entries 2 and 3. The next opening then starts in the high score tab
		// layout.
		data.ExtraGameObjects[0].transform.localPosition = new Vector3(data.ExtraGameObjects[0].transform.localPosition.x,data.ExtraGameObjects[0].transform.localPosition.y,8.8f);
		data.ExtraGameObjects[1].transform.localPosition = new Vector3(data.ExtraGameObjects[1].transform.localPosition.x,data.ExtraGameObjects[1].transform.localPosition.y,8.9f);
		
		data.ExtraGameObjects[2].SetActive(true);
		data.ExtraGameObjects[3].SetActive(false);
		
		data.ExtraGameObject.GetComponent<HighScore>().isHighscoreTab = true;
		data.ExtraGameObject.GetComponent<HighScore>().isAchievmentTab = false;
		ButtonToggle("Base");
		PopUpOut(data.ExtraGameObject);
	}
	
	void Store(ButtonEventArgs data)
	{
		// The coin count refreshes before the popup shows, so it matches the current Coins.
		data.ExtraGameObjects[0].GetComponent<exSpriteFont>().text = _PGS.PlayerProgress.Coins.ToString();
		
		PopUpIn(data.ExtraGameObject);
		
		ButtonToggle("Store");
		
		_PGS.FuseAPIData.Clear();
		_PGS.FuseAPIData.Add("Location","Store");
		FuseAPI.RegisterEvent("Menu",_PGS.FuseAPIData);
		
		// A second event records where the store visit came from.
		_PGS.FuseAPIData.Clear();
		_PGS.FuseAPIData.Add("Visit From","Main Menu");
		FuseAPI.RegisterEvent(" Store",_PGS.FuseAPIData);
	}
	
	void StoreBack(ButtonEventArgs data)
	{
		PopUpOut(data.ExtraGameObject);
		ButtonToggle("Base");
	}
	
	void MoreGames()
	{
		EtceteraAndroid.showWebView("http://store.example");
		_PGS.FuseAPIData.Clear();
		_PGS.FuseAPIData.Add("Location","More Games");
		FuseAPI.RegisterEvent("Menu",_PGS.FuseAPIData);
	}
	
	void Sound(ButtonEventArgs data)
	{
		// A selected sound button means muted. When IsSFX is true, sound mutes and the button is
		// selected, which matches CheckSound. The preference is saved afterwards.
		if(_PGS.PlayerProgress.IsSFX) { SoundController.Mute(); ((Button)(data.Sender)).IsSelected = true ;}
		else						  { SoundController.UnMute();((Button)(data.Sender)).IsSelected = false;}
		
		_PGS.SavePlayerPreferences();
	}
	
	void CheckSound()
	{
		// Syncs the button with the saved setting when the menu loads.
		SoundButton.IsSelected = !_PGS.PlayerProgress.IsSFX;
	}
	
	/// <summary>
	/// A null or empty layer leaves CurrentLayer as it is, so calls with the default argument
	/// change nothing.
	/// </summary>
	void ButtonToggle(string layer= "")
	{
		if(!string.IsNullOrEmpty(layer))
		{
			GameEngine.CurrentLayer =layer;
		}
	}
	
	void Help()
	{
		MyDebug.Log("Help");
		// Unlike LoadLevel, this returns to MainMenu after the tutorial.
		Loading.sceneName = "Tutorial";
		Tutorial.afterTutorialSceneName = "MainMenu";
		_AdsManager.DestroyBannerAds();
		Application.LoadLevel("Loading");
		_PGS.FuseAPIData.Clear();
		_PGS.FuseAPIData.Add("Location","Tutorial");
		FuseAPI.RegisterEvent("Menu",_PGS.FuseAPIData);
	}
	
	void DisableButtons()
	{
		ButtonToggle();
	}
	
	void EnableButtons()
	{
		ButtonToggle();
	}
	
	void PopUpIn(GameObject obj)
	{
		// Places the popup off screen at world (-20,0,-15) before activating it, so it never
		// flashes at its old position.
		obj.transform.position = new Vector3(-20,0,-15);
		obj.SetActive(true);
		SoundController.PopUpAnimSound();
		// Because of ignoretimescale, the slide still plays when the time scale is 0.
		iTween.MoveTo(obj,iTween.Hash("x",0,"easetype",iTween.EaseType.linear,"time",0.3f,"ignoretimescale",true));
	}
	
	void PopUpOut(GameObject obj)
	{
		SoundController.PopUpAnimSound();
		// Slides back to x -20 but leaves the object active.
		iTween.MoveTo(obj,iTween.Hash("x",-20,"easetype",iTween.EaseType.linear,"time",0.3f,"ignoretimescale",true));
	}
}
