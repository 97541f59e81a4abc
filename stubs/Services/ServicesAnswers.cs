// Stand-in for the answers of the game's account, ad, IP and geocode services (see ServicesStandIn.cs):
// the in-memory account store and what each path and api.php action returns.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace Services
{
	public static partial class ServicesStandIn
	{
		#region Members
		class Account
		{
			public string UserID, EmailID, Firstname, Lastname, Passcode;
			public DateTime Created;
			public bool Verified;
			public Dictionary<string, string> Device;
		}

		static readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
		static int lastUserID;

		/// <summary>How long an unverified e-mail account may play before user_verification answers TimeExceed "Yes".</summary>
		public static TimeSpan VerificationGrace = TimeSpan.FromDays(7);

		// Ad placements: App XML element, Adapi key, provider.
		static readonly string[][] placements = new string[][]
		{
			new string[] { "MainMenu", "mainmenu", "Chartboost" },
			new string[] { "PauseMenu", "pausemenu", "AdMob" },
			new string[] { "GameOver", "gameover", "Chartboost" },
			new string[] { "LevelSelection", "levelselection", "Chartboost" },
			new string[] { "HelpMenu", "helpmenu", "Chartboost" },
			new string[] { "RecordMenu", "recordsmenu", "Chartboost" },
			new string[] { "SettingMenu", "settingmenu", "Chartboost" },
			new string[] { "StoreMenu", "storemenu", "Chartboost" },
		};
		const string BannerProvider = "AdMob";
		#endregion

		#region Methods (Public)
		/// <summary>Forgets every account and sets VerificationGrace back to 7 days.</summary>
		public static void Reset()
		{
			accounts.Clear();
			lastUserID = 0;
			VerificationGrace = TimeSpan.FromDays(7);
		}
		#endregion

		#region Methods (Private)
		/// <summary>The answer's text for a request, or null for 404.</summary>
		static string Answer(string host, string path, Dictionary<string, string> values, string caller, out string type)
		{
			type = "text/xml";
			if (path.EndsWith("/api.php"))
			{
				type = "application/json";
				return Api(values, caller);
			}
			if ((host == "icanhazip.com" && path == "/") || (host == "ifconfig.me" && path == "/ip"))
			{
				type = "text/plain";
				// The real look-ups report the caller's public address; here it is the socket's
				// remote address, which is a loopback one because the server listens on 127.0.0.1.
				return caller;
			}
			if (host == "gameapi.example" && (path == "/Sync.asmx/XMLAdapi" || path == "/Sandbox.asmx/XMLAdapi"))
				return AppXml();
			if (host == "gameapi.example" && (path == "/Sync.asmx/Adapi" || path == "/Sandbox.asmx/Adapi"))
				return AdString();
			if (host == "maps.googleapis.com" && path == "/maps/api/geocode/xml")
			{
				// latlng must be two numbers with a point for decimals, as Google reads it.
				string[] latlng = Value(values, "latlng").Split(',');
				if (latlng.Length != 2 || !latlng.All(d => double.TryParse(d, NumberStyles.Float, CultureInfo.InvariantCulture, out _)))
					return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<GeocodeResponse>\n <status>INVALID_REQUEST</status>\n</GeocodeResponse>\n";
				// Google answers with the addresses found near the given point; here every
				// well-formed latlng gets the same single country result for India.
				return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<GeocodeResponse>\n <status>OK</status>\n <result>\n"
					+ "  <type>country</type>\n  <type>political</type>\n  <formatted_address>India</formatted_address>\n"
					+ "  <address_component>\n   <long_name>India</long_name>\n   <short_name>IN</short_name>\n"
					+ "   <type>country</type>\n   <type>political</type>\n  </address_component>\n </result>\n</GeocodeResponse>\n";
			}
			return null;
		}

		static string Api(Dictionary<string, string> values, string caller)
		{
			string email = Value(values, "EmailID");
			Account account;
			accounts.TryGetValue(email.Trim().ToLowerInvariant(), out account);

			switch (Value(values, "Action"))
			{
				case "check_user":
					return Code(email.Trim().Length == 0 ? "202" : account == null ? "204" : "207");
				case "registration":
					if (account != null)
						return Code("207");
					account = new Account();
					account.UserID = (++lastUserID).ToString(CultureInfo.InvariantCulture);
					account.EmailID = email.Trim();
					account.Firstname = Value(values, "Firstname");
					account.Lastname = Value(values, "Lastname");
					account.Passcode = Value(values, "Passcode");
					account.Created = DateTime.UtcNow;
					// Facebook vouches for its e-mail; an e-mail sign-up waits for its link.
					account.Verified = Value(values, "ProfileType") == "Facebook";
					accounts[email.Trim().ToLowerInvariant()] = account;
					return Code("101");
				case "authentication":
					if (account == null)
						return Code("204");
					if (account.Passcode != Value(values, "Passcode"))
						return Code("201");
					return Json("code", "100", "UserID", account.UserID, "EmailID", account.EmailID, "Firstname", account.Firstname,
						"Lastname", account.Lastname, "datetime", account.Created.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
						"Verified", account.Verified ? "Yes" : "No");
				case "user_verification":
					if (account == null)
						return Code("204");
					if (account.Verified)
						return Code("120");
					return Json("code", "220", "TimeExceed", DateTime.UtcNow - account.Created > VerificationGrace ? "Yes" : "No");
				case "resend_verifcation":
					if (account == null)
						return Code("204");
					return Code(account.Verified ? "309" : "109");
				case "forgot_password":
					return Code(account == null ? "204" : "102");
				case "change_password":
					if (account == null)
						return Code("204");
					if (account.Passcode != Value(values, "Current"))
						return Code("201");
					account.Passcode = Value(values, "New");
					return Code("103");
				case "profile_update":
					if (account == null)
						return Code("204");
					account.Firstname = Value(values, "Firstname");
					account.Lastname = Value(values, "Lastname");
					return Code("104");
				case "device_details":
					if (account == null)
						return Code("204");
					account.Device = values;
					return Code("105");
				case "ip2details":
					return Json("status", "success", "country", "India", "countryCode", "IN", "query", caller);
				case "verifyreceipt":
					return Json("status", "unverified");
				default:
					return null;
			}
		}

		static string Value(Dictionary<string, string> values, string key)
		{
			string value;
			return values.TryGetValue(key, out value) ? value : string.Empty;
		}

		static string Code(string code)
		{
			return Json("code", code);
		}

		static string Json(params string[] pairs)
		{
			Dictionary<string, string> answer = new Dictionary<string, string>();
			for (int i = 0; i < pairs.Length; i += 2)
				answer[pairs[i]] = pairs[i + 1];
			return JsonSerializer.Serialize(answer);
		}

		static string AppXml()
		{
			StringBuilder screens = new StringBuilder();
			StringBuilder types = new StringBuilder();
			foreach (string[] place in placements)
			{
				screens.Append("   <" + place[0] + ">" + place[2] + "</" + place[0] + ">\n");
				types.Append("   <" + place[0] + ">FullScreen</" + place[0] + ">\n");
			}
			return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<App>\n <AdsElement>\n  <BannerAd>" + BannerProvider + "</BannerAd>\n"
				+ "  <FullScreenAds>\n" + screens + "  </FullScreenAds>\n  <FullScreenAdType>\n" + types + "  </FullScreenAdType>\n"
				+ " </AdsElement>\n</App>\n";
		}

		static string AdString()
		{
			StringBuilder text = new StringBuilder("bannerad:yes,fullscreenad:yes,banneradtype:" + BannerProvider.ToLowerInvariant());
			foreach (string[] place in placements)
			{
				text.Append("," + place[1] + ":" + place[2].ToLowerInvariant());
				if (place[1] == "mainmenu")
					text.Append(",mainmenu_firsttime_daily:" + place[2].ToLowerInvariant());
			}
			return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<string xmlns=\"http://tempuri.org/\">" + text + "</string>\n";
		}
		#endregion
	}
}
