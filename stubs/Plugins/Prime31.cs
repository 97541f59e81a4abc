// Stand-in for Prime31's shared helpers (P31Error, Utils): an error with a message, and logging through Debug.Log.
using System.Collections;
using System.Text;
using UnityEngine;

namespace Prime31
{
	public class P31Error
	{
		public string message;

		public override string ToString()
		{
			return message;
		}
	}

	public class Utils
	{
		public static void logObject(object obj)
		{
			IDictionary dictionary = obj as IDictionary;
			if (dictionary == null)
			{
				Debug.Log(obj == null ? "null" : obj.ToString());
				return;
			}
			StringBuilder text = new StringBuilder();
			foreach (DictionaryEntry entry in dictionary)
				text.Append(entry.Key).Append(": ").Append(entry.Value).Append('\n');
			Debug.Log(text.ToString());
		}
	}
}
