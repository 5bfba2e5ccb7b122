/*
 * Gives global access to a prefab holding shared manager references, and creates it on first use.
 */
using UnityEngine;

public class StaticComponents : MonoBehaviour {

    public SoundManager soundManager;
    public DinheiroManager dinheiroManager;
    public PlayerAttributes playerAttributes;
    public MapList mapList;
    public Propaganda propaganda;
    public NetworkClient networkClient;
	public RoomConfig roomConfig;
    public ConfiguracaoBase configuracaoBase;
    public ConfiguracaoLua configuracaoLua;
	public Others others;
    public GooglePlayManager googlePlayManager;
	
	public static StaticComponents instance = null;
	
    public static StaticComponents Instance{
        get 
        {
			// instance is assigned only here, so a copy placed directly in a scene is not picked
			// up. It loads the "Static Components" prefab from Resources.
			if (instance == null)
			{
				print("Instance Created");
				GameObject obj = (GameObject) Instantiate(Resources.Load("Static Components"), Vector3.zero, Quaternion.identity);
				obj.name = "Static Components";

				instance = obj.GetComponent<StaticComponents>();
			}
			
			return instance; 
        }  
		
    }
	
	void Start()
	{
		// Keeps the object, and the references it holds, alive across scene loads.
		DontDestroyOnLoad(this.gameObject);
	}
	
	/// <summary>
	/// Only prints. The Instance getter is what actually creates the object.
	/// </summary>
	public void CreateInstance()
	{
		print("Static Components Instantiated");
		
	}
}
