/*
 * Asset holding one map's name, background, prefab and spawn position, plus camera limit, size and
 * start position, gravity scale and tint.
 */
using UnityEngine;

public class Map : ScriptableObject
{
    public string mapName;
    public Sprite background;
    public GameObject mapObject;

    [Header("CameraConfig")]
    public float cameraLimite = 4.5f;
    public float cameraSize = 2.5f;

    public float gravityScale = 2f;

    public Vector3 cameraStartPos = new Vector3(0, 0, -10);
    public Vector3 instantiateMapPos = new Vector3 (-36.62f, 15.6f, 0);

    public Color mapColor = Color.white;
}
