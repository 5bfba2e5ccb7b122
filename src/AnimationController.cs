/*
 * Records the last requested action name and fires it as an Animator trigger.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour {

	public Animator animator;
	public string currentAnimation;

	public void SetAnimation(string action)
	{
		currentAnimation = action;
		animator.SetTrigger(action);

	}

}
