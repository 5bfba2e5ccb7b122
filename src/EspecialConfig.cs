using UnityEngine;

/// <summary>
/// The damaging part of a special: who fired it, read by Player when it hits.
/// </summary>
public class EspecialConfig : MonoBehaviour
{
    public string owner;
    public int ownerID;
    public int ownerDamageColor;
    public Character characterOwner;
    public bool isKiBlast;
}
