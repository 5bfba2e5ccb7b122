/*
 * Tuning asset for one special attack: the object to spawn and its speed, and whether the special
 * needs the ground, is kept until DestruirEspecial, is a ki blast, runs the player first or stays
 * in place. It also holds the move and wind-up times that Controller reads.
 */
using UnityEngine;

public class Especial : ScriptableObject {

    [Header("Propriedades básicas")]
    public GameObject especialObj;
    public float especialSpeed;
    public bool especialGrounded;
    public bool destroyAfterDone;
    public bool isKiBlast;
    public bool runOnSpecial;

    [Header("EspecialWithAnimation Config")]
    public float moveTime;
    public float moveSpeed;
    public float timeToDestroy;

    [Header("Especial parado")]
    public bool especialParado;
    public float especialTime;
}
