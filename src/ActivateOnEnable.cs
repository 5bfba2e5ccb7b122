using UnityEngine;
using System.Collections;

/// <summary>
/// Esse é para o elemento mandar executar ela mesmo sem a necessidade de um comando vindo de outro objeto
/// Somente desativações que a animação starta.
/// </summary>


public class ActivateOnEnable : MonoBehaviour
{
	public EasyTween EasyTweenStart;
	
	IEnumerator Start()
	{
		// Waiting for the frame's end lets other objects finish setup first. Runs once, at Start,
		// not on every enable.
		yield return new WaitForEndOfFrame();
		EasyTweenStart.OpenCloseObjectAnimation();        
 	}
}
