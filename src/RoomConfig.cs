/*
 * Stores a room's map index, game mode and flight flag, then passes the map found by that index,
 * with the other settings, to the arena config.
 */
using UnityEngine;

public class RoomConfig : MonoBehaviour {

	public int roomMap;
	public string gameMode;
	public bool roomCanFly;

	public void SetRoomConfig(int _roomMap, string _gameMode, bool _roomCanFly)
	{
		roomMap = _roomMap;
		gameMode = _gameMode;
		roomCanFly = _roomCanFly;
	}


	public void SetRoomConfig()
	{
		Map selectedMap = StaticComponents.instance.mapList.mapList [roomMap];
		ArenaComponents.instance.arenaConfig.SetArenaConfig (selectedMap, gameMode, roomCanFly);
	}
}
