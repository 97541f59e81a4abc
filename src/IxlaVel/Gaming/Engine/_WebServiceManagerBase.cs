using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonServiceParser;

public enum WebServiceMode
{
	Production,
	Development
}

namespace IxlaVel.Gaming.Engine
{
	public abstract class _WebServiceManagerBase : MonoBehaviour
	{
		public WebServiceMode Service = WebServiceMode.Development;
		public string ServiceKey = string.Empty;
		
		// private variable
		private string serviceBaseURL = string.Empty;
		private static string curPlatform = string.Empty;

		private static string userExists = string.Empty;
		private static string userVerification = string.Empty;
		private static string resendVerificationLink = string.Empty;
		
		private static string userLogin = string.Empty;
		private static string userRegistration = string.Empty;
		private static string userUpdateProfile = string.Empty;
		private static string userForgetPassword = string.Empty;
		private static string userChangePassword = string.Empty;
		
		private static string userDeviceDetail = string.Empty;
		private static string countryAndIpDetail = string.Empty;
		
		private static string getURL = string.Empty;
		private static string getPurchaseVerification = string.Empty;

		void Start()
		{
			if (Service == WebServiceMode.Development)
			{
				serviceBaseURL = "http://dev.service.example/webservices/api.php";
			}
			else if (Service == WebServiceMode.Production)
			{
				serviceBaseURL = "http://api.service.example/api.php";
			}
			userExists				= serviceBaseURL + "?Key=" + ServiceKey + "&Action={0}&EmailID={1}";
			userVerification		= serviceBaseURL + "?Key=" + ServiceKey + "&Action={0}&EmailID={1}";
			resendVerificationLink	= serviceBaseURL + "?Key=" + ServiceKey + "&Action={0}&EmailID={1}";
			
			userLogin				= serviceBaseURL + "?Key=" + ServiceKey + "&Action={0}&EmailID={1}&Passcode={2}";
			userRegistration		= serviceBaseURL + "?Key=" + ServiceKey + "&Action={0}&EmailID={1}&Passcode={2}&Firstname={3}&Lastname={4}&ProfileType={5}";
			userUpdateProfile		= serviceBaseURL + "?Key=" + ServiceKey + "&Action={0}&EmailID={1}&Firstname={2}&Lastname={3}&UserID={4}";
			userForgetPassword		= serviceBaseURL + "?Key=" + ServiceKey + "&Action={0}&EmailID={1}";
			userChangePassword		= serviceBaseURL + "?Key=" + ServiceKey + "&Action={0}&EmailID={1}&Current={2}&New={3}&UserID={4}";

			userDeviceDetail		= serviceBaseURL + "?Key=" + ServiceKey + "&Action={0}&EmailID={1}&Language={2}&Country={3}&UDID={4}&Platform={5}&GameID={6}&MacAddress={7}&IP={8}";
			countryAndIpDetail		= serviceBaseURL + "?Key=" + ServiceKey + "&Action={0}";
			getPurchaseVerification	= serviceBaseURL + "?Key=" + ServiceKey + "&Action=verifyreceipt&receiptdata={0}";
		
			#if UNITY_IPHONE
			curPlatform = Application.platform == RuntimePlatform.IPhonePlayer ? "iOS" : "Android";
			#elif UNITY_ANDROID
			curPlatform = "Android";
			#else
			curPlatform = "MAC";
			#endif
		}
		public static int IsUserExists(string eMail)
		{
			int code = -1;
			eMail = WWW.EscapeURL(eMail);
			getURL = string.Format(userExists, "check_user", eMail);
			MyDebug.Log("URL: " + getURL);
			IDictionary<string, string> parsed = ServiceResult.GetData(getURL);
			if (parsed.ContainsKey("code"))
				code = int.Parse(parsed["code"]);
			else if (parsed.ContainsKey("message"))
				code = int.Parse(parsed["message"]);
			getURL = string.Empty;
			return code;
		}
		public static int IsUserVerified(string eMail, ref IDictionary<string, string> result)
		{
			int code = -1;
			eMail = WWW.EscapeURL(eMail);
			getURL = string.Format(userVerification, "user_verification", eMail);
			MyDebug.Log("URL: " + getURL);
			IDictionary<string, string> parsed = ServiceResult.GetData(getURL);
			
			if (parsed.ContainsKey("code"))
				code = int.Parse(parsed["code"]);
			else if (parsed.ContainsKey("message"))
				code = int.Parse(parsed["message"]);
			result = parsed;
			getURL = string.Empty;
			return code;
		}
		public static int ResendVerification(string eMail)
		{
			int code = -1;
			eMail = WWW.EscapeURL(eMail);
			getURL = string.Format(resendVerificationLink, "resend_verifcation", eMail);
			MyDebug.Log("URL: " + getURL);
			IDictionary<string, string> parsed = ServiceResult.GetData(getURL);
			if (parsed.ContainsKey("code"))
				code = int.Parse(parsed["code"]);
			else if (parsed.ContainsKey("message"))
				code = int.Parse(parsed["message"]);
			getURL = string.Empty;
			return code;
		}
		public static int LoginUser(string eMail, string password, ref IDictionary<string, string> result)
		{
			int code = -1;
			eMail = WWW.EscapeURL(eMail);
			password = Encryption.PHPMd5Sum(password);
			getURL = string.Format(userLogin, "authentication", eMail, password);
			MyDebug.Log("URL: " + string.Format(userLogin, "authentication", eMail, "****"));
			IDictionary<string, string> parsed = ServiceResult.GetData(getURL);
			result = parsed;
			if (parsed.ContainsKey("code"))
				code = int.Parse(parsed["code"]);
			else if (parsed.ContainsKey("UserID"))
				code = 100;
			getURL = string.Empty;
			return code;
		}
		public static int CreateProfile(string firstName, string lastName, string eMail, string password, string profileType)
		{
			int code = -1;
			eMail = WWW.EscapeURL(eMail);
			password = Encryption.PHPMd5Sum(password);
			profileType = WWW.EscapeURL(profileType);
			firstName = WWW.EscapeURL(firstName);
			lastName = WWW.EscapeURL(lastName);
			getURL = string.Format(userRegistration, "registration", eMail, password, firstName, lastName,profileType);
			MyDebug.Log("URL: " + string.Format(userRegistration, "registration", eMail, "****", firstName, lastName, profileType));
			IDictionary<string, string> parsed = ServiceResult.GetData(getURL);
			
			if (parsed.ContainsKey("code"))
				code = int.Parse(parsed["code"]);
			else if (parsed.ContainsKey("message"))
				code = int.Parse(parsed["message"]);
			getURL = string.Empty;
			return code;
		}
		public static int UpdateProfile(string firstName, string lastName, string eMail,string userID)
		{
			int code = -1;
			firstName = WWW.EscapeURL(firstName);
			lastName = WWW.EscapeURL(lastName);
			eMail = WWW.EscapeURL(eMail);
			userID = WWW.EscapeURL(userID);
			getURL = string.Format(userUpdateProfile, "profile_update", eMail, firstName, lastName, userID);
			MyDebug.Log("URL: " + getURL);
			IDictionary<string, string> parsed = ServiceResult.GetData(getURL);
			
			if (parsed.ContainsKey("code"))
				code = int.Parse(parsed["code"]);
			else if (parsed.ContainsKey("message"))
				code = int.Parse(parsed["message"]);
			getURL = string.Empty;
			return code;
		}
		public static int ForgetPassword(string eMail)
		{
			int code = -1;
			eMail = WWW.EscapeURL(eMail);
			getURL = string.Format(userForgetPassword, "forgot_password", eMail);
			MyDebug.Log("URL: " + getURL);
			IDictionary<string, string> parsed = ServiceResult.GetData(getURL);
			
			if (parsed.ContainsKey("code"))
				code = int.Parse(parsed["code"]);
			else if (parsed.ContainsKey("message"))
				code = int.Parse(parsed["message"]);
			getURL = string.Empty;
			return code;
		}
		public static int ChangePassword(string eMail, string oldPassword, string newPassword, string userID)
		{
			int code = -1;
			eMail = WWW.EscapeURL(eMail);
			oldPassword = Encryption.PHPMd5Sum(oldPassword);
			newPassword = Encryption.PHPMd5Sum(newPassword);
			userID = WWW.EscapeURL(userID);
			getURL = string.Format(userChangePassword, "change_password", eMail, oldPassword, newPassword, userID);
			MyDebug.Log("URL: " + string.Format(userChangePassword, "change_password", eMail, "****", "****", userID));
			IDictionary<string, string> parsed = ServiceResult.GetData(getURL);
			
			if (parsed.ContainsKey("code"))
				code = int.Parse(parsed["code"]);
			else if (parsed.ContainsKey("message"))
				code = int.Parse(parsed["message"]);
			
			getURL = string.Empty;
			return code;
		}
		public static int RegisterDevice(string email, string gameID, string uniqueID, string mac, string ip, string country, string language)
		{
			int code = -1;
			IDictionary<string, string> parsed;

			string cur_platform = WWW.EscapeURL(curPlatform);
			email = WWW.EscapeURL(email);
			gameID = WWW.EscapeURL(gameID);
			uniqueID = WWW.EscapeURL(uniqueID);
			mac = WWW.EscapeURL(mac);
			ip = WWW.EscapeURL(ip);
			country = WWW.EscapeURL(country);
			language = WWW.EscapeURL(language);
			getURL = string.Format(userDeviceDetail, "device_details", email, language, country, uniqueID, cur_platform, gameID, mac, ip);
			MyDebug.Log("URL: " + getURL);
			parsed = ServiceResult.GetData(getURL);
			MyDebug.Log("URL: " + getURL);
			if (parsed.ContainsKey("code"))
				code = int.Parse(parsed["code"]);
			else if (parsed.ContainsKey("message"))
				code = int.Parse(parsed["message"]);
			getURL = string.Empty;
			return code;
		}
		public static string IPAddressFromURL(string url,string key)
		{
			string result = string.Empty;
			using System.Net.WebClient client = new System.Net.WebClient();
			string data = client.DownloadString(url);
			
			IDictionary geoLocationJson = IxlaVelMiniJSON.Json.Deserialize(data) as IDictionary;
			if(key == "ip"){
				if (geoLocationJson.Contains("query"))
					result = geoLocationJson["query"].ToString();
			}
			else if(key == "country"){
				if (geoLocationJson.Contains("country"))
					result = geoLocationJson["country"].ToString();
			}
			return result;
		}
		
		public static IDictionary GetCountryAndIPDetail()
		{
			using System.Net.WebClient client = new System.Net.WebClient();	
			getURL = string.Format(countryAndIpDetail, "ip2details");
			MyDebug.Log(getURL+" ==> geturl");
			string data = client.DownloadString(getURL);
			MyDebug.Log(getURL+" ==> url data");
			IDictionary geoLocationJson = IxlaVelMiniJSON.Json.Deserialize(data) as IDictionary;
			getURL = string.Empty;
			return geoLocationJson;
		}
		
		public static Dictionary<string, string> PurchaseVerification(string receipt)
		{
			getURL = string.Format(getPurchaseVerification, receipt);
			IDictionary<string, string> parsed = ServiceResult.GetData(getURL);
			getURL = string.Empty;
			Prime31.Utils.logObject(parsed as Dictionary<string, string>);
			return parsed as Dictionary<string, string>;
		}
		
		
	}
}
