using UnityEngine;

public class ArenaComponents : MonoBehaviour
{
    public ArenaConfig arenaConfig;
    public PlayerCamera playerCamera;
    public IdiomaConfig idiomaConfig;
    public ArenaChat arenaChat;
    public HUD hud;

    /// <summary>
    /// Set in Awake; the last ArenaComponents to wake replaces any earlier one.
    /// </summary>
    public static ArenaComponents instance;
    void Awake()
    {
        instance = this;
    }
}
