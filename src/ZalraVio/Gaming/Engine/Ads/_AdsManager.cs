/*
 * Fetches ad settings from a web service once per run and keeps them in static fields that decide
 * which ad network serves each screen. Start copies the inspector status into a static field and
 * starts a coroutine. The coroutine waits for a network connection, downloads the settings,
 * initialises the ad networks and then applies the settings. The static ShowAds overloads read
 * that shared static state and route each request to a banner or full-screen path. The full-screen
 * path dispatches to AdMob, Chartboost, FuseBoxAnalytics or a pair of them in a fixed order.
 * Initialisation runs at most once per run; afterwards AdManagerEvent is raised.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Ads;

namespace ZalraVio.Gaming.Engine.Ads
{
	/// <summary>
	/// Abstract MonoBehaviour, so it only runs through a subclass placed on a scene object. Almost
	/// all state is static, so every instance and every static caller share one configuration. The
	/// OnEnable and OnDisable subscriptions stay per instance.
	/// </summary>
	public abstract class _AdsManager : MonoBehaviour
	{
		#region Public Variable
		
		/// <summary>
		/// Inspector value that Start copies into adsRunStatus. When it is Live the settings come
		/// from the live endpoint; any other value except Off uses the sandbox endpoint.
		/// </summary>
		public AdsStatus AdServiceStatus = AdsStatus.Live;
		/// <summary>
		/// Raised only from OnAdsManagerEvent, at the end of a successful InitAdEngines, so
		/// listeners learn when the ad networks are ready.
		/// </summary>
		public static event Action AdManagerEvent;
		/// <summary>
		/// Chooses how the service reply is parsed: XMLString deserialises an App object, and
		/// JSonBasedXMLString splits the XML inner text into key:value pairs. Any other value
		/// leaves the request URL empty.
		/// </summary>
		public AdServiceType ServiceReturn;
				
		#endregion
		
		#region Hidden Variable
		/// <summary>
		/// Banner provider, parsed from the settings. GetServices also matches its enum name as
		/// text to detect which networks are in use.
		/// </summary>
		private static AdsServicesProvider bannerAds;

		/// <summary>
		/// Last settings object deserialised in the XMLString path; it starts as an empty App.
		/// </summary>
		public static App AdsXML = new App();
		
		 /// <summary>
		 /// Whether the settings ask for a banner. In the dictionary path this is true only when
		 /// the value is exactly "yes".
		 /// </summary>
		 static bool isBannerAd;
		 /// <summary>
		 /// Gates ShowFullScreenAds. In the XML path it is false only when all eight screen
		 /// providers resolve to None.
		 /// </summary>
		 static bool isFullScreenAd;
		/// <summary>
		/// Static copy of AdServiceStatus, set in Start, so that the static show methods can check
		/// whether ads are Off without an instance.
		/// </summary>
		static AdsStatus adsRunStatus;
		/// <summary>
		/// Set only at the end of a successful InitAdEngines. ReadXMLFromWeb and InitAdEngines both
		/// return early once it is true.
		/// </summary>
		private bool isAdsAlreadyInits;
		
		private XmlDocument xmlDoc;
		private string[] adOptions = new string[] { };
		/// <summary>
		/// Key to value pairs built from the JSonBasedXMLString reply. Keys are added with Add, so
		/// each key may appear once per reply.
		/// </summary>
		private Dictionary<string, string> jSonData = new Dictionary<string, string>();
		/// <summary>
		/// Position shared by adOptions and the split entries while the reply is parsed.
		/// </summary>
		private int entryIndex = 0;
		
		//Provider for Fullscreen
		private static AdsServicesProvider mainMenuFullAd;
		/// <summary>
		/// Provider for the first main-menu visit of a day. Only the dictionary overload of
		/// SetAdsSettings assigns it, from dual_mainmenu_firsttime_daily or
		/// mainmenu_firsttime_daily.
		/// </summary>
		private static AdsServicesProvider mainMenu1stFullAd;
		private static AdsServicesProvider pauseFullAd;
		private static AdsServicesProvider gameOverFull;
		private static AdsServicesProvider levelSelectionFullAd;
		private static AdsServicesProvider helpFullAd;
		private static AdsServicesProvider recordFullAd;
		private static AdsServicesProvider settingFullAd;
		private static AdsServicesProvider storeFullAd;
		
		//Which Ads are using
		private static AdServiceUsed adsUsing;
		
		//Sub-Types for Full Screen
		private static AdsSubServices mainMenuSubType = AdsSubServices.FullScreen;
		/// <summary>
		/// Each sub type decides in ShowFullScreenAds between an interstitial (FullScreen) and the
		/// Chartboost more-apps wall (any other value). All of them start as FullScreen.
		/// </summary>
		private static AdsSubServices mainMenu1stSubType = AdsSubServices.FullScreen;
		private static AdsSubServices pauseSubType = AdsSubServices.FullScreen;
		private static AdsSubServices gameOverSubType = AdsSubServices.FullScreen;
		private static AdsSubServices levelSelectionSubType = AdsSubServices.FullScreen;
		private static AdsSubServices helpSubType = AdsSubServices.FullScreen;
		private static AdsSubServices recordSubType = AdsSubServices.FullScreen;
		private static AdsSubServices settingSubType = AdsSubServices.FullScreen;
		private static AdsSubServices storeSubType = AdsSubServices.FullScreen;
		
		/// <summary>
		/// Raw reply text. GetServices searches it, lowercased, for provider names, so a name
		/// anywhere in the reply marks that network as used.
		/// </summary>
		private static string adServiceAnswer;
	#endregion
		
	#region Call_Function
		/// <summary>
		/// Stores the first launch time once. The key is only set when it is missing, so ShowAds
		/// always measures its two-day delay from the very first run.
		/// </summary>
		private void Start()
		{
			if (!PlayerPrefs.HasKey("StartTime"))
				PlayerPrefs.SetString("StartTime", DateTime.Now.ToString());
			// Must happen before the coroutine starts, because the checks in ReadXMLFromWeb and
			// InitAdEngines read the static copy.
			adsRunStatus = AdServiceStatus;
			MyDebug.Log("ads status::" + adsRunStatus);
			
			ReadXMLFromService();
		}
		
		/// <summary>
		/// Subscribes to the AdMob and Chartboost plugin events. OnDisable removes exactly the same
		/// set, so a disabled or destroyed instance is not left attached to the static plugin
		/// events.
		/// </summary>
		private void OnEnable()
		{
			AdMobAndroidManager.dismissingScreenEvent += DismissingScreenEvent;
			AdMobAndroidManager.failedToReceiveAdEvent += FailedToReceiveAdEvent;
			AdMobAndroidManager.leavingApplicationEvent += LeavingApplicationEvent;
			AdMobAndroidManager.presentingScreenEvent += PresentingScreenEvent;
			AdMobAndroidManager.receivedAdEvent += ReceivedAdEvent;
			AdMobAndroidManager.interstitialDismissingScreenEvent += InterstitialDismissingScreenEvent;
			AdMobAndroidManager.interstitialFailedToReceiveAdEvent += InterstitialFailedToReceiveAdEvent;
			AdMobAndroidManager.interstitialLeavingApplicationEvent += InterstitialLeavingApplicationEvent;
			AdMobAndroidManager.interstitialPresentingScreenEvent += InterstitialPresentingScreenEvent;
			AdMobAndroidManager.interstitialReceivedAdEvent += InterstitialReceivedAdEvent;

			ChartboostAndroidManager.didFailToCacheInterstitialEvent += ChartboostCacheInterstitialFailedEvent;
			ChartboostAndroidManager.didFinishInterstitialEvent += ChartboostFinishInterstitialEvent;
			ChartboostAndroidManager.didCacheInterstitialEvent += ChartboostCacheInterstitialEvent;
			ChartboostAndroidManager.didFailToCacheMoreAppsEvent += ChartboostCacheMoreAppsFailedEvent;
			ChartboostAndroidManager.didFinishMoreAppsEvent += ChartboostFinishMoreAppsEvent;
			ChartboostAndroidManager.didCacheMoreAppsEvent += ChartboostCacheMoreAppsEvent;
			
		}
		
		private void OnDisable()
		{		
			AdMobAndroidManager.dismissingScreenEvent -= DismissingScreenEvent;
			AdMobAndroidManager.failedToReceiveAdEvent -= FailedToReceiveAdEvent;
			AdMobAndroidManager.leavingApplicationEvent -= LeavingApplicationEvent;
			AdMobAndroidManager.presentingScreenEvent -= PresentingScreenEvent;
			AdMobAndroidManager.receivedAdEvent -= ReceivedAdEvent;
			AdMobAndroidManager.interstitialDismissingScreenEvent -= InterstitialDismissingScreenEvent;
			AdMobAndroidManager.interstitialFailedToReceiveAdEvent -= InterstitialFailedToReceiveAdEvent;
			AdMobAndroidManager.interstitialLeavingApplicationEvent -= InterstitialLeavingApplicationEvent;
			AdMobAndroidManager.interstitialPresentingScreenEvent -= InterstitialPresentingScreenEvent;
			AdMobAndroidManager.interstitialReceivedAdEvent -= InterstitialReceivedAdEvent;

			ChartboostAndroidManager.didFailToCacheInterstitialEvent -= ChartboostCacheInterstitialFailedEvent;
			ChartboostAndroidManager.didFinishInterstitialEvent -= ChartboostFinishInterstitialEvent;
			ChartboostAndroidManager.didCacheInterstitialEvent -= ChartboostCacheInterstitialEvent;
			ChartboostAndroidManager.didFailToCacheMoreAppsEvent -= ChartboostCacheMoreAppsFailedEvent;
			ChartboostAndroidManager.didFinishMoreAppsEvent -= ChartboostFinishMoreAppsEvent;
			ChartboostAndroidManager.didCacheMoreAppsEvent -= ChartboostCacheMoreAppsEvent;
		}

		/// <summary>
		/// Invokes AdManagerEvent only when it has subscribers, because invoking a null delegate
		/// would throw.
		/// </summary>
		private void OnAdsManagerEvent()
		{
			if (AdManagerEvent != null)
			{
				AdManagerEvent();
			}
		}
	#endregion
		 
		/// <summary>
		/// The download has to run as a coroutine because it waits for the network and yields on
		/// the WWW request.
		/// </summary>
		private void ReadXMLFromService()
		{			
			StartCoroutine(ReadXMLFromWeb());
		}
		
		/// <summary>
		/// Fetches settings once and initialises the ad networks. The order is: wait for
		/// connectivity, check the ad status, build the URL, download, parse, then call
		/// InitAdEngines before SetAdsSettings.
		/// </summary>
		private IEnumerator ReadXMLFromWeb()
		{		
			// Polls every 10 seconds until Application.internetReachability reports a LAN or
			// carrier connection. It exits at once if another path has already initialised the
			// engines.
			while(true)
			{
				if (isAdsAlreadyInits)
				{
					MyDebug.Log("AdsManager::ReadXMLFromWeb ==> Ad Engines are already Initilized, returning");
					CancelInvoke("ReadXMLFromWeb");
					yield break;
				}
				
				if(IsInternetConnection())
				{
					break;
				}
				else
				{
					MyDebug.Log("AdsManager::ReadXMLFromWeb ==> Internet Connection not Available, returning");
					yield return StartCoroutine(GameEngine.Wait(10f));
					continue;
				}
			}
			
			// Stops without downloading when ads are switched off or the player has ads disabled
			// in PlayerProgress.IsShowAds. The next check repeats this against the instance field
			// and also rechecks the init flag.
			if (adsRunStatus == AdsStatus.Off || !_PGS.PlayerProgress.IsShowAds)
			{
				MyDebug.Log("AdsManager::ReadXMLFromWeb ==> Ads is Off or Remove Ads Purchased, cancel Event");
				yield break;
			}
			
			if (AdServiceStatus == AdsStatus.Off || !_PGS.PlayerProgress.IsShowAds || isAdsAlreadyInits)
			{
				MyDebug.Log("return form Read XML Services");
				
				yield break;
			}
			
			MyDebug.Log("Checking for internet");
			if (GameEngine.IsInternetConnection())
			{
				MyDebug.Log("internet connection available");
				
				string url = string.Empty;
				
				// The endpoint path depends on both the parse mode and the status: Live selects
				// the live service and every other status selects the sandbox. The API key is
				// URL-escaped, and the app code comes from LoadXML.AdNetworks.
				if (ServiceReturn == AdServiceType.XMLString)
				{
					switch (AdServiceStatus)
					{
						case AdsStatus.Live:
							url = "http://gameapi.example/Sync.asmx/XMLAdapi?Key=" + WWW.EscapeURL("YOUR_API_KEY") + "&" + "appcode=" + LoadXML.AdNetworks.AppCode;
							break;
						
						default:
							url = "http://gameapi.example/Sandbox.asmx/XMLAdapi?Key=" + WWW.EscapeURL("YOUR_API_KEY") + "&" + "appcode=" + LoadXML.AdNetworks.AppCode;
							break;
					}
				}
				else if (ServiceReturn == AdServiceType.JSonBasedXMLString)
				{
					switch (AdServiceStatus)
					{
						case AdsStatus.Live:
							url = "http://gameapi.example/Sync.asmx/Adapi?Key=" + WWW.EscapeURL("YOUR_API_KEY") + "&" + "appcode=" + LoadXML.AdNetworks.AppCode;
							break;
						
						default:
							url = "http://gameapi.example/Sandbox.asmx/Adapi?Key=" + WWW.EscapeURL("YOUR_API_KEY") + "&" + "appcode=" + LoadXML.AdNetworks.AppCode;
							break;
					}
				}
				
				// Only the part before '?' is logged, so the key and app code in the query string
				// stay out of the log.
				MyDebug.Log("ads url ::" + url.Split('?')[0]);
				
				WWW www = new WWW(url);
				// Yielding the WWW object suspends the coroutine until the request finishes or
				// fails.
				yield return www;
				
				MyDebug.Log("ads url fetch complete::" + url.Split('?')[0]);
				
				if (www.error == null)
				{
					adServiceAnswer = www.text;
					MyDebug.Log("AdsManager::ReadXMLFromService => XML Ads Data: " + adServiceAnswer);
					
					if (ServiceReturn == AdServiceType.XMLString)
					{
						// Deserialises the whole reply into App. SetAdsSettings(App) then parses
						// its fields with Enum.Parse, so each provider field must hold a valid
						// AdsServicesProvider name, matched ignoring case.
						AdsXML = (App) GameEngine.Deserialize(typeof(App), adServiceAnswer, SerializationType.XML);
						
						// Runs before SetAdsSettings, so GetServices sees the previous bannerAds
						// value and relies mostly on provider names found in adServiceAnswer.
						InitAdEngines();
						
						SetAdsSettings(AdsXML);
					}
					else if (ServiceReturn == AdServiceType.JSonBasedXMLString)
					{
						adServiceAnswer = www.text;
						
						xmlDoc = new XmlDocument();
						xmlDoc.LoadXml(adServiceAnswer);							
						
						// The XML inner text is treated as a comma-separated list of key:value
						// entries. For example, "bannerad:yes,mainmenu:chartboost" gives two
						// entries. No trimming happens, so spaces stay part of keys and values.
						adOptions = xmlDoc.InnerText.Split(',');
						
						foreach (string entry in xmlDoc.InnerText.Split(','))
						{
							// Stores everything after the first ':' of the entry, for example
							// "chartboost" from "mainmenu:chartboost". An entry without ':' is
							// stored whole, because IndexOf returns -1 and Substring(0) keeps the
							// full text.
							adOptions[entryIndex] = entry.Substring(entry.IndexOf(':') + 1);

							// The key is the text before the first ':' and the value is the text
							// between the first and second ':'. An entry with no ':' throws
							// IndexOutOfRangeException on [1], and a repeated key throws
							// ArgumentException from Add.
							jSonData.Add(
								xmlDoc.InnerText.Split(',')[entryIndex].Split(':')[0],
								xmlDoc.InnerText.Split(',')[entryIndex].Split(':')[1]
							);
							
							entryIndex++;
						}
						
						InitAdEngines();
						
						// The dictionary overload reads bannerad and fullscreenad with the
						// indexer, so both keys must be in the reply or KeyNotFoundException is
						// thrown.
						SetAdsSettings(jSonData);
					}
				}
				else
				{
					// On a download error the engines are still initialised, but no settings are
					// applied. Provider fields keep their current values.
					Debug.LogError("WWW Error: " + www.error);
					InitAdEngines();
					yield break;
				}
			}
		}
		
		/// <summary>
		/// Sets the adsUsing flags for Chartboost, AdMob and FuseBoxx. A network counts as used
		/// when its lowercase name appears either in the bannerAds enum name or anywhere in the raw
		/// reply.
		/// </summary>
		private void GetServices()
		{
			if (adsRunStatus == AdsStatus.Off || !_PGS.PlayerProgress.IsShowAds)
			{
				MyDebug.Log("AdsManager::GetServices ==> Ads is Off or Remove Ads Purchased, cancel Event");
				return;
			}

			// Substring match. A banner provider such as Admob_Chartboost sets both IsAdMob and
			// IsChartboost, and any occurrence of "chartboost" in the reply does the same.
			if (bannerAds.ToString().ToLower().Contains("chartboost") || (adServiceAnswer != null && adServiceAnswer.ToLower().Contains("chartboost")))
				{
					adsUsing.IsChartboost = true;
				}
				else
				{
					adsUsing.IsChartboost = false;
				}

				if (bannerAds.ToString().ToLower().Contains("admob") || (adServiceAnswer != null && adServiceAnswer.ToLower().Contains("admob")))
				{
					adsUsing.IsAdMob = true;
				}
				else
				{
					adsUsing.IsAdMob = false;
				}

				if (bannerAds.ToString().ToLower().Contains("fuseboxx") || (adServiceAnswer != null && adServiceAnswer.ToLower().Contains("fuseboxx")))
				{
					adsUsing.IsFuseBoxx = true;
				}
				else
				{
					adsUsing.IsFuseBoxx = false;
				}
		}
		
		/// <summary>
		/// Initialises the ad SDKs once. It needs a connection and ads enabled, and on success it
		/// sets isAdsAlreadyInits and raises AdManagerEvent.
		/// </summary>
		void InitAdEngines()
		{
			if (isAdsAlreadyInits)
			{
				MyDebug.Log("AdsManager::InitAdEngines ==> Ad Engines are already Initilized, returning");
				CancelInvoke("InitAdEngines");
				return;
			}
			
			// Returns without setting the init flag, so a later call can still initialise.
			if (!IsInternetConnection())
			{
				MyDebug.Log("AdsManager::InitAdEngines ==> Internet Connection not Available, returning");
				CancelInvoke("InitAdEngines");
				return;
			}				

			if (adsRunStatus == AdsStatus.Off || !_PGS.PlayerProgress.IsShowAds)
			{
				MyDebug.Log("AdsManager::InitAdEngines ==> Ads is Off or Remove Ads Purchased, cancel Event");
				return;
			}

			// Must run before the FuseBox check below, which reads adsUsing.IsFuseBoxx.
			GetServices();
			
			// Requests an AdMob interstitial up front, so one may already be loaded when
			// ShowFullScreenAds checks isInterstitalReady.
			AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID");
			
			MyDebug.Log("AdsManager::InitAdEngines ==> Chartboost Init");

			// Chartboost is initialised and caches the "default" interstitial whatever GetServices
			// found. "default" is the same location that ShowFullScreenAds checks with
			// hasCachedInterstitial.
			ChartboostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE", true);
			ChartboostAndroid.setImpressionsUseActivities(true);
			ChartboostAndroid.cacheInterstitial("default");
			
			// FuseBox is started indirectly through a "StartFuseBox" notification, and only when
			// an analytics key is set and GetServices found "fuseboxx".
			if (!String.IsNullOrEmpty(LoadXML.AnalyticsInfo.FuseBoxKey) && adsUsing.IsFuseBoxx)
			{
				MyDebug.Log("FuseBoxx Init");
				NotificationCentre.PostNotification(this, "StartFuseBox");
			}
			
			// Set only after every SDK call, so any early return above leaves initialisation open
			// for a retry.
			isAdsAlreadyInits = true;
			
			CancelInvoke("InitAdEngines");
			
			OnAdsManagerEvent();
		}
		
		/// <summary>
		/// Applies dictionary settings, but only while ads are enabled. For each screen a dual_ key
		/// takes priority over the plain key, and a missing key means None.
		/// </summary>
		public static void SetAdsSettings(Dictionary<string,string> data)
		{
			if (_PGS.PlayerProgress.IsShowAds && adsRunStatus != AdsStatus.Off)
			{
				MyDebug.Log("AdsManager::SetAdsSettings ==> Ads Setting with Json Data");
				
				// Only the exact value "yes" enables banners. "Yes" or " yes" count as no.
				if (data["bannerad"] == "yes")
				{
					isBannerAd = true;
				}
				else
				{
					isBannerAd = false;
				}
				
				if (data["fullscreenad"] == "yes")
				{
					isFullScreenAd = true;
				}
				else
				{
					isFullScreenAd = false;
				}
				
				// Reused for each screen. An empty value is replaced by "none", which Enum.Parse
				// (ignoring case) turns into AdsServicesProvider.None.
				string tempProvider = "none";
				
				// When banners are off, bannerAds is left unchanged rather than reset.
				if (isBannerAd)
				{
					if (data.ContainsKey("banneradtype"))
					{
						tempProvider = data["banneradtype"].ToLower();
						
						if (String.IsNullOrEmpty(tempProvider))
						{
							tempProvider = "none";
						}
						
						// Throws ArgumentException if the value is not an AdsServicesProvider
						// name. For example, "admob_chartboost" parses to Admob_Chartboost
						// regardless of case.
						bannerAds = (AdsServicesProvider) Enum.Parse(typeof(AdsServicesProvider), tempProvider, true);
					}
					else
					{
						bannerAds = AdsServicesProvider.None;
					}
				}
				
				// When full-screen ads are off, all screen providers keep their earlier values.
				// ShowFullScreenAds will not use them anyway, because isFullScreenAd is false.
				if (isFullScreenAd)
				{
					// Example: if both dual_mainmenu "chartboost_admob" and mainmenu "admob" are
					// present, the dual value wins and mainMenuFullAd becomes Chartboost_Admob.
					if (data.ContainsKey("dual_mainmenu"))
					{
						tempProvider = data["dual_mainmenu"].ToLower();
						
						if (String.IsNullOrEmpty(tempProvider))
						{
							tempProvider = "none";
						}
						
						MyDebug.Log("AdsManager::SetAdsSettings ==> Main Menu Dual: " + tempProvider);
						
						mainMenuFullAd = (AdsServicesProvider) Enum.Parse(typeof(AdsServicesProvider), tempProvider, true);
					}
					else if (data.ContainsKey("mainmenu"))
					{
						tempProvider = data["mainmenu"].ToLower();
						
						if (String.IsNullOrEmpty(tempProvider))
						{
							tempProvider = "none";
						}
						
						MyDebug.Log("AdsManager::SetAdsSettings ==> Main Menu: " + tempProvider);
						
						mainMenuFullAd = (AdsServicesProvider) Enum.Parse(typeof(AdsServicesProvider), tempProvider, true);
					}
					else
					{
						MyDebug.Log("AdsManager::SetAdsSettings ==> Main Menu: not found");
						mainMenuFullAd = AdsServicesProvider.None;
					}
					
					if (data.ContainsKey("dual_mainmenu_firsttime_daily"))
					{
						tempProvider = data["dual_mainmenu_firsttime_daily"].ToLower();
						
						if (String.IsNullOrEmpty(tempProvider))
						{
							tempProvider = "none";
						}
						
						MyDebug.Log("AdsManager::SetAdsSettings ==> dual_mainmenu_firsttime_daily First Dual: " + tempProvider);
						
						mainMenu1stFullAd = (AdsServicesProvider) Enum.Parse(typeof(AdsServicesProvider), tempProvider, true);
					}
					else if (data.ContainsKey("mainmenu_firsttime_daily"))
					{
						tempProvider = data["mainmenu_firsttime_daily"].ToLower();
						
						if (String.IsNullOrEmpty(tempProvider))
						{
							tempProvider = "none";
						}
						
						MyDebug.Log("AdsManager::SetAdsSettings ==> mainmenu_firsttime_daily: " + tempProvider);
						
						mainMenu1stFullAd = (AdsServicesProvider) Enum.Parse(typeof(AdsServicesProvider), tempProvider, true);
					}
					else
					{
						MyDebug.Log("AdsManager::SetAdsSettings ==> mainmenu_firsttime_daily: not found");
						mainMenu1stFullAd = AdsServicesProvider.None;
					}
					
					if (data.ContainsKey("dual_pausemenu"))
					{
						tempProvider = data["dual_pausemenu"].ToLower();
						
						if (String.IsNullOrEmpty(tempProvider))
						{
							tempProvider = "none";
						}
						
						MyDebug.Log("AdsManager::SetAdsSettings ==> Pause Menu Dual: " + tempProvider);
						
						pauseFullAd = (AdsServicesProvider) Enum.Parse(typeof(AdsServicesProvider), tempProvider, true);
					}
					else if (data.ContainsKey("pausemenu"))
					{
						tempProvider = data["pausemenu"].ToLower();
						
						if (String.IsNullOrEmpty(tempProvider))
						{
							tempProvider = "none";
						}
						
						MyDebug.Log("AdsManager::SetAdsSettings ==> Pause Menu: " + tempProvider);
						
						pauseFullAd = (AdsServicesProvider) Enum.Parse(typeof(AdsServicesProvider), tempProvider, true);
					}
					else
					{
						MyDebug.Log("AdsManager::SetAdsSettings ==> Pause Menu: None");
						pauseFullAd = AdsServicesProvider.None;
					}
					
					if (data.ContainsKey("dual_gameover"))
					{
						tempProvider = data["dual_gameover"].ToLower();
						
						if (String.IsNullOrEmpty(tempProvider))
						{
							tempProvider = "none";
						}
						
						MyDebug.Log("AdsManager::SetAdsSettings ==> GameOver Dual: " + tempProvider);
						
						gameOverFull = (AdsServicesProvider) Enum.Parse(typeof(AdsServicesProvider), tempProvider, true);
					}
					else if (data.ContainsKey("gameover"))
					{
						tempProvider = data["gameover"].ToLower();
						
						if (String.IsNullOrEmpty(tempProvider))
						{
							tempProvider = "none";
						}
						
						MyDebug.Log("AdsManager::SetAdsSettings ==> GameOver: " + tempProvider);
						
						gameOverFull = (AdsServicesProvider) Enum.Parse(typeof(AdsServicesProvider), tempProvider, true);
					}
					else
					{
						MyDebug.Log("AdsManager::SetAdsSettings ==> GameOver: None");
						gameOverFull = AdsServicesProvider.None;
					}
					
					if (data.ContainsKey("dual_levelselection"))
					{
						tempProvider = data["dual_levelselection"].ToLower();
						
						if (String.IsNullOrEmpty(tempProvider))
						{
							tempProvider = "none";
						}
						
						MyDebug.Log("AdsManager::SetAdsSettings ==> LelveSelection Dual: " + tempProvider);
						
						levelSelectionFullAd = (AdsServicesProvider) Enum.Parse(typeof(AdsServicesProvider), tempProvider, true);
					}
					else if (data.ContainsKey("levelselection"))
					{
						tempProvider = data["levelselection"].ToLower();
						
						if (String.IsNullOrEmpty(tempProvider))
						{
							tempProvider = "none";
						}
						
						MyDebug.Log("AdsManager::SetAdsSettings ==> LelveSelection: " + tempProvider);
						
						levelSelectionFullAd = (AdsServicesProvider) Enum.Parse(typeof(AdsServicesProvider), tempProvider, true);
					}
					else
					{
						MyDebug.Log("AdsManager::SetAdsSettings ==> LevelSelection: None");
						levelSelectionFullAd = AdsServicesProvider.None;
					}
					
					if (data.ContainsKey("dual_helpmenu"))
					{
						tempProvider = data["dual_helpmenu"].ToLower();
						
						if (String.IsNullOrEmpty(tempProvider))
						{
							tempProvider = "none";
						}
						
						MyDebug.Log("AdsManager::SetAdsSettings ==> HelpMenu Dual: " + tempProvider);
						
						helpFullAd = (AdsServicesProvider) Enum.Parse(typeof(AdsServicesProvider), tempProvider, true);
					}
					else if (data.ContainsKey("helpmenu"))
					{
						tempProvider = data["helpmenu"].ToLower();
						
						if (String.IsNullOrEmpty(tempProvider))
						{
							tempProvider = "none";
						}
						
						MyDebug.Log("AdsManager::SetAdsSettings ==> HelpMenu: " + tempProvider);
						
						helpFullAd = (AdsServicesProvider) Enum.Parse(typeof(AdsServicesProvider), tempProvider, true);
					}
					else
					{
						MyDebug.Log("AdsManager::SetAdsSettings ==> HelpMenu: None");
						helpFullAd = AdsServicesProvider.None;
					}
					
					// The records screen follows the same dual-then-plain order, but its chosen
					// provider is not logged.
					if (data.ContainsKey("dual_recordsmenu"))
					{
						tempProvider = data["dual_recordsmenu"].ToLower();
						
						if (String.IsNullOrEmpty(tempProvider))
						{
							tempProvider = "none";
						}
						
						recordFullAd = (AdsServicesProvider) Enum.Parse(typeof(AdsServicesProvider), tempProvider, true);
					}
					else if (data.ContainsKey("recordsmenu"))
					{
						tempProvider = data["recordsmenu"].ToLower();
						
						if (String.IsNullOrEmpty(tempProvider))
						{
							tempProvider = "none";
						}

						recordFullAd = (AdsServicesProvider) Enum.Parse(typeof(AdsServicesProvider), tempProvider, true);
					}
					else
					{
						MyDebug.Log("AdsManager::SetAdsSettings ==> RecordsMenu: None");
						recordFullAd = AdsServicesProvider.None;
					}
					
					if (data.ContainsKey("dual_settingmenu"))
					{
						tempProvider = data["dual_settingmenu"].ToLower();
						
						if (String.IsNullOrEmpty(tempProvider))
						{
							tempProvider = "none";
						}
						
						MyDebug.Log("AdsManager::SetAdsSettings ==> SettingMenu Dual: " + tempProvider);
						
						settingFullAd = (AdsServicesProvider) Enum.Parse(typeof(AdsServicesProvider), tempProvider, true);
					}
					else if (data.ContainsKey("settingmenu"))
					{
						tempProvider = data["settingmenu"].ToLower();
						
						if (String.IsNullOrEmpty(tempProvider))
						{
							tempProvider = "none";
						}
						
						MyDebug.Log("AdsManager::SetAdsSettings ==> SettingMenu: " + tempProvider);

						settingFullAd = (AdsServicesProvider) Enum.Parse(typeof(AdsServicesProvider), tempProvider, true);
					}
					else
					{
						MyDebug.Log("AdsManager::SetAdsSettings ==> SettingMenu: None");
						settingFullAd = AdsServicesProvider.None;
					}
					
					if (data.ContainsKey("dual_storemenu"))
					{
						tempProvider = data["dual_storemenu"].ToLower();
						
						if (String.IsNullOrEmpty(tempProvider))
						{
							tempProvider = "none";
						}
						
						MyDebug.Log("AdsManager::SetAdsSettings ==> StoreMenu Dual: " + tempProvider);
						
						storeFullAd = (AdsServicesProvider) Enum.Parse(typeof(AdsServicesProvider), tempProvider, true);
					}
					else if (data.ContainsKey("storemenu"))
					{
						tempProvider = data["storemenu"].ToLower();
						
						if (String.IsNullOrEmpty(tempProvider))
						{
							tempProvider = "none";
						}
						
						MyDebug.Log("AdsManager::SetAdsSettings ==> StoreMenu: " + tempProvider);
						
						storeFullAd = (AdsServicesProvider) Enum.Parse(typeof(AdsServicesProvider), tempProvider, true);
					}
					else
					{
						MyDebug.Log("AdsManager::SetAdsSettings ==> StoreMenu: None");
						storeFullAd = AdsServicesProvider.None;
					}
				}
			}
		}
		
		/// <summary>
		/// Applies settings from the deserialised App. Unlike the dictionary overload, it does not
		/// check IsShowAds or the ad status first.
		/// </summary>
		public static void SetAdsSettings(App xmlSetting)
		{
			// An empty or null BannerAd only clears the flag. bannerAds keeps its previous
			// provider.
			isBannerAd = !String.IsNullOrEmpty(xmlSetting.AdsElement.BannerAd);
			
			if (isBannerAd)
			{
				bannerAds = (AdsServicesProvider) Enum.Parse(typeof(AdsServicesProvider), xmlSetting.AdsElement.BannerAd, true);
			}
			
			// These fields are parsed without an empty check, so every FullScreenAds value must be
			// a valid provider name or Enum.Parse throws and the remaining settings are not
			// applied.
			mainMenuFullAd = (AdsServicesProvider) Enum.Parse(typeof(AdsServicesProvider), xmlSetting.AdsElement.FullScreenAds.MainMenu, true);
			pauseFullAd = (AdsServicesProvider) Enum.Parse(typeof(AdsServicesProvider), xmlSetting.AdsElement.FullScreenAds.PauseMenu, true);
			gameOverFull = (AdsServicesProvider) Enum.Parse(typeof(AdsServicesProvider), xmlSetting.AdsElement.FullScreenAds.GameOver, true);
			levelSelectionFullAd = (AdsServicesProvider) Enum.Parse(typeof(AdsServicesProvider), xmlSetting.AdsElement.FullScreenAds.LevelSelection, true);
			helpFullAd = (AdsServicesProvider) Enum.Parse(typeof(AdsServicesProvider), xmlSetting.AdsElement.FullScreenAds.HelpMenu, true);
			recordFullAd = (AdsServicesProvider) Enum.Parse(typeof(AdsServicesProvider), xmlSetting.AdsElement.FullScreenAds.RecordMenu, true);
			settingFullAd = (AdsServicesProvider) Enum.Parse(typeof(AdsServicesProvider), xmlSetting.AdsElement.FullScreenAds.SettingMenu, true);
			storeFullAd = (AdsServicesProvider) Enum.Parse(typeof(AdsServicesProvider), xmlSetting.AdsElement.FullScreenAds.StoreMenu, true);
			
			// Full-screen ads are enabled as soon as any one of the eight screens has a provider
			// other than None.
			if (mainMenuFullAd == AdsServicesProvider.None && pauseFullAd == AdsServicesProvider.None && gameOverFull == AdsServicesProvider.None && storeFullAd == AdsServicesProvider.None &&
				levelSelectionFullAd == AdsServicesProvider.None && helpFullAd == AdsServicesProvider.None && recordFullAd == AdsServicesProvider.None && settingFullAd == AdsServicesProvider.None)
			{
				isFullScreenAd = false;
			}
			else
			{
				isFullScreenAd = true;
			}
			
			// Sub types are parsed the same way. Any value other than FullScreen later selects the
			// Chartboost more-apps wall for that screen.
			mainMenuSubType = (AdsSubServices) Enum.Parse(typeof(AdsSubServices), xmlSetting.AdsElement.FullScreenAdType.MainMenu, true);
			pauseSubType = (AdsSubServices) Enum.Parse(typeof(AdsSubServices), xmlSetting.AdsElement.FullScreenAdType.PauseMenu, true);
			gameOverSubType = (AdsSubServices) Enum.Parse(typeof(AdsSubServices), xmlSetting.AdsElement.FullScreenAdType.GameOver, true);
			levelSelectionSubType = (AdsSubServices) Enum.Parse(typeof(AdsSubServices), xmlSetting.AdsElement.FullScreenAdType.LevelSelection, true);
			helpSubType = (AdsSubServices) Enum.Parse(typeof(AdsSubServices), xmlSetting.AdsElement.FullScreenAdType.HelpMenu, true);
			recordSubType = (AdsSubServices) Enum.Parse(typeof(AdsSubServices), xmlSetting.AdsElement.FullScreenAdType.RecordMenu, true);
			settingSubType = (AdsSubServices) Enum.Parse(typeof(AdsSubServices), xmlSetting.AdsElement.FullScreenAdType.SettingMenu, true);
			storeSubType = (AdsSubServices) Enum.Parse(typeof(AdsSubServices), xmlSetting.AdsElement.FullScreenAdType.StoreMenu, true);
		}
		
		/// <summary>
		/// Resolves the placement to a provider, an AdMob key parameter and an app-wall flag, then
		/// dispatches. Connectivity, ad status and isFullScreenAd must all pass first.
		/// </summary>
		private static void ShowFullScreenAds(AdsPlaceArea gameScreen)
		{
			if (!IsInternetConnection())
			{
				MyDebug.Log("AdsManager::ShowFullScreenAds ==> Internet Connection not Available, returning");
				return;
			}
			
			if (adsRunStatus == AdsStatus.Off || !_PGS.PlayerProgress.IsShowAds)
			{
				MyDebug.Log("AdsManager::ShowFullScreenAds ==> Ads is Off or Remove Ads Purchased, cancel Event");
				return;
			}
			
			if (!isFullScreenAd)
			{
				MyDebug.Log("AdsManager::ShowFullScreenAds ==> Full screen ads not configured, cancel Event");
				return;
			}
			
			bool isAppWallAd = false;
			string admobKeyParamater;
			AdsServicesProvider screenProvider = AdsServicesProvider.None;
			
			// Default key parameter, used when the placement name matches no case below.
			admobKeyParamater = "main_menu";
			
			MyDebug.Log("AdsManager::ShowFullScreenAds ==> Fuseboxx " + gameScreen.ToString().ToLower());
			
			// Matches on the lowercased enum name, for example MainMenuFirstTimeDaily becomes
			// "mainmenufirsttimedaily". A placement without a case keeps screenProvider None, and
			// the dispatch switch has no None case, so nothing is shown.
			switch (gameScreen.ToString().ToLower())
			{
				case "mainmenu":
					screenProvider = mainMenuFullAd;
					
					admobKeyParamater = "main_menu";
					
					// A sub type of FullScreen means an interstitial; every other sub type
					// switches the Chartboost part to the more-apps wall.
					if (mainMenuSubType == AdsSubServices.FullScreen)
					{
						isAppWallAd = false;
					}
					else
					{
						isAppWallAd = true;
					}
					break;
				
				case "mainmenufirsttimedaily":
					screenProvider = mainMenu1stFullAd;
					
					admobKeyParamater = "main_menu";
					
					if (mainMenu1stSubType == AdsSubServices.FullScreen)
					{
						isAppWallAd = false;
					}
					else
					{
						isAppWallAd = true;
					}
					break;
				
				case "pausemenu":
					screenProvider = pauseFullAd;

					admobKeyParamater = "pause_menu";
					
					if (pauseSubType == AdsSubServices.FullScreen)
					{
						isAppWallAd = false;
					}
					else
					{
						isAppWallAd = true;
					}
					break;
				
				case "gameover":
					screenProvider = gameOverFull;
					
					admobKeyParamater = "level_failed";
					
					if (gameOverSubType == AdsSubServices.FullScreen)
					{
						isAppWallAd = false;
					}
					else
					{
						isAppWallAd = true;
					}
					break;
				
				case "levelselection":
					screenProvider = levelSelectionFullAd;
					
					admobKeyParamater = "level_selection";
					
					if (levelSelectionSubType == AdsSubServices.FullScreen)
					{
						isAppWallAd = false;
					}
					else
					{
						isAppWallAd = true;
					}
					break;
				
				case "helpmenu":
					screenProvider = helpFullAd;
					
					admobKeyParamater = "help_menu";
					
					if (helpSubType == AdsSubServices.FullScreen)
					{
						isAppWallAd = false;
					}
					else
					{
						isAppWallAd = true;
					}
					break;
				
				case "recordsmenu":
					screenProvider = recordFullAd;
					
					admobKeyParamater = "records_menu";
					
					if (recordSubType == AdsSubServices.FullScreen)
					{
						isAppWallAd = false;
					}
					else
					{
						isAppWallAd = true;
					}
					break;
				
				case "settingmenu":
					screenProvider = settingFullAd;
					
					admobKeyParamater = "setting_menu";
					
					if (settingSubType == AdsSubServices.FullScreen)
					{
						isAppWallAd = false;
					}
					else
					{
						isAppWallAd = true;
					}
					break;
				
				case "storemenu":
					screenProvider = storeFullAd;
					
					admobKeyParamater = "store_menu";
					
					if (storeSubType == AdsSubServices.FullScreen)
					{
						isAppWallAd = false;
					}
					else
					{
						isAppWallAd = true;
					}
					break;
			}

			MyDebug.Log("Ads Provider:" + screenProvider);
			
			// Combined providers call both networks in the order of their names. For example,
			// Admob_Chartboost tries AdMob first and then Chartboost, while Chartboost_Admob does
			// the reverse.
			switch (screenProvider)
			{
				case AdsServicesProvider.Chartboost:
					MyDebug.Log("AdsManager::ShowFullScreenAds ==> Chartboost Ad");
					
					if (isAppWallAd)
					{
						MyDebug.Log("AdsManager::ShowFullScreenAds ==> Chartboost App Wall");
						ChartboostAndroid.showMoreApps("None");
					}
					else
					{
						MyDebug.Log("AdsManager::ShowFullScreenAds ==> Chartboost Fullscreen");

						// If no interstitial is cached yet, this call only starts caching. The ad
						// appears on a later call once hasCachedInterstitial is true.
						if (ChartboostAndroid.hasCachedInterstitial("default"))
						{
							ChartboostAndroid.showInterstitial("default");
						}
						else
						{
							ChartboostAndroid.cacheInterstitial("default");
						}
					}
					break;
				
				// If the interstitial is not ready, this path requests one with the fixed unit ID
				// and shows nothing now. The combined cases below request with admobKeyParamater
				// instead.
				case AdsServicesProvider.AdMob:
				case AdsServicesProvider.AdMobInterstitial:
					if (AdMobAndroid.isInterstitalReady())
					{
						AdMobAndroid.displayInterstital();
					}
					else
					{
						AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID");
					}
					break;
				
				case AdsServicesProvider.FuseBoxx:
					MyDebug.Log("AdsManager::ShowFullScreenAds ==> Chartboost fuseBox");
					FuseBoxAnalytics.ShowAds();
					break;

				// Both networks may show an ad on the same call, because the AdMob result does not
				// affect the Chartboost branch.
				case AdsServicesProvider.Admob_Chartboost:
					if (AdMobAndroid.isInterstitalReady())
					{
						AdMobAndroid.displayInterstital();
					}
					else
					{
						AdMobAndroid.requestInterstital(admobKeyParamater);						
					}
					
					if (isAppWallAd)
					{
						ChartboostAndroid.showMoreApps("None");
					}
					else
					{
						if (ChartboostAndroid.hasCachedInterstitial("default"))
						{
							ChartboostAndroid.showInterstitial("default");
						}
						else
						{
							ChartboostAndroid.cacheInterstitial("default");
						}
					}
					break;
				
				case AdsServicesProvider.Chartboost_Admob:
					if (isAppWallAd)
					{
						ChartboostAndroid.showMoreApps("None");
					}
					else
					{
						if (ChartboostAndroid.hasCachedInterstitial("default"))
						{
							ChartboostAndroid.showInterstitial("default");
						}
						else
						{
							ChartboostAndroid.cacheInterstitial("default");
						}
					}
					
					if (AdMobAndroid.isInterstitalReady())
					{
						AdMobAndroid.displayInterstital();
					}
					else
					{
						AdMobAndroid.requestInterstital(admobKeyParamater);						
					}
					break;
				
				case AdsServicesProvider.FuseBoxx_Chartboost:
					FuseBoxAnalytics.ShowAds();

					MyDebug.Log("AdsManager::ShowFullScreenAds ==> Chartboost Ad");

					if (isAppWallAd)
					{
						ChartboostAndroid.showMoreApps("None");
					}
					else
					{
						if (ChartboostAndroid.hasCachedInterstitial("default"))
						{
							ChartboostAndroid.showInterstitial("default");
						}
						else
						{
							ChartboostAndroid.cacheInterstitial("default");
						}
					}

					break;
				
				case AdsServicesProvider.Chartboost_FuseBoxx:
					MyDebug.Log("AdsManager::ShowFullScreenAds ==> Chartboost Ad");

						if (isAppWallAd)
						{
							ChartboostAndroid.showMoreApps("None");
						}
						else
						{
							if (ChartboostAndroid.hasCachedInterstitial("default"))
							{
								ChartboostAndroid.showInterstitial("default");
							}
							else
							{
								ChartboostAndroid.cacheInterstitial("default");
							}
						}

					FuseBoxAnalytics.ShowAds();
					break;
				
				case AdsServicesProvider.FuseBoxx_AdMob:
					FuseBoxAnalytics.ShowAds();
					if (AdMobAndroid.isInterstitalReady())
					{
						AdMobAndroid.displayInterstital();
					}
					else
					{
						AdMobAndroid.requestInterstital(admobKeyParamater);						
					}
					break;
				
				case AdsServicesProvider.AdMob_FuseBoxx:
					if (AdMobAndroid.isInterstitalReady())
					{
						AdMobAndroid.displayInterstital();
					}
					else
					{
						AdMobAndroid.requestInterstital(admobKeyParamater);	
					}
					
					FuseBoxAnalytics.ShowAds();
					break;
			}
		}
		
		/// <summary>
		/// Only checks connectivity and ad status, then logs the configured banner provider.
		/// </summary>
		private static void ShowBannerAds(bool isLandscape)
		{
			if (!IsInternetConnection())
			{
				MyDebug.Log("AdsManager::ShowBannerAds ==> Internet Connection not Available, returning ");
				return;
			}
			
			if (adsRunStatus == AdsStatus.Off || !_PGS.PlayerProgress.IsShowAds)
			{
				MyDebug.Log("AdsManager::ShowBannerAds ==> Ads is Off or Remove Ads Purchased, cancel Event");
				return;
			}
			
			MyDebug.Log("AdsManager::ShowBannerAds ==> Banner Ad provider is: " + bannerAds);
		}
		
		/// <summary>
		/// Hides the AdMob banner whenever the status is not Off. IsShowAds is not consulted here.
		/// </summary>
		public static void DestroyBannerAds()
		{
			if (adsRunStatus != AdsStatus.Off)
			{	
				AdMobAndroid.hideBanner(true);
			}
		}
			
	#region Static Functions
		/// <summary>
		/// Placement-only overload; it always requests a full-screen ad.
		/// </summary>
		public static void ShowAds(AdsPlaceArea placement)
		{
			ShowAds(placement,AdsType.FullScreen);
		}
		
		/// <summary>
		/// Type-only overload; it uses MainMenu as the placement, which matters only for
		/// full-screen requests.
		/// </summary>
		public static void ShowAds(AdsType adType)
		{
			ShowAds(AdsPlaceArea.MainMenu,adType);
		}
		
		/// <summary>
		/// Public entry point for showing ads. It checks the ad status, then the two-day delay
		/// since first launch, then routes to the banner or full-screen path.
		/// </summary>
		public static void ShowAds(AdsPlaceArea placement, AdsType adType)
		{
			if (adsRunStatus == AdsStatus.Off || !_PGS.PlayerProgress.IsShowAds)
			{
				MyDebug.Log("AdsManager::ShowAds ==> Ads?? is Off or Remove Ads Purchased, cancel Event");
				return;
			}
			MyDebug.Log("AdsManager::ShowAds ==> AdsType is" + adType);
			
			string TimeStamp = "StartTime";
			
			bool isLandscape;
			
			DateTime currentTime = System.DateTime.Now; 
			
			// Stored start time minus now, so the span is negative once time has passed. If the
			// key is missing, the fallback is the current time and the span is about zero.
			TimeSpan span = Convert.ToDateTime(PlayerPrefs.GetString(TimeStamp, currentTime.ToString())) - System.DateTime.Now;
			
			// The cast truncates toward zero. For example, 1.5 days ago gives (int)-1.5 = -1, |−1|
			// < 2, and ads are skipped; 3.2 days ago gives -3 and ads run. Ads therefore start
			// once two full days have passed.
			if(Mathf.Abs((int)span.TotalDays) < 2)
			{
				return;
			}
			
			switch (adType)
			{
				case AdsType.Banner:
					MyDebug.Log("AdsManager::ShowAds ==> Banner Ads calls");
					
					// Aspect is width divided by height, so 1920x1080 gives about 1.78 and counts
					// as landscape, while a square view (1.0) also counts as landscape.
					isLandscape = Camera.mainCamera.aspect >= 1f ? true : false;
					
					ShowBannerAds(isLandscape);
					break;
				
				case AdsType.FullScreen:
					MyDebug.Log("AdsManager::ShowAds ==> Fullscreen Ads calls");
					ShowFullScreenAds(placement);
					break;
			}
		}

		/// <summary>
		/// Treats LAN or carrier reachability as online. This reports only that a network route
		/// exists, not that the service answers.
		/// </summary>
		public static bool IsInternetConnection()
		{
			bool isInternet = false;
			if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
			{
				isInternet = true;
			}
			
			return isInternet;
		}
	#endregion	
		
		#region Admob InterstitialAd/Banner event listeners
			
			/// <summary>
			/// The AdMob handlers below have empty bodies, so AdMob callbacks change no state here.
			/// OnEnable and OnDisable attach and detach them by name.
			/// </summary>
			void DismissingScreenEvent()
			{
			}
			
			void FailedToReceiveAdEvent( string error )
			{
			}
			
			void LeavingApplicationEvent()
			{
			}
			
			void PresentingScreenEvent()
			{
			}
			
			void ReceivedAdEvent()
			{
			}
			
			void InterstitialDismissingScreenEvent()
			{
			}
			
			void InterstitialFailedToReceiveAdEvent( string error )
			{
			}
			
			void InterstitialLeavingApplicationEvent()
			{
			}
			
			void InterstitialPresentingScreenEvent()
			{
			}
			
			void InterstitialReceivedAdEvent()
			{
			}
		#endregion
		
		#region Chartboost event listeners
			
			/// <summary>
			/// The Chartboost handlers only log. Caching and showing are driven from InitAdEngines
			/// and ShowFullScreenAds, not from these callbacks.
			/// </summary>
			void ChartboostCacheInterstitialFailedEvent( string error )
			{
				MyDebug.Log("AdsManager::ChartboostCacheInterstitialFailedEvent ==> Chartboost failed Interstitial: " + error);
			}
			
			void ChartboostFinishInterstitialEvent( string message, string a )
			{
				MyDebug.Log("AdsManager::ChartboostFinishInterstitialEvent ==> Chartboost finish Interstitial: "  + message);
			}
			
			void ChartboostCacheInterstitialEvent( string message )
			{
				MyDebug.Log("AdsManager::ChartboostCacheInterstitialEvent ==> Chartboost cache Interstitial: "  + message);
			}
			
			void ChartboostCacheMoreAppsFailedEvent( string a )
			{
				MyDebug.Log("AdsManager::Chartboost ==> failed MoreApps:" );
			}
			
			void ChartboostFinishMoreAppsEvent( string message, string a )
			{
				MyDebug.Log("AdsManager::ChartboostFinishMoreAppsEvent ==> Chartboost finish MoreApps: " + message);
			}
			
			void ChartboostCacheMoreAppsEvent( string a )
			{
				MyDebug.Log("AdsManager::ChartboostCacheMoreAppsEvent ==> Chartboost Cache MoreApps:" );
			}
		#endregion
	}
}
