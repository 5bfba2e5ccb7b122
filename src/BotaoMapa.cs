using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds only the trave Image reference, with no behaviour of its own.
/// </summary>
public class BotaoMapa : MonoBehaviour {
	public Image trave;
}
