using System;
using System.IO;
using System.Reflection;
using UnityEngine;

// Plays a session through the start command's own code and returns what it printed.
static class Play
{
	public static string Run(params string[] commands)
	{
		return Run(null, commands);
	}

	// setup runs on the fresh world before the game starts (prefs a saved game would hold, a signed-in user)
	public static string Run(Action setup, params string[] commands)
	{
		Engine.PrefsFile = null;
		Fresh();
		setup?.Invoke();
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try { Host.Program.Main(commands); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	// the game's statics as a new process has them, taken when the tests load, before any test ran
	static readonly System.Collections.Generic.List<(FieldInfo, object)> FirstStatics = new System.Collections.Generic.List<(FieldInfo, object)>();

	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void TakeFirstStatics()
	{
		foreach (Type type in typeof(GameInfo).Assembly.GetTypes())
			if (!type.ContainsGenericParameters)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!field.IsLiteral && !field.IsInitOnly)
						FirstStatics.Add((field, field.GetValue(null)));
	}

	// a new process: the game's statics back to their first values (collections empty), a fresh world
	static void Fresh()
	{
		foreach ((FieldInfo field, object first) in FirstStatics)
			field.SetValue(null, first is System.Collections.ICollection && !(first is Array) ? Activator.CreateInstance(first.GetType()) : first);
		Engine.Reset();
		FacebookAndroid.Reset();
		FacebookAndroid.UserId = FacebookAndroid.UserName = null;
		Stubs.GameServer.Clear();
	}

	// a saved game: a new player's first session to the menus, then `change` to its prefs, saved as the
	// game saves them, and the game closed; the next session starts from there
	public static Action SavedGame(Action change)
	{
		return () =>
		{
			Run(ToMenus);
			change();
			Engine.PrefsFile = Path.GetTempFileName();
			PlayerPrefs.Save();
			Fresh();
		};
	}

	// a saved game holding these prefs: key, value, key, value ... (an int is saved as an int, else as a string)
	public static Action Saved(params object[] prefs)
	{
		return SavedGame(() =>
		{
			for (int i = 0; i < prefs.Length; i += 2)
				if (prefs[i + 1] is int n)
					PlayerPrefs.SetInt((string)prefs[i], n);
				else
					PlayerPrefs.SetString((string)prefs[i], (string)prefs[i + 1]);
		});
	}

	// `run` on a device whose culture writes decimals with a comma
	public static T WithCommas<T>(Func<T> run)
	{
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		try { return run(); }
		finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
	}

	// the commands that bring a new player from the logo to the menus as a guest
	public static readonly string[] ToMenus = { "wait 6", "tap guestButton", "wait 3" };

	// what the n-th (from 1) playing of `command` printed
	public static string After(this string shown, string command, int n = 1)
	{
		int at = -1;
		for (int i = 0; i < n; i++)
			at = shown.IndexOf("== " + command + "\n", at + 1, StringComparison.Ordinal);
		if (at < 0)
			return null;
		int end = shown.IndexOf("\n== ", at, StringComparison.Ordinal);
		return end < 0 ? shown.Substring(at) : shown.Substring(at, end - at);
	}

	// the number a text shows ("$ 300", "12.5 s")
	public static float Number(this string shown, string name)
	{
		return float.Parse(System.Text.RegularExpressions.Regex.Match(shown, name + ": \"\\$? ?([0-9.]+)").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
	}

	public static string[] Then(this string[] first, params string[] more)
	{
		string[] all = new string[first.Length + more.Length];
		first.CopyTo(all, 0);
		more.CopyTo(all, first.Length);
		return all;
	}
}
