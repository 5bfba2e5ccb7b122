/*
 * Loads a scene by its build index through Application.LoadLevel.
 */
using UnityEngine;

public class TrocarMenu : MonoBehaviour
{

	public void TrocarCena (int menuID)
	{
		Application.LoadLevel(menuID);
	}

}
