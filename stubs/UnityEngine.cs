// Stand-in for the Unity engine, which does not run here: only the engine members the game's scripts
// call, written from those calls. It is not Unity; it lets the scripts build and run in a plain .NET process.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Object
	{
		bool m_bDestroyed;

		public static void Destroy(Object a_object)
		{
			a_object.m_bDestroyed = true;
			if (a_object is GameObject gameObject)
			{
				foreach (Component component in gameObject.m_lstComponents) { component.m_bDestroyed = true; }
			}
		}

		public static void DontDestroyOnLoad(Object a_object) { }

		// As in the engine, a destroyed object is false and compares equal to null.
		public static implicit operator bool(Object a_object) { return !ReferenceEquals(a_object, null) && !a_object.m_bDestroyed; }
		public static bool operator ==(Object a_first, Object a_second)
		{
			if (!a_first || !a_second) { return !a_first && !a_second; }
			return ReferenceEquals(a_first, a_second);
		}
		public static bool operator !=(Object a_first, Object a_second) { return !(a_first == a_second); }
		public override bool Equals(object a_other) { return this == (a_other as Object); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> m_lstComponents = new List<Component>();
		public string name;

		public GameObject(string a_strName) { name = a_strName; }

		// Attaches the component and runs its Awake, as the engine does.
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			m_lstComponents.Add(component);
			Invoke(component, "Awake");
			return component;
		}

		public void SendMessage(string a_strMethodName)
		{
			foreach (Component component in m_lstComponents.ToArray()) { Invoke(component, a_strMethodName); }
		}

		static void Invoke(Component a_component, string a_strMethodName)
		{
			MethodInfo method = a_component.GetType().GetMethod(a_strMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			try { method?.Invoke(a_component, null); }
			catch (TargetInvocationException exception) { ExceptionDispatchInfo.Capture(exception.InnerException).Throw(); }
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
	}

	public class MonoBehaviour : Component
	{
		// Runs the coroutine through; what it waits for (a WWW) is already done. As in the engine, an
		// exception ends the coroutine and is logged, and does not reach the caller.
		public void StartCoroutine(IEnumerator a_routine)
		{
			try { while (a_routine.MoveNext()) { } }
			catch (Exception e) { Debug.Log(e); }
		}
	}

	public static class Debug
	{
		public static void Log(object a_message) { Console.WriteLine(a_message); }
	}

	public static class Random
	{
		static readonly System.Random s_random = new System.Random();
		public static float Range(float a_fMin, float a_fMax) { return a_fMin + (float)s_random.NextDouble() * (a_fMax - a_fMin); }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int sleepTimeout { get; set; }
	}

	public static class SystemInfo
	{
		public static string deviceName { get { return Environment.MachineName; } }
		public static string deviceModel { get { return RuntimeInformation.OSArchitecture + " " + Environment.ProcessorCount + "-core machine"; } }
		public static string deviceType { get { return "Desktop"; } }
		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
		public static string operatingSystemFamily { get { return OperatingSystem.IsWindows() ? "Windows" : OperatingSystem.IsMacOS() ? "MacOSX" : "Linux"; } }
	}

	public static class Application
	{
		// The setting GAME_DATA_PATH, else a folder under the user's local data; created when missing.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path)) { path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "GameConfig"); }
				Directory.CreateDirectory(path);
				return path;
			}
		}
	}

	// Kept in a file in persistentDataPath, so that they last from one start to the next.
	public static class PlayerPrefs
	{
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string> Load()
		{
			if (!File.Exists(FilePath)) { return new Dictionary<string, string>(); }
			return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath));
		}

		static void Save(Dictionary<string, string> a_prefs) { File.WriteAllText(FilePath, JsonSerializer.Serialize(a_prefs)); }

		public static string GetString(string a_strKey) { return Load().TryGetValue(a_strKey, out string value) ? value : ""; }
		public static int GetInt(string a_strKey) { return int.TryParse(GetString(a_strKey), out int value) ? value : 0; }
		public static void SetInt(string a_strKey, int a_iValue) { SetString(a_strKey, a_iValue.ToString()); }

		public static void SetString(string a_strKey, string a_strValue)
		{
			Dictionary<string, string> prefs = Load();
			prefs[a_strKey] = a_strValue;
			Save(prefs);
		}

		public static void DeleteKey(string a_strKey)
		{
			Dictionary<string, string> prefs = Load();
			prefs.Remove(a_strKey);
			Save(prefs);
		}
	}

	// Public fields, handed on to System.Text.Json.
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions s_options = new JsonSerializerOptions { IncludeFields = true };
		public static T FromJson<T>(string a_strJson) { return JsonSerializer.Deserialize<T>(a_strJson, s_options); }
		public static string ToJson(object a_object) { return JsonSerializer.Serialize(a_object, a_object.GetType(), s_options); }
	}

	// A real HTTP request, done when it is made: a GET, or a POST of the bytes with the headers.
	// When the setting GAME_SERVICES_URL is set, it goes to that address with the URL's path and query.
	public class WWW
	{
		static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public string text;
		public string error;

		public WWW(string a_strUrl) : this(a_strUrl, null, null) { }

		public WWW(string a_strUrl, byte[] a_postData, Dictionary<string, string> a_headers)
		{
			Uri uri = new Uri(a_strUrl);
			string servicesUrl = Environment.GetEnvironmentVariable("GAME_SERVICES_URL");
			if (!string.IsNullOrEmpty(servicesUrl)) { uri = new Uri(new Uri(servicesUrl), uri.PathAndQuery); }

			HttpRequestMessage request = new HttpRequestMessage(a_postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
			if (a_postData != null) { request.Content = new ByteArrayContent(a_postData); }
			foreach (KeyValuePair<string, string> header in a_headers ?? new Dictionary<string, string>())
			{
				if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value)) { request.Content?.Headers.TryAddWithoutValidation(header.Key, header.Value); }
			}
			try
			{
				using HttpResponseMessage response = s_client.Send(request);
				text = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
				if (!response.IsSuccessStatusCode) { error = (int)response.StatusCode + " " + response.ReasonPhrase; }
			}
			catch (Exception exception) when (exception is HttpRequestException || exception is TaskCanceledException)
			{
				error = exception.Message;
			}
		}
	}

	public class Sprite : Object { }

	public class AudioSource : Component
	{
		public bool mute;
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}
}
