// Stand-in for the Fuse Powered analytics and ad plug-in (FuseAPI, FuseBoxAnalytics): records each event and ad call.
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class FuseAPI
{
	public static List<string> Events = new List<string>();

	public static void Reset()
	{
		Events.Clear();
	}

	public static void RegisterEvent(string name, Hashtable values)
	{
		StringBuilder line = new StringBuilder(name);
		foreach (DictionaryEntry entry in values)
			line.Append(' ').Append(entry.Key).Append('=').Append(entry.Value);
		Events.Add(line.ToString());
	}
}

public class FuseBoxAnalytics
{
	public static List<string> Calls = new List<string>();

	public static void Reset()
	{
		Calls.Clear();
	}

	public static void ShowAds()
	{
		Calls.Add("ShowAds");
	}
}
