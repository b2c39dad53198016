// The start: builds the main scene, runs a few frames, then plays typed commands from standard input.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Console.OutputEncoding = System.Text.Encoding.UTF8;
		// Server time comes from the time sites' stand-in, unless the setting names another server.
		if (Environment.GetEnvironmentVariable("SERVER_TIME_URL") == null)
			Environment.SetEnvironmentVariable("SERVER_TIME_URL", new TimeServer().Url);
		Scene.Load();
		for (int i = 0; i < 5; i++) Engine.Frame();
		Console.WriteLine(Commands.Run("screen"));
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			Console.WriteLine(Commands.Run(line));
		}
		if (Engine.QuitRequested) Console.WriteLine("the game quit");
	}
}
