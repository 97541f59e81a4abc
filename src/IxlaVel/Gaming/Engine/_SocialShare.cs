/*
 * Runs a share window that slides on screen and offers Facebook, Twitter and mail sharing of a
 * stored message. Share stores the text and link in static fields and opens the window. While the
 * window is open, Update turns clicks on tagged colliders into SocialEvent calls. Plugin callbacks
 * report results, and a successful Facebook or Twitter post logs an analytics event and may grant
 * coins once per 24 hours. Closing restores the previous layer, unpauses the game and re-enables
 * other buttons.
 */
using UnityEngine;
using System.Collections;
using Prime31;
using System.Collections.Generic;

namespace IxlaVel.Gaming.Engine
{
	public abstract class _SocialShare : MonoBehaviour {
		
		Vector3 hideLocation;
		public static bool IsShareOn = false;
		bool isShown = false;
		string lastLayer;
		static string messageLink = null;
		static string messageText;
		static string messageLinkText;
		static string messageIconLink;
		
		/// <summary>
		/// Set when a Facebook or Twitter share starts and cleared on close, so Facebook dialog
		/// results are handled only for shares begun here.
		/// </summary>
		bool isPostOn = false;
		
		bool isShareClicked = false;
		
		public string AppName = "Word Shooter";
		
		public GameObject ShareWindow;
		public GameObject FBTint, TweetTint;
		
		public BoxCollider FBBut, TweetBut;
		Camera shareCam;

		#region Unity Methods
		void Awake()
		{
			NotificationCentre.AddObserver(this, "SocialEvent");
		}
		// Use this for initialization
		void OnEnable()
		{
			// Plugin events are subscribed only while the component is enabled, so callbacks stop
			// once it is disabled.
			TwitterManager.requestDidFinishEvent += requestDidFinishEvent;
			TwitterManager.requestDidFailEvent += requestDidFailEvent;
			
			// Listen to all possible FB Dialog events
			FacebookManager.shareDialogSucceededEvent += shareDialogSucceededEvent;
			FacebookManager.shareDialogFailedEvent += shareDialogFailedEvent;

		}
		
		void OnDisable()
		{
			TwitterManager.requestDidFinishEvent -= requestDidFinishEvent;
			TwitterManager.requestDidFailEvent -= requestDidFailEvent;
			
			FacebookManager.shareDialogSucceededEvent -= shareDialogSucceededEvent;
			FacebookManager.shareDialogFailedEvent -= shareDialogFailedEvent;
		}
		
		// General way of handling the dismissals of the FB Dialog this window opened
		void shareDialogSucceededEvent(Dictionary<string,object> obj)
		{
			if(!isPostOn){
				return;
			}
			if(obj.Count < 3){
				return;
			}
			
			if(!obj.ContainsKey("com.facebook.platform.extra.DID_COMPLETE") || !obj.ContainsKey("com.facebook.platform.extra.COMPLETION_GESTURE") || !obj.ContainsKey("com.facebook.platform.protocol.PROTOCOL_ACTION")){
				return;
			}
			// Only a completed feed dialog whose gesture is post counts as success. A cancel
			// gesture just shows an alert.
			if(obj["com.facebook.platform.extra.DID_COMPLETE"].ToString() == "True" 
					&& obj["com.facebook.platform.extra.COMPLETION_GESTURE"].ToString() == "post" 
						&& obj["com.facebook.platform.protocol.PROTOCOL_ACTION"].ToString() ==  "com.facebook.platform.action.reply.FEED_DIALOG"){
				EtceteraAndroid.showAlert(_PGS.ApplicationName, "Message successfully posted", "OK!");
				_PGS.FuseAPIData.Clear();
				_PGS.FuseAPIData .Add("post","Facebook");
				FuseAPI.RegisterEvent("ShareData",_PGS.FuseAPIData);
				
				GetBonusStarOnShare();
			}
			if(obj["com.facebook.platform.extra.DID_COMPLETE"].ToString() == "True" 
					&& obj["com.facebook.platform.extra.COMPLETION_GESTURE"].ToString() == "cancel" 
						&& obj["com.facebook.platform.protocol.PROTOCOL_ACTION"].ToString() ==  "com.facebook.platform.action.reply.FEED_DIALOG"){
				EtceteraAndroid.showAlert(_PGS.ApplicationName, "Sharing Cancelled", "OK!");
			}
		}
		void shareDialogFailedEvent(P31Error error)
		{
			Debug.Log(error+" ::>>error ==>>Post failed ");
		}
		void requestDidFinishEvent( object result )
		{
			// Any non-null Twitter result is treated as a successful post.
			if( result != null )
			{
				Utils.logObject( result );
				
				EtceteraAndroid.showAlert(_PGS.ApplicationName, "Message successfully posted", "OK!");
				
				GetBonusStarOnShare();
				
				_PGS.FuseAPIData.Clear();
				_PGS.FuseAPIData .Add("post","Twitter");
				FuseAPI.RegisterEvent("ShareData",_PGS.FuseAPIData);
				
				
			}
		}
		
