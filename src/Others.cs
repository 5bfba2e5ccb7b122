/*
 * Shared game-rule asset: spawns explosions with sound, computes damage and upgrade values, looks
 * up colors and gadget sprites by index, and applies a gadget's effect to a player's Controller.
 */
using UnityEngine;
using System.Collections.Generic;

public class Others : ScriptableObject
{
    public static Others instance;
    public GameObject[] explosaoObj;
    public List<Gadget> gadgetList = new List<Gadget>();

    public AudioClip[] explosaoSoundEffect;
    [Header("Configuracao das Cores")]
    public ColorProps[] colorProps;
    public Sprite[] gadgetsSprites; 
   

    public void Explosion(Vector3 pos)
    {
        // Picks a random explosion prefab and a random clip, and removes the effect after 1.1
        // seconds.
        GameObject explosion = Instantiate(explosaoObj[Random.Range(0, explosaoObj.Length)], pos, Quaternion.identity);
        Destroy(explosion, 1.1f);
        StaticComponents.instance.soundManager.PlaySound(explosaoSoundEffect[Random.Range(0, explosaoSoundEffect.Length)]);
    }

    public static float CalculeDamage(float danoEspecial, float danoInimigo, float defesa, bool isKiBlast)
    {
        // Example: 20 + 10 damage against defense 2 gives 15, then 1 for a ki blast or 3
        // otherwise.
        float dmg = danoInimigo + danoEspecial;
        float respectiveDmg = dmg / defesa;

        if (isKiBlast)
            return respectiveDmg /15f;
        
        return respectiveDmg / 5f;
    }

	//METODO PARA CALCULAR O DANO DOS ATAQUES MELEES
	//MANDA O DANO DO INIMIGO E A DEFESA COMO PARAMETROS
	public static float CalculeMeleeDamage(float danoInimigo, float defesa)
	{
		// Example: 30 against defense 2 gives 15, then 1.5.
		float respectiveDmg = danoInimigo / defesa;

		return respectiveDmg / 10f;
	}

    public Color GetColor(int colorID)
    {
        // The id indexes colorProps directly, so it must be within the array.
        return colorProps[colorID].color;
    }

    public Sprite GetGadgetSprite(int gadgetID)
    {
        return gadgetsSprites[gadgetID];
    }

    public void SetGadget(int gadgetID, Controller playerController)
    {
        // Ids outside 0 to 3 fall through and do nothing.
        switch (gadgetID)
        {
            //VIDA
            case 0:
                playerController.playerConfig.playerComponentes.life.AdicionarLife();
                break;
            //TRANSFORMACAO
            case 1:
                playerController.TentarTransformar();
                break;

            //ENERGIA
            case 2:
                playerController.Energizar(5);
                break;
            //DOBRO CAMBIOS
            case 3:
                ArenaComponents.instance.hud.RecompensaExtra();
                break;
        }
    }

    public int GetEspecialTeam(int isTeam)
    {
        // Maps 12 to 21, 13 to 22 and any other value to 23.
        if (isTeam == 12)
            return 21;
        if (isTeam == 13)
            return 22;

        return 23;
    }

    public int GetUpgradePrice(int currentUpgrade)
    {
        // Price grows linearly: level 0 costs 10, level 2 costs 30.
        return 10 * (currentUpgrade + 1);
    }

    public static float GetUpgradeExtra(float porcentagem, int currentUpgrade)
    {
        // Example: 0.1 per level at level 3 gives 0.3.
        return porcentagem * currentUpgrade;
    }

    void Start ()
    {
        instance = this;
    }

 
}

/// <summary>
/// Serializable color entry whose hex string and price use ObscuredString and ObscuredInt types.
/// </summary>
[System.Serializable]
public class ColorProps
{
    [SerializeField]
    private string name;
    public Color color;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredString colorHex;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt colorPrice;
}
