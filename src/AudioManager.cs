/*
 * Keeps one music and one sound-effects AudioSource on its own object and mutes or unmutes each on
 * request, logging the new state. Instance is the last AudioManager whose Awake ran.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	static AudioManager _instance;
	public static AudioManager Instance { get { return _instance; } }

	AudioSource m_musicSource;
	AudioSource m_sfxSource;

	void Awake()
	{
		_instance = this;
		// Both sources are created here, so the mute methods throw until Awake has run, because
		// the fields are still null.
		m_musicSource = gameObject.AddComponent<AudioSource>();
		m_sfxSource = gameObject.AddComponent<AudioSource>();
	}

	public void OnMusicSwitchedOff() { m_musicSource.mute = true; Debug.Log("AudioManager :: Music muted : " + m_musicSource.mute); }
	public void OnMusicSwitchedOn() { m_musicSource.mute = false; Debug.Log("AudioManager :: Music muted : " + m_musicSource.mute); }
	public void OnSFXSwitchedOff() { m_sfxSource.mute = true; Debug.Log("AudioManager :: SFX muted : " + m_sfxSource.mute); }
	public void OnSFXSwitchedOn() { m_sfxSource.mute = false; Debug.Log("AudioManager :: SFX muted : " + m_sfxSource.mute); }
}
