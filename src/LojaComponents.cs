/*
 * Keeps the shop scene's shared components. Awake stores this object in the static instance so
 * Loja and others can reach them.
 */
using UnityEngine;

public class LojaComponents : MonoBehaviour
{
    public InformacoesUpgrade informacoesUpgrade;
    public UpgradeAttributes upgradeAttributes;

	public PropagandaConfig propagandaConfig;
    public LojaHUD lojaHUD;
	public Loja loja;
    public Upgrade upgrade;

    public static LojaComponents instance;

    public void Awake()
    {
        instance = this;
    }
}
