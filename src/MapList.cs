/*
 * Asset holding an ordered, serialized list of Map assets.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapList : ScriptableObject
{
    public List<Map> mapList = new List<Map>();
}
