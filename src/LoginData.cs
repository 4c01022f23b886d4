using System;

// The ways a player signs in: e-mail with password, Facebook or Google.
public enum LoginMethod { None, Email, Facebook, Google }

[Serializable]
public class LoginData
{
	public string Email;
	public string Password;
	public string Username;
	public bool IsLoggedIn;
	public LoginMethod LoginMethodUsed;
	public bool IsFacebookLinked;
	public bool IsGoogleLinked;
}
