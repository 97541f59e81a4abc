// The host's part: what Unity's player does around the scripts. It starts the stand-ins, registers the
// scene builders, loads the first scene, runs frames and turns typed commands into input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using IxlaVel.Gaming.Engine;

namespace Example
{
	public static class ExampleHost
	{
		#region Members
		/// <summary>
		/// Seconds of game time run after each input command, so that animations and timers move on
		/// before the screen is read again.
		/// </summary>
		const float ActionTime = 0.5f;
		/// <summary>
		/// The screen state from the last answer. Changes compares with it, so each answer lists
		/// only what differs since the previous answer.
		/// </summary>
		static Dictionary<string, string> last = new Dictionary<string, string>();
		/// <summary>
		/// Grid text from the last answer; Changes prints the grid again only when this text
		/// differs.
		/// </summary>
		static string lastGrid = string.Empty;

		public const string Help = "commands: show | tap NAME | swipe TILE TILE... | swipe LETTERS | type TEXT | done | alert BUTTON"
			+ " | back | pause | resume | wait SECONDS | facebook FIRST LAST EMAIL | twitter | fbshare post|cancel | online | offline | quit";
		#endregion

		#region Boot
		public static void Boot(string dataFolder)
		{
			UnityHost.Reset();
			foreach (Type type in typeof(EtceteraAndroid).Assembly.GetTypes())
			{
				MethodInfo reset = type.GetMethod("Reset", BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null);
				// UnityHost is skipped because it was reset just above. Types with open generic
				// parameters are skipped because their methods cannot be invoked.
				if (reset != null && type != typeof(UnityHost) && !type.ContainsGenericParameters)
					reset.Invoke(null, null);
			}
			Services.ServicesStandIn.Start();

			// The folder is created before it becomes the persistent data path, so scripts that
			// write there find it in place.
			Directory.CreateDirectory(dataFolder);
			UnityHost.PersistentDataPath = dataFolder;
			// A 540 x 960 portrait screen; OnScreen checks points against these bounds.
			UnityHost.SetScreen(540, 960);
			UnityHost.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;

			// Every scene must be registered before LoadScene asks for it by name. Both profile
			// scenes share one builder, and StoryBoard builds an empty scene.
			UnityHost.RegisterScene(FirstScene.Name, FirstScene.Build);
			UnityHost.RegisterScene("ProfileUI", ProfileScene.Build);
			UnityHost.RegisterScene("ProfileUILandscape", ProfileScene.Build);
			UnityHost.RegisterScene("MainMenu", MainMenuScene.Build);
			UnityHost.RegisterScene("Loading", LoadingScene.Build);
			UnityHost.RegisterScene("Tutorial", TutorialScene.Build);
			UnityHost.RegisterScene("GamePlay", GamePlayScene.Build);
			UnityHost.RegisterScene("StoryBoard", () => { });

			// With last empty, the first Changes after a boot reports every entry as added.
			last = new Dictionary<string, string>();
			UnityHost.LoadScene(FirstScene.Name);
			UnityHost.Run(2);
		}
		#endregion

