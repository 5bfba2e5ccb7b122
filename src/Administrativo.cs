using UnityEngine;

public class Administrativo : MonoBehaviour
{
}
