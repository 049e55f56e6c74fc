/*
 * Forwards XR socket events to the puzzle controller, tagged with this socket's index. SetPuzzle
 * must call SetSocket first, because both handlers use the stored id and controller.
 */
using UnityEngine;
using UnityEngine.XR.Interaction.Toolkit;

public class SocketForResistor : MonoBehaviour
{
    int idSocket;

    ResistorPuzzleController resistorPuzzleController;

    public void SetSocket(int id, ResistorPuzzleController controller)
    {
        idSocket = id;
        resistorPuzzleController = controller;
    }

    public void SocketPlugged(XRBaseInteractable interactable)
    {
        // Objects without a Resistors component are ignored, so they never count toward filling
        // the sockets.
        if (interactable.gameObject.GetComponent<Resistors>() != null)
        {
            resistorPuzzleController.SocketPlugged(idSocket, interactable.gameObject.GetComponent<Resistors>().idResistor);
        }
    }

    public void SocketUnplugged()
    {
        print("Unplug");
        resistorPuzzleController.SocketUnplugged(idSocket);
    }

}
