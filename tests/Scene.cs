using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The save files, the settings and the singleton are shared: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the engine's part for the tests: the first scene's object, started and started again.
static class Scene
{
	static GameObject s_scene;

	// A first start, on a new data folder, with the game's services at the address given, else at a free
	// loopback port where nothing listens.
	public static GameConfig StartFresh(string a_strServicesUrl = null)
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", Directory.CreateTempSubdirectory("game-config-test").FullName);
		Environment.SetEnvironmentVariable("GAME_SERVICES_URL", a_strServicesUrl ?? FreeAddress());
		return Restart();
	}

	// The game closed and started again on the same data.
	public static GameConfig Restart()
	{
		if (s_scene != null) { UnityEngine.Object.Destroy(s_scene); }
		s_scene = new GameObject("GameConfig");
		s_scene.AddComponent<AudioManager>();
		s_scene.AddComponent<PlayFabManager>();
		s_scene.AddComponent<RewardedAds>();
		return s_scene.AddComponent<GameConfig>();
	}

	public static void Send(string a_strMessage) { s_scene.SendMessage(a_strMessage); }

	// What Debug.Log writes from now on.
	public static StringWriter CaptureLog()
	{
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		return log;
	}

	// A loopback address where nothing listens yet.
	public static string FreeAddress()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return "http://127.0.0.1:" + port + "/";
	}

	// The game's services, answering the links in the file given, else in links.json.
	public static GameServices StartServices(string a_strAddress, string a_strLinksFile = null)
	{
		GameServices services = new GameServices(a_strAddress, a_strLinksFile ?? Path.Combine(AppContext.BaseDirectory, "links.json"));
		services.Start();
		return services;
	}
}
