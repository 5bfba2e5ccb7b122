/*
 * Gates a special with podeEspecial: Especial() clears it, a coroutine sets it true again after
 * one scaled-time second, and PodeEspecial() reads it.
 */
using System.Collections;
using UnityEngine;

public class PlayerEspecial : MonoBehaviour 
{
	[Header("Configuração do especial")]
    public float delay;
    [SerializeField]
    private bool podeEspecial = true;
    
	public bool PodeEspecial()
    {
        return podeEspecial;
    }
	public void Especial()
    {
        podeEspecial = false;
        StartCoroutine("ResetEspecial");
    }
    IEnumerator ResetEspecial()
    {
        yield return new WaitForSeconds(1);
        podeEspecial = true;
    }
}
