// Shared by the job tests: starts the game through the example host on a fresh data folder and drives it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Example;
using IxlaVel.Gaming.Engine;
using UnityEngine;

namespace Tests
{
	public static class TestGame
	{
		/// <summary>The data folder of the last Boot.</summary>
		public static string DataFolder { get; private set; }

		/// <summary>
		/// Starts the game on a fresh temp data folder (or on the given one, to start again on saved data) and
		/// runs frames until the main menu or the profile screen is up.
		/// </summary>
		public static void Boot(string dataFolder = null)
		{
			DataFolder = dataFolder ?? Path.Combine(TempRoot, Guid.NewGuid().ToString("N"));
			UnityHost.Log = null;
			ResetGameStatics();
			ExampleHost.Boot(DataFolder);
			RunUntil(() => Application.loadedLevelName == "MainMenu" || Application.loadedLevelName.StartsWith("ProfileUI"), 20);
		}

		/// <summary>The fresh data folders of this run, removed when it ends.</summary>
		static readonly string TempRoot = Path.Combine(Path.GetTempPath(), "wordgame-tests-" + Environment.ProcessId);

		/// <summary>
		/// The game's static fields as a fresh process holds them, taken when the tests load, before any game code runs.
		/// </summary>
		static readonly List<KeyValuePair<FieldInfo, object>> firstStatics = new List<KeyValuePair<FieldInfo, object>>();

		[ModuleInitializer]
		internal static void TakeFirstStatics()
		{
			AppDomain.CurrentDomain.ProcessExit += (sender, args) => { if (Directory.Exists(TempRoot)) Directory.Delete(TempRoot, true); };
			foreach (Type type in typeof(_PGS).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters && !t.IsDefined(typeof(CompilerGeneratedAttribute), false)))
			{
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!field.IsLiteral && !field.IsInitOnly)
						firstStatics.Add(new KeyValuePair<FieldInfo, object>(field, field.GetValue(null)));
			}
		}

		/// <summary>
		/// Puts every static field of the game back as a fresh process has it: values copied, the objects its
		/// initializers made (all made with no arguments) made anew.
		/// </summary>
		static void ResetGameStatics()
		{
			foreach (KeyValuePair<FieldInfo, object> first in firstStatics)
			{
				object value = first.Value;
				if (value is Array)
					value = ((Array)value).Clone();
				else if (value != null && !value.GetType().IsValueType && !(value is string) && value.GetType().GetConstructor(Type.EmptyTypes) != null)
					value = Activator.CreateInstance(value.GetType());
				first.Key.SetValue(null, value);
			}
		}

		/// <summary>One typed command of the example host; answers what changed.</summary>
		public static string Do(string command)
		{
			return ExampleHost.Execute(command);
		}

		/// <summary>A click at a point of the world as the camera sees it: press, a frame, release, a frame.</summary>
		public static void Tap(Camera cam, Vector3 world)
		{
			Vector3 p = cam.WorldToScreenPoint(world);
			UnityHost.MouseDown(p.x, p.y);
			UnityHost.Frame();
			UnityHost.MouseUp();
			UnityHost.Frame();
		}

		/// <summary>Runs frames until the condition holds or the seconds pass; answers the condition.</summary>
		public static bool RunUntil(Func<bool> condition, float seconds = 10)
		{
			for (float t = 0; t < seconds && !condition(); t += 0.1f)
				UnityHost.Run(0.1f);
			return condition();
		}
	}
}
