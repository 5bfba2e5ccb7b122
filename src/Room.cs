/*
 * Client side of room networking: it sends respawn, death and chat requests to the server and
 * receives RPCs that build colored rich-text lines for the arena log and chat. Colors come from
 * StaticComponents' colorProps, indexed by the color ID sent with each message. The static
 * instance, assigned in Start, is how PlayerComponents reports deaths.
 */
using UnityEngine;
using Newtonsoft.Json;
public class Room : uLink.MonoBehaviour {

	public static Room instance;
	public string yellowHex;
	public string purpleHex;
	public void Respaw()
	{
		// Sends the player's properties as JSON plus the color ID so the server respawns with the
		// current selection.
		networkView.RPC ("RespawPlayer", uLink.RPCMode.Server, JsonConvert.SerializeObject(StaticComponents.instance.playerAttributes.PlayerProperties), StaticComponents.instance.playerAttributes.PlayerProperties.selectedColorID);

	}

	[RPC]
	void SetRespawEnabled()
	{
		Respaw ();
	}

	[RPC]
	void UpdateLog(string _senderName, string _message, int messageColor)
	{
		// Replacing the name with itself wrapped in a color tag colors the whole sender name.
		string nameWithColor = _senderName.Replace(_senderName, "<color="+StaticComponents.instance.others.colorProps[messageColor].colorHex+">" + _senderName + "</color>");
		string message = nameWithColor + ": " + _message;

		ArenaComponents.instance.arenaChat.UpdateLog (message);

	}

	public void Death(string killerName, int killerID, int killerColor)
	{
		networkView.RPC ("Death", uLink.RPCMode.Server, killerName, killerID, killerColor, StaticComponents.instance.playerAttributes.PlayerProperties.selectedColorID);
	}

	[RPC]
	void UpdateLogPVP(string _killerName, int killerID, int killerColor, string _playerName, int playerColor, string team)
	{
		// Only the client whose network ID matches the killer counts the defeat on its HUD.
		if (killerID == uLink.Network.player.id) {
			ArenaComponents.instance.hud.DerrotouInimigo ();
		}
		string killerName = "<color="+StaticComponents.instance.others.colorProps[killerColor].colorHex+">" + _killerName + "</color>";
		string playerName = "<color="+StaticComponents.instance.others.colorProps[playerColor].colorHex+">" + _playerName + "</color>";

		string message = killerName + "<color=#a52a2aff> Defeated </color>" + playerName;

		ArenaComponents.instance.arenaChat.UpdateLog (message);

		// Team modes award a point to the given team.
		if (team != "noTeam") {
			ArenaComponents.instance.arenaConfig.SetTeamPoint (team);
		}
	}

	[RPC]
	void UpdateChat(string _senderName, string _message, int messageColor)
	{
		string nameWithColor = _senderName.Replace(_senderName, "<color="+StaticComponents.instance.others.colorProps[messageColor].colorHex+">" + _senderName + "</color>");
		string message = nameWithColor + ": " + _message;

		ArenaComponents.instance.arenaChat.UpdateChat (message);

	}

	[RPC]
	public void UpdateLogGadget(string _playerName, int playerColor, int messageID)
	{
		string playerName = "<color="+StaticComponents.instance.others.colorProps[playerColor].colorHex+">" + _playerName + "</color>";

		string logMessage = "<color="+purpleHex+"> Owned Gadget</color>";

		string message = playerName + logMessage;
		ArenaComponents.instance.arenaChat.UpdateLog (message);
	}

	public void UpdateLogGadgetSpawned()
	{
		string message = "<color="+yellowHex+"> Gadget Spawned</color>";

		ArenaComponents.instance.arenaChat.UpdateLog (message);

	}
	public void ChatMessage(string message)
	{
		networkView.RPC ("UpdateChat", uLink.RPCMode.Server, StaticComponents.instance.networkClient.playerProps.playerName, message, StaticComponents.instance.playerAttributes.PlayerProperties.selectedColorID);
	}

	void Inputs()
	{
		// F10 requests a respawn directly.
		if(Input.GetKeyDown(KeyCode.F10))
			Respaw();
	}
	void Update()
	{
		Inputs ();
	}
	void Start () {
		// instance stays null until Start runs.
		instance = this;
	}
	
}
