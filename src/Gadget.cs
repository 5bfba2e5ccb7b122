using UnityEngine;

public class Gadget : MonoBehaviour
{
}
