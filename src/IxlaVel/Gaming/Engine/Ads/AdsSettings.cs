namespace IxlaVel.Gaming.Engine.Ads
{
    /// <summary>
    /// Which ad service is called: Live (Sync), Sandbox, or no ads at all
    /// </summary>
    public enum AdsStatus
    {
        Off,
        Live,
        Sandbox
    }

    /// <summary>
    /// Form of the ad service's answer: an App XML, or an XML string holding "key:value,..."
    /// </summary>
    public enum AdServiceType
    {
        XMLString,
        JSonBasedXMLString
    }

    /// <summary>
    /// Ad providers, parsed case-insensitively from the ad service's text; joined names show both
    /// </summary>
    public enum AdsServicesProvider
    {
        None,
        AdMob,
        AdMobInterstitial,
        Chartboost,
        FuseBoxx,
        Admob_Chartboost,
        Chartboost_Admob,
        FuseBoxx_Chartboost,
        Chartboost_FuseBoxx,
        FuseBoxx_AdMob,
        AdMob_FuseBoxx
    }

    /// <summary>
    /// Kind of full screen ad: an interstitial, or an app wall (more apps)
    /// </summary>
    public enum AdsSubServices
    {
        FullScreen,
        AppWall
    }

    /// <summary>
    /// Which ad engines the service's settings name
    /// </summary>
    public struct AdServiceUsed
    {
        public bool IsAdMob;
        public bool IsChartboost;
        public bool IsFuseBoxx;
    }

    /// <summary>
    /// Screens an ad is shown on; lower-cased names are matched by _AdsManager
    /// </summary>
    public enum AdsPlaceArea
    {
        MainMenu,
        MainMenuFirstTimeDaily,
        PauseMenu,
        GameOver,
        LevelSelection,
        HelpMenu,
        RecordsMenu,
        SettingMenu,
        StoreMenu
    }

    public enum AdsType
    {
        Banner,
        FullScreen
    }
}
