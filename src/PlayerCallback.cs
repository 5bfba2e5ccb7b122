/*
 * Forwards FimDeEspecial to the linked controller's DestruirEspecial with "Idle".
 */
using UnityEngine;

public class PlayerCallback : MonoBehaviour 
{
    public Controller controller;

    public void FimDeEspecial()
    {
        controller.DestruirEspecial("Idle");
    }
}
