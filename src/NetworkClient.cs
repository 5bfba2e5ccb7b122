/*
 * Runs the client side of uLink play. It connects to a configured host, sends requests to the
 * server by RPC, and handles the server's RPC replies by updating the menu, the room configuration
 * or the scene. isPlaying is set when the server confirms a group join and cleared on leaving or
 * disconnecting, and it decides where a disconnect sends the player. The room list fetched by
 * GetRoomList is kept so that a later room join can look up that room's flight setting.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using uLink;

public class NetworkClient : uLink.MonoBehaviour {

	[Header("Configuração Lua")]
	public ConfiguracaoBase configuracaoLua;
	public PlayerProps playerProps;
	/// <summary>
	/// This is true from uLink_PlayerJoinedGroup until AbandonarPartidaCallback or a handled
	/// disconnect.
	/// </summary>
	private bool isPlaying = false;
	/// <summary>
	/// This is set only after the server's ConectadoComSucesso RPC, not when the raw connection
	/// opens.
	/// </summary>
	public bool isConnected = false;

	/// <summary>
	/// ServerList replaces this list, and uLink_ConnectedToRoom searches it by groupID.
	/// </summary>
	public List<RoomProps> roomList = new List<RoomProps>();

	public void ConnectServer(int hostID){
		// The address and port come from the shared configuration at index hostID, while the
		// version sent comes from this component's own configuracaoLua, and the player name is
		// sent with them.
		uLink.Network.Connect(StaticComponents.instance.configuracaoLua.gameHostConfig[hostID].ipToConnect, StaticComponents.instance.configuracaoLua.gameHostConfig[hostID].port, string.Empty, configuracaoLua.gameVersion, playerProps.playerName);//Conecta no servidor
	}

	[UnityEngine.RPC]
	public void FailedVersion(){
		GameComponents.instance.configuracaoMenu.Error("Update you game");
	}
	
	[UnityEngine.RPC]
	void Error(string error){
		GameComponents.instance.configuracaoMenu.Error(error);
	}
	
	[UnityEngine.RPC]
	public void ConectadoComSucesso(int coinRate){
		// The server's coin rate is stored before the menu is told that the connection succeeded.
		configuracaoLua.coinRate = coinRate;
		GameComponents.instance.configuracaoMenu.ConectadoComSucesso();
		isConnected = true;
	}
	
	void uLink_OnConnectedToServer(){

	}
	
	void uLink_OnFailedToConnect(uLink.NetworkConnectionError error){
		// A full server, a timeout or an unreachable host all give the player the retry notice.
		GameComponents.instance.configuracaoMenu.ConexaoFalhou();
	}
	
	void uLink_OnDisconnectedFromServer(uLink.NetworkDisconnection error){
		// Both handled kinds of disconnection act alike: during a match or in the Loja scene,
		// scene 1 is loaded, and otherwise the menu shows the disconnect. Any other value leaves
		// the state unchanged.
		if(error == uLink.NetworkDisconnection.LostConnection){//Caiu
			isConnected = false;
			if(isPlaying){
				isPlaying = false;
				Application.LoadLevel(1);
			}
			else{
				if(Application.loadedLevelName == "Loja"){
					Application.LoadLevel(1);
				}
				else{
					GameComponents.instance.configuracaoMenu.Desconectado();
				}
			}
		}
		else if(error == uLink.NetworkDisconnection.Disconnected){//Desconectar manualmente
			isConnected = false;
			if(isPlaying){
				isPlaying = false;
				Application.LoadLevel(1);
			}
			else{
				if(Application.loadedLevelName == "Loja"){
					Application.LoadLevel(1);
				}
				else{
					GameComponents.instance.configuracaoMenu.Desconectado();
				}
			}
		}
	}

	public void GetRoomList(){
		networkView.RPC("ServerList", uLink.RPCMode.Server);
	}
	
	[UnityEngine.RPC]
	void ServerList(string message){
		// The deserialized list then replaces this instance rather than filling it.
		roomList.Clear();
		roomList = JsonConvert.DeserializeObject<List<RoomProps>>(message);
		GameComponents.instance.configuracaoMenu.SetRoomList(roomList);
	}

	public void CreateRoom(string roomName, string roomPassword, int roomMap, int maxPlayer, string gameMode, bool canFly, bool roomGadgets){
		networkView.RPC("CreateRoom", uLink.RPCMode.Server, roomName, roomPassword, roomMap, maxPlayer, gameMode, canFly, roomGadgets);
	}

	[UnityEngine.RPC]
	void uLink_ConnectedToRoom(int roomID, int roomMap, string gameMode){
		print("Connected to Room");
		// A joined room's map, mode and flight come from the server and the room list, as CriarSala sets them for a new one.
		RoomProps room = roomList.Find(x => x.groupID == roomID);
		StaticComponents.instance.roomConfig.SetRoomConfig(roomMap, gameMode, room != null ? room.roomCanFly : StaticComponents.instance.roomConfig.roomCanFly);
		// Loading scene 3 triggers OnLevelWasLoaded, which applies the stored room settings.
		Application.LoadLevel(3);
	}

	public void JoinPlayerGroup(){
		print("Chamei A");
		networkView.RPC("JoinPlayerToGroup", uLink.RPCMode.Server);
	}

	/// <summary>
	/// This runs for every loaded scene, but only scene 3 applies the room settings and switches to
	/// battle music.
	/// </summary>
	void OnLevelWasLoaded(int id){
		if(id == 3){//Playground
			print("load room");
			StaticComponents.instance.roomConfig.SetRoomConfig();
			StaticComponents.instance.soundManager.SetBattleSound();
		}
	}

	[UnityEngine.RPC]
	void uLink_PlayerJoinedGroup(int placarA, int placarB){
		// Marking the match as active makes a later disconnect return to scene 1.
		isPlaying = true;
		ArenaComponents.instance.arenaConfig.UpdateTeamScore(placarA, placarB);
		ArenaComponents.instance.arenaConfig.PlayerReadyToPlay();
	}

	[UnityEngine.RPC]
	public void AbandonarPartida(){
		StaticComponents.instance.soundManager.SetMenuSound();
		networkView.RPC("AbandonarPartida", uLink.RPCMode.Server);
	}

	[UnityEngine.RPC]
	public void AbandonarPartidaCallback(){
		isPlaying = false;
		// The kill count of the match just ended is submitted as the leaderboard score.
		GooglePlayManager.SetGooglePlayScore("YOUR_LEADERBOARD_ID", ArenaComponents.instance.hud.totalKillCount);
		Application.LoadLevel(1);
		// The accumulated amount of this currency is paid out after the match ends.
		StaticComponents.instance.dinheiroManager.GetDinheiro("Diamante Amarelo").PagarDinheiroAcumulado();
	}

	public void SetCoinEvent(int coinRate){
		networkView.RPC("SetCoinRate", uLink.RPCMode.Server, coinRate);
	}

	[UnityEngine.RPC]
	public void CoinEventFeedback(int coinRate){
		// This confirmation writes to configuracaoBase, while ConectadoComSucesso writes the rate
		// to configuracaoLua.
		StaticComponents.instance.configuracaoBase.coinRate = coinRate;
		print("valor modificado");
	}

	public void ConnectRandomRoom(){
		networkView.RPC("ConnectRandomRoom", uLink.RPCMode.Server);
	}

	public void ConnectRoom(int roomID){
		networkView.RPC("ConnectRoom", uLink.RPCMode.Server, roomID);
	}

	/// <summary>
	/// F5 and F6 request server counts and a debug listing, which GetServerInfos and DebugList
	/// print. This is polled every frame from Update.
	/// </summary>
	void Inputs(){
		if(Input.GetKeyDown(KeyCode.F5)){
			networkView.RPC ("GetServerInfos", uLink.RPCMode.Server);
		}
		
		if(Input.GetKeyDown(KeyCode.F6)){
			networkView.RPC ("DebugList", uLink.RPCMode.Server);
		}
	}

	[UnityEngine.RPC]
	void GetServerInfos(int playerCount, int roomCount){
		print ("Player Count: " + playerCount);
		print ("Room Count: " + roomCount);
	}

	[UnityEngine.RPC]
	void DebugList(string list){
		print (list);
	}

	void Update(){
		Inputs();
	}
}
