/*
 * Forwards each input code it receives to the player singleton's keyboard handler.
 */
using UnityEngine;
public class AndroidKeyboard : MonoBehaviour {
	public void Input(string code)
	{
		Player.instance.AndroidKeyboard (code);
	}
	
	
}
