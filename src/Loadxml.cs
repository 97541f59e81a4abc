/*
 * Reads the game configuration XML from Resources once at Start and spreads it into static fields
 * that other scripts read. These include the _PGS application details, the ad and social network
 * entries, the leaderboard, achievement and mission lists used by GS.ResetScore, and the product
 * ids in _PGS.InAppIDS used by GoogleInApps. Until Start has run, these statics keep their empty
 * defaults. It finishes by posting StartFuseBox when an analytics key is present and initializing
 * billing with the key from the file.
 */
using UnityEngine;
using System.Collections.Generic;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Config;

public class LoadXML : MonoBehaviour {

	#region local and global variable declaration

	static string currentConfigurations = string.Empty;
	public static Configurations XmlInfo = new Configurations();
	public static AdNetwork AdNetworks = new AdNetwork();
	public static List<Media> SocialNetworks = new List<Media>();
	public static List<Products> InAppInfo = new List<Products>();
	public static GameCenterData GameCenterInfo = new GameCenterData();
	public static string OS = string.Empty;
	#endregion
	public static AnalyticsData AnalyticsInfo = new AnalyticsData();

	public static Network AdMobInfo = new Network();
	public static Network RevMobInfo = new Network();
	public static Network ChartboostInfo = new Network();

	public static Media FacebookInfo = new Media();
	public static Media TwitterInfo = new Media();

	public static List<Leaderboard> LeaderBoardsInfo=new List<Leaderboard>();
	public static List<Achievement> AchievementsInfo=new List<Achievement>();
	public static List<Mission> MissionInfo=new List<Mission>();
	
	public bool IsDebugInAppInfo = true;
	public bool IsDebugLeaderboardInfo = true;
	public bool IsDebugAchivementInfo = true;
	public bool IsDebugMissionInfo = true;
	public bool IsDebugFuseBoxxInfo = true;
	public bool IsDebugFacebookInfo = true;
	public bool IsDebugLeadboltInfo = true;
	
	private void Start() 
	{
		// The result is not checked; if loading fails, XmlInfo keeps its earlier value and the
		// copies below come from it.
		LoadXMLInitializers();
		_PGS.ApplicationName = XmlInfo.AppName;
		_PGS.BundleIdentifier = XmlInfo.BundleID;
		_PGS.ApplicationID = XmlInfo.AppID;
		_PGS.ApplicationURL = XmlInfo.AppURL;
		_PGS.SupportEMail = XmlInfo.SupportEMail;
		OS = XmlInfo.OS;
		AdNetworks = XmlInfo.Ads;
		SocialNetworks = XmlInfo.Social;
		GameCenterInfo = XmlInfo.GameCenter;
		
		for (int i=0; i<AdNetworks.Networks.Count;i++)
		{
			// Names match by case-insensitive substring, so "AdMob Banner" fills the AdMob slot;
			// if several entries match one network, the last one wins.
			if(AdNetworks.Networks[i].Name.ToLower().Contains("admob"))
			{
				AdMobInfo = AdNetworks.Networks[i];
				AdMobInfo.IsInit = true;
			}
			else if(AdNetworks.Networks[i].Name.ToLower().Contains("revmob"))
			{
				RevMobInfo = AdNetworks.Networks[i];
				RevMobInfo.IsInit = true;
			}
			else if(AdNetworks.Networks[i].Name.ToLower().Contains("chartboost"))
			{
				ChartboostInfo = AdNetworks.Networks[i];
				ChartboostInfo.IsInit = true;
			}
		}

		for (int i=0; i<SocialNetworks.Count;i++)
		{
			// Platform names are compared exactly, including case.
			if(SocialNetworks[i].Plateform == "Facebook")
			{
				FacebookInfo = SocialNetworks[i];
			}
			else if(SocialNetworks[i].Plateform == "Twitter")
			{
				TwitterInfo = SocialNetworks[i];
			}
		}
		
		InAppInfo = XmlInfo.InApps;
		LeaderBoardsInfo = GameCenterInfo.Leaderboards;
		AchievementsInfo = GameCenterInfo.Achievements;
		MissionInfo = GameCenterInfo.Missions;

		AnalyticsInfo = XmlInfo.Analytics;

		if (!string.IsNullOrEmpty(AnalyticsInfo.FuseBoxKey))
		{
			MyDebug.Log("LoadXML::Start => FuseBox key loaded");
			NotificationCentre.PostNotification(this, "StartFuseBox");	
		}

		// get Array of keys form in app purchase ids
		_PGS.InAppIDS = new string[InAppInfo.Count];
		for (int i=0; i< InAppInfo.Count; i++)
		{
			_PGS.InAppIDS[i] = InAppInfo[i].ProductID;	

		}
		
		GoogleIAB.init( XmlInfo.GoogleIABKey );

	}
	
	public void CheckInAppRecieved( )
	{
	}

	public static bool LoadXMLInitializers()
	{
		bool retVal=false;
		try
		{
			// A missing asset leaves gm_Configuration null, so reading its text throws into the
			// catch and the method returns false.
			TextAsset gm_Configuration = Resources.Load("Config/gameconfiguration", typeof(TextAsset)) as TextAsset;
			currentConfigurations = gm_Configuration.text;
			Configurations configurations = GameEngine.Deserialize(typeof(IxlaVel.Gaming.Engine.Config.Configurations), currentConfigurations, SerializationType.XML) as IxlaVel.Gaming.Engine.Config.Configurations;
			
			if (configurations!=null)
			{
				LoadXML.XmlInfo = configurations;
				// The raw text is dropped once parsed; the method returns true only when
				// deserialization yields a Configurations object.
				currentConfigurations = string.Empty;
				retVal = true;
			}
		}
		catch (System.Exception e)
		{
			MyDebug.Log("XML exception: " + e.Message +"\n"+ e.Source + "\n" + e.InnerException);
			retVal = false;
		}
		return retVal;
	}
}
