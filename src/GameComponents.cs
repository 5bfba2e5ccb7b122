using UnityEngine;

public class GameComponents : MonoBehaviour
{

    public Others utils;
    public Chat chat;
    public PHP php;
    public Codes codes;
    public Administrativo administrativo;

    [Header("Variaveis da Network")]
    public ConfiguracaoMenu configuracaoMenu;
    public StaticComponents staticComponents;

    public static GameComponents instance;

    public SoundManager SoundManagerAcess()
    {
        return staticComponents.soundManager;
    }

    public void Awake()
    {
        // Singleton: the last GameComponents to run Awake becomes instance.
        instance = this;
        // Read during Awake, so it depends on StaticComponents.Instance being set before this
        // runs.
        staticComponents = StaticComponents.Instance;
    }
}
