/*
 * Sets the status text to a success or failure message and logs it. Instance is the last
 * ProfileHandler whose Awake ran, and m_statusText must be assigned before either callback runs.
 */
using UnityEngine;
using UnityEngine.UI;

// The profile form: tells the player whether the profile was sent.
public class ProfileHandler : MonoBehaviour
{
	static ProfileHandler _instance;
	public static ProfileHandler Instance { get { return _instance; } }

	public Text m_statusText;

	void Awake()
	{
		_instance = this;
	}

	public void OnPostProfileDataSuccess()
	{
		m_statusText.text = "Your profile has been sent.";
		Debug.Log("ProfileHandler :: " + m_statusText.text);
	}

	public void OnPostProfileDataFailed()
	{
		m_statusText.text = "Your profile could not be sent. It will be sent again next time.";
		Debug.Log("ProfileHandler :: " + m_statusText.text);
	}
}
