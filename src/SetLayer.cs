using UnityEngine;

/// <summary>
/// Puts a trail or renderer on a sorting layer; currentLayer is used as both the layer ID and the
/// order.
/// </summary>
public class SetLayer : MonoBehaviour 
{
    public bool isText;
    public int currentLayer = 20;

	void Start () 
    {
        // Despite the name, isText picks a generic Renderer; otherwise a TrailRenderer is required
        // on this object.
        if(!isText)
        {
            TrailRenderer particle = GetComponent<TrailRenderer>();
            particle.sortingLayerID = currentLayer;
            particle.sortingOrder = currentLayer;
        }else
        {
            Renderer particle = GetComponent<Renderer>();
            particle.sortingLayerID = currentLayer;
            particle.sortingOrder = currentLayer;
        }
	}
}
