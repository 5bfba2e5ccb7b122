/*
 * debug takes a value of any type and does nothing with it.
 */
using UnityEngine;

public class Tools : MonoBehaviour {

    public void debug<T>(T value)
    {
    }
}
