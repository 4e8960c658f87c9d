using System;
using System.IO;
using UnityEngine;

// Plays a session through the start command's own code and returns what it printed.
static class Play
{
	public static string Run(params string[] commands)
	{
		Engine.Reset();
		FacebookAndroid.Reset();
		Stubs.GameServer.Clear();
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try { Host.Program.Main(commands); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	// the commands that bring a new player from the logo to the menus as a guest
	public static readonly string[] ToMenus = { "wait 6", "tap guestButton", "wait 3" };

	public static string[] Then(this string[] first, params string[] more)
	{
		string[] all = new string[first.Length + more.Length];
		first.CopyTo(all, 0);
		more.CopyTo(all, first.Length);
		return all;
	}
}
