using UnityEngine;

/// <summary>
/// A special as a fighter carries it: the special asset, its ki cost, where it spawns relative to the
/// fighter and the wait before it fires.
/// </summary>
[System.Serializable]
public class EspecialPlayerConfig
{
    public Especial especial;
    public float ki;
    public Vector2 especialPos;
    public float especialTime;
}
