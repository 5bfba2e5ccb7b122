using UnityEngine;

namespace Tiled2Unity
{
	// Tile Objects are pre-made prefabs.
	// They can be placed in Tiled as Tiles mixed in with tiles that are actually part of the tile map.
	// Each prefab connected to the tile will be instantiated when that tile is imported.
	public class TileObject : MonoBehaviour
	{
		/// <summary>
		/// Plain data; this class only stores the tile size.
		/// </summary>
		public float TileWidth = 0.0f;
		public float TileHeight = 0.0f;
	}
}
