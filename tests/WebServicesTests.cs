/*
 * Runs a local game-services endpoint through the Scene helpers and checks what GameConfig keeps
 * and sends. Links fetched from the server are stored in PlayerPrefs under the server tag and come
 * back after a restart. Built-in values are used when there is neither a server nor a stored copy.
 * Profile posts are recorded by the service, marked as submitted and reported in a ProfileHandler
 * status text.
 */
using System.IO;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WebServicesTests
{
	[Fact]
	public void LinksFromTheServerAreKeptInPlayerPrefsAndGoRound()
	{
		string address = Scene.FreeAddress();
		GameServices services = Scene.StartServices(address);
		GameConfig config = Scene.StartFresh(address);
		services.Stop();

		Assert.Contains("https://links.example/video/2", PlayerPrefs.GetString(GameConfig.SERVER_TAG));
		// The test expects repeated reads of YoutubeUrl to give video/1, then video/2, then
		// video/1 again.
		Assert.Equal("https://links.example/video/1", config.YoutubeUrl);
		Assert.Equal("https://links.example/video/2", config.YoutubeUrl);
		Assert.Equal("https://links.example/video/1", config.YoutubeUrl);
		Assert.Equal("https://links.example/facebook/1", config.FacebookUrl);
		Assert.Equal("https://links.example/twitter/1", config.TwitterUrl);
		Assert.Equal("https://links.example/googleplus/1", config.GooglePlusUrl);
		Assert.Equal("https://links.example/store/2", config.StoreLink);
		Assert.Equal(2, config.NotificationList.Length);

		// The first notification is marked read and saved before Restart, so the assertion after
		// it checks that the flag survives in the stored copy.
		config.NotificationList[0].IsRead = true;
		config.SaveServerData();
		config = Scene.Restart();
		Assert.True(config.NotificationList[0].IsRead);
		Assert.Equal("https://links.example/video/1", config.YoutubeUrl);

		string signInPage = Path.GetTempFileName();
		File.WriteAllText(signInPage, "<html>Sign in to this Wi-Fi</html>");
		// This time the service answers with an HTML sign-in page instead of link data. The later
		// restart still yields video/1, so the stored links are expected to stay in place.
		services = Scene.StartServices(address, signInPage);
		Scene.Restart();
		services.Stop();
		Assert.Equal("https://links.example/video/1", Scene.Restart().YoutubeUrl);
	}

	[Fact]
	public void WithNoServerAndNoCopyTheBuiltInLinkIsUsed()
	{
		GameConfig config = Scene.StartFresh();

		Assert.StartsWith("https://www.youtube.com/", config.YoutubeUrl);
		Assert.Empty(config.NotificationList);
		// With no server, all four of these links are expected to be empty strings.
		Assert.Equal("", config.FacebookUrl + config.TwitterUrl + config.GooglePlusUrl + config.StoreLink);
	}

	[Fact]
	public void PostedProfileReachesTheServiceAndIsMarkedSent()
	{
		string address = Scene.FreeAddress();
		GameServices services = Scene.StartServices(address);
		Scene.StartFresh(address);
		Text status = MakeProfileForm();

		GameConfig.Instance.RequestPostProfileData(NewProfile("ann"));
		services.Stop();

		// The service records raw request bodies, and the profile fields sit under "profileData".
		JsonElement profile = JsonDocument.Parse(Assert.Single(services.ReceivedProfiles)).RootElement.GetProperty("profileData");
		Assert.Equal("ann", profile.GetProperty("UserName").GetString());
		// NewProfile sets only the user name, so Platform and Device are expected to be filled in
		// when the profile is posted.
		Assert.Equal("Android", profile.GetProperty("Platform").GetString());
		Assert.Equal(SystemInfo.deviceModel, profile.GetProperty("Device").GetString());
		Assert.Equal(1, PlayerPrefs.GetInt(GameConfig.PROFILEDATA_HAS_SUBMITTED_TAG));
		Assert.Equal("Your profile has been sent.", status.text);
		Object.Destroy(status.gameObject);
	}

	[Fact]
	public void ProfileThatFailsIsPostedAgainAtTheNextStart()
	{
		string address = Scene.FreeAddress();
		GameServices services = Scene.StartServices(address);
		GameConfig config = Scene.StartFresh(address);
		Text status = MakeProfileForm();
		config.RequestPostProfileData(NewProfile("ann"));
		services.Stop();

		// The service has been stopped, so this post is expected to fail.
		config.RequestPostProfileData(NewProfile("bob"));
		Assert.StartsWith("Your profile could not be sent.", status.text);

		services = Scene.StartServices(address);
		Scene.Restart();
		services.Stop();
		// The new service instance receives only bob's profile, and it gets it during the restart.
		Assert.Contains("\"bob\"", Assert.Single(services.ReceivedProfiles));
		Assert.Equal("Your profile has been sent.", status.text);
		Object.Destroy(status.gameObject);
	}

	/// <summary>
	/// Links a fresh Text to the handler's m_statusText so the tests can read its messages. Callers
	/// destroy the object afterwards.
	/// </summary>
	static Text MakeProfileForm()
	{
		GameObject form = new GameObject("ProfileForm");
		Text status = form.AddComponent<Text>();
		form.AddComponent<ProfileHandler>().m_statusText = status;
		return status;
	}

	/// <summary>
	/// The PlayFabId is derived from the user name, so "ann" gives "P-ann".
	/// </summary>
	static GameConfig.ProfileData NewProfile(string a_strUserName)
	{
		return new GameConfig.ProfileData { profileData = new GameConfig.SubProfileData { UserName = a_strUserName }, PlayFabId = "P-" + a_strUserName };
	}
}
