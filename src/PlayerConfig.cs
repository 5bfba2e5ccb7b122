/*
 * Serializable bundle of a player's components (body, animation, character asset, special and
 * callback helpers, network components, aura objects) with small helpers over them. Because it is
 * a struct, its methods change only the instance they are called on. Controller calls them on its
 * stored field, so UpdateCharacter and DestransformarCharacter replace the character held there.
 */
using UnityEngine;
using System;

[Serializable]
public struct PlayerConfig {
    #region Componentes
    public Rigidbody2D rb;
    public Transform animationObj;
    public AnimationController animationController;
	public Character character;
	public PlayerEspecial playerEspecial;
	public PlayerCallback playerCallback;

	public PlayerComponents playerComponentes;

	[Header("Configuração do energizar do player")]
	public GameObject energizarObj;
	public Animator auraAnimator;
	public GameObject energizarAuxiliarOBj;
	#endregion

	/// <summary>
	/// True when horizontal speed rounds to zero; 0.4 or -0.4 counts as still, while 0.6 does not.
	/// </summary>
	public bool IsVelocityX()
    {
        return Mathf.Round(rb.velocity.x) == 0;
    }

    public bool IsVelocityY()
    {
        return Mathf.Round(rb.velocity.y) == 0;
    }

    public void ResetRb()
    {
        rb.velocity = Vector2.zero;
    }


    public void Energizando(bool active)
    {
        energizarObj.SetActive(active);
    }

    /// <summary>
    /// Shows the aura and fires its Transformar trigger; ResetAura hides it again.
    /// </summary>
    public void TransformarAura()
    {
        Energizando(true);
        auraAnimator.SetTrigger("Transformar");
    }

    public void ResetAura()
    {
        Energizando(false);
    }

	#region Transformacao
	/// <summary>
	/// Steps to the next form and reapplies its look. Child 1 of the aura object takes the main
	/// aura color and child 0 the auxiliary color. The auxiliary aura is switched on or off, and
	/// the animator gets the new form's controller.
	/// </summary>
	public void UpdateCharacter()
    {
        character = character.characterTransformacao;
        energizarObj.transform.GetChild(1).GetComponent<SpriteRenderer>().color = character.characterAuraColor;
        energizarObj.transform.GetChild(0).GetComponent<SpriteRenderer>().color = character.characterAuraAuxiliarColor;
        energizarAuxiliarOBj.SetActive(character.auraAuxiliar);
        animationController.animator.runtimeAnimatorController = character.characterAnimator;
    }

    /// <summary>
    /// Same steps as UpdateCharacter, following the link back to the previous form.
    /// </summary>
    public void DestransformarCharacter()
    {
        character = character.characterDestransformacao;
        energizarObj.transform.GetChild(1).GetComponent<SpriteRenderer>().color = character.characterAuraColor;
        energizarObj.transform.GetChild(0).GetComponent<SpriteRenderer>().color = character.characterAuraAuxiliarColor;
        energizarAuxiliarOBj.SetActive(character.auraAuxiliar);
        animationController.animator.runtimeAnimatorController = character.characterAnimator;
    }
    #endregion
}
