// What every test shares: a new save folder, the main scene built as the start builds it, typed commands.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	TimeServer timeServer;
	// Without a time server the game asks web sites that this machine can't reach; the tests ask a closed local port.
	const string NoTimeServer = "http://127.0.0.1:1/";

	protected GameTest() : this("ko-KR") { }

	protected GameTest(string culture)
	{
		Directory.CreateDirectory(SaveDir);
		Environment.SetEnvironmentVariable("GAME_SAVE_DIR", SaveDir);
		Environment.SetEnvironmentVariable("SERVER_TIME_URL", NoTimeServer);
		CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentUICulture = new CultureInfo(culture);
	}

	// A start as `dotnet run --project play` makes it: the scene, a few frames, the start screen.
	protected static void Launch()
	{
		// A start is a new process: nothing is loaded yet and the store is not set up (the game keeps both in statics).
		foreach ((Type type, string field) in new[] { (typeof(Save), "bLoad"), (typeof(PurchaserManager), "storeController"), (typeof(PurchaserManager), "extensionProvider") })
			type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Scene.Load();
		UnityEngine.Random.InitState(1);	// the same rolls every run (Static.Awake seeds from the clock)
		for (int i = 0; i < 5; i++) Engine.Frame();
	}

	// A start that goes past the start screen.
	protected static void Play()
	{
		Launch();
		Do("click StartButton");
	}

	protected static string Do(string command) => Commands.Run(command);

	// Plays frames until cond holds; false if it never did within `seconds` of real time.
	protected static bool Until(Func<bool> cond, float seconds)
	{
		for (int n = (int)(seconds * 60); n > 0; n--)
		{
			if (cond()) return true;
			Engine.Frame();
		}
		return cond();
	}

	// What the game logged while act ran.
	protected static string Logged(Action act)
	{
		var was = Console.Out;
		var sw = new StringWriter();
		Console.SetOut(sw);
		try { act(); } finally { Console.SetOut(was); }
		return sw.ToString();
	}

	protected static Static Game => Static.GetInstance;
	protected static PlayerController Player => Static.GetInstance.PlayerC;

	// The time sites' stand-in, as the start has it, named by SERVER_TIME_URL.
	protected void StartTimeServer()
	{
		timeServer = new TimeServer();
		Environment.SetEnvironmentVariable("SERVER_TIME_URL", timeServer.Url);
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("SERVER_TIME_URL", NoTimeServer);
		timeServer?.Dispose();
		try { Directory.Delete(SaveDir, true); } catch (IOException) { }
	}
}
