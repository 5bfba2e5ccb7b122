/*
 * On start, writes currentLayer into both the sorting layer ID and the sorting order of the
 * TrailRenderer, or of the plain Renderer when isText.
 */
using UnityEngine;

public class SetLayer : MonoBehaviour 
{
    public bool isText;
    public int currentLayer = 20;

	void Start () 
    {
        if(!isText)
        {
            TrailRenderer trail = GetComponent<TrailRenderer>();
            trail.sortingLayerID = currentLayer;
            trail.sortingOrder = currentLayer;
        }else
        {
            Renderer renderer = GetComponent<Renderer>();
            renderer.sortingLayerID = currentLayer;
            renderer.sortingOrder = currentLayer;
        }
	}
}
