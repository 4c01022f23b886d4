// Stand-in for the game's two web services, which can't be reached here: an HttpListener on a loopback
// address given to it. GET /.json answers the links document read from the JSON file it is given (the
// links store that GameConfig.LoadLinksFromServer reads); a POST to .../updateInfoDetails keeps and logs
// the profile JSON and answers success (the profile service of GameConfig.PostProfileData). Anything
// else: 404. GameConfig's requests reach it when the setting GAME_SERVICES_URL names its address.
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

public class GameServices
{
	readonly HttpListener m_listener = new HttpListener();
	readonly string m_strLinksFile;
	public readonly List<string> ReceivedProfiles = new List<string>();

	// a_strAddress: e.g. http://127.0.0.1:8080/
	public GameServices(string a_strAddress, string a_strLinksFile)
	{
		m_listener.Prefixes.Add(a_strAddress);
		m_strLinksFile = a_strLinksFile;
	}

	public void Start()
	{
		m_listener.Start();
		Task.Run(Serve);
	}

	public void Stop()
	{
		m_listener.Close();
	}

	void Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try { context = m_listener.GetContext(); }
			catch (System.Exception) { return; }
			Answer(context);
		}
	}

	void Answer(HttpListenerContext a_context)
	{
		HttpListenerRequest request = a_context.Request;
		string body = "";
		if (request.HttpMethod == "GET" && request.Url.AbsolutePath == "/.json")
		{
			body = File.ReadAllText(m_strLinksFile);
		}
		else if (request.HttpMethod == "POST" && request.Url.AbsolutePath.EndsWith("/updateInfoDetails"))
		{
			string profile = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
			ReceivedProfiles.Add(profile);
			Debug.Log("GameServices :: profile received : " + profile);
			body = "{\"status\":\"success\"}";
		}
		else
		{
			a_context.Response.StatusCode = 404;
		}
		byte[] bytes = Encoding.UTF8.GetBytes(body);
		a_context.Response.ContentType = "application/json";
		a_context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		a_context.Response.Close();
	}
}
