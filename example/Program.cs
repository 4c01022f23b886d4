// Plays the engine's part: makes the first scene's object, so that Awake runs, then pauses and quits the
// game. It also hosts the game's web services (stubs/GameServices.cs) on a free loopback port.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

TcpListener portFinder = new TcpListener(IPAddress.Loopback, 0);
portFinder.Start();
string servicesUrl = "http://127.0.0.1:" + ((IPEndPoint)portFinder.LocalEndpoint).Port + "/";
portFinder.Stop();
GameServices services = new GameServices(servicesUrl, Path.Combine(AppContext.BaseDirectory, "links.json"));
services.Start();
Environment.SetEnvironmentVariable("GAME_SERVICES_URL", servicesUrl);

GameObject scene = new GameObject("GameConfig");
scene.AddComponent<AudioManager>();
scene.AddComponent<PlayFabManager>();
scene.AddComponent<RewardedAds>();
scene.AddComponent<GameConfig>();
Debug.Log("Example :: the video link the game would open : " + GameConfig.Instance.YoutubeUrl);

scene.SendMessage("OnApplicationPause");
scene.SendMessage("OnApplicationQuit");
services.Stop();
Debug.Log("Example :: the save files are in " + Application.persistentDataPath);