		#region Commands
		/// <summary>
		/// Runs one typed command and answers with what changed on the screen (or the whole screen for show).
		/// </summary>
		public static string Execute(string command)
		{
			// A null command counts as empty. The verb is the first word, lowercased, and the rest
			// is what follows it, trimmed; "Tap  Play" gives verb "tap" and rest "Play".
			command = (command ?? string.Empty).Trim();
			int space = command.IndexOf(' ');
			string verb = (space < 0 ? command : command.Substring(0, space)).ToLowerInvariant();
			string rest = space < 0 ? string.Empty : command.Substring(space + 1).Trim();
			string note = string.Empty;

			switch (verb)
			{
				// A blank line answers with nothing and runs no frames.
				case "":
					return string.Empty;
				case "help":
					return Help;
				case "show":
					// show sets a new baseline, so later commands report changes against this full
					// listing.
					last = State();
					lastGrid = Grid();
					return string.Join("\n", last.Select(p => p.Key + ": " + p.Value)) + lastGrid;
				case "tap":
					note = Tap(rest);
					break;
				case "swipe":
					// Runs of spaces are dropped, so "swipe  Tile00 Tile01" gives two names.
					note = Swipe(rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
					break;
				case "type":
					UnityHost.KeyboardType(rest);
					// A frame runs right after the keyboard event so the scripts read it before
					// ActionTime runs.
					UnityHost.Frame();
					break;
				case "done":
					UnityHost.KeyboardDone();
					UnityHost.Frame();
					break;
				case "alert":
					// With no alert open it answers at once and runs no frames.
					if (EtceteraAndroid.Alerts.Count == 0)
						return "no alert is open";
					EtceteraAndroid.PressAlertButton(rest);
					break;
				case "back":
					UnityHost.Key(KeyCode.Escape);
					break;
				case "pause":
				case "resume":
					UnityHost.ApplicationPause(verb == "pause");
					break;
				case "wait":
					float seconds;
					// Parsing uses the invariant culture, so "1.5" means one and a half seconds
					// whatever the system locale.
					if (!float.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
						return "wait SECONDS";
					UnityHost.Run(seconds);
					break;
				case "facebook":
					string[] parts = rest.Split(' ');
					// At least three words are needed. The account Id is built from the e-mail's
					// hash, and the command returns without running frames.
					if (parts.Length < 3)
						return "facebook FIRST LAST EMAIL";
					FacebookAndroid.HostAccount = new FacebookAndroid.Account { Id = "10000" + Math.Abs(parts[2].GetHashCode()), FirstName = parts[0], LastName = parts[1], Email = parts[2], PictureUrl = "http://graph.facebook.example/picture.png" };
					return "Facebook account set: " + rest;
				case "twitter":
					TwitterAndroid.HostLoggedIn = true;
					return "Twitter account signed in";
				case "fbshare":
					FacebookAndroid.AnswerShareDialog(rest);
					break;
				case "online":
				case "offline":
					// Only reachability changes here; no frames are run.
					UnityHost.Reachability = verb == "online" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
					return verb;
				case "quit":
					return "bye";
				default:
					return "unknown command. " + Help;
			}

			// Every command that leaves the switch through break ends here: game time runs, then
			// any note from Tap or Swipe comes first, followed by the changes.
			UnityHost.Run(ActionTime);
			return (note + Changes()).Trim();
		}
		#endregion

		#region Input
		static string Tap(string name)
		{
			// The first search prefers an object that some camera sees. The fallback finds a name
			// that exists off screen, so the answer can say it is not on screen rather than
			// missing.
			GameObject go = UnityHost.Objects.FirstOrDefault(o => o.name == name && IsActive(o) && o.collider != null && OnScreen(o) != null)
				?? UnityHost.Objects.FirstOrDefault(o => o.name == name && IsActive(o) && o.collider != null);
			if (go == null)
				return "no active object with a collider named \"" + name + "\"\n";
			Camera cam = OnScreen(go);
			if (cam == null)
				return name + " is not on screen\n";

			// The object's position is pressed and released in two separate frames, so the scripts
			// see the press and the release apart.
			Vector3 point = cam.WorldToScreenPoint(go.transform.position);
			UnityHost.MouseDown(point.x, point.y);
			UnityHost.Frame();
			UnityHost.MouseUp();
			UnityHost.Frame();
			return string.Empty;
		}

		/// <summary>
		/// One word that is not a tile name is read as letters to spell. Otherwise every word must
		/// be a tile name, in order.
		/// </summary>
		static string Swipe(string[] names)
		{
			List<GameObject> tiles = Tiles();
			List<GameObject> path = new List<GameObject>();
			if (names.Length == 1 && !tiles.Any(t => t.name == names[0]))
			{
				path = FindPath(tiles, names[0].ToLowerInvariant());
				if (path == null)
					return "the letters " + names[0] + " are not a path of neighbouring tiles\n";
			}
			else
			{
				foreach (string name in names)
				{
					GameObject tile = tiles.FirstOrDefault(t => t.name == name);
					// An unknown name stops the swipe before any input is sent.
					if (tile == null)
						return "no tile named " + name + "\n";
					path.Add(tile);
				}
			}
			// Reached only when no names were given at all.
			if (path.Count == 0)
				return "swipe over what?\n";

			// Tiles are projected through Camera.main, unlike Tap, which uses whichever camera
			// sees the object.
			Camera cam = Camera.main;
			// The first tile gets a press and later tiles get a drag, each in its own frame; the
			// release comes after the last tile.
			for (int i = 0; i < path.Count; i++)
			{
				Vector3 point = cam.WorldToScreenPoint(path[i].transform.position);
				if (i == 0)
					UnityHost.MouseDown(point.x, point.y);
				else
					UnityHost.MouseMove(point.x, point.y);
				UnityHost.Frame();
			}
			UnityHost.MouseUp();
			UnityHost.Frame();
			return "swiped " + string.Join(" ", path.Select(t => t.name)) + "\n";
		}

		/// <summary>
		/// The letter tiles: active colliders on layer 8 showing a letter sprite.
		/// </summary>
		static List<GameObject> Tiles()
		{
			// Names containing "btn" are left out, so buttons on layer 8 are not treated as tiles.
			return UnityHost.Objects.Where(o => o.layer == 8 && IsActive(o) && o.collider != null && !o.name.Contains("btn")
				&& o.GetComponent<SpriteRenderer>() != null && o.GetComponent<SpriteRenderer>().sprite != null).ToList();
		}

		static string Letter(GameObject tile)
		{
			// A tile's letter is the name of its sprite, uppercased.
			return tile.GetComponent<SpriteRenderer>().sprite.name.ToUpperInvariant();
		}

		/// <summary>
		/// Row and column of each tile from its position, so neighbours can be told.
		/// </summary>
		static Dictionary<GameObject, int[]> Cells(List<GameObject> tiles)
		{
			// Positions are rounded to 0.1 so small float differences still fall in one row or
			// column. Rows run top down by descending y, and columns left to right; tiles at y
			// -7.0 and -9.5 get rows 0 and 1.
			List<float> ys = tiles.Select(t => (float)Math.Round(t.transform.position.y, 1)).Distinct().OrderByDescending(y => y).ToList();
			List<float> xs = tiles.Select(t => (float)Math.Round(t.transform.position.x, 1)).Distinct().OrderBy(x => x).ToList();
			return tiles.ToDictionary(t => t, t => new[] { ys.IndexOf((float)Math.Round(t.transform.position.y, 1)), xs.IndexOf((float)Math.Round(t.transform.position.x, 1)) });
		}

		static List<GameObject> FindPath(List<GameObject> tiles, string word)
		{
			// Every tile is tried as the start of a depth-first search. The first full match is
			// returned, and null means no start worked.
			Dictionary<GameObject, int[]> cells = Cells(tiles);
			foreach (GameObject start in tiles)
			{
				List<GameObject> path = new List<GameObject> { start };
				if (Extend(path, cells, word))
					return path;
			}
			return null;
		}

		/// <summary>
		/// The path list is changed in place: on success it holds the whole path, and on failure it
		/// is back to what it was on entry.
		/// </summary>
		static bool Extend(List<GameObject> path, Dictionary<GameObject, int[]> cells, string word)
		{
			GameObject end = path[path.Count - 1];
			// The last tile must show the word's letter at that position; the caller passes the
			// word already lowercased.
			if (Letter(end).ToLowerInvariant() != word[path.Count - 1].ToString())
				return false;
			if (path.Count == word.Length)
				return true;
			// Any unused tile at most one row and one column away is a neighbour, diagonals
			// included. For "cat", C then A then T succeeds once the path is three long.
			foreach (GameObject next in cells.Keys)
			{
				if (path.Contains(next) || Math.Abs(cells[next][0] - cells[end][0]) > 1 || Math.Abs(cells[next][1] - cells[end][1]) > 1)
					continue;
				path.Add(next);
				if (Extend(path, cells, word))
					return true;
				// Backtracks so the next neighbour is tried from the same path.
				path.RemoveAt(path.Count - 1);
			}
			return false;
		}
		#endregion

		#region Screen
		static bool IsActive(GameObject go)
		{
			// An object counts as active only if it and every ancestor are active themselves.
			for (Transform t = go.transform; t != null; t = t.parent)
				if (!t.gameObject.activeSelf)
					return false;
			return true;
		}

		static bool IsShown(GameObject go)
		{
			// A zero x or y scale on any ancestor hides the object even when it is active.
			for (Transform t = go.transform; t != null; t = t.parent)
				if (t.localScale.x == 0 || t.localScale.y == 0)
					return false;
			return IsActive(go) && OnScreen(go) != null;
		}

		/// <summary>
		/// The first enabled camera whose view holds the object.
		/// </summary>
		static Camera OnScreen(GameObject go)
		{
			// Only the object's position is tested, not its size. The first enabled camera on an
			// active object that puts that point inside the screen wins.
			foreach (GameObject o in UnityHost.Objects)
			{
				Camera cam = o.GetComponent<Camera>();
				if (cam == null || !cam.enabled || !IsActive(o))
					continue;
				Vector3 p = cam.WorldToScreenPoint(go.transform.position);
				if (p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height)
					return cam;
			}
			return null;
		}

		static Dictionary<string, string> State()
		{
			// Keys only appear when they apply, so Changes reports them with + or - as they come
			// and go.
			Dictionary<string, string> state = new Dictionary<string, string>();
			state["scene"] = Application.loadedLevelName;
			state["layer"] = GameEngine.CurrentLayer;
			state["coins"] = _PGS.PlayerProgress.Coins.ToString();
			state["sound"] = _PGS.PlayerProgress.IsSFX ? "on" : "off";
			if (GoogleLeaderBoard.Calls.Count > 0)
				state["play games"] = GoogleLeaderBoard.Calls.Count + " calls, last: " + GoogleLeaderBoard.Calls.Last();
			if (AdMobAndroid.Calls.Count + ChartboostAndroid.Calls.Count > 0)
				state["ads"] = AdMobAndroid.Calls.Count + " AdMob calls, " + ChartboostAndroid.Calls.Count + " Chartboost calls";
			// The score, falling object and water are read only in the two scenes that play.
			if (Application.loadedLevelName == "GamePlay" || Application.loadedLevelName == "Tutorial")
			{
				state["score"] = GlobalConstant.score.ToString();
				if (GamePlay.blastObject)
					state["falling"] = GamePlay.blastObject.name + " at y " + GamePlay.blastObject.transform.position.y.ToString("0.0");
				WaterLevel water = UnityHost.Objects.Select(o => o.GetComponent<WaterLevel>()).FirstOrDefault(w => w != null);
				if (water != null && water.Water != null)
					state["water"] = WaterLevel.noOfObject + " objects in, level y " + water.Water.transform.position.y.ToString("0.00");
			}
			for (int i = 0; i < EtceteraAndroid.Alerts.Count; i++)
			{
				EtceteraAndroid.Alert alert = EtceteraAndroid.Alerts[i];
				// Alerts are numbered from 1, and their buttons are shown in brackets.
				state["alert " + (i + 1)] = (alert.Title + " | " + alert.Message).Replace("\n", " / ") + " [" + string.Join("] [", alert.Buttons) + "]";
			}
			if (!string.IsNullOrEmpty(EtceteraAndroid.LastWebViewUrl))
				state["web view"] = EtceteraAndroid.LastWebViewUrl;
			if (EtceteraAndroid.LastEmail != null)
				state["e-mail"] = EtceteraAndroid.LastEmail.Subject;
			if (UnityHost.OpenedUrls.Count > 0)
				state["opened"] = string.Join(" ", UnityHost.OpenedUrls);
			if (UnityHost.QuitCalled)
				state["quit"] = "Application.Quit called";

			// Icons whose names end in "_icon" and are shown. Those whose material has
			// _EffectAmount 0 are listed as unlocked by the name part before the first underscore,
			// so "score_icon" gives "score".
			List<GameObject> icons = UnityHost.Objects.Where(o => o.name.EndsWith("_icon") && o.renderer != null && IsShown(o)).ToList();
			if (icons.Count > 0)
				state["achievement icons"] = icons.Count + " shown, unlocked: " + string.Join(" ", icons.Where(o => o.renderer.material.GetFloat("_EffectAmount") == 0).Select(o => o.name.Split('_')[0]));
			foreach (GameObject go in UnityHost.Objects)
			{
				TextMesh mesh = go.GetComponent<TextMesh>();
				exSpriteFont font = go.GetComponent<exSpriteFont>();
				string text = mesh != null ? mesh.text : font != null ? font.text : null;
				if (string.IsNullOrEmpty(text) || !IsShown(go))
					continue;
				// Texts are keyed by hierarchy path. A repeated path gets an apostrophe added
				// until the key is free, so a second "text Popup/Title" becomes "text
				// Popup/Title'".
				string key = "text " + Path(go);
				while (state.ContainsKey(key))
					key += "'";
				state[key] = text.Replace("\n", " / ");
			}
			return state;
		}

		static string Path(GameObject go)
		{
			// Builds the path by joining names from the root down with "/".
			return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
		}

		static string Grid()
		{
			List<GameObject> tiles = Tiles();
			if (tiles.Count == 0)
				return string.Empty;
			StringBuilder grid = new StringBuilder("\ngrid:");
			// Rows come out top down, each sorted by column, as "LETTER(name)", for example
			// "A(Tile00)".
			foreach (IGrouping<int, KeyValuePair<GameObject, int[]>> row in Cells(tiles).GroupBy(c => c.Value[0]).OrderBy(g => g.Key))
				grid.Append("\n  " + string.Join("  ", row.OrderBy(c => c.Value[1]).Select(c => Letter(c.Key) + "(" + c.Key.name + ")")));
			return grid.ToString();
		}

		static string Changes()
		{
			// Keys that are new get "+", changed values get "~" with old -> new, and keys that are
			// gone get "-". The new state then becomes the baseline.
			Dictionary<string, string> now = State();
			StringBuilder changes = new StringBuilder();
			foreach (KeyValuePair<string, string> p in now)
			{
				string before;
				if (!last.TryGetValue(p.Key, out before))
					changes.AppendLine("+ " + p.Key + ": " + p.Value);
				else if (before != p.Value)
					changes.AppendLine("~ " + p.Key + ": " + before + " -> " + p.Value);
			}
			foreach (string key in last.Keys.Where(k => !now.ContainsKey(k)))
				changes.AppendLine("- " + key);
			last = now;
			string grid = Grid();
			if (grid == lastGrid)
				grid = string.Empty;
			else
				lastGrid = grid;
			return (changes.Length == 0 ? "(nothing changed)" : changes.ToString()) + grid;
		}
		#endregion
	}
}
