/*
 * Switches the visible menu group behind a tween. TrocarMenu(int) records the previous and new
 * group ids and starts the tween. TrocarMenuCallback then hides every entry of the old group,
 * shows every entry of the new one and runs the tween again. The parameterless TrocarMenu waits
 * 0.25 seconds before calling the callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Menu : MonoBehaviour {
	public MenuGroup[] menus;
	public EasyTween tween;
	public int lastSelectedMenuID;
	public int menuID;

	public void TrocarMenu(int _menuID){
		// The old id is stored so that the callback knows which group to hide.
		lastSelectedMenuID = menuID;
		menuID = _menuID;
		tween.OpenCloseObjectAnimation();
	}

	/// <summary>
	/// When both ids are equal, the group is hidden and then shown again, so it ends up visible.
	/// </summary>
	public void TrocarMenuCallback(){
		for(int i = 0; i < menus[lastSelectedMenuID].menus.Count; i++){
			menus[lastSelectedMenuID].menus[i].gameObject.SetActive(false);
			menus[lastSelectedMenuID].menus[i].blocksRaycasts = false;
			menus[lastSelectedMenuID].menus[i].interactable = false;
		}
		for(int i = 0; i < menus[menuID].menus.Count; i++){
			menus[menuID].menus[i].gameObject.SetActive(true);
			menus[menuID].menus[i].blocksRaycasts = true;
			menus[menuID].menus[i].interactable = true;
		}
		tween.OpenCloseObjectAnimation();
	}

	public void TrocarMenu(){
		StartCoroutine("trocarMenu");
	}

	IEnumerator trocarMenu(){
		yield return new WaitForSeconds(0.25f);
		TrocarMenuCallback();
	}
}
