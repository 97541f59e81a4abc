/*
 * Holds the game's shared session state in static fields and runs startup. Awake picks the profile
 * scene by screen shape, copies inspector settings into statics and reschedules three reminder
 * notifications. Start copies the encryption settings, loads the stored login profile and gathers
 * device details. It then loads the player's progress, merges reference info into it, saves it and
 * switches to the next scene. Progress, profile and in-app data are each serialized to XML,
 * encrypted when IsEncrypt is set, and stored through GameEngine under their own names. Play time
 * builds up across pauses in player prefs and is reported in hours to an analytics event.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using IxlaVel.Gaming.Plugins;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// Abstract, so it reaches a scene only through a subclass; its static members act as global
    /// state that other code reads as _PGS.Name without holding an instance.
    /// </summary>
    public abstract class _PGS : MonoBehaviour
    {
        //Public Static Var
        public static Profile CurrentProfile = new Profile();
        /// <summary>
        /// Replaced as a whole by LoadPlayerPreferences and written out by SavePlayerPreferences.
        /// </summary>
        public static PlayerPreferance PlayerProgress = new PlayerPreferance();
        /// <summary>
        /// Stored under the fixed name "ExtraInfo" by SaveInAppInformation and
        /// LoadInAppInformation.
        /// </summary>
        public static InAppInfo InAppData = new InAppInfo();
        public const float CURSOR_SPEED = 0.8f;        //Set timer speed to show keyboard cursor
        /// <summary>
        /// Overwritten in Start from IsEncryptDataFile; every save and load reads it to decide
        /// whether to encrypt or decrypt.
        /// </summary>
        public static bool IsEncrypt = true;           //Setting to save an encrypted data file
        public static string PromoVideoName = string.Empty;
        /// <summary>
        /// Set in Awake from NextScene; LoadMainGame loads this scene by name.
        /// </summary>
        public static string SceneToLoad = string.Empty;
        public static string Language = string.Empty;
        public static string SysLanguage = string.Empty;
        /// <summary>
        /// Filled by GetIpAddress; it stays empty when offline or when every lookup fails.
        /// </summary>
        public static string IPAddress = string.Empty;
        /// <summary>
        /// Also used as the only key of the play-time analytics entry sent on pause and resume.
        /// </summary>
        public static string MACAddress = string.Empty;
        /// <summary>
        /// Holds an upper-cased country name, not a code, once the GetCountry coroutine resolves
        /// it.
        /// </summary>
        public static string Country = string.Empty;
        public static string DeviceToken = string.Empty;
        public static bool IsLoginFormAllowed = false;     //Setting to set its login facilities
        /// <summary>
        /// Set in Start when the stored profile is logged in and its RegType is "Facebook".
        /// </summary>
        public static bool IsFBLoaded = false;            //Set when the user is logged in with Facebook
        public static bool IsUIAccess = true;           //Dec to restriction access to the game and other features
        public static bool IsLoginForScreen = false;  //Dec to show the login form
        public static bool IsProfileChangeCall = false;  //Dec to restore the login form
        /// <summary>
        /// Set in Start when the stored profile's Status reads LOGIN in any letter case.
        /// </summary>
        public static bool IsLoadGame = false;            //Dec to setting the game load after login
        public static bool IsProfileOn = false;           //Dec to setting the user profile load
        /// <summary>
        /// Set in Awake to "ProfileUI" when the screen is narrower than it is tall, else
        /// "ProfileUILandscape"; a square screen counts as landscape.
        /// </summary>
        public static string SceneName = string.Empty;
        /// <summary>
        /// Start sets this to false only for the portrait aspect ratios it recognises; other ratios
        /// leave it as it was.
        /// </summary>
        public static bool IsLandscape = false;
        /// <summary>
        /// Reused buffer for analytics event parameters; OnApplicationPause clears it before each
        /// use, so it holds one entry at a time.
        /// </summary>
        public static Hashtable FuseAPIData = new Hashtable();
        /// <summary>
        /// True from AskForReview until the user presses OK or Cancel; alertButtonClicked acts only
        /// while it is set.
        /// </summary>
        public static bool IsInReview = false;
        public static bool IsCountry = true;
        //===========================

        //Public Var
        public bool IsLoginSystem = true;           //Enable or disable login and registration systems

        public bool IsEncryptDataFile = true;     //It is use to enable or disable Encrption System

        /// <summary>
        /// Copied to SecurityKey in Start. Save and load both use whatever key is current, so a
        /// file written under another key goes through Decrypt with this one.
        /// </summary>
        public string EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";        //Encrption key

        public string NextScene = string.Empty;                 //set next scene in game

        /// <summary>
        /// Only its first character is used, as Cursor; Start indexes element 0, so the string must
        /// hold at least one character.
        /// </summary>
        public string CursorChar = "_";

        public int ClickSoundClipNo = -1;       //Click sound no 

        public int TouchSoundClipNo = -1;       //Touch sound no.

        public bool IsShowPromo;

        public string VideoName;            //Enter your promo video file name

        /// <summary>
        /// Start reads its aspect ratio to choose the keyboard camera offsets, so it must be
        /// assigned in the inspector.
        /// </summary>
        public Camera Cam;

        /// <summary>
        /// Starts at 0, so the first pause counts the time played since launch.
        /// </summary>
        private float playTimeCounted;      //realtimeSinceStartup when play time was last counted or the app came back

        public static ProfileSettings PSettings;        //Show profile User/login or register form
        public static bool IsMultilingual;
        public static string BundleIdentifier;
        public static string ApplicationName;
        public static string ApplicationURL;
        public static string ApplicationID;
        public static string SupportEMail;
        /// <summary>
        /// Set from EncryptionKey in Start and passed to every Encrypt and Decrypt call in this
        /// class.
        /// </summary>
        public static string SecurityKey;   //Security key to encypt files
        public static char Cursor;          //To display user cursor in login boxes static
        public static int ClickClipNo;          //Vaiable used to store clip sound no to play click sound effect
        public static int TouchClipNo;          //Vaiable used to store clip sound no to play touch sound effect
        /// <summary>
        /// Set in Start only for the aspect ratios 0.562, 0.563, 0.667 and 0.75; for any other
        /// ratio it keeps its earlier value, 0 by default.
        /// </summary>
        public static float CamYOffsetKeyboard;
        public static float CamYKeyboard;
        public static string[] InAppIDS;
        /// <summary>
        /// Found in Start on the scene object named "IxlaVelShare"; Start throws if no such object
        /// exists.
        /// </summary>
        public static SocialShare INICShare;
        #region Current Language Variables
        public static string MLProfileMessageBoxTitle;
        public static LanguageData MLGameAanxLoginTitle;
        public static LanguageData MLEMailHeading;
        public static LanguageData MLPasswordHeading;
        public static LanguageData MLForgetPasswordLink;
        public static LanguageData MLLoginButton;
        public static LanguageData MLRegisterLaterButton;
        public static LanguageData MLGarviZoPlayerText;
        public static LanguageData MLSignUp4FreeText;
        public static LanguageData MLORText;
        public static LanguageData MLCreateProfieTitle;
        public static LanguageData MLFirstNameHeading;
        public static LanguageData MLLastNameHeading;
        public static LanguageData MLCurrentPassword;
        public static LanguageData MLNewPassword;
        public static LanguageData MLRetypePasswordHeading;
        public static LanguageData MLBackButton;
        public static LanguageData MLSubmitButton;
        public static LanguageData MLSignUpButton;
        public static LanguageData MLChangeProfileButton;
        public static LanguageData MLEditProfileButton;
        public static LanguageData MLCancelButton;
        public static LanguageData MLConfirmButton;
        public static LanguageData MLProceedButton;
        #endregion

        //========================
        //Private Var
        int videoLoad = 0;
        int count = 0;
        //========================

        void Awake()
        {
            EtceteraAndroid.checkForNotifications();

            // Portrait only when width is strictly less than height.
            if (Screen.width < Screen.height)
                _PGS.SceneName = "ProfileUI";
            else
                _PGS.SceneName = "ProfileUILandscape";
                
            // Copies inspector values into statics, so the static LoadMainGame can reach them
            // without an instance.
            PromoVideoName = VideoName;

            SceneToLoad = NextScene;

            // Runs on every launch, so each reminder is timed from the latest start.
            LocalNotificationCenter();

            IsLoginFormAllowed = IsLoginSystem;
        }

        /// <summary>
        /// Cancels the three reminders whose ids are stored in player prefs, passing 0 for any key
        /// not yet saved. It then schedules new ones 86400 s (1 day), 259200 s (3 days) and 604800
        /// s (7 days) ahead and stores their new ids under the same keys. Because this runs at
        /// every launch, a reminder fires only if the app is not opened again within its delay.
        /// </summary>
        void LocalNotificationCenter()
        {
            EtceteraAndroid.cancelNotification(PlayerPrefs.GetInt("notify24h", 0));
            EtceteraAndroid.cancelNotification(PlayerPrefs.GetInt("notify72h", 0));
            EtceteraAndroid.cancelNotification(PlayerPrefs.GetInt("notify7day", 0));

            int notificationId;
            notificationId = EtceteraAndroid.scheduleNotification(86400, ApplicationName, "You have not collected your daily stars. Play Word Shooter and collect the super-cute stars!", string.Empty, string.Empty, -1);
            PlayerPrefs.SetInt("notify24h", notificationId);

            notificationId = EtceteraAndroid.scheduleNotification(259200, ApplicationName, "Hogie is in deep trouble! Play Word Shooter and help him.", string.Empty, string.Empty, -1);
            PlayerPrefs.SetInt("notify72h", notificationId);

            notificationId = EtceteraAndroid.scheduleNotification(604800, ApplicationName, "It’s been a week, and Hogie is desperately looking for your help! Save him!", string.Empty, string.Empty, -1);
            PlayerPrefs.SetInt("notify7day", notificationId);
        }

        void Start()
        {
            // Creates the play-time total at 0 on first run; OnApplicationPause adds to it.
            if (!PlayerPrefs.HasKey("Time"))
                PlayerPrefs.SetFloat("Time", 0);

            INICShare = GameObject.Find("IxlaVelShare").GetComponent<SocialShare>();

            // These copies must come before LoadLoginInformation below, which decrypts with the
            // flag and key.
            IsEncrypt = IsEncryptDataFile;
            SecurityKey = EncryptionKey;
            Cursor = CursorChar.ToCharArray()[0];

            ClickClipNo = ClickSoundClipNo;
            TouchClipNo = TouchSoundClipNo;

            // The ratio is rounded to three decimals and formatted with the invariant culture, so
            // the decimal point is "." whatever the device locale. For example, 720x1280 gives
            // 0.5625, which rounds to 0.562 because Math.Round rounds midpoints to even. A value a
            // little above the midpoint gives 0.563, so both cases cover 9:16. The ratio 2/3 gives
            // "0.667", and 3/4 prints as "0.75" with no trailing zero.
            switch (Math.Round(Cam.aspect, 3).ToString(System.Globalization.CultureInfo.InvariantCulture))
            {
                case "0.562":
                case "0.563":
                    IsLandscape = false;
                    CamYKeyboard = -4.4f;
                    CamYOffsetKeyboard = -1.6f;
                    break;
                case "0.667":
                    IsLandscape = false;
                    CamYKeyboard = -4.4f;
                    CamYOffsetKeyboard = 1.9f;
                    break;
                case "0.75":
                    IsLandscape = false;
                    CamYKeyboard = -4.4f;
                    CamYOffsetKeyboard = 0;
                    break;
            }

            EtceteraAndroid.hideProgressDialog();
            // Loads the stored profile; its EMailID decides which progress file LoadMenu reads
            // next.
            LoadLoginInformation();

            // The comparison is on the upper-cased Status, so "login" and "Login" both match; the
            // default status "logout" does not.
            if (CurrentProfile.Status.ToUpper() == "LOGIN")
            {
                if (CurrentProfile.RegType == "Facebook")
                    IsFBLoaded = true;

                IsLoadGame = true;
            }

            // Fetches the IP address over the network synchronously, so Start waits for those
            // requests; the country is resolved in a coroutine that runs on across frames.
            GetDeviceDetails();
            LoadMenu();
        }

        /// <summary>
        /// Only forwards to LoadMainGame.
        /// </summary>
        public static void LoadMenu()
        {
            LoadMainGame();
        }

        /// <summary>
        /// Loads the current profile's progress and adds the leaderboard, achievement and mission
        /// info from LoadXML. It announces "UserPrefrenceLoaded", saves the merged progress and
        /// loads SceneToLoad. The progress file name comes from CurrentProfile.EMailID, so this
        /// must follow LoadLoginInformation.
        /// </summary>
        public static void LoadMainGame()
        {
            MyDebug.Log("PGS::LoadMainGame => Loading User Info");
            LoadPlayerPreferences();
            MyDebug.Log("PGS::LoadMainGame => User Info Loaded");

            // Runs whether or not stored progress was found, so freshly created progress also gets
            // this info.
            PlayerProgress.LocalLeaderboards.Add(LoadXML.LeaderBoardsInfo);
            PlayerProgress.LocalAchievements.Add(LoadXML.AchievementsInfo);
            PlayerProgress.LocalMissions.Add(LoadXML.MissionInfo);
            MyDebug.Log("PGS::LoadMainGame => Leaderboard Info Updated");

            // Listeners are notified before the save below, while the game is still in this scene.
            NotificationCentre.PostNotification(null, "UserPrefrenceLoaded");

            MyDebug.Log("PGS::LoadMainGame => Updating Version Setting");
            // Writes the merged progress back; an exception during saving quits the application.
            SavePlayerPreferences();

            MyDebug.Log("PGS::LoadMainGame => Reading Ads Settings");

            MyDebug.Log("PGS::LoadMainGame => Ads Setting Reading Complete");

            MyDebug.Log("PGS::LoadMainGame => Updated Player info saved");

            IsProfileOn = false;

            Application.LoadLevel(_PGS.SceneToLoad);
        }

        void OnApplicationPause(bool value)
        {
            // Hashtable.Add throws on a duplicate key, and MACAddress is the same on each call, so
            // the table is cleared first.
            FuseAPIData.Clear();

            // A pause adds the time played since launch or the last resume; the time in the
            // background is not counted. Pauses at 100 s and 300 s, resumed at 200 s, add 200 s.
            if (value)
                PlayerPrefs.SetFloat("Time", PlayerPrefs.GetFloat("Time", 0) + Time.realtimeSinceStartup - playTimeCounted);
            playTimeCounted = Time.realtimeSinceStartup;

            // Reported in hours, on both pause and resume; for example, 5400 stored seconds gives
            // "1.5".
            FuseAPIData.Add(MACAddress, (PlayerPrefs.GetFloat("Time") / 3600f).ToString());
            FuseAPI.RegisterEvent("Average GamePlay Hours", FuseAPIData);
        }

        /// <summary>
        /// Subscribing here and unsubscribing in OnDisable keeps the static plugin events from
        /// calling a disabled or destroyed component.
        /// </summary>
        void OnEnable()
        {
            EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClicked;
            EtceteraAndroidManager.notificationReceivedEvent += notificationReceivedEvent;
        }


        void OnDisable()
        {
            EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClicked;
            EtceteraAndroidManager.notificationReceivedEvent -= notificationReceivedEvent;
        }

        #region Notification Area
        /// <summary>
        /// While a review prompt is pending, any of four spellings of OK adds 200 coins, marks the
        /// game as rated and clears the pending flag. Cancel or CANCEL clears the flag with no
        /// reward. Any other label leaves it pending. Nothing is saved here, so the coins persist
        /// only after a later SavePlayerPreferences.
        /// </summary>
        void alertButtonClicked(string text)
        {
            if (_PGS.IsInReview)
            {
                if (text == "OK!" || text == "Ok!" || text == "OK" || text == "Ok")
                {
                    PlayerProgress.Coins += 200;
                    PlayerProgress.IsAleradyRated = true;
                    IsInReview = false;
                }

                if (text == "Cancel" || text == "CANCEL")
                    IsInReview = false;
            }
        }

        /// <summary>
        /// Any received notification cancels all three reminders; they are scheduled again only at
        /// the next Awake.
        /// </summary>
        void notificationReceivedEvent(string data)
        {
            EtceteraAndroid.cancelNotification(PlayerPrefs.GetInt("notify24h", 0));
            EtceteraAndroid.cancelNotification(PlayerPrefs.GetInt("notify72h", 0));
            EtceteraAndroid.cancelNotification(PlayerPrefs.GetInt("notify7day", 0));
        }
        #endregion Notification Area

        /// <summary>
        /// The flag is set before the prompt is shown, so alertButtonClicked can tell the review
        /// answer apart from other alerts.
        /// </summary>
        public static void AskForReview(string message)
        {
            IsInReview = true;
            EtceteraAndroid.askForReviewNow(ApplicationName, message, false);
        }

        public static void SendFeedback()
        {
            // The subject is the application name plus a fixed suffix, and the body is left empty.
            EtceteraAndroid.showEmailComposer(SupportEMail, ApplicationName + " | Support / Feedback / Question", string.Empty, true);
        }

        #region Others
        /// <summary>
        /// Takes the country and IP from one web-service result only when its status is "success".
        /// Any other result keeps the old values, and having no connection clears both.
        /// </summary>
        void GetCountryAndIP()
        {
            if (GameEngine.IsInternetConnection())
            {
                IDictionary result = _WebServiceManagerBase.GetCountryAndIPDetail();

                if (result.Contains("status") && result["status"].ToString() == "success")
                {
                    Country = result["country"].ToString();
                    IPAddress = result["query"].ToString();
                }
            }
            else
            {
                Country = string.Empty;
                IPAddress = string.Empty;
            }
        }

        /// <summary>
        /// Fills MACAddress, fills Language only when it is still empty, sets IPAddress, and then
        /// starts the country lookup.
        /// </summary>
        void GetDeviceDetails()
        {
            MACAddress = DeviceDetailAndroid.getMacAddress();

            MyDebug.Log("MACAddress :: " + MACAddress);

            if (string.IsNullOrEmpty(Language))
            {
                Language = DeviceDetailAndroid.getLanguageCode();
                // Turns the device's two-letter language code into a language name from the
                // language data, upper-cased.
                Language = GetDataFromXML.GetLanguageInfo(Language, LanguageISO.TwoLetter, LanguageISO.Name).ToUpper();

                MyDebug.Log("Language :: " + Language);
            }
            
            IPAddress = GetIpAddress();

            StartCoroutine(GetCountry());
        }

        /// <summary>
        /// Resolves the country in up to three steps, each tried only if the earlier ones left it
        /// empty. The first uses the telephony country code and runs even offline. The second uses
        /// the location service, when online and the user has enabled location. The third asks a
        /// web service by IP. Codes from the first two steps are turned into upper-cased country
        /// names.
        /// </summary>
        IEnumerator GetCountry()
        {
            MyDebug.Log("GetCountry1");

            Country = DeviceDetailAndroid.getCountryCodeByTelephone();
            Country = GetDataFromXML.GetCountryInfo(Country, CountryISO.TwoLetterCode, CountryISO.Name).ToUpper();

            MyDebug.Log("GetCountry2 :: " + Country);

            if (GameEngine.IsInternetConnection() && string.IsNullOrEmpty(Country))
            {
                if (Input.location.isEnabledByUser)
                {
                    // Yielding on the nested coroutine waits for it to finish before its result is
                    // read.
                    yield return StartCoroutine(Map.RegionData.GetCountry());
                    Country = Map.RegionData.CountryData.CountryCode;
                    Country = GetDataFromXML.GetCountryInfo(Country, CountryISO.TwoLetterCode, CountryISO.Name).ToUpper();

                    MyDebug.Log("GetCountry3 :: " + Country);
                }

                if (string.IsNullOrEmpty(Country))
                {
                    try
                    {
                        // Unlike the earlier steps, this value is only upper-cased, with no
                        // code-to-name conversion. Only a WebException is caught, and it leaves
                        // the country empty.
                        Country = _WebServiceManagerBase.IPAddressFromURL("http://api.gameservice.example/api.php?Key=APPWEBSERVICE&Action=ip2details", "country").ToUpper();

                        MyDebug.Log("GetCountry4 :: " + Country);
                    }
                    catch (System.Net.WebException ex)
                    {
                        Country = string.Empty;
                        Debug.Log(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Tries three sources in turn and stops at the first that returns text; a WebException
        /// from any of them counts as empty. With no connection it makes no request and returns an
        /// empty string. DownloadString blocks the calling thread.
        /// </summary>
        string GetIpAddress()
        {
            string ip = string.Empty;
            using WebClient client = new WebClient();

            if (GameEngine.IsInternetConnection())
            {
                try
                {
                    ip = client.DownloadString("http://icanhazip.com/"); 
                }
                catch (WebException)
                {
                    ip = string.Empty;
                }

                if (string.IsNullOrEmpty(ip))
                {
                    try
                    {
                        ip = client.DownloadString("http://ifconfig.me/ip");
                    }
                    catch (WebException)
                    {
                        ip = string.Empty;
                    }
                }

                if (string.IsNullOrEmpty(ip))
                {
                    try
                    {
                        ip = _WebServiceManagerBase.IPAddressFromURL("http://api.gameservice.example/api.php?Key=APPWEBSERVICE&Action=ip2details", "ip");
                    }
                    catch (WebException)
                    {
                        ip = string.Empty;
                    }
                }

                MyDebug.Log("ip :: " + ip);
            }

            return ip;
        }
        #endregion Others

        #region Player Preferences
        public static bool SavePlayerPreferences()
        {
            bool issuc = false;

            try
            {
                string xmlData = GameEngine.Serialize(typeof(PlayerPreferance), PlayerProgress, SerializationType.XML);
                MyDebug.Log("XML data::\n" + xmlData);

                if (IsEncrypt)
                    xmlData = Encryption.Encrypt(xmlData, SecurityKey);

                // The name is built the same way as in LoadPlayerPreferences, so save and load
                // address the same file.
                issuc = GameEngine.SavePlayerData(CurrentProfile.EMailID.Replace("@", "+"), xmlData);
            }
            catch (Exception ex)
            {
                MyDebug.LogError("Player XML Data Save ERROR: " + ex.Message + '\n' + ex.Data);
                issuc = false;
                Application.Quit();
            }

            return issuc;
        }

        /// <summary>
        /// Returns true only when stored data was found and could be read. Missing data, or data
        /// that reads as null, leaves fresh default progress. After an exception, PlayerProgress
        /// keeps its previous value and the unreadable file is copied under its name + "_Unreadable".
        /// </summary>
        public static bool LoadPlayerPreferences()
        {
            MyDebug.Log("Load Player Data1");
            bool issuc = false;
            bool isPlayerDataFound = false;

            string xmlData = string.Empty;

            try
            {
                isPlayerDataFound = GameEngine.LoadPlayerData(CurrentProfile.EMailID.Replace("@", "+"), out xmlData);

                // Decrypts only data that was found. With IsEncrypt false the text is read as
                // plain XML, so the flag must match how the file was written.
                if (IsEncrypt && isPlayerDataFound)
                    xmlData = Encryption.Decrypt(xmlData, SecurityKey);

                MyDebug.Log("Load Player Data 2 isPlayerDataFound : " + isPlayerDataFound);

                if (isPlayerDataFound)
                {
                    // A deserialization failure throws into the catch below, which leaves
                    // PlayerProgress unchanged.
                    PlayerPreferance loadedProgress = (PlayerPreferance)GameEngine.Deserialize(typeof(PlayerPreferance), xmlData, SerializationType.XML);

                    MyDebug.Log("Load Player Data loadedProgress : " + loadedProgress);

                    if (loadedProgress != null)
                    {
                        PlayerProgress = loadedProgress;
                        xmlData = string.Empty;
                        issuc = true;
                    }
                    else
                    {
                        MyDebug.Log("Load Player Info New 1");
                        PlayerProgress = new PlayerPreferance();
                    }
                }
                else
                {
                    MyDebug.Log("Load Player Info New 2");
                    PlayerProgress = new PlayerPreferance();
                }
            }
            catch (Exception ex)
            {
                MyDebug.Log("Load Player Info Error: " + ex.Message);
                // The unreadable file is kept aside, so the progress saved next does not take its place.
                if (GameEngine.LoadPlayerData(CurrentProfile.EMailID.Replace("@", "+"), out xmlData))
                    GameEngine.SavePlayerData(CurrentProfile.EMailID.Replace("@", "+") + "_Unreadable", xmlData);
                issuc = false;
            }

            return issuc;
        }
        #endregion Player Preferences

        #region Login Information
        /// <summary>
        /// The profile is always stored under the fixed name "GarviZoDetail". Any exception during
        /// saving quits the application.
        /// </summary>
        public static bool SaveLoginInformation()
        {
            bool issuc = false;

            try
            {
                string xmlData = GameEngine.Serialize(typeof(Profile), CurrentProfile, SerializationType.XML);

                if (IsEncrypt)
                    xmlData = Encryption.Encrypt(xmlData, SecurityKey);

                // With a fixed name, one profile is kept per device, whichever user is signed in.
                issuc = GameEngine.SavePlayerData("GarviZoDetail", xmlData);
            }
            catch (Exception ex)
            {
                MyDebug.LogError(ex.Message + '\n' + ex.Data);
                issuc = false;
                Application.Quit();
            }

            return issuc;
        }

        /// <summary>
        /// Reads the profile stored under "GarviZoDetail". Missing data, or data that reads as
        /// null, gives a default logged-out Profile. An exception is logged and keeps the previous
        /// CurrentProfile. Returns true only when a stored profile replaced the current one.
        /// </summary>
        public static bool LoadLoginInformation()
        {
            bool issuc = false;
            bool IsPlayerDataFound = false;

            string xmlData = string.Empty;

            try
            {
                IsPlayerDataFound = GameEngine.LoadPlayerData("GarviZoDetail", out xmlData);

                if (IsEncrypt && IsPlayerDataFound)
                    xmlData = Encryption.Decrypt(xmlData, SecurityKey);

                if (IsPlayerDataFound)
                {
                    Profile loginInfo = (Profile)GameEngine.Deserialize(typeof(Profile), xmlData, SerializationType.XML);

                    if (loginInfo != null)
                    {
                        CurrentProfile = loginInfo;
                        xmlData = string.Empty;
                        issuc = true;
                    }
                    else
                        CurrentProfile = new Profile();
                }
                else
                    CurrentProfile = new Profile();
            }
            catch (Exception ex)
            {
                MyDebug.LogError("Login Info Load ERROR: " + ex.Message);
                issuc = false;
            }

            return issuc;
        }
        #endregion

        #region In-App Information
        /// <summary>
        /// Same pattern as SaveLoginInformation for InAppData under "ExtraInfo": XML, encrypted
        /// when IsEncrypt is set, and any exception quits the application.
        /// </summary>
        static bool SaveInAppInformation()
        {
            bool issuc = false;

            try
            {
                string xmlData = string.Empty;
                xmlData = GameEngine.Serialize(typeof(InAppInfo), InAppData, SerializationType.XML);

                if (IsEncrypt)
                    xmlData = Encryption.Encrypt(xmlData, SecurityKey);

                issuc = GameEngine.SavePlayerData("ExtraInfo", xmlData);
            }
            catch (Exception ex)
            {
                MyDebug.LogError(ex.Message + '\n' + ex.Data);
                issuc = false;
                Application.Quit();
            }

            return issuc;
        }

        /// <summary>
        /// Mirrors LoadLoginInformation for InAppData, except that an exception is swallowed
        /// without logging and the previous InAppData stays.
        /// </summary>
        static bool LoadInAppInformation()
        {
            bool issuc = false;
            bool IsPlayerDataFound = false;

            string xmlData = string.Empty;

            try
            {
                IsPlayerDataFound = GameEngine.LoadPlayerData("ExtraInfo", out xmlData);

                if (IsEncrypt && IsPlayerDataFound)
                    xmlData = Encryption.Decrypt(xmlData, SecurityKey);

                if (IsPlayerDataFound)
                {
                    InAppInfo loginInfo = (InAppInfo)GameEngine.Deserialize(typeof(InAppInfo), xmlData, SerializationType.XML);

                    if (loginInfo != null)
                    {
                        InAppData = loginInfo;
                        xmlData = string.Empty;
                        issuc = true;
                    }
                    else
                        InAppData = new InAppInfo();
                }
                else
                    InAppData = new InAppInfo();
            }
            catch
            {
                issuc = false;
            }

            return issuc;
        }
        #endregion
    }
}

/// <summary>
/// Serialized to XML for the "GarviZoDetail" save. The attribute and element names given here are
/// the names used in that saved data.
/// </summary>
[Serializable]
public class Profile
{
    /// <summary>
    /// A serializer that builds objects through the parameterless constructor, as XmlSerializer
    /// does, leaves these defaults in any field absent from the saved data.
    /// </summary>
    public Profile()
    {
        SetDefault();
    }

    [System.Xml.Serialization.XmlAttribute("ID")]
    public string UserID;                       // This store uniqueid of user. 
    public string FirstName;                    // First Name of user
    public string LastName;                     // Last Name of user
    [System.Xml.Serialization.XmlElement("EMail")]
    public string EMailID;                      // This store EMailID of user
    [System.Xml.Serialization.XmlAttribute("Created On")]
    public string CreateTime;                   // This store date and time of profile creation
    [System.Xml.Serialization.XmlAttribute("Last Paly")]
    public string LastPlayTime;                 // This store date and time of last play
    [System.Xml.Serialization.XmlAttribute("Last Login")]
    public string LastLoginTime;             // This store date and time of play of last login by user
    [System.Xml.Serialization.XmlElement("Registered As")]
    public string RegType;                      // This store Player EMail ID or Facebook    
    public string IsVerified;                   // This store that user is verified or not
    [System.Xml.Serialization.XmlElement("Registered From")]
    public string OS;                           // This store OS registration
    /// <summary>
    /// Defaults to "logout"; Start treats the profile as signed in when the upper-cased value
    /// equals "LOGIN".
    /// </summary>
    public string Status;                       // This store if user is login or not
    public string PhotoPath;                    // This store path of user profile photo's file location 
    public string PhotoUrl;                     // This store url of user profile photo
    public List<string> UniqueIDs;              // This store list of uniqueids of platform like Facebook Id
    public bool IsPhotoDownloaded;              // This store that user have user profile photo
    public bool IsDownloaded;                   // This store that user credential is synced

    /// <summary>
    /// CreateTime records the UTC construction time as day, abbreviated month, four-digit year and
    /// 24-hour time; with no format provider, the month name follows the current culture.
    /// LastLoginTime, PhotoPath and PhotoUrl are left null.
    /// </summary>
    void SetDefault()
    {
        UserID = string.Empty;
        FirstName = string.Empty;
        LastName = string.Empty;
        EMailID = string.Empty;
        CreateTime = string.Format("{0:dd-MMM-yyyy HH:mm:ss}", DateTime.UtcNow);
        LastPlayTime = string.Empty;
        RegType = string.Empty;
        // Kept as text, "No" by default, not as a bool.
        IsVerified = "No";
        UniqueIDs = new List<string>();
        Status = "logout";
        IsDownloaded = false;
        OS = "Android";
    }
}
