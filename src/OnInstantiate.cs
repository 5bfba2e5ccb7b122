/*
 * Sets up a network-instantiated player. It reads the spawn data in a fixed order (name, character
 * id, two property strings), renames the object and passes the values to PlayerComponents, and
 * only the locally owned player reports its spawn to the arena.
 */
using UnityEngine;
using uLink;

public class OnInstantiate : UnityEngine.MonoBehaviour {
	public PlayerComponents playerComponents;
	void uLink_OnNetworkInstantiate(uLink.NetworkMessageInfo info){
		// The initialData reads are sequential, so their order and types must match the order in
		// which the data was written at instantiation.
		string playerName = info.networkView.initialData.Read<string>();
		name = playerName;

		int characterID = info.networkView.initialData.Read<int>();
		string characterProperties = info.networkView.initialData.Read<string>();
		string characterPropertiesAdicional = info.networkView.initialData.Read<string>();
		playerComponents.SetCharacter(playerName, characterID, characterProperties, characterPropertiesAdicional);
		// Proxies of remote players skip this, so the arena is notified once, for the local player
		// only.
		if(!playerComponents.isProxy){
			ArenaComponents.instance.arenaConfig.PlayerSpawned();
		}
	}
}
