using System;

namespace IxlaVel.Gaming.Engine.Ads
{
    /// <summary>
    /// Ad settings as the ad service's XMLAdapi answers them, read with the XmlSerializer:
    /// <para>&lt;App&gt;&lt;AdsElement&gt;&lt;BannerAd/&gt;&lt;FullScreenAds&gt;&lt;MainMenu/&gt;...&lt;/FullScreenAds&gt;&lt;FullScreenAdType&gt;...&lt;/FullScreenAdType&gt;&lt;/AdsElement&gt;&lt;/App&gt;</para>
    /// </summary>
    [Serializable]
    public class App
    {
        public AdsElement AdsElement = new AdsElement();
    }

    [Serializable]
    public class AdsElement
    {
        /// <summary>
        /// Banner provider; empty for no banner
        /// </summary>
        public String BannerAd;

        /// <summary>
        /// Provider for each screen (AdsServicesProvider names)
        /// </summary>
        public AdsScreens FullScreenAds = new AdsScreens();

        /// <summary>
        /// Kind of full screen ad for each screen (AdsSubServices names)
        /// </summary>
        public AdsScreens FullScreenAdType = new AdsScreens();
    }

    /// <summary>
    /// One value for each screen that shows full screen ads
    /// </summary>
    [Serializable]
    public class AdsScreens
    {
        public String MainMenu;
        public String PauseMenu;
        public String GameOver;
        public String LevelSelection;
        public String HelpMenu;
        public String RecordMenu;
        public String SettingMenu;
        public String StoreMenu;
    }
}
