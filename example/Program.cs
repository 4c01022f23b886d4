// Plays the engine's part: makes the first scene's object, so that Awake runs, then pauses and quits the game.
using UnityEngine;

GameObject scene = new GameObject("GameConfig");
scene.AddComponent<AudioManager>();
scene.AddComponent<PlayFabManager>();
scene.AddComponent<RewardedAds>();
scene.AddComponent<GameConfig>();

scene.SendMessage("OnApplicationPause");
scene.SendMessage("OnApplicationQuit");
Debug.Log("Example :: the save files are in " + Application.persistentDataPath);