		void requestDidFailEvent( string error )
		{
			MyDebug.Log( "Twitter requestDidFailEvent: " + error );
		}
		
		void GetBonusStarOnShare()
		{
			
			// ShareTime is stored as a local time string and parsed back. For example, after a
			// share at 10:00, it is 23 hours at 09:00 the next day, so no coins. At 10:00 it is 24
			// hours, which awards coins and resets the time.
			if((System.DateTime.Now - System.DateTime.Parse(_PGS.PlayerProgress.ShareTime)).TotalHours >= 24)
			{
				MyDebug.Log("Share  "+(System.DateTime.Now - System.DateTime.Parse(_PGS.PlayerProgress.ShareTime)).TotalHours + ">=" + 24);
				_PGS.PlayerProgress.ShareTime = System.DateTime.Now.ToString();
				_PGS.PlayerProgress.Coins = _PGS.PlayerProgress.Coins + GlobalConstant.coinsShare;
				GlobalConstant.earnCoins = _PGS.PlayerProgress.Coins;
				_PGS.SavePlayerPreferences();
			}
			
		}
		
		
		void Start () {
			FBTint.active = false;
			TweetTint.active = false;
			TweetBut.enabled = true;
			FBBut.enabled = true;
			
			// The camera tagged Sharecam is used for the click raycast in Update.
			shareCam = GameObject.FindWithTag("Sharecam").camera;
						
			MyDebug.Log("Facebook init");
		
			FacebookAndroid.init(true /* frictionless requests enabled? */);
			// Twitter is set up only when both the consumer key and the secret are present.
			if(!string.IsNullOrEmpty(LoadXML.TwitterInfo.ConsumerKey) && !string.IsNullOrEmpty(LoadXML.TwitterInfo.ConsumerSecret))
			{
				TwitterAndroid.init(LoadXML.TwitterInfo.ConsumerKey, LoadXML.TwitterInfo.ConsumerSecret, "twitterplugin" );
			}
		}
		
		// Update is called once per frame
		void Update () 
		{
		if(IsShareOn )
			{
				Ray ray = shareCam.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				// Fires on left-button release and hits only layer 30 within 1000 units. The
				// collider's tag becomes the event name.
				if (Input.GetMouseButtonUp(0) && Physics.Raycast (ray, out hit, 1000, 1 << 30))
				{
					StartCoroutine(SocialEvent(hit.collider.tag));
				} 
				// Keeps the layer set to Social every frame while the window is shown.
				if (isShown)
				{
					GameEngine.CurrentLayer = "Social";
				} 
			}
		}
	
		#endregion Unity Methods
	
		#region Public Methods
		public void Share(string message)
		{
			Share(message, string.Empty);	
		}
	
