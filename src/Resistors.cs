/*
 * Stores the integer id that SetPuzzle assigns; sockets read it when a resistor is plugged in.
 */
using UnityEngine;

public class Resistors : MonoBehaviour
{
    public int idResistor;

    public void SetResistor(int id)
    {
        idResistor = id;
    }
}
