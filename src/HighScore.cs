/*
 * Runs the leaderboard and achievement screen and the challenge-a-friend share. Start registers
 * for named notifications and maps achievement icons by name. Each tab handler moves panels,
 * records which tab is open and logs an analytics event, and GameCenter opens the platform's
 * achievements or leaderboard for that tab. ChallengeFriend posts the local high score through a
 * Facebook share dialog and sets isPostOn, so the share callback, subscribed only while enabled,
 * reacts only to that dialog.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Leaderboard;

public class HighScore : MonoBehaviour {

	public static bool IsShareOn = false;
	/// <summary>
	/// Set when ChallengeFriend opens its dialog and cleared by the first share callback after it.
	/// </summary>
	public static bool isPostOn = false;
	
	public static bool isShareClicked = false;
	
	
	public static string ApplicationName = "Blazing Bikers";
	
	private static string messageLink = "Play this Game..!!!";
	private static string messageText = "Try out this drag racing game and feel the thrill in the grill.";
	
	
	//friends ids..
	public static Dictionary<string, string> FriendsIdAndPic = new Dictionary<string, string>();
	public static Dictionary<string, Texture> dFriendsIdAndPic = new Dictionary<string, Texture>();
	public static Dictionary<string, string> FriendsIdAndName = new Dictionary<string, string>();
	
	
	
	/// <summary>
	/// Maps the part of each icon child's name before the first underscore to that child;
	/// CheckAchievement looks achievements up by this key.
	/// </summary>
	Dictionary<string, GameObject> achievementIcons;
	
	public GameObject objectAch, powerUpAch, scoreAch;
	string[] nameParts;
	
	/// <summary>
	/// The tab handlers set exactly one of these; while both are false, GameCenter does nothing.
	/// </summary>
	public bool isAchievmentTab = false, isHighscoreTab = false;
	
	
	private Dictionary<string, string> parameters;
	public bool canUseTweetSheet;
	
	public static string FriendsIds;
	public static string RequestId;
	public static string RequestIds;
	
	public static string UserId;
	public static string ReceiverId;
	
	public static string UserName;
	public static string UserLocationID;
	public static string UserLocationName;
	public static string UserPicUrl;
	public Material UserPic;
	
	public Material matFriendPic;
	
	public Texture2D freindPic;
	
	public exSpriteFont userName, ShareText;
	
	private bool isAskFriends = false;
	
	public GameObject ChallengeFriendPopUp, FriendListObject, FriendList;
	
	public exSpriteFont exHighscore;
	
	string[] FriendsIdsArray;
	
	ArrayList Friendsdata = new ArrayList();
	
	List<string> FriendListIDS;
	
	
	void Start()
	{
		// Each notification name matches a handler method of this class.
		NotificationCentre.AddObserver (this, "GameCenter");
		NotificationCentre.AddObserver (this, "ChallengeFriend");
		
		NotificationCentre.AddObserver (this, "HighScoreTab");
		NotificationCentre.AddObserver (this, "AchievementTab");
		achievementIcons = new Dictionary<string, GameObject>();
		FriendListIDS = new List<string>();
			
		// A child named A_B is stored under A. Two children sharing that prefix make
		// Dictionary.Add throw, which ends Start there.
		for(int i = 0 ; i < objectAch.transform.childCount ; i++)
		{
			nameParts = objectAch.transform.GetChild(i).gameObject.name.Split('_');
			achievementIcons.Add(nameParts[0], objectAch.transform.GetChild(i).gameObject);
		}
		
		for(int i = 0 ; i < powerUpAch.transform.childCount ; i++)
		{
			nameParts = powerUpAch.transform.GetChild(i).gameObject.name.Split('_');
			achievementIcons.Add(nameParts[0], powerUpAch.transform.GetChild(i).gameObject);
		}
		
		for(int i = 0 ; i < scoreAch.transform.childCount ; i++)
		{
			nameParts = scoreAch.transform.GetChild(i).gameObject.name.Split('_');
			achievementIcons.Add(nameParts[0], scoreAch.transform.GetChild(i).gameObject);
		}
		
	}
	
	
	
	void OnEnable()
	{
		FacebookManager.shareDialogSucceededEvent += SharedialogSucceededEvent;
	}
	
	
	
	void OnDisable()
	{
		FacebookManager.shareDialogSucceededEvent -= SharedialogSucceededEvent;
	}

	//GamCenter achievement manager
	void GameCenter()
	{
		if(isAchievmentTab && !isHighscoreTab)
		{
            GoogleLeaderBoard.ShowAchievements();
		}
		else if(!isAchievmentTab && isHighscoreTab)
		{
            GoogleLeaderBoard.ShowLeaderboard();
		}
	}
	
	//challenging the friend function
	void ChallengeFriend()
	{	
		MyDebug.Log("Share :: Challenge friend");
		if(GameEngine.IsInternetConnection())
		{	
			// Reads the first string of the high-score entry for the first local leaderboard; an
			// empty value gets the same alert as a zero score.
			if(!string.IsNullOrEmpty(GS.GetHighScore(_PGS.PlayerProgress.LocalLeaderboards.MyLeaderboards[0].ID)[0]))
			{
		  		// int.Parse throws on a non-numeric score; with a score of zero there is nothing to
		  		// share either.
		  		if(int.Parse(GS.GetHighScore(_PGS.PlayerProgress.LocalLeaderboards.MyLeaderboards[0].ID)[0]) > 0)
		  		{
		  			Dictionary<string,object> parameters;
		
		  			// The share text embeds the same high-score string read above.
		  			parameters = new Dictionary<string,object>()
		  			{
						{ "link", _PGS.ApplicationURL},
						{ "name",  _PGS.ApplicationName},
						{ "picture", "http://goo.gl/8S7Tb7"},
						{ "description", "BEAT MY SCORE " +  GS.GetHighScore(_PGS.PlayerProgress.LocalLeaderboards.MyLeaderboards[0].ID)[0] + " AND PROVE WHO IS THE BEST PET RANGER AROUND"}
					};
		
					FacebookAndroid.showFacebookShareDialog(parameters);
					// Set only after the dialog opens, so a callback from any other share is
					// ignored.
					isPostOn = true;
				}
				else
				{
					EtceteraAndroid.showAlert("Nothing to share", "Play the game once", "OK");
				}
			}
			else
			{
				EtceteraAndroid.showAlert("Nothing to share", "Play the game once", "OK");		
			}
		}
		else
		{
			EtceteraAndroid.showAlert(_PGS.ApplicationName, "Internet connection not available", "OK");
		}
	}
	
	void SharedialogSucceededEvent(Dictionary<string, object> obj )
	{
		// Only the challenge that ChallengeFriend opened is answered here.
		if(!isPostOn)
			return;
		isPostOn = false;
		// isPostOn is already cleared, so an incomplete result ends this challenge without any
		// alert.
		if(obj.Count < 3)
			return;
		if(!obj.ContainsKey("com.facebook.platform.extra.DID_COMPLETE") || !obj.ContainsKey("com.facebook.platform.extra.COMPLETION_GESTURE") || !obj.ContainsKey("com.facebook.platform.protocol.PROTOCOL_ACTION"))
			return;
		
		// Values are compared as strings. A completed post shows a confirmation and logs a share
		// event, and a completion with the cancel gesture only shows an alert; any other
		// combination gets no response.
		if(obj["com.facebook.platform.extra.DID_COMPLETE"].ToString() == "True" && obj["com.facebook.platform.extra.COMPLETION_GESTURE"].ToString() == "post" && obj["com.facebook.platform.protocol.PROTOCOL_ACTION"].ToString() == "com.facebook.platform.action.reply.FEED_DIALOG")
		{
			EtceteraAndroid.showAlert(_PGS.ApplicationName, "Message successfully posted", "OK!");
			_PGS.FuseAPIData.Clear();
			_PGS.FuseAPIData.Add("post", "Facebook");
			FuseAPI.RegisterEvent("ShareData", _PGS.FuseAPIData);
		}
		
		if(obj["com.facebook.platform.extra.DID_COMPLETE"].ToString() == "True" && obj["com.facebook.platform.extra.COMPLETION_GESTURE"].ToString() == "cancel" && obj["com.facebook.platform.protocol.PROTOCOL_ACTION"].ToString() == "com.facebook.platform.action.reply.FEED_DIALOG")
		{
			EtceteraAndroid.showAlert(_PGS.ApplicationName, "Sharing Cancelled" , "OK!");
		}
		
	}
	
	
	
	
	//tab leadership
	void HighScoreTab(ButtonEventArgs data)
	{
		// Shows ExtraGameObject and hides ExtraGameObjects[0], then sets the container's z to 8.8
		// and ExtraGameObjects[1] 0.1 further at 8.9. AchievementTab does the same steps in a
		// different order.
		data.ExtraGameObject.SetActive (true);
		data.ExtraGameObjects [0].SetActive (false);

		data.Container.transform.position = new Vector3 (data.Container.transform.position.x, data.Container.transform.position.y, 8.8f);
		data.ExtraGameObjects [1].transform.position = new Vector3 (data.ExtraGameObjects [1].transform.position.x, data.ExtraGameObjects [1].transform.position.y, 8.9f);
		
		string[] scoreValues = GS.GetHighScore(_PGS.PlayerProgress.LocalLeaderboards.MyLeaderboards[0].ID);
		
		isHighscoreTab = true;
		isAchievmentTab = false;
		
		// FuseAPIData is a shared dictionary, cleared first so only this Location entry is sent.
		_PGS.FuseAPIData.Clear();
		_PGS.FuseAPIData.Add("Location", "Highscore");
		FuseAPI.RegisterEvent("Menu", _PGS.FuseAPIData);
	}
	
	//achievement tab
	void AchievementTab(ButtonEventArgs data)
	{
		data.Container.transform.position = new Vector3 (data.Container.transform.position.x, data.Container.transform.position.y, 8.8f);
		data.ExtraGameObjects [1].transform.position = new Vector3 (data.ExtraGameObjects [1].transform.position.x, data.ExtraGameObjects [1].transform.position.y, 8.9f);

		data.ExtraGameObject.SetActive (true);
		data.ExtraGameObjects [0].SetActive (false);
		
		// Icon states are refreshed each time the tab opens.
		CheckAchievement();
		
		isAchievmentTab = true;
		isHighscoreTab = false;
		
		_PGS.FuseAPIData.Clear();
		_PGS.FuseAPIData.Add("Location", "Achivements");
		FuseAPI.RegisterEvent("Menu", _PGS.FuseAPIData);
	}
	
	//check the amachievement wheather it is unlocked or not
	void CheckAchievement()
	{
		// Indexing throws if an achievement has no matching child in the achievementIcons map.
		foreach(Achievement A in _PGS.PlayerProgress.LocalAchievements.MyAchivement)
		{
			if(A.IsCompletedOnce == true)
			{
				// Setting _EffectAmount to 0 is the only change made; icons of achievements not
				// yet completed keep whatever value they already have.
				achievementIcons[A.Name].renderer.material.SetFloat("_EffectAmount", 0);
			}
		}
		
	}
}
