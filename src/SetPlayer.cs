/*
 * Swaps the animator controller to the given character's; a null character only logs and changes
 * nothing.
 */
using UnityEngine;

public class SetPlayer : Tools
{
	public Controller controller;
    public AnimationController animationController;

    public void SetCharacter(Character character)
    {
        if(character == null)
        {
            debug("Sem transformacoes");
            return;
        }

        animationController.animator.runtimeAnimatorController = character.characterAnimator;
    }
}
