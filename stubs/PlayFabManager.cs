// Stand-in for the PlayFab sign-in, which can't be reached here: it only holds the signed-in player's
// id, set by whoever answers the sign-in.
using UnityEngine;

public class PlayFabManager : MonoBehaviour
{
	static PlayFabManager _instance;
	public static PlayFabManager Instance { get { return _instance; } }

	public string PlayFabID { get; set; }

	void Awake()
	{
		_instance = this;
	}
}
