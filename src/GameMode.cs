/*
 * Asset that pairs a game's display name with its GameType value.
 */
using UnityEngine;

public class GameMode : ScriptableObject
{
	public string gameName;
	public GameType gameType;
}
