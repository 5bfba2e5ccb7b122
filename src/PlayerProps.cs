/*
 * Plain serializable records for a server address entry and the player's name, privilege, map and
 * group.
 */
using UnityEngine;

[System.Serializable]
public class ClientConfig{
	public string country;
	public string ipToConnect;
	public int port;
}

[System.Serializable]
public class PlayerProps{
	public string playerName;
	public bool playerPrivilegy;
	public int playerCurrentMap;
	public int playerCurrentGroup;
}