		public void Share(string message, string link)
		{
			messageText = message;
			// A null or empty link falls back to the application URL.
			messageLink = string.IsNullOrEmpty(link) ? _PGS.ApplicationURL : link;
			messageLinkText = _PGS.ApplicationName;
			messageIconLink = "http://cdn.example/logo.png";
			Debug.Log(messageText);
			StartCoroutine(SocialEvent("open"));
		}
		#endregion
		
		#region Social Event
		IEnumerator SocialEvent(string eventName)
		{
			// Names are lowercased, so tag case does not matter. Unknown names do nothing.
			switch (eventName.ToLower())
			{
				case "open" :
					// Other screens' buttons stay disabled while the window is open and are
					// re-enabled on back.
					NotificationCentre.PostNotification(new Notification(this, "DisableButtons"));
					IsShareOn = true;
					isShown = true;
					// Saved so that the back event can restore the layer that was active before
					// opening.
					lastLayer = GameEngine.CurrentLayer;
				
					GameEngine.PauseGame(false);
					MyDebug.Log("Social Open Called");
					// Ignoring time scale lets the slide-in run while the game is paused.
					iTween.MoveTo(ShareWindow, iTween.Hash("Name", "SocialMove", "isLocal", true,"ignoretimescale",true, "y", 0, "time", 1f));
					MyDebug.Log("Social Windows Moving");
					break;
				case "facebook" :
					if(GameEngine.IsInternetConnection())
					{
						Dictionary<string, object> parameters = new Dictionary<string, object>();
					parameters.Add( "link", messageLink );
					parameters.Add( "name", messageLinkText );
					parameters.Add( "picture", messageIconLink );
					parameters.Add( "description", messageText );
					MyDebug.Log("Share :: facebook......"+ messageText);
					FacebookAndroid.showFacebookShareDialog(parameters);
					isPostOn = true;
					}
					else
					{
						EtceteraAndroid.showAlert(_PGS.ApplicationName, "Internet connection not available", "OK");
					}
				break;
			
				case "twitter":
					if(GameEngine.IsInternetConnection())
					{
						MyDebug.Log( "Share :: twitter "+ TwitterAndroid.isLoggedIn() );
						// When not logged in, only the login dialog opens, and the message is not
						// sent in this branch.
						if(TwitterAndroid.isLoggedIn())
						{
							MyDebug.Log( "Share :: twitter Login" );
							TwitterAndroid.postStatusUpdate( messageText + " " + messageLink);
						}
						else
						{
							MyDebug.Log( "Share :: twitter show Login" );
							TwitterAndroid.showLoginDialog( false );
						}
						isPostOn = true;
					}
					else
					{
						EtceteraAndroid.showAlert(_PGS.ApplicationName, "Internet connection not available", "OK");
					}
				break;
			
				case "mail":
					if(GameEngine.IsInternetConnection())
					{
						// Mail grants the bonus as soon as the composer is requested, before
						// anything is sent.
						GetBonusStarOnShare();
						if(!string.IsNullOrEmpty( messageLink ))
						{
							EtceteraAndroid.showEmailComposer( string.Empty, _PGS.ApplicationName, messageText + "<br/>url : " + messageLink, true );
						}
						else
						{
							EtceteraAndroid.showEmailComposer( string.Empty, _PGS.ApplicationName, messageText, true );
						}
					}
					else
					{
					
						EtceteraAndroid.showAlert(_PGS.ApplicationName, "Internet connection not available", "OK!");
					}
				break;
				case "back":
					iTween.MoveTo(ShareWindow, iTween.Hash("Name", "SocialMove", "isLocal", true,"ignoretimescale",true, "y", -150f, "time", 0.3f));
					// Waits for the 0.3-second slide-out before unpausing and restoring the layer.
					yield return StartCoroutine(GameEngine.Wait(0.3f));
					isShown = false;
					GameEngine.UnPauseGame();
					GameEngine.CurrentLayer = lastLayer;
					IsShareOn = false;
					isPostOn = false;
					
					isShareClicked = false;
					NotificationCentre.PostNotification(new Notification(this, "EnableButtons"));
					break;
			}

		}
		#endregion
	}
}
