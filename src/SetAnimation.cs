/*
 * Only holds an AnimationController reference set in the Inspector.
 */
using UnityEngine;

public class SetAnimation : MonoBehaviour {
	
	public AnimationController animationController;
}
