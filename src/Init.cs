/*
 * Keeps an inspector-assigned Controller reference; Start does nothing.
 */
using UnityEngine;

public class Init : MonoBehaviour
{
	public Controller controller;

	void Start ()
	{
	}
}
