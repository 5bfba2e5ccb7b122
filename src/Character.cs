/*
 * Holds one playable character's tuning as a ScriptableObject asset: identity and art, jump, fly,
 * movement, energy and special settings, aura and GUI placement, shop flags and game-mode flags.
 * Controller and PlayerConfig read these values at run time. characterTransformacao and
 * characterDestransformacao link assets into a chain, which PlayerConfig walks forward and back
 * when the player transforms or reverts.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class Character : ScriptableObject {
	#region Character Config
	//Char nome
	[Header("Propriedades do Personagem")]
	public string characterName;
	//Anim
	public RuntimeAnimatorController characterAnimator;
	//Face
	public Sprite characterFace;
	//Pose
	public Sprite characterPose;
	//Transformacao de personagem
    public Character characterTransformacao;
    /// <summary>
    /// Reverse link of characterTransformacao; PlayerConfig.DestransformarCharacter follows it back
    /// one step.
    /// </summary>
    public Character characterDestransformacao;
    #endregion

    #region Gameplay Config
    [Header("Atributo do personagem"), Range(0, 30)]
    public float characterDefesa;
	[Range(0, 50)]
	public float characterDamage;
    [Header("Configuração do Pulo")]
    public float jumpSpeedFirst;
    public float jumpSpeedSecond;
	[Range(0, 5)]
	public int jumpExtra;
	[Header("Configurações do voar")]
	public float flySpeed;
	/// <summary>
	/// Energy drained per second while flying; at the default of 1, a full bar of 10 lasts about
	/// ten seconds in the air.
	/// </summary>
	[Range(0, 5)]
	public float flyEnergyRate = 1;

	[Header("Configuração da Movimentação")]
	public float moveSpeed;
	public float comboSpeed;

	[Header("Configuração do Energizar do Player")]
	[Range(0, 10)]
	public float energyRate;
	/// <summary>
	/// STRate is added per second to the transformation gauge while charging; a rate of 2 fills the
	/// gauge of 10 in five seconds.
	/// </summary>
	[Range(0, 10)]
	public float STRate;

	[Header("Configuração dos Especiais")]
	public EspecialPlayerConfig especial1;
	public EspecialPlayerConfig especial2;
    [Header("Ki Blast")]
    public EspecialPlayerConfig kiBlast;

    /// <summary>
    /// True while jumpCount is at most jumpExtra. Controller counts the ground jump too, so with
    /// jumpExtra 1 a ground jump raises the count from 0 to 1, one air jump passes at count 1, and
    /// count 2 is refused.
    /// </summary>
    public bool CanJump(int jumpCount) {
        return jumpExtra >= jumpCount;
    }

    /// <summary>
    /// Any ID other than 1, including 0 or 3, returns especial2. Controller handles the ki blast
    /// (ID 3) itself before it calls this.
    /// </summary>
    public EspecialPlayerConfig GetEspecial(int especialID)
    {
        if (especialID == 1)
        {
            return especial1;
        }

        return especial2;
    }

    #endregion

    #region GUI Config
    [Header("Configurações da aura do personagem")]
	public Color characterAuraColor;
	public Color characterAuraAuxiliarColor;
	public bool auraAuxiliar;

	[Header("Animator da Aura")]
	public AnimatorOverrideController auraClip;
    public AnimatorOverrideController auraRaioClip;
    
    [Header("Configuração da GUI do personagem")]
	public Vector3 characterGUIPos = new Vector3(0, 1, 0);
	public Vector3 characterAuraSize = Vector3.one;
    #endregion

    #region Store Config
    [Header("Configurações da Loja")]
	public bool isCash;
	public bool isDefault;
	public bool isHidden;
	public bool isEvent;
	/// <summary>
	/// Stored as the anti-cheat ObscuredInt, so the price is held masked in memory and converts
	/// implicitly to int when read.
	/// </summary>
	public ObscuredInt characterPrice;
	#endregion

	#region Outros
    [Header("Configuração dos modos de jogo")]
    public bool gameMaster;
    public bool modoIniciante;
    public bool modoVilao;
    public bool godMode;
	public bool deathMatchMode = true;
    #endregion
}
