using UnityEngine;

public class Excluir : MonoBehaviour
{
    public string subString;

    void Start()
    {
        // Prints the tenth character. subString needs at least 10 characters or Substring throws.
        print (subString.Substring(9, 1));
    }
}
