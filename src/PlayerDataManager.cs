/*
 * Keeps a player name and a session id copied from two input fields. The Set methods read the
 * field text at call time, and the getters return null until they have been called.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerDataManager : MonoBehaviour {

	private string playerName;
	private string sessionId;

	public InputField nameInput;
	public InputField sessionIdInput;

	void Start ()
	{

	}

	public string GetPlayerName()
	{
		return playerName;
	}

	public string GetSessionId()
	{
		return sessionId;
	}

	public void SetPlayerName()
	{
		playerName = nameInput.text;
	}

	public void SetSessionId()
	{
		sessionId = sessionIdInput.text;
	}
}
