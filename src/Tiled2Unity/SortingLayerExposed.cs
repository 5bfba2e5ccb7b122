using UnityEngine;

namespace Tiled2Unity
{
	// This extension allows us to view the SortingLayerID and SortingOrder in the inspector
	// It does not need any 'value' added to it, it just needs to exist for the GameObject
	public class SortingLayerExposed : MonoBehaviour
	{
	}
}
