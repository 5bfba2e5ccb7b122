using UnityEngine;

public class AwakeClass : MonoBehaviour
{
    StaticComponents staticComponents;
    
   /// <summary>
   /// Caches the StaticComponents singleton through its Instance property on wake.
   /// </summary>
   void Awake()
    {
        this.staticComponents = StaticComponents.Instance;
    }
}
